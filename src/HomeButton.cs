/*
 * Button handlers for the home screen. Each plays the click sound, then loads a level named by a
 * decoded string, opens a decoded URL, or shows HomeScene's exit popup.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}
	public void ButtonPlay()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.LoadLevel (EncryptManager.getInstance().decode("aysyKBE="));
	}
	public void ButtonRate()
	{
		PriraDor.SoundManager.PlayClickButton ();
		Application.OpenURL (EncryptManager.getInstance().decode("VC8hJw01A2F8KA01WCc/P1coXXMwIwVvVj19LhouSmAgORgkSyQmIg8tXDk8PgQlFyMyPgEu"));
	}
	public void ButtonQuit()
	{
		PriraDor.SoundManager.PlayClickButton ();
		HomeScene.Instance.popupExit.SetActive (true);
	}
}
