// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service that is not
// rebuilt here: an ad is always ready unless a test's own call says otherwise, and every video
// runs to its end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static bool notReady;

		// For tests only: whether an ad is ready to show.
		public static void SetReadyForTest(bool ready) { notReady = !ready; }

		public static bool IsReady() { return !notReady; }

		public static void Show(string placementId, ShowOptions options) {
			Debug.Log("ad shown: " + placementId);
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
