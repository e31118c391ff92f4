/*
 * Checks that ShieldRotate turns by typeRotate, about 86 degrees of z in 60 frames either way, and
 * that StartEffectWin keeps adding children to Main: 1 at once, 10 after 280 frames, 11 after 60
 * more.
 */
using UnityEngine;
using Xunit;
using static Play;

public class EffectsTest
{
	[Fact]
	public void ShieldRotatesByTypeAndTheWinEffectMultiplies ()
	{
		Open (MainLevel);
		var left = new GameObject ().AddComponent<ShieldRotate> ();
		var right = new GameObject ().AddComponent<ShieldRotate> ();
		right.typeRotate = TypeRotate.Rotate_Right;
		Engine.Frames (60);
		Assert.Equal (-86, left.transform.localEulerAngles.z, 0);
		Assert.Equal (86, right.transform.localEulerAngles.z, 0);

		Main.StartEffectWin ();
		Assert.Equal (1, Main.transform.childCount);
		Engine.Frames (280);
		Assert.Equal (10, Main.transform.childCount);
		Engine.Frames (60);
		Assert.Equal (11, Main.transform.childCount);
	}
}
