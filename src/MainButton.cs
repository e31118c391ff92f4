/*
 * Handles in-game buttons. Reset loads a level by a decoded name. Pause opens MainScene's pause
 * popup and stops time, guarded by isStopClick.
 */
using UnityEngine;

public class MainButton : MonoBehaviour 
{

	void Start () 
	{
	
	}

	public void Btn_Reset(tk2dButton button_)
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("dC86Ig=="));
	}
	public void ButtonPause()
	{
		PriraDor.SoundManager.Pause ();
		if(!MainScene.Instance.isStopClick)
		{
			MainScene.Instance.popupPause.SetActive(true);
			MainScene.Instance.moveButton_Parent.SetActive(false);
			MainScene.Instance.isStopClick = true;
			Time.timeScale = 0;
		}
	}
}
