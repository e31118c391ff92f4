/*
 * Converts strings to and from a Base64 form by XORing each character with a short repeating key,
 * through one shared instance that is created the first time it is asked for.
 */
using UnityEngine;
using System.Text;
using System;
using System.Security.Cryptography;

public class EncryptManager
{
	public const string KEY = "9NSLhA";
	private static EncryptManager instance = null;
	
	public static EncryptManager getInstance ()
	{
		if (instance == null) {
			instance = new EncryptManager ();
		}
		return instance;
	}
	
	public string decode (string text)
	{
		// Base64 input is turned into UTF-8 text before the XOR, so text that is not valid Base64
		// throws here, outside the try in xorMessage.
		return xorMessage (Encoding.UTF8.GetString (System.Convert.FromBase64String (text)));
	}

	public string encode (string text)
	{
		return System.Convert.ToBase64String (Encoding.UTF8.GetBytes (xorMessage (text)));
	}
	
	private string xorMessage (String message)
	{
		try {
			if (message == null)
				return null;
			char[] keys = KEY.ToCharArray ();
			char[] mesg = message.ToCharArray ();
			int ml = mesg.Length;
			int kl = keys.Length;
			char[] newmsg = new char[ml];
			for (int i = 0; i < ml; i++) {
				// The key index wraps with i % kl, so a seven-character message uses key
				// characters 0 to 5 and then character 0 again.
				newmsg [i] = (char)(mesg [i] ^ keys [i % kl]);
			}
			return new string (newmsg);
		} catch (Exception) {
			return null;
		} 
	}
}
