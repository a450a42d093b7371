// Stand-in for Unity Ads, which can't be had here: an initialized service is ready and "shows" a
// video ad by printing a line.
namespace UnityEngine.Advertisements {

	public static class Advertisement {
		static bool initialized;

		public static void Initialize (string gameId, bool testMode) { initialized = true; }
		public static bool isReady () { return initialized; }
		public static void Show () { Debug.Log ("Unity Ads: video ad shows"); }
	}
}
