/*
 * Sets up the home screen. Awake activates the Facebook SDK, first initializing it when needed.
 * Start plays the home music, clears three GameContex flags, initializes OneSignal with two
 * decoded strings, and on Android makes Java calls whose class and method names are decoded at run
 * time. Escape opens popupExit, the same popup HomeButton's quit handler shows.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook;

public class HomeScene : MonoBehaviour 
{
	private static HomeScene _instance;

	public GameObject popupExit;

	/// <summary>
	/// Finds the scene's HomeScene on first access and caches it. It returns null if there is none.
	/// </summary>
	public static HomeScene Instance{ get { if (_instance == null) _instance = GameObject.FindObjectOfType<HomeScene> (); return _instance; } }
	void Awake () 
	{	
		if (FB.IsInitialized)
		{
			FB.ActivateApp();
		}
		else
		{
			//Handle FB.Init
			FB.Init(() => {
				// ActivateApp runs inside Init's callback, so it is only called once the SDK is
				// initialized.
				FB.ActivateApp();
			});
		}
	}
	void Start () 
	{
		PriraDor.SoundManager.PlayHomeBG ();

		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;

		// HandleNotification is passed as the callback, and its empty body ignores opened
		// notifications.
		OneSignal.Init( EncryptManager.getInstance().decode("DHphL150AXt+KAp1WmNnKlAkFHdhfQ5sXCw3KQxyXXlne1t0") ,EncryptManager.getInstance().decode("CHpkfVpxC35jdV9w") , HandleNotification);

		if (Application.platform == RuntimePlatform.Android) {
			// Only on Android, it reads a static activity object from one Java class and passes it
			// to a method on an object that a static call on another class returns. The using
			// blocks dispose the three wrappers they declare.
			using (AndroidJavaClass unity = new AndroidJavaClass(EncryptManager.getInstance().decode("TyB9LwcsFyEgYg0jVScxYi0DdC89LQ8kSw==")))
			using (AndroidJavaClass uniActivity = new AndroidJavaClass(EncryptManager.getInstance().decode("WiE+Yh0vUDoqfwxvSSIyNQ0zFxs9JRw4aSIyNQ0z")))
			using (AndroidJavaObject mActivity = uniActivity.GetStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("WjshPg0vTQ8wOAE3UDoq")))
			{
				AndroidJavaObject pm = unity.CallStatic<AndroidJavaObject>(EncryptManager.getInstance().decode("XisnBQYyTS89Lw0=")); 
				pm.Call(EncryptManager.getInstance().decode("UCA6OA=="),mActivity);
			}
		}
	}
	void Update () 
	{
		// GetKeyDown is true only on the frame the key goes down, so one press opens the popup once.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			PriraDor.SoundManager.Pause();
			PriraDor.SoundManager.PlayClickButton ();
			popupExit.SetActive(true);
			ShowAdmob.Instance.ShowBigBanner();
		}
	}
	// Gets called when the player opens the notification.
	private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) 
	{
	}
}
