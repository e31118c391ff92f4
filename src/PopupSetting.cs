/*
 * Settings popup with a sound toggle and a music toggle, each stored as an int in PlayerPrefs. A
 * stored 1 picks one sprite for the button's first child and any other value picks the other.
 * Start shows the stored values, and each toggle handler flips its value, then reads it back to
 * update the sprite before calling PlayHomeBG.
 */
using UnityEngine;

public class PopupSetting : MonoBehaviour {

	public GameObject btn_sound;
	public GameObject btn_music;
	// Use this for initialization
	void Start () {
	
		// GetInt returns 0 for a missing key, so on first run both buttons show the sprite for the
		// non-1 case.
		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName =  EncryptManager.getInstance().decode("Wzp+Pwc0V2M8Kg4=");
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName =  EncryptManager.getInstance().decode("Wzp+Pwc0V2M8Ig==");
		}
		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("dDsgJQsXWCImKQ==")) == 1) {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName =  EncryptManager.getInstance().decode("Wzp+IR0yUC1+Iw4n");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("Wzp+IR0yUC1+IwY=");
		}

	}

	public void MusicButton()
	{
		// Flips between 1 and 2: 1 becomes 2, and any other value becomes 1, including an unset 0.
		// So the sequence runs 0 to 1, 1 to 2, 2 to 1.
		int num = PlayerPrefs.GetInt (EncryptManager.getInstance().decode("dDsgJQsXWCImKQ=="));
		if (num == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("dDsgJQsXWCImKQ=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("dDsgJQsXWCImKQ=="), 1);
		}
		PriraDor.SoundManager.PlayClickButton ();
		// Reading the value back from PlayerPrefs keeps the sprite in step with what was just
		// stored.
		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("dDsgJQsXWCImKQ==")) == 1) {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName =  EncryptManager.getInstance().decode("Wzp+IR0yUC1+Iw4n");
		} else {
			btn_music.transform.GetChild(0).GetComponent<UISprite>().spriteName =  EncryptManager.getInstance().decode("Wzp+IR0yUC1+IwY=");
		}
		PriraDor.SoundManager.PlayHomeBG ();
	}
	public void SoundButton()
	{
		int num = PlayerPrefs.GetInt (EncryptManager.getInstance().decode("aiEmIgwXWCImKQ=="));
		if (num == 1) {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("aiEmIgwXWCImKQ=="), 2);
		} else {
			PlayerPrefs.SetInt (EncryptManager.getInstance().decode("aiEmIgwXWCImKQ=="), 1);
		}
		PriraDor.SoundManager.PlayClickButton ();
		if (PlayerPrefs.GetInt (EncryptManager.getInstance().decode("aiEmIgwXWCImKQ==")) == 1) {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("Wzp+Pwc0V2M8Kg4=");
		} else {
			btn_sound.transform.GetChild(0).GetComponent<UISprite>().spriteName = EncryptManager.getInstance().decode("Wzp+Pwc0V2M8Ig==");
		}
		PriraDor.SoundManager.PlayHomeBG ();

		// Logs num, the value read before the toggle, not the new one.
		Debug.Log(EncryptManager.getInstance().decode("UCAnHwc0Vypz") + num);
	}
	public void BackButton()
	{
		PriraDor.SoundManager.PlayClickButton ();
		// Only hides the popup, because each toggle has already written its setting to
		// PlayerPrefs.
		gameObject.SetActive (false);
	}
	public void MoreGameButton()
	{
	}
	public void ButtonInvFB()
	{
		PriraDor.SoundManager.PlayClickButton ();
	}
}
