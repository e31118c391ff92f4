/*
 * Builds bricks, items, a flag and pipes in the main level and checks what touching or bumping
 * them does: coins, items, breaking, enemy kills, item movement, winning and moving to another
 * level.
 */
using UnityEngine;
using Xunit;
using static Play;

public class LevelTest
{
	/// <summary>
	/// The same strings that HeroTest's power-up triggers use.
	/// </summary>
	const string Mushroom = "dy8+EzgpViA0OAc=", Flower = "cSEy", Star = "ai88";

	[Fact]
	public void BricksGiveCoinsOrItemsThenKnockOrBreak ()
	{
		Open (MainLevel);
		var coins = Brick (Main.level1, -2, -0.8f, 2);
		Engine.Frame ();
		Assert.Equal (1, GameContex.numCoin);
		Assert.True (Sound.coin.isPlaying && !coins.het_item);
		Assert.Equal (TypeItem.sprite, Main.Ins_Obj_Parent.GetComponentInChild<Item_Coin_Controller> ().typeItem);
		Engine.Frames (24);
		// The 2-coin brick pays one coin at once and sets het_item within 24 frames, yet pays the
		// second coin, with the knock sound, only 24 frames after that.
		Assert.True (coins.het_item);
		Assert.False (Sound.not_Trigger_Brick.isPlaying);
		Engine.Frames (24);
		Assert.Equal (2, GameContex.numCoin);
		Assert.True (Sound.not_Trigger_Brick.isPlaying);

		Open (MainLevel);
		var flower = Item<Item_Hoa_Controller> (Scenes.Holder (), 0, 0, Flower);
		var items = Brick (Main.level1, -2, -0.8f, 1, flower.gameObject);
		Engine.Frame ();
		Assert.True (items.het_item && Sound.itemShow.isPlaying);
		// The flower item comes out under Ins_Obj_Parent at the brick's height of -0.8, and
		// het_item is set at once.
		Assert.Equal (-0.8f, Main.Ins_Obj_Parent.GetComponentInChild<Item_Hoa_Controller> ().transform.position.y);

		Open (MainLevel);
		var plain = Brick (Main.level1, -2, -0.8f);
		Engine.Frame ();
		Assert.True (plain != null && Sound.not_Trigger_Brick.isPlaying);
		GameContex.isSupperMario = true;
		Engine.Frames (24);
		// A plain brick only knocks while the hero is small; once isSupperMario is set, it breaks
		// within 24 frames.
		Assert.True (plain == null && Sound.brickBreak.isPlaying);
	}

	[Fact]
	public void BumpKillsTheEnemyAndTurnsTheMushroomOnTheBrick ()
	{
		Open (MainLevel);
		Brick (Main.level1, 0, -0.8f, 0, null, 3);
		var enemy = Enemy (Main.level1, TypeEnemy.Enemy, -1, -0.35f);
		enemy.enemyCanDoiHuong = true;
		var mushroom = Item<Item_Nam_Controller> (Main.level1, 0, -0.4f, Mushroom);
		// After 600 frames the mushroom moves right and the enemy is alive; one frame with the
		// hero at (0.5, -1.3), below the brick at x 0, kills the enemy and turns the mushroom
		// left.
		Engine.Frames (600);
		Assert.True (mushroom.normalizedHorizontalSpeed > 0 && !enemy.enemyDie);
		Hero.transform.position = new Vector3 (0.5f, -1.3f);
		Engine.Frame ();
		Assert.True (enemy.enemyDie);
		Assert.True (mushroom.normalizedHorizontalSpeed < 0);
	}

	[Fact]
	public void ItemsRiseThenWalkStayOrBounce ()
	{
		Open (MainLevel);
		var mushroom = Item<Item_Nam_Controller> (Main.level1, 1, -1.35f, Mushroom);
		mushroom.groundMaskBrick = Scenes.Mask (Scenes.Wall);
		Wall (Main.level1, 2.2f, -1.3f, 0.5f);
		var flower = Item<Item_Hoa_Controller> (Main.level1, 3, -1.35f, Flower);
		var star = Item<Item_Sao_Controller> (Main.level1, 3.5f, -1.35f, Star);
		var lost = Item<Item_Nam_Controller> (Main.level1, -12, -1.35f, Mushroom);
		Engine.Frames (100);
		// After 100 frames the flower has risen 0.338 from -1.35, the height it still has at the
		// end, while the mushroom is above -1.3 but still at x 1.
		Assert.Equal (-1.35f + 0.338f, flower.transform.position.y, 2);
		Assert.True (mushroom.transform.position.y > -1.3f && mushroom.transform.position.x == 1);
		float low = 9, high = -9;
		for (int frame = 100; frame < 300; frame++) {
			Engine.Frame ();
			// From frame 241 to 299 the star's height must span more than 0.3, so it bounces.
			if (frame > 240) {
				low = System.Math.Min (low, star.transform.position.y);
				high = System.Math.Max (high, star.transform.position.y);
			}
		}
		Assert.True (high > low + 0.3f && lost != null);
		Engine.Frames (400);
		// The mushroom at x -12 still exists at frame 300 but is gone by frame 700.
		Assert.True (lost == null);
		Assert.Equal (-1.35f + 0.338f, flower.transform.position.y, 2);
		Assert.True (mushroom.transform.position.x > 1.1f && mushroom.normalizedHorizontalSpeed < 0);
	}

	[Fact]
	public void FlagWinsTheLevelAndThePopupLeadsOn ()
	{
		Open (MainLevel);
		var flag = Thing (Main.level1, 3, 0);
		flag.name = D ("dS8QIyQkTys/") + 1;
		flag.AddComponent<CotCoControler> ();
		Trigger (Main.level1, -2, -1.3f, "eiEnDwc=");
		Engine.Frames (20);
		Assert.True (flag.transform.localPosition.y < -0.1f);
		Assert.True (Main.isStopClick && Sound.keoCo.isPlaying);
		// Within 20 frames of touching the trigger the flag drops below local y -0.1, clicks stop,
		// keoCo plays and nextLevel becomes 2; the win popup with btn_Next shows within 80 more
		// frames.
		Assert.Equal (2, GameContex.nextLevel);
		Assert.False (Main.popupWin.activeSelf);
		Engine.Frames (80);
		Assert.True (Main.popupWin.activeSelf && Main.popupWin.GetComponent<PopupWin> ().btn_Next.activeSelf);
		Assert.False (Main.moveButton_Parent.activeSelf);
		Main.popupWin.GetComponent<PopupWin> ().ButtonNext ();
		Engine.Frames (2);
		Assert.True (Main.level2.activeSelf);

		GameContex.curLevel = 11;
		GameContex.isShield = true;
		Main.popupWin.SetActive (true);
		Engine.Frame ();
		var win = Main.popupWin.GetComponent<PopupWin> ();
		// On level 11 the popup hides btn_Next, clears isShield and shows lLevelMax.
		Assert.False (win.btn_Next.activeSelf || GameContex.isShield);
		Assert.True (win.lLevelMax.activeSelf);
		win.ButtonRestart ();
		Engine.Frames (2);
		Assert.True (Main.level11.activeSelf);
		GameContex.isSupperMario = true;
		Main.popupWin.GetComponent<PopupWin> ().ButtonHome ();
		Engine.Frame ();
		Assert.True (InScene (ReadyLevel) && !GameContex.isSupperMario);
	}

	[Fact]
	public void PipesTakeTheHeroToTheirLevel ()
	{
		foreach (var type in new[] { TypeMatCong.Ngang, TypeMatCong.Doc }) {
			Open (MainLevel);
			var pipe = Trigger (Main.level1, -2, -1.3f, null).AddComponent<MatCongController> ();
			pipe.typeMatCong = type;
			pipe.numLevelNext = 7;
			Engine.Frames (2);
			Main.btn_PlayerDown.onDown.Invoke ();
			Main.btn_PlayerRight.onDown.Invoke ();
			float x = Hero.transform.position.x, y = Hero.transform.position.y;
			Assert.DoesNotContain ("Exception", Output (() => Engine.Frames (40)));
			Assert.Equal (7, GameContex.nextLevel);
			Assert.True (Main.isStopClick);
			// Within 40 frames of pressing Down and Right, Ngang must carry the hero more than 0.5
			// to the right and Doc more than 0.5 down, with no exception printed.
			Assert.True (type == TypeMatCong.Ngang ? Hero.transform.position.x > x + 0.5f : Hero.transform.position.y < y - 0.5f);
			Engine.Frames (60);
			Assert.True (Main.popupWin.activeSelf);
		}
	}
}
