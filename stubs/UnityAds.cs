// Stand-in for Unity Ads: no video ad is ever loaded here, so IsReady answers false
// unless a test sets ready; a video shown is printed and counted.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool ready;
		public static int shown;

		public static bool IsReady () => ready;

		public static void Show () {
			shown++;
			Console.WriteLine ("[video ad shown]");
		}
	}
}
