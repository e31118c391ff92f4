/*
 * Button handlers for the in-game pause popup, each playing the click sound first. Resume closes
 * the popup and lets play continue, while Restart, New Game and Home reset the power-up flags in
 * GameContex before loading a scene.
 */
using UnityEngine;

public class PopupPause : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ButtonResume()
	{
		MainScene.Instance.isStopClick = false;
		MainScene.Instance.moveButton_Parent.SetActive (true);
		PriraDor.SoundManager.PlayClickButton ();
		gameObject.SetActive (false);
		// Restores normal game speed when play continues.
		Time.timeScale = 1f;
	}
	public void ButtonRestart()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// Puts back the coin and score that MainScene held at level start, dropping whatever was
		// earned in this attempt; lives and level stay as they are.
		GameContex.numCoin = MainScene.Instance.numCoinStartLV;
		GameContex.numScore = MainScene.Instance.numScoreStartLV;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode("dC86Ig=="));
	}
	public void ButtonNewGame()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// A new game starts from level 1 with 6 lives, next level 2, and zero score and coins.
		GameContex.numLifes = 6;
		GameContex.curLevel = 1;
		GameContex.nextLevel = 2;
		GameContex.numScore = 0;
		GameContex.numCoin = 0;
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode("dC86Ig=="));
	}
	public void ButtonHome()
	{
		PriraDor.SoundManager.PlayClickButton ();
		GameContex.isSupperMario = false;
		GameContex.isShooting = false;
		GameContex.isShield = false;
		Application.LoadLevel (EncryptManager.getInstance().decode("aysyKBE="));
	}
}
