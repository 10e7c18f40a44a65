// Stand-in for the Unity Ads plug-in, UnityEngine.Advertisements: only the members that AdsManager
// calls. No ad service is reached: it is ready once initialized with a game id that is not empty,
// and a shown video is watched to its end unless a test set another result for the next show.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// The result of the next show, when a test sets it.
		public static ShowResult? nextResult;
		static string gameId;

		public static void Initialize(string id)
		{
			gameId = id;
		}

		public static bool IsReady(string placementId)
		{
			return !string.IsNullOrEmpty(gameId);
		}

		public static void Show()
		{
			Debug.Log("Unity Ads shows the default ad");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads shows " + placementId);
			ShowResult result = nextResult ?? ShowResult.Finished;
			nextResult = null;
			options.resultCallback?.Invoke(result);
		}
	}
}
