// Stand-in for the ad network's platform clients: no ad is fetched; loads and shows are kept and
// printed, and answered through the listener as the network would.
using System;
using System.Collections.Generic;
using SDK.Common;
using UnityEngine;

namespace AdNetwork {
	public class InterstitialClient : IntertitialAdClient {
		// Set only by a test's own call: every show then fails.
		public static bool failShows;
		IAdListener owner, listener;
		HashSet<String> loaded = new HashSet<String> ();

		internal InterstitialClient (IAdListener owner)
		{
			this.owner = owner;
		}

		public void setAdListener ()
		{
			listener = owner;
		}

		public void loadAds (String param)
		{
			loaded.Add (param);
			listener.onLoaded (param);
		}

		public void loadAndShowAds (String param)
		{
			loadAds (param);
			showAds (param);
		}

		// The player closes a shown ad at once.
		public void showAds (String param)
		{
			if (failShows || !loaded.Remove (param)) {
				listener.onError (param, "no ad to show");
				return;
			}
			Debug.Log ("Interstitial ad shows: " + param);
			listener.onDismissed (param);
		}

		public void showTest (string str)
		{
			Debug.Log (str);
		}

		public void addDeviceTest (string str)
		{
		}
	}

	public class BannerClient : BannerAdClient {
		public void showBanner (int position)
		{
			Debug.Log ("Banner shows at position " + position);
		}

		public void hideBanner ()
		{
			Debug.Log ("Banner hidden");
		}
	}
}
