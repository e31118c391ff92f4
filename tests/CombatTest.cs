/*
 * Drives combat in the main level: the hero's bullets, enemies and tagged triggers touching the
 * hero with and without power-ups, stomps by enemy type, and the shell that a stomped Enemy2
 * becomes.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CombatTest
{
	/// <summary>
	/// Taps the shoot button and returns the newest child of Ins_Obj_Parent, which is where the
	/// tests expect a new bullet; a second tap right away adds none, so the count stays 1.
	/// </summary>
	static BulletPlayer_Controller Shoot ()
	{
		Main.btn_PlayerShoot.onDown.Invoke ();
		Main.btn_PlayerShoot.onUp.Invoke ();
		var bullets = Main.Ins_Obj_Parent.transform;
		return bullets.GetChild (bullets.childCount - 1).GetComponent<BulletPlayer_Controller> ();
	}

	[Fact]
	public void ShooterFiresBouncingBulletsThatKillOrStop ()
	{
		Open (MainLevel);
		var enemy = Enemy (Main.level1, TypeEnemy.Enemy, 3.5f, -1.3f);
		GameContex.isShooting = true;
		Engine.Frames (2);
		var bullet = Shoot ();
		Assert.Equal (0.68f, bullet.normalizedHorizontalSpeed);
		Shoot ();
		Assert.Equal (1, Main.Ins_Obj_Parent.transform.childCount);
		float low = 9, high = -9;
		for (int frame = 0; frame < 30; frame++) {
			Engine.Frame ();
			low = System.Math.Min (low, bullet.transform.position.y);
			high = System.Math.Max (high, bullet.transform.position.y);
		}
		// Over 30 frames the bullet's height must vary by more than 0.1, so it bounces, while it
		// stays right of x -1.5.
		Assert.True (high > low + 0.1f && bullet.transform.position.x > -1.5f);
		Engine.Frames (60);
		Assert.True (enemy.enemyDie);
		Assert.True (bullet == null);

		// A negative localScale.x faces the hero left, so the bullet gets -0.68; it survives 30
		// frames and is gone by frame 225, and a wall at x -2.6 stops the next one within 30
		// frames.
		Hero.transform.localScale = new Vector3 (-1, 1, 1);
		var lost = Shoot ();
		Assert.Equal (-0.68f, lost.normalizedHorizontalSpeed);
		Engine.Frames (30);
		Assert.True (lost != null);
		Engine.Frames (195);
		Assert.True (lost == null);
		Wall (Main.level1, -2.6f, -1.3f, 1);
		var walled = Shoot ();
		Engine.Frames (30);
		Assert.True (walled == null);
	}

	[Fact]
	public void EnemyPlantOrBulletTouchingTheHero ()
	{
		Open (MainLevel);
		Enemy (Main.level1, TypeEnemy.Enemy, -1.72f, -1.3f);
		Engine.Frame ();
		Assert.True (Hero.playerDie);

		Open (MainLevel);
		// With isSupperMario set, the touch costs the big form instead of the life: the flag
		// clears, the shield and toSmall start, and the shield is off again after 61 frames.
		GameContex.isSupperMario = true;
		Enemy (Main.level1, TypeEnemy.Enemy, -1.72f, -1.3f);
		Engine.Frame ();
		Assert.False (Hero.playerDie || GameContex.isSupperMario);
		Assert.True (Hero.shieldObj.activeSelf);
		Assert.True (Sound.toSmall.isPlaying);
		Engine.Frames (61);
		Assert.False (Hero.shieldObj.activeSelf || Hero.playerDie);

		Open (MainLevel);
		GameContex.isShield = true;
		var enemy = Enemy (Main.level1, TypeEnemy.Enemy, -1.72f, -1.3f);
		Engine.Frame ();
		Assert.True (enemy.enemyDie && !Hero.playerDie);

		foreach (string tag in new[] { "cSEyDQYVUScn", "ezs/IA01fCA2IRE=" }) {
			Open (MainLevel);
			Trigger (Main.level1, -2, -1.3f, tag);
			Engine.Frames (2);
			Assert.True (Hero.playerDie);
		}

		Open (MainLevel);
		GameContex.isShield = true;
		// A shielded hero touching a plant destroys it for 300 points.
		var plant = Trigger (Main.level1, -2, -1.3f, "cSEyDQYVUScn").AddComponent<EnemyHoaController> ();
		Engine.Frames (2);
		Assert.True (plant == null && !Hero.playerDie);
		Assert.Equal (300, GameContex.numScore);
	}

	[Fact]
	public void StompKillsByTypeAndBounces ()
	{
		Open (MainLevel);
		var enemy = Enemy (Main.level1, TypeEnemy.Enemy, -1.5f, -1.3f);
		var flyer = Enemy (Main.level1, TypeEnemy.Enemy3, 1.5f, -1.3f);
		// The hero placed just above the enemy at (-1.626, -0.7) stomps it: 100 points, the
		// asserted clip, an upward bounce, and the body gone within 70 frames.
		Hero.transform.position = new Vector3 (-1.626f, -0.7f);
		Engine.Frame ();
		Assert.True (enemy.enemyDie);
		Assert.Equal (100, GameContex.numScore);
		Assert.Equal (D ("XCA2IRFwZiMyPFkeXSc2"), Clip (enemy));
		Assert.True (Hero._velocity.y > 0 && !Hero.playerDie);
		Engine.Frames (70);
		Assert.True (enemy == null);

		Hero.transform.position = flyer.transform.position + new Vector3 (-0.126f, 0.6f);
		Engine.Frame ();
		// The score goes from 100 to 400, so the Enemy3 stomp is worth 300.
		Assert.Equal (400, GameContex.numScore);
		Assert.Equal (D ("fCA2IRFyZgo6KQ=="), Clip (flyer));
	}

	[Fact]
	public void TurtleBecomesAShellThatRunsAndKills ()
	{
		Open (MainLevel);
		var turtle = Enemy (Main.level1, TypeEnemy.Enemy2, -1.5f, -1.3f);
		var victim = Enemy (Main.level1, TypeEnemy.Enemy, 1.5f, -1.3f);
		Hero.transform.position = new Vector3 (-1.626f, -0.7f);
		Engine.Frame ();
		Assert.True (turtle.enemyDie);
		float x = turtle.transform.position.x;
		// The shell stays put for 5 frames, has enemyDie cleared within 45 frames with runSpeed
		// 32, then runs over 0.5 to the right and kills the other enemy.
		Engine.Frames (5);
		Assert.Equal (x, turtle.transform.position.x);
		Engine.Frames (40);
		Assert.False (turtle.enemyDie);
		Assert.Equal (32, turtle.runSpeed);
		Engine.Frames (40);
		Assert.True (turtle.transform.position.x > x + 0.5f);
		Assert.True (victim.enemyDie);
	}
}
