/*
 * Runs a level. Start snapshots coins and score, restores timeScale, redraws the counters, starts
 * a coroutine by a decoded name, activates the level object for GameContex.curLevel and requests a
 * banner ad. Other scripts reach its camera transforms, popups and isStopClick through Instance.
 * Pause and timeout set isStopClick, and ChangeTime checks it to freeze the clock. ChangeScore and
 * ChangeCoin update the GameContex totals and their labels, with 30 coins turning into a life.
 * ChangeTime counts down from 200 and at zero costs a life and loads a level, resetting the run
 * once lives drop below zero.
 */
using UnityEngine;
using System.Collections;

public class MainScene : MonoBehaviour 
{
	public Transform cameraObj;
	public Transform postLeftCamera;
	public Transform postRightCamera;
	public GameObject textCoinAdd_obj;
	public GameObject spriteCoinAdd_obj;
	public UILabel textScore;
	public UILabel textCoin;
	public UILabel TextMap;
	public UILabel textTime;
	/// <summary>
	/// These are the seconds left. ChangeTime sets the value to 200 when it starts.
	/// </summary>
	public int numTime;

	/// <summary>
	/// Pause, Escape and timeout set this flag. While it is true, ChangeTime stops counting down
	/// and both pause paths do nothing.
	/// </summary>
	public bool isStopClick = false;

	public GameObject bulletEnemy4;
	public LayerMask mask_HeadTrigger;
	public LayerMask mask_DefaultMap;
	public LayerMask layerEnemy;

	public GameObject popupPause;
	public GameObject popupWin;
	public GameObject popupLose;

	public GameObject moveButton_Parent;

	public ETCButton btn_PlayerLeft;
	public ETCButton btn_PlayerRight;
	public ETCButton btn_PlayerJump;
	public ETCButton btn_PlayerDown;
	public ETCButton btn_PlayerShoot;

	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;

	/// <summary>
	/// These hold the coin and score totals as they stood when the level began, copied in Start.
	/// </summary>
	public int numCoinStartLV;
	public int numScoreStartLV;

	public bool readyHead = true;

	public bool isPlayerLeft;
	public bool isPlayerRight;
	public bool isPlayerJump;
	public bool isPlayerShoot;

	public GameObject Ins_Obj_Parent;

	public GameObject effectWinObj;

	public GameObject effectAnItem;

	public GameObject s1Up;

	private static MainScene _instance;
	/// <summary>
	/// Finds and caches the scene's MainScene on first use. The item controllers read camera
	/// transforms through it in Awake.
	/// </summary>
	public static MainScene Instance{ get { if (_instance == null) _instance = GameObject.FindObjectOfType<MainScene> (); return _instance; } }
	void Start () 
	{
		numCoinStartLV = GameContex.numCoin;
		numScoreStartLV = GameContex.numScore;

		// Restores normal time, because pausing sets timeScale to 0 and that value survives scene
		// loads.
		Time.timeScale = 1;
		// Adding zero only redraws both labels from the GameContex totals.
		ChangeScore (0);
		ChangeCoin (0);

		TextMap.text = EncryptManager.getInstance().decode("CGM=") + GameContex.curLevel;

		StartCoroutine (EncryptManager.getInstance().decode("eiYyIg8kbSc+KQ=="));
		SetLevel ();

		ShowAdmob.Instance.RequestShowBigBanner ();
	}
	void SetLevel()
	{
		// Only levels 1 to 11 have an object. Any other curLevel activates none.
		if (GameContex.curLevel == 1) 
		{
			level1.SetActive(true);
		}
		else if (GameContex.curLevel == 2) 
		{
			level2.SetActive(true);
		}
		else if (GameContex.curLevel == 3) 
		{
			level3.SetActive(true);
		}
		else if (GameContex.curLevel == 4) 
		{
			level4.SetActive(true);
		}
		else if (GameContex.curLevel == 5) 
		{
			level5.SetActive(true);
		}
		else if (GameContex.curLevel == 6) 
		{
			level6.SetActive(true);
		}
		else if (GameContex.curLevel == 7) 
		{
			level7.SetActive(true);
		}
		else if (GameContex.curLevel == 8) 
		{
			level8.SetActive(true);
		}
		else if (GameContex.curLevel == 9) 
		{
			level9.SetActive(true);
		}
		else if (GameContex.curLevel == 10) 
		{
			level10.SetActive(true);
		}
		else if (GameContex.curLevel == 11) 
		{
			level11.SetActive(true);
		}
	}

	void Update () 
	{
		// Like ButtonPause, this sets isStopClick, so the check keeps it from running again while
		// the key is held.
		if (Input.GetKey (KeyCode.Escape) && !isStopClick) 
		{
			PriraDor.SoundManager.Pause();
			popupPause.SetActive(true);
			moveButton_Parent.SetActive(false);
			isStopClick = true;
			Time.timeScale = 0;
		}
	}

	public void InstanceTextScore(int numScoreAdd,Vector3 posIns)
	{
		// posIns is set while the object has no parent, so it acts as a world position. Assigning
		// the parent afterward keeps that world position.
		GameObject CoinIns = (GameObject)Instantiate (textCoinAdd_obj, Vector3.zero, Quaternion.identity);
		CoinIns.GetComponent<tk2dTextMesh>().text = EncryptManager.getInstance().decode("") +  numScoreAdd;
		Transform ins_trans = CoinIns.transform;

		ins_trans.localPosition = posIns;
		
		ins_trans.parent = Ins_Obj_Parent.transform;

		ChangeScore (numScoreAdd);
	}
	public void ChangeScore(int scoreAdd)
	{
		GameContex.numScore = GameContex.numScore + scoreAdd;
		// Picks one of six decoded prefixes by magnitude. For example, 7 takes the first, 42 the
		// second and 150000 the last. A negative score falls in the first branch.
		if (GameContex.numScore < 10) 
		{
			textScore.text = EncryptManager.getInstance().decode("CX5jfFg=") + GameContex.numScore;
		}
		else if (GameContex.numScore < 100) 
		{
			textScore.text = EncryptManager.getInstance().decode("CX5jfA==") + GameContex.numScore;
		}
		else if (GameContex.numScore < 1000) 
		{
			textScore.text = EncryptManager.getInstance().decode("CX5j") + GameContex.numScore;
		}
		else if (GameContex.numScore < 10000) 
		{
			textScore.text = EncryptManager.getInstance().decode("CX4=") + GameContex.numScore;
		}
		else if (GameContex.numScore < 100000) 
		{
			textScore.text = EncryptManager.getInstance().decode("CQ==") + GameContex.numScore;
		}
		else
		{
			textScore.text = EncryptManager.getInstance().decode("") + GameContex.numScore;
		}
	}
	public void ChangeCoin(int coinAdd)
	{
		GameContex.numCoin = GameContex.numCoin + coinAdd;
		textCoin.text = EncryptManager.getInstance().decode("") + GameContex.numCoin;
		if (GameContex.numCoin < 10) 
		{
			textCoin.text = EncryptManager.getInstance().decode("QW5j") + GameContex.numCoin;
		}
		else
		{
			textCoin.text = EncryptManager.getInstance().decode("QW4=") + GameContex.numCoin;
		}

		// Only an exact total of 30 turns coins into a life: the one-up object appears under the
		// coin label for 1.2 s and coins reset to 0. An add that moves the total from 28 to 33
		// does not match this test.
		if (GameContex.numCoin == 30) 
		{
			PriraDor.SoundManager.Sound1Up();

			GameObject Ins_oneUp = (GameObject)Instantiate(s1Up,Vector3.zero, Quaternion.identity);
			Ins_oneUp.transform.parent = textCoin.transform;
			Ins_oneUp.transform.localPosition = Vector3.zero;

			StartCoroutine(Destroy_OneUp(Ins_oneUp));

			GameContex.numCoin = 0;
			GameContex.numLifes ++;
			textCoin.text = EncryptManager.getInstance().decode("QW5j") + GameContex.numCoin;
		}

	}
	/// <summary>
	/// WaitForSeconds uses scaled time, so a pause delays this removal.
	/// </summary>
	IEnumerator Destroy_OneUp(GameObject obj)
	{
		yield return new WaitForSeconds (1.2f);
		Destroy (obj);
	}
	IEnumerator ChangeTime()
	{
		numTime = 200;
		while (true) 
		{
			yield return new WaitForSeconds(1f);
			// The label is redrawn every second, but the count only drops while isStopClick is
			// false. When timeScale is 0, the wait never completes.
			if(!isStopClick)numTime--;
			textTime.text = EncryptManager.getInstance().decode("") + numTime;

			if(numTime < 10)
			{
				textTime.color = Color.red;
				textTime.transform.localScale = new Vector3(1.56f,1.56f);
			}
			// At zero the level ends: input is blocked, a life is lost and three flags are
			// cleared. Going from 0 lives to -1 shows an ad and resets level, coins, score and
			// lives to 6 before the level load.
			if(numTime <= 0)
			{
				isStopClick = true;
				GameContex.numLifes--;
				GameContex.isSupperMario = false;
				GameContex.isShooting = false;
				GameContex.isShield = false;

				if(GameContex.numLifes < 0)
				{
					ShowAdmob.Instance.ShowBigBanner();
					GameContex.curLevel = 1;
					GameContex.numCoin = 0;
					GameContex.numScore = 0;
					GameContex.numLifes = 6;
				}
				Application.LoadLevel (EncryptManager.getInstance().decode("aysyKBE="));
				break;
			}
		}
	}

	/// <summary>
	/// Spawns one effect at the scene's origin right away and starts a further coroutine by a
	/// decoded name.
	/// </summary>
	public void StartEffectWin()
	{
		StartCoroutine (EncryptManager.getInstance().decode("eCo3CQ4nXC0nGwEv"));

		GameObject Ins_winEffect = (GameObject)Instantiate (effectWinObj, Vector3.zero, Quaternion.identity);
		Transform coin_ins_trans = Ins_winEffect.transform;
		coin_ins_trans.parent = transform;
		coin_ins_trans.localPosition = Vector3.zero;
	}
	IEnumerator AddEffectWin ()
	{
		int numeffect = 0;

		while (true) 
		{
			yield return new WaitForSeconds (0.5f);
			numeffect ++;
			GameObject Ins_winEffect = (GameObject)Instantiate (effectWinObj, Vector3.zero, Quaternion.identity);
			Transform coin_ins_trans = Ins_winEffect.transform;
			coin_ins_trans.parent = transform;
			// Integer Random.Range excludes its maximum, so x falls in -3.0 to 2.9 and y in 1.2 to
			// 2.7.
			coin_ins_trans.localPosition = new Vector3(Random.Range(-30,30) / 10f,Random.Range(12,28) / 10f,0);

			// The loop stops after ten effects, spawned one every 0.5 s.
			if(numeffect >= 10)break;
		}
	}
}
