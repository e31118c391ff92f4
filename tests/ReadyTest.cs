/*
 * Tests of the ready scene. They check its labels for lives, level, score and coins, the decoded
 * message it prints once while admodShowReadyScene is true before clearing that flag, and its
 * buttons and Escape key, which lead home or into the main level.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ReadyTest
{
	[Fact]
	public void ReadyScreenShowsTheTotalsAndLeads ()
	{
		Open (ReadyLevel);
		GameContex.numLifes = 3;
		GameContex.curLevel = 4;
		GameContex.numScore = 1234;
		GameContex.numCoin = 7;
		string output = Output (Engine.Frame);
		var ready = ReadyScene.Instance;
		Assert.Equal (D ("QW4=") + 3, ready.numLifeCenter.text);
		Assert.Equal (D ("CGM=") + 4, ready.numLevelCenter.text);
		Assert.Equal (D ("CGM=") + 4, ready.numLevelTop.text);
		Assert.Equal (D ("CX4=") + 1234, ready.numScoreTop.text);
		Assert.Equal (D ("QW5j") + 7, ready.numCoinTop.text);
		// Decoded once and reused, so the same text can be found on the first visit and found
		// absent after ButtonBack.
		string opened = D ("cS89KAQkcCAnKRoyTScnJQktdj42Ig0lGSslKQY1GTw2Lw0oTys3");
		Assert.Contains (opened, output);
		Assert.False (GameContex.admodShowReadyScene);

		// ButtonBack and Escape each lead to the home scene, and ButtonPlay leads to the main
		// level.
		ready.ButtonBack ();
		Assert.DoesNotContain (opened, Output (() => Engine.Frames (2)));
		Assert.True (InScene (HomeLevel));
		Application.LoadLevel (D (ReadyLevel));
		Engine.Frames (2);
		Hold (KeyCode.Escape, 1);
		Assert.True (InScene (HomeLevel));
		Application.LoadLevel (D (ReadyLevel));
		Engine.Frames (2);
		ReadyScene.Instance.ButtonPlay ();
		Engine.Frame ();
		Assert.True (InScene (MainLevel));
	}

	[Fact]
	public void ScoreAndCoinPrefixesFollowTheDigitCount ()
	{
		Open (ReadyLevel);
		Engine.Frame ();
		var ready = ReadyScene.Instance;
		// Prefix i goes with score i, covering totals from one digit up to six digits.
		string[] prefixes = { "CX5jfFg=", "CX5jfA==", "CX5j", "CX4=", "CQ==", "" };
		int[] scores = { 9, 10, 999, 1000, 99999, 100000 };
		for (int i = 0; i < scores.Length; i++) {
			ready.SetScore (scores [i]);
			Assert.Equal (D (prefixes [i]) + scores [i], ready.numScoreTop.text);
		}
		GameContex.numCoin = 10;
		ready.ChangeCoin ();
		Assert.Equal (D ("QW4=") + 10, ready.numCoinTop.text);
	}
}
