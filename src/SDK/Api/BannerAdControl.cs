using System;
using SDK.Common;

namespace SDK.Api{
	/// <summary>
	/// The game's banner: shows and hides it through the platform client.
	/// </summary>
	public class BannerAdControl
	{
		private BannerAdClient client = new AdNetwork.BannerClient();

		public void showBanner(int position)
		{
			client.showBanner(position);
		}

		public void hideBanner()
		{
			client.hideBanner();
		}
	}
}
