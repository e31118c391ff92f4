/*
 * Drives the main-level hero through keys held with Hold and through the on-screen buttons, then
 * checks position, facing, velocity, the animator clip and sounds for running with the camera,
 * jumping, falling off the map and power-ups.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HeroTest
{
	[Fact]
	public void RunMovesTurnsPicksTheClipAndTheCameraFollows ()
	{
		Open (MainLevel);
		Engine.Frame ();
		var hero = Hero;
		Hold (KeyCode.RightArrow, 90);
		Assert.True (hero.transform.position.x > 0);
		Assert.Equal (hero.transform.localPosition.x, Main.cameraObj.localPosition.x);
		Assert.Equal (D ("SSIyNQ0zZiM6IgEeSzs9"), Clip (hero));
		Hold (KeyCode.LeftArrow, 240);
		Assert.True (hero.transform.localScale.x < 0);
		// After 240 frames moving left the hero stops at the left camera bound: postLeftCamera's
		// local x plus the camera's local x plus 0.1, to three decimals.
		Assert.Equal (Main.postLeftCamera.localPosition.x + Main.cameraObj.localPosition.x + 0.1f, hero.transform.localPosition.x, 3);

		float x = hero.transform.position.x;
		Main.btn_PlayerRight.onDown.Invoke ();
		Main.btn_PlayerDown.onDown.Invoke ();
		Main.btn_PlayerDown.onUp.Invoke ();
		GameContex.isSupperMario = true;
		Engine.Frames (40);
		Main.btn_PlayerRight.onUp.Invoke ();
		Assert.True (hero.transform.position.x > x && hero.transform.localScale.x > 0);
		Assert.Equal (D ("SSIyNQ0zZj0mPBgkSxEhOQY="), Clip (hero));
		GameContex.isShooting = true;
		Hold (KeyCode.RightArrow, 1);
		Assert.Equal (D ("Wzs/IA01ZjwmIg=="), Clip (hero));
		GameContex.isShield = true;
		Hold (KeyCode.RightArrow, 1);
		// Each flag set on top of isSupperMario changes the clip by the next frame: isShooting
		// first, then isShield.
		Assert.Equal (D ("SjoyPjczTCA="), Clip (hero));
	}

	[Fact]
	public void JumpOnlyFromTheGroundWithTheBigJumpAndTheBoost ()
	{
		Open (MainLevel);
		Engine.Frames (3);
		var hero = Hero;
		Hold (KeyCode.UpArrow, 1);
		Assert.True (hero._velocity.y > 8);
		Assert.Equal (D ("SSIyNQ0zZiM6IgEeUzs+PA=="), Clip (hero));
		Engine.Frames (5);
		float rising = hero._velocity.y;
		Hold (KeyCode.UpArrow, 1);
		// A second UpArrow 5 frames into the jump adds no speed, so the velocity drops below what
		// it was before the press.
		Assert.True (hero._velocity.y < rising);
		Engine.Frames (120);

		Main.btn_PlayerJump.onDown.Invoke ();
		Engine.Frame ();
		Main.btn_PlayerJump.onUp.Invoke ();
		Assert.False (Sound.soundBigJump.isPlaying);
		Main.btn_PlayerJump.onDown.Invoke ();
		// A second press one frame after takeoff plays the big-jump sound, but a second press 21
		// frames after takeoff, below, does not.
		Assert.True (Sound.soundBigJump.isPlaying);
		Main.btn_PlayerJump.onUp.Invoke ();
		Engine.Frames (120);
		Sound.soundBigJump.Stop ();
		Main.btn_PlayerJump.onDown.Invoke ();
		Engine.Frame ();
		Main.btn_PlayerJump.onUp.Invoke ();
		Engine.Frames (20);
		Main.btn_PlayerJump.onDown.Invoke ();
		Main.btn_PlayerJump.onUp.Invoke ();
		Assert.False (Sound.soundBigJump.isPlaying);

		Engine.Frames (120);
		Main.btn_PlayerJump.onDown.Invoke ();
		for (int frame = 1; frame <= 20; frame++) {
			Main.btn_PlayerJump.onPressed.Invoke ();
			// With onPressed sent every frame, the big-jump sound plays on the 12th frame only.
			Assert.Equal (frame == 12, Sound.soundBigJump.isPlaying);
			Sound.soundBigJump.Stop ();
			Engine.Frame ();
		}
	}

	[Fact]
	public void FallingOffTheMapCostsALife ()
	{
		Open (MainLevel);
		Engine.Frame ();
		Hero.transform.position = new Vector3 (5, -1.3f);
		Main.numTime = 100;
		// Moved to x 5 with numTime at 100, the hero falls and dies within 40 frames, leaving
		// numLifes at 5; the next 80 frames print the asserted line and load ReadyLevel.
		Engine.Frames (40);
		Assert.True (Hero.playerDie);
		Assert.Equal (5, GameContex.numLifes);
		Assert.True (Sound.player_Die.isPlaying);
		Assert.Equal (D ("SSIyNQ0zZiM6IgEeXSc2"), Clip (Hero));
		Assert.Contains (D ("cS89KAQkcCAnKRoyTScnJQktdj42Ig0lGSslKQY1GTw2Lw0oTys3"), Output (() => Engine.Frames (80)));
		Assert.True (InScene (ReadyLevel));

		Open (MainLevel);
		GameContex.numLifes = 0;
		GameContex.curLevel = 3;
		Engine.Frame ();
		Hero.transform.position = new Vector3 (5, -1.3f);
		Engine.Frames (120);
		// With no lives left on level 3, the death resets to level 1 with 6 lives and plays
		// gameOver.
		Assert.Equal ((1, 6), (GameContex.curLevel, GameContex.numLifes));
		Assert.True (Sound.gameOver.isPlaying);
		Assert.True (InScene (ReadyLevel));
	}

	[Fact]
	public void PowerUpsMakeTheHeroBigShooterOrShielded ()
	{
		Open (MainLevel);
		var mushroom = Trigger (Main.level1, -2, -1.3f, "dy8+EzgpViA0OAc=");
		Engine.Frame ();
		Assert.True (GameContex.isSupperMario);
		Assert.Equal (1000, GameContex.numScore);
		Assert.Equal (D ("SSIyNQ0zZj0mPBgkSxE5OQUx"), Clip (Hero));
		Assert.True (mushroom == null);

		Open (MainLevel);
		Trigger (Main.level1, -2, -1.3f, "cSEy");
		Engine.Frame ();
		Assert.True (GameContex.isSupperMario && !GameContex.isShooting);
		Trigger (Main.level1, -2, -1.25f, "cSEy");
		Engine.Frame ();
		Assert.True (GameContex.isShooting);
		Assert.Equal (D ("Wzs/IA01ZiQmIRg="), Clip (Hero));
		// The first touched trigger only makes the hero big and the second adds shooting; each is
		// worth 1000 points.
		Assert.Equal (2000, GameContex.numScore);

		Open (MainLevel);
		Trigger (Main.level1, -2, -1.3f, "ai88");
		Engine.Frame ();
		Assert.True (GameContex.isShield);
		Assert.Equal (D ("SjoyPjcrTCMj"), Clip (Hero));
		// The shield lasts more than 930 frames but less than 990.
		Engine.Frames (15 * 60 + 30);
		Assert.True (GameContex.isShield);
		Engine.Frames (60);
		Assert.False (GameContex.isShield);
	}
}
