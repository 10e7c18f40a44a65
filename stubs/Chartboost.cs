// Stand-in for the Chartboost plug-in, ChartboostSDK: only the members that AdsManager calls. No ad
// service is reached: a shown rewarded video is watched to its end.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		string name;

		CBLocation(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void showInterstitial(CBLocation location)
		{
			Debug.Log("Chartboost shows an interstitial at " + location);
		}

		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("Chartboost shows a rewarded video at " + location);
			didCompleteRewardedVideo?.Invoke(location, 1);
		}
	}
}
