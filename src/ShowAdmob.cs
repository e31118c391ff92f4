/*
 * Wraps Google Mobile Ads for a top banner, an interstitial and a rewarded video, all on one
 * object that survives scene loads. Awake keeps the first instance and destroys later copies.
 * Start hooks logging handlers onto the rewarded-video object and requests the first interstitial.
 * Each closed interstitial triggers a new request, so ShowBigBanner normally finds one ready.
 * Banners and rewarded videos load only when their Request methods are called, and createAdRequest
 * builds every request.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour {
	
	//--- Show 320x50 banner
	private BannerView bannerView;

	// --- Show 320x480 banner
	private InterstitialAd interstitial;

	//--- Show Advertisement Video
	public RewardBasedVideoAd rewardBasedVideo;

	/// <summary>
	/// Set in the inspector like interUnitId; RequestShowSmallBanner passes whatever value it holds.
	/// </summary>
	public string banerUnitId; 
	/// <summary>
	/// Read by RequestShowBigBanner on every request, including the ones made from
	/// HandleInterstitialClosed.
	/// </summary>
	public string interUnitId;

	private static ShowAdmob mInstance = null;

	/// <summary>
	/// Before Awake has run, falls back to a scene search; afterwards it returns the object that
	/// Awake kept.
	/// </summary>
	public static ShowAdmob Instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = FindObjectOfType<ShowAdmob>();
			}
			return mInstance;
		}
	}
	
	void Awake ()
	{
		// A copy that arrives with a later scene finds mInstance already set and removes its own
		// GameObject, so only the first one survives.
		if (mInstance)
		{
			Destroy(gameObject);
		}	
		else
		{
			mInstance = this;
			// Keeps the loaded interstitial and its event hookups alive across
			// Application.LoadLevel calls, such as those made by ReadyScene.
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start ()
	{
		// RequestRewardBasedVideo and ShowRewardBasedVideo both use this field, so they depend on
		// Start having run first.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		// Starts loading the first interstitial at launch, so one can be ready by the time
		// ShowBigBanner is called.
		RequestShowBigBanner ();
	}

	void Update () {
	}

	//--- Show 320x50 banner
	public void RequestShowSmallBanner()
	{
		// Each call builds a new BannerView in place of the previous one, which is destroyed.
		if (bannerView != null) bannerView.Destroy();
		bannerView = new BannerView(banerUnitId, AdSize.SmartBanner, AdPosition.Top);
		bannerView.OnAdLoaded += HandleAdLoaded;
		bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
		bannerView.OnAdOpening += HandleAdOpened;
		bannerView.OnAdClosed += HandleAdClosed;
		bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

		// Loading is asynchronous, and the outcome arrives through HandleAdLoaded or
		// HandleAdFailedToLoad.
		bannerView.LoadAd(createAdRequest ());
	}

	//--- Show 320x480 banner
	public void RequestShowBigBanner()
	{
		// Builds a new InterstitialAd each call; an interstitial can be shown only once, so
		// HandleInterstitialClosed requests the next one.
		interstitial = new InterstitialAd(interUnitId);
		
		interstitial.OnAdLoaded += HandleInterstitialLoaded;
		interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
		interstitial.OnAdOpening += HandleInterstitialOpened;
		interstitial.OnAdClosed += HandleInterstitialClosed;
		interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

		// Returns at once; if ShowBigBanner runs before HandleInterstitialLoaded fires, it finds
		// IsLoaded false.
		interstitial.LoadAd(createAdRequest ());
	}

	/// <summary>
	/// Builds a fresh request on each call, shared by all three ad kinds. It adds the simulator and
	/// one more test device, a keyword, targeting values and one extra key/value pair, with each
	/// string decoded by EncryptManager.
	/// </summary>
	private AdRequest createAdRequest()
	{
		return new AdRequest.Builder()
			.AddTestDevice(AdRequest.TestDeviceSimulator)
			.AddTestDevice(EncryptManager.getInstance().decode("CX9hf1x0D3lrdSkDegoWClhwC31neV52AXcSDisFfAg="))  // My test device.
			.AddKeyword(EncryptManager.getInstance().decode("Xi8+KQ=="))
			.SetGender(Gender.Male)
			.SetBirthday(new DateTime(1985, 1, 1))
			.TagForChildDirectedTreatment(false)
			.AddExtra(EncryptManager.getInstance().decode("WiE/IxoeWyk="), EncryptManager.getInstance().decode("AAxgfC4H"))
			.Build();
	}
	
	/// <summary>
	/// --- Show Advertisement Video
	/// </summary>
	public void RequestRewardBasedVideo()
	{
		// Unlike the other two ad kinds, this unit id is decoded on each call rather than read
		// from an inspector field.
		string adUnitId = EncryptManager.getInstance().decode("cAAACToVZg8dCDoOcAoMHi0WeBwXEyoAagsXEz4IfQscEykFZhsdBTwecAoMBC0TfA==");
	
		// The result is reported through the handlers hooked up in Start; ShowRewardBasedVideo
		// plays only after HandleRewardBasedVideoLoaded has fired.
		rewardBasedVideo.LoadAd(createAdRequest(), adUnitId);
	}

	/// <summary>
	/// Shows the interstitial if it is loaded, and otherwise only prints a message. It requests no
	/// new ad itself, leaving that to Start and HandleInterstitialClosed.
	/// </summary>
	public void ShowBigBanner()
	{
		//--- Show 320x480 banner
		if (interstitial.IsLoaded()) 
		{
			interstitial.Show();
		}
		
		else 
		{
			print(EncryptManager.getInstance().decode("cCAnKRoyTScnJQktGScgbAYuTW4hKQklQG4qKRxv"));
		}
	}

	public void ShowSmallBanner()
	{
		//--- Show 320x50 banner
		bannerView.Show();
	}

	/// <summary>
	/// Same check as ShowBigBanner, applied to the rewarded video loaded by
	/// RequestRewardBasedVideo.
	/// </summary>
	public void ShowRewardBasedVideo()
	{
		//--- Show Advertisement Video
		if (rewardBasedVideo.IsLoaded()) 
		{
			rewardBasedVideo.Show();
		} 
		
		else 
		{
			print(EncryptManager.getInstance().decode("ayskLRolGSwyPw0lGTg6KA0uGS83bAEyGSA8OEgzXC83NUg4XDp9"));
		}
	}
	
	#region Các hàm sự kiện

	#region Sự kiện của banner 320x50
	/// <summary>
	/// The banner handlers only print messages; HandleAdFailedToLoad also appends the failure text
	/// from args.Message.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkeCofIwklXCpzKR4kVzpzPg0iXCclKQxv"));
	}

	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkfy86IA0lbSEBKQskUDg2DQxhXDg2IhxhSyswKQE3XCpzOwE1UW4+KRsyWCk2dkg=") + args.Message);
	}

	public void HandleAdOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkeCocPA0vXCpzKR4kVzpzPg0iXCclKQw="));
	}
	
	void HandleAdClosing(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkeCoQIAcyUCA0bA03XCAnbBokWis6Og0l"));
	}

	public void HandleAdClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkeCoQIAcyXCpzKR4kVzpzPg0iXCclKQw="));
	}

	public void HandleAdLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkeCofKQ41eD4jIAEiWDo6IwZhXDg2IhxhSyswKQE3XCo="));
	}
	#endregion

	#region Sự kiện của banner 320x480
	public void HandleInterstitialLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQktdSEyKA0lGSslKQY1GTw2Lw0oTys3Yg=="));
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQktfy86IA0lbSEfIwklGSslKQY1GTw2Lw0oTys3bB8oTSZzIQ0ySi80KVJh") + args.Message);
	}

	public void HandleInterstitialOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQktdj42Ig0lGSslKQY1GTw2Lw0oTys3"));
	}

	void HandleInterstitialClosing(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQkteiI8PwEvXm42Og0vTW4hKQskUDg2KA=="));
	}

	public void HandleInterstitialClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQkteiI8Pw0lGSslKQY1GTw2Lw0oTys3"));
		// Each close starts the next load, so interstitials keep reloading for the life of this
		// object.
		RequestShowBigBanner();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkcCAnKRoyTScnJQktdSs1OCkxSSI6Lwk1UCE9bA03XCAnbBokWis6Og0l"));
	}
	#endregion
	
	#region Sự kiện của Advertise Video
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2IyQuWCo2KEgkTys9OEgzXC02JR4kXWA="));
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2Iy4gUCI2KDwudSEyKEgkTys9OEgzXC02JR4kXW4kJRwpGSM2PxsgXitpbA==") + args.Message);
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2IycxXCA2KEgkTys9OEgzXC02JR4kXQ=="));
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2Izs1WDwnKQxhXDg2IhxhSyswKQE3XCo="));
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2IystVj02KEgkTys9OEgzXC02JR4kXQ=="));
	}

	/// <summary>
	/// Reads the reward's type and amount and only prints them; nothing is granted to the player in
	/// this method.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		// amount is a double, so it may print with a fraction such as 2.5; a decoded separator
		// joins it to the type.
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2IzokTi8hKA0lGSslKQY1GTw2Lw0oTys3bA4uS24=") + amount.ToString() + EncryptManager.getInstance().decode("GQ==") + type);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
	{
		print(EncryptManager.getInstance().decode("cS89KAQkayskLRoley8gKQwXUCo2IyQkXzoSPBgtUC0yOAEuV242Og0vTW4hKQskUDg2KA=="));
	}
	#endregion

	#endregion Các hàm sự kiện
}
