// Stand-in for the Google Mobile Ads (AdMob) plug-in, GoogleMobileAds.Api: only the members that
// AdsManager calls. No ad service is reached: an ad whose ad unit id is not empty loads, an empty id
// fails to load, and showing a loaded ad raises its events in order.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			Debug.Log("MobileAds initialized for " + appId);
		}
	}

	public enum Gender
	{
		Male
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition
	{
		Bottom
	}

	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		// The targeting is only carried to the ad service, which this stand-in does not reach.
		public class Builder
		{
			public Builder AddTestDevice(string deviceId)
			{
				return this;
			}

			public Builder AddKeyword(string keyword)
			{
				return this;
			}

			public Builder SetGender(Gender gender)
			{
				return this;
			}

			public Builder SetBirthday(DateTime birthday)
			{
				return this;
			}

			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment)
			{
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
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

	// What the banner, the interstitial and the rewarded video share: loading and its events.
	public abstract class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;
		protected string adUnitId;
		protected bool loaded;

		protected void Load(string id)
		{
			adUnitId = id;
			loaded = !string.IsNullOrEmpty(id);
			if (loaded)
			{
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			}
			else
			{
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
			}
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// A loaded ad opens once; it is then no longer loaded.
		protected bool Open()
		{
			if (!loaded)
			{
				return false;
			}
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			return true;
		}

		protected void Close()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load(adUnitId);
		}

		public void Show()
		{
			Debug.Log("Banner " + adUnitId + " shown");
		}

		public void Hide()
		{
			Debug.Log("Banner " + adUnitId + " hidden");
		}
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load(adUnitId);
		}

		public void Show()
		{
			if (Open())
			{
				Close();
			}
		}
	}

	public class RewardBasedVideoAd : Ad
	{
		public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Load(adUnitId);
		}

		// The video is watched to its end, so it always rewards.
		public void Show()
		{
			if (Open())
			{
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
				Close();
			}
		}
	}
}
