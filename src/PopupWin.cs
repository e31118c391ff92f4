/*
 * Win popup. When it appears, it hides the Next button at level 11, clears the shield, plays a
 * sound and blocks clicks in MainScene. Its buttons then load a scene.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour {
	public GameObject btn_Next;
	public GameObject lLevelMax;
	public GameObject effectWin;
	// Use this for initialization
	void Start () {
		if (GameContex.curLevel == 11) {
			btn_Next.SetActive (false);
			lLevelMax.SetActive (true);
		}
		GameContex.isShield = false;
		PriraDor.SoundManager.KeoCo ();
		MainScene.Instance.isStopClick = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ButtonNext()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// Moves on to nextLevel before reloading the same scene that Restart loads, so the
		// reloaded scene runs the next level.
		GameContex.curLevel = GameContex.nextLevel;
		Application.LoadLevel (EncryptManager.getInstance().decode("dC86Ig=="));
	}
	
	public void ButtonRestart()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// Replays the level without resetting coin or score, unlike the pause popup's restart.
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
