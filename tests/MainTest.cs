/*
 * Tests of the main level scene. Each test starts from Play.Open, which resets the engine and
 * GameContex and loads the scene, then steps frames and checks MainScene's labels, timer, score
 * and coin counters and pause popup. GameContex is static and shared, so values set between Open
 * and the following Engine.Frame are what the scene's start-up shows, as the first test relies on.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MainTest
{
	/// <summary>
	/// Encoded text is passed through D before comparing, and the first test expects its decoded
	/// form in the console output of the first frame.
	/// </summary>
	const string InterstitialLoaded = "cS89KAQkcCAnKRoyTScnJQktdSEyKA0lGSslKQY1GTw2Lw0oTys3Yg==";

	[Fact]
	public void MainStartActivatesTheLevelAndFillsTheLabels ()
	{
		Open (MainLevel);
		GameContex.curLevel = 3;
		GameContex.numScore = 50;
		GameContex.numCoin = 12;
		// Setting timeScale to 0 beforehand lets the check below show that start-up sets it back
		// to 1.
		Time.timeScale = 0;
		// Output captures both console streams while the frame runs, so printed messages and
		// logged errors both count for the Contains check.
		string output = Output (Engine.Frame);
		Assert.True (Main.level3.activeSelf);
		Assert.False (Main.level1.activeSelf || Main.level2.activeSelf || Main.level4.activeSelf || Main.level11.activeSelf);
		Assert.Equal (D ("CGM=") + 3, Main.TextMap.text);
		Assert.Equal (D ("CX5jfA==") + 50, Main.textScore.text);
		Assert.Equal (D ("QW4=") + 12, Main.textCoin.text);
		Assert.Equal (1, Time.timeScale);
		Assert.Contains (D (InterstitialLoaded), output);
	}

	[Fact]
	public void LevelTimerCountsDownAndEndsTheLife ()
	{
		Open (MainLevel);
		// 61 frames take the timer down by one, to 199, and while isStopClick is set another 60
		// frames leave it there.
		Engine.Frames (61);
		Assert.Equal (199, Main.numTime);
		Assert.Equal (D ("") + 199, Main.textTime.text);
		Main.isStopClick = true;
		Engine.Frames (60);
		Assert.Equal (199, Main.numTime);

		Main.isStopClick = false;
		Main.numTime = 10;
		// isSupperMario is set so that losing the life at zero can be seen to clear it.
		GameContex.isSupperMario = true;
		Engine.Frames (60);
		Assert.Equal (9, Main.numTime);
		// Once the count is 9, the label turns red and grows, shown by the 1.56 x-scale.
		Assert.Equal (Color.red, Main.textTime.color);
		Assert.Equal (1.56f, Main.textTime.transform.localScale.x);
		Main.numTime = 1;
		Engine.Frames (60);
		// Running out of time with 6 lives leaves 5 and sends the game back to the ready scene.
		Assert.Equal (5, GameContex.numLifes);
		Assert.False (GameContex.isSupperMario);
		Assert.True (InScene (ReadyLevel));

		Open (MainLevel);
		// With no lives left, running out of time starts over: level 1, coins and score zeroed,
		// lives back to 6.
		GameContex.numLifes = 0;
		GameContex.curLevel = 2;
		GameContex.numScore = GameContex.numCoin = 5;
		Engine.Frame ();
		Main.numTime = 1;
		Engine.Frames (60);
		Assert.Equal ((1, 0, 0, 6), (GameContex.curLevel, GameContex.numCoin, GameContex.numScore, GameContex.numLifes));
		Assert.True (InScene (ReadyLevel));
	}

	[Fact]
	public void ScoreAddsAndItsFloatingTextRemovesItself ()
	{
		Open (MainLevel);
		Engine.Frame ();
		// The points go into GameContex, and a floating label is spawned as child 0 of
		// Ins_Obj_Parent.
		Main.InstanceTextScore (100, new Vector3 (1, 1));
		Assert.Equal (100, GameContex.numScore);
		Assert.Equal (D ("CX5j") + 100, Main.textScore.text);
		Transform text = Main.Ins_Obj_Parent.transform.GetChild (0);
		Assert.Equal (D ("") + 100, text.GetComponent<tk2dTextMesh> ().text);
		// The label drifts upward over 10 frames and is gone after another 60.
		Engine.Frames (10);
		Assert.True (text.position.y > 1);
		Engine.Frames (60);
		Assert.Equal (0, Main.Ins_Obj_Parent.transform.childCount);
	}

	[Fact]
	public void ThirtyCoinsGiveALife ()
	{
		Open (MainLevel);
		Engine.Frame ();
		GameContex.numCoin = 28;
		// 28 plus one shows 29. The next coin reaches 30, which resets coins to 0, adds a life (6
		// to 7), plays the 1-up sound and hangs a child on the coin label that is gone after 73
		// frames.
		Main.ChangeCoin (1);
		Assert.Equal (D ("QW4=") + 29, Main.textCoin.text);
		Main.ChangeCoin (1);
		Assert.Equal ((0, 7), (GameContex.numCoin, GameContex.numLifes));
		Assert.Equal (D ("QW5j") + 0, Main.textCoin.text);
		Assert.Equal (1, Main.textCoin.transform.childCount);
		Assert.True (Sound.sound1Up.isPlaying);
		Engine.Frames (73);
		Assert.Equal (0, Main.textCoin.transform.childCount);

		GameContex.numCoin = 29;
		// Adding 2 to 29 passes 30 without landing on it, so no life is added and the count reads
		// 31.
		Main.ChangeCoin (2);
		Assert.Equal ((31, 7), (GameContex.numCoin, GameContex.numLifes));
	}

	[Fact]
	public void PausePopupAndItsButtons ()
	{
		Open (MainLevel);
		GameContex.numScore = 200;
		GameContex.numCoin = 4;
		Engine.Frame ();
		// Holding Escape for 3 frames opens the popup, stops input, hides the move buttons and
		// sets timeScale to 0, and ButtonResume undoes each of these.
		Hold (KeyCode.Escape, 3);
		Assert.True (Main.popupPause.activeSelf && Main.isStopClick);
		Assert.False (Main.moveButton_Parent.activeSelf);
		Assert.Equal (0, Time.timeScale);
		var pause = Main.popupPause.GetComponent<PopupPause> ();
		pause.ButtonResume ();
		Assert.False (Main.popupPause.activeSelf || Main.isStopClick);
		Assert.True (Main.moveButton_Parent.activeSelf);
		Assert.Equal (1, Time.timeScale);

		Object.FindObjectOfType<MainButton> ().ButtonPause ();
		Assert.True (Main.popupPause.activeSelf && Main.isStopClick);
		Assert.Equal (0, Time.timeScale);

		// ButtonRestart rolls score and coins back to the 200 and 4 held when the level started,
		// and clears isShooting.
		Main.ChangeScore (500);
		Main.ChangeCoin (3);
		GameContex.isShooting = true;
		pause.ButtonRestart ();
		Engine.Frame ();
		Assert.Equal ((200, 4, false), (GameContex.numScore, GameContex.numCoin, GameContex.isShooting));
		Assert.True (InScene (MainLevel));

		GameContex.curLevel = 5;
		GameContex.numLifes = 2;
		GameContex.numScore = 300;
		// ButtonNewGame sets level 1, next level 2, lives 6 and score 0, whatever they were
		// before.
		Main.popupPause.GetComponent<PopupPause> ().ButtonNewGame ();
		Assert.Equal ((1, 2, 6, 0), (GameContex.curLevel, GameContex.nextLevel, GameContex.numLifes, GameContex.numScore));

		Engine.Frames (2);
		GameContex.isShield = true;
		Main.popupPause.GetComponent<PopupPause> ().ButtonHome ();
		Engine.Frame ();
		Assert.False (GameContex.isShield);
		Assert.True (InScene (ReadyLevel));

		// The main level and then the ready scene are loaded directly, two frames apart, so that
		// Btn_Reset can be called from the ready scene, where it loads the main level.
		Application.LoadLevel (D (MainLevel));
		Engine.Frames (2);
		Application.LoadLevel (D (ReadyLevel));
		Object.FindObjectOfType<MainButton> ().Btn_Reset (null);
		Engine.Frame ();
		Assert.True (InScene (MainLevel));
	}
}
