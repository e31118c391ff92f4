/*
 * Tests of main-level rules: the score label prefix across a growing total, buttons ignored while
 * isStopClick is set with a death that costs no life, and a rising mushroom that keeps its speed.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RulesTest
{
	[Fact]
	public void MainScorePrefixFollowsTheDigitCount ()
	{
		Open (MainLevel);
		Engine.Frame ();
		string[] prefixes = { "CX5jfFg=", "CX5jfA==", "CX5j", "CX4=", "CQ==", "" };
		// The adds build up a running total of 9, 10, 100, 1000, 10000 and 100000, one more digit
		// at each step.
		int[] adds = { 9, 1, 90, 900, 9000, 90000 };
		for (int i = 0; i < adds.Length; i++) {
			Main.ChangeScore (adds [i]);
			Assert.Equal (D (prefixes [i]) + GameContex.numScore, Main.textScore.text);
		}
	}

	[Fact]
	public void StoppedInputIgnoresButtonsAndASecondEnding ()
	{
		Open (MainLevel);
		GameContex.isShooting = true;
		Engine.Frame ();
		Main.isStopClick = true;
		// With isStopClick set, the presses set no flags, and the shoot button spawns nothing
		// under Ins_Obj_Parent.
		Main.btn_PlayerLeft.onDown.Invoke ();
		Main.btn_PlayerJump.onDown.Invoke ();
		Main.btn_PlayerShoot.onDown.Invoke ();
		Assert.False (Main.isPlayerLeft || Main.isPlayerJump);
		Assert.Equal (0, Main.Ins_Obj_Parent.transform.childCount);
		// At y -1.3 the hero dies within 150 frames, yet lives stay at 6 and the main scene stays
		// loaded.
		Hero.transform.position = new Vector3 (5, -1.3f);
		Engine.Frames (150);
		Assert.True (Hero.playerDie);
		Assert.Equal (6, GameContex.numLifes);
		Assert.True (InScene (MainLevel));
	}

	[Fact]
	public void RisingMushroomDoesNotTurn ()
	{
		Open (MainLevel);
		var mushroom = Item<Item_Nam_Controller> (Main.level1, 1, -1.35f, "dy8+EzgpViA0OAc=");
		Engine.Frames (10);
		// After 10 frames the mushroom is still rising, and the call leaves its speed at 0.12.
		mushroom.Change_normalizedHorizontalSpeed ();
		Assert.Equal (0.12f, mushroom.normalizedHorizontalSpeed);
	}
}
