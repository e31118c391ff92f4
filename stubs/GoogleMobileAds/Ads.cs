// Stand-in for Google Mobile Ads (an ad service, not rebuilt): LoadAd raises OnAdLoaded, after which the
// ad is loaded, or OnAdFailedToLoad when no ad unit id was given; Destroy unloads it; Show raises
// OnAdOpening (and OnAdStarted for the video), then OnAdClosed, and the ad is no longer loaded. No reward
// is ever granted.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public enum Gender { Unknown, Male, Female }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		public class Builder
		{
			public Builder AddTestDevice (string deviceId) => this;
			public Builder AddKeyword (string keyword) => this;
			public Builder SetGender (Gender gender) => this;
			public Builder SetBirthday (DateTime birthday) => this;
			public Builder TagForChildDirectedTreatment (bool tag) => this;
			public Builder AddExtra (string key, string value) => this;
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class Ad
	{
		bool loaded;
		protected string adUnitId;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request)
		{
			if (string.IsNullOrEmpty (adUnitId)) {
				OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
				return;
			}
			loaded = true;
			OnAdLoaded?.Invoke (this, EventArgs.Empty);
		}

		public void Destroy () => loaded = false;

		public bool IsLoaded () => loaded;

		public void Show ()
		{
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			loaded = false;
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		public BannerView (string adUnitId, AdSize size, AdPosition position) => this.adUnitId = adUnitId;
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd (string adUnitId) => this.adUnitId = adUnitId;
	}

	public class RewardBasedVideoAd : Ad
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public void LoadAd (AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			LoadAd (request);
		}
	}
}
