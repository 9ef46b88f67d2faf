using System;
using SDK.Common;

namespace SDK.Api{
	/// <summary>
	/// The game's interstitial ads: drives the platform client and raises what it answers as
	/// AdLoaded, AdError or AdDismissed, with the placement as param.
	/// </summary>
	public class InterstitialAdControl : IAdListener
	{
		private IntertitialAdClient client;
		public event EventHandler<AdListenerEventAgr> AdLoaded;
		public event EventHandler<AdListenerEventAgr> AdError;
		public event EventHandler<AdListenerEventAgr> AdDismissed;

		public InterstitialAdControl()
		{
			client = new AdNetwork.InterstitialClient(this);
		}

		public void setAdListener()
		{
			client.setAdListener();
		}

		public void loadAds(String param)
		{
			client.loadAds(param);
		}

		public void showAds(String param)
		{
			client.showAds(param);
		}

		public void loadAndShowAds(String param)
		{
			client.loadAndShowAds(param);
		}

		void IAdListener.onLoaded(String param)
		{
			Raise(AdLoaded, param);
		}

		void IAdListener.onError(String param, String error)
		{
			Raise(AdError, param);
		}

		void IAdListener.onDismissed(String param)
		{
			Raise(AdDismissed, param);
		}

		void Raise(EventHandler<AdListenerEventAgr> handler, String param)
		{
			if (handler != null) {
				handler(this, new AdListenerEventAgr { param = param });
			}
		}
	}
}
