/*
 * Fills a scene's labels with lives, level, score and coins from GameContex on Start, and leaves
 * for one of two scenes through buttons or the Escape key. An interstitial is shown here only
 * while GameContex.admodShowReadyScene is true, and Start clears that flag after asking to show
 * it.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using PriraDor;

public class ReadyScene : MonoBehaviour
{
    public UILabel numLifeCenter;
    public UILabel numLevelCenter;
    public UILabel numLevelTop;
    public UILabel numScoreTop;
    public UILabel numCoinTop;
	private static ReadyScene _instance;

	/// <summary>
	/// Searches the loaded scene on first use and caches the result; it returns null if the scene
	/// has no ReadyScene.
	/// </summary>
	public static ReadyScene Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<ReadyScene>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
        numLifeCenter.text = EncryptManager.getInstance().decode("QW4=") + GameContex.numLifes;
        numLevelCenter.text = EncryptManager.getInstance().decode("CGM=") + GameContex.curLevel;
        numLevelTop.text = EncryptManager.getInstance().decode("CGM=") + GameContex.curLevel;
        ChangeCoin();
        SetScore(GameContex.numScore);
        
        if (GameContex.admodShowReadyScene)
        {
        	ShowAdmob.Instance.ShowBigBanner();
			
        	GameContex.admodShowReadyScene = false;
        }
    }

    // Update is called once per frame
    void Update()
	{
        // GetKeyDown is true only on the frame the key goes down, so one press loads Home once.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
			Application.LoadLevel(EncryptManager.getInstance().decode("cSE+KQ=="));
        }
    }

    public void ButtonPlay()
	{
        SoundManager.PlayClickButton();
        // SoundManager loads its prefab on first use, so the click sound works even if no sound
        // was played earlier.
        Application.LoadLevel(EncryptManager.getInstance().decode("dC86Ig=="));
    }

    public void ButtonBack()
	{
        SoundManager.PlayClickButton();
		// Same decoded scene name as the Escape handler, so Back and Escape lead to the same
		// place.
		Application.LoadLevel(EncryptManager.getInstance().decode("cSE+KQ=="));
    }

    /// <summary>
    /// Chooses a decoded prefix by the size of Score, testing thresholds in rising order. Example:
    /// 42 fails &lt; 10 and passes &lt; 100, so it gets the second prefix. A score of 100000 or
    /// more gets the last one, and a negative score takes the first.
    /// </summary>
    public void SetScore(int Score)
	{
        if (Score <10)
		{
            numScoreTop.text = EncryptManager.getInstance().decode("CX5jfFg=") + Score;
            return;
        }
		if (Score <100)
		{
			numScoreTop.text = EncryptManager.getInstance().decode("CX5jfA==") + Score;
			return;
        }
		if (Score <1000)
		{
			numScoreTop.text = EncryptManager.getInstance().decode("CX5j") + Score;
			return;
        }
		if (Score <10000)
		{
			numScoreTop.text = EncryptManager.getInstance().decode("CX4=") + Score;
			return;
        }
		if (Score <100000)
		{
			numScoreTop.text = EncryptManager.getInstance().decode("CQ==") + Score;
			return;
        }
		numScoreTop.text = EncryptManager.getInstance().decode("") + Score;
    }
    public void ChangeCoin()
	{
        // Split at 10: a coin count of 7 gets the first prefix, and 10 or more gets the second.
        if (GameContex.numCoin < 10)
		{
            numCoinTop.text = EncryptManager.getInstance().decode("QW5j") + GameContex.numCoin;
        }

        else
            numCoinTop.text = EncryptManager.getInstance().decode("QW4=") + GameContex.numCoin;
    }
}
