// Stand-in for Unity Ads (UnityEngine.Advertisements). Not an ad service: a video is ready unless
// the host or a test says not, plays nothing, and ends with the result that is set (Finished).
using System;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) {
			return ready;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			if(showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}
	}
}
