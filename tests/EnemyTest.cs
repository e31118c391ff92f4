/*
 * Runs one main-level scene of several enemy kinds, walls and ground for 150 frames and checks
 * each enemy by its end position, speed sign and tracked extremes; a second test checks that
 * twelve plants rise, sink and die to a hero bullet.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class EnemyTest
{
	[Fact]
	public void EnemiesWaitThenWalkTurnHopFlyAndShoot ()
	{
		Open (MainLevel);
		Ground (Main.level1, -2, 1.5f, 1);
		Hero.transform.position = new Vector3 (-2, 1.95f);
		Ground (Main.level1, 10, -1.75f, 12);
		var far = Enemy (Main.level1, TypeEnemy.Enemy, 7, -1.3f);
		var walled = Enemy (Main.level1, TypeEnemy.Enemy, 2, -1.3f);
		Wall (Main.level1, 1.5f, -1.3f, 0.6f);
		var edge = Enemy (Main.level1, TypeEnemy.Enemy, -3.7f, -1.3f);
		edge.enemyCanDoiHuong = true;
		var faller = Enemy (Main.level1, TypeEnemy.Enemy, -3.7f, -1.3f);
		var hopper = Enemy (Main.level1, TypeEnemy.Enemy3, 0, -1.3f);
		hopper.posEnemy3FlyMax = 4;
		var behind = Enemy (Main.level1, TypeEnemy.Enemy, -12, -1.3f);
		var flyer = Enemy (Main.level1, TypeEnemy.Enemy4, 3.5f, 0);
		flyer.posEnemy4Min = -0.2f;
		flyer.posEnemy4Max = 0.5f;
		flyer.posEnemyShootMin = -1;
		flyer.posEnemyShootMax = 1;
		Wall (Main.level1, 2.5f, 0.5f, 2);
		float hop = -9, low = 9, high = -9;
		for (int frame = 0; frame < 150; frame++) {
			Engine.Frame ();
			hop = System.Math.Max (hop, hopper.transform.position.y);
			low = System.Math.Min (low, flyer.transform.position.y);
			high = System.Math.Max (high, flyer.transform.position.y);
		}
		// far at x 7 has not moved yet; it starts only once the camera is moved to x 3 below.
		Assert.Equal (7, far.transform.position.x);
		Assert.True (walled.normalizedHorizontalSpeed > 0 && walled.transform.localScale.x < 0);
		// edge, with enemyCanDoiHuong set, stays above -1.4, while faller from the same spot keeps
		// going left and drops below -2.
		Assert.True (edge.normalizedHorizontalSpeed > 0 && edge.transform.position.y > -1.4f);
		Assert.True (faller.normalizedHorizontalSpeed < 0 && faller.transform.position.y < -2);
		Assert.True (hop > -0.9f);
		// flyer must reach below -0.15 and above 0.45, close to its posEnemy4Min of -0.2 and
		// posEnemy4Max of 0.5.
		Assert.True (low < -0.15f && high > 0.45f);
		var bullet = Main.Ins_Obj_Parent.GetComponentInChild<BulletEnemy_Controller> ();
		Assert.True (bullet.transform.position.x < 2.9f);
		Assert.True (Sound.soundEnemyShoot.isPlaying);

		Main.cameraObj.localPosition = new Vector3 (3, 0, -10);
		Engine.Frames (70);
		Assert.True (far.transform.position.x < 7);
		Assert.True (bullet == null);
		// Within 70 more frames the bullet is gone and behind, at x -12, and faller count as dead,
		// but far does not.
		Assert.True (behind.enemyDie && faller.enemyDie && !far.enemyDie);

		flyer.EnemyDie (false);
		Engine.Frames (60);
		Assert.Equal (D ("fCA2IRF1Zgo6KQ=="), Clip (flyer));
	}

	[Fact]
	public void PlantsRiseAndSinkAndDieForPoints ()
	{
		Open (MainLevel);
		var plants = Enumerable.Range (0, 12).Select (i => Trigger (Main.level1, -1 + i * 0.4f, -1.3f, "cSEyDQYVUScn")).ToList ();
		foreach (var plant in plants) {
			plant.layer = Scenes.Plant;
			plant.AddComponent<EnemyHoaController> ();
		}
		bool[] top = new bool[12], cycled = new bool[12];
		for (int frame = 0; frame < 600; frame++) {
			Engine.Frame ();
			for (int i = 0; i < 12; i++) {
				float y = plants [i].transform.position.y;
				// Top means reaching -1.3 + 0.97 = -0.33, and cycled means being back at -1.29 or
				// lower after that.
				top [i] |= y >= -1.3f + 0.97f;
				cycled [i] |= top [i] && y <= -1.29f;
			}
		}
		Assert.Contains (true, cycled);
		// Only the final heights are checked: after 600 frames none may be above -1.3 + 0.99 =
		// -0.31.
		Assert.DoesNotContain (true, plants.Select (p => p.transform.position.y > -1.3f + 0.99f));

		var target = plants [0];
		Object.Instantiate (Hero.bullet_Obj, target.transform.position + new Vector3 (0, 0.2f), Quaternion.identity);
		Engine.Frame ();
		Assert.True (target == null);
		Assert.Equal (300, GameContex.numScore);
	}
}
