/*
 * Checks that encode and decode undo each other in both directions, on empty, short, non-ASCII and
 * long text and on stored literals, and that encoding changes the text.
 */
using Xunit;

public class EncryptTest
{
	[Fact]
	public void EncodeAndDecodeAreEachOthersInverse ()
	{
		var crypt = EncryptManager.getInstance ();
		foreach (string text in new[] { "", "a", "\u1ea0 a text longer than the key" })
			Assert.Equal (text, crypt.decode (crypt.encode (text)));
		foreach (string literal in new[] { Play.HomeLevel, "eiYyIg8kdjw3KRoNWDc2Pg==" })
			Assert.Equal (literal, crypt.encode (crypt.decode (literal)));
		Assert.NotEqual ("abcdefgh", crypt.encode ("abcdefgh"));
	}
}
