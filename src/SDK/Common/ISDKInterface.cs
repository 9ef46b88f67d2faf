/*
 * Declares interfaces without implementations: an ad listener with load, error and dismissal
 * callbacks taking a string parameter, clients for starting the SDK, interstitial and banner ads,
 * and an SDK listener receiving success or error strings.
 */
using System;

namespace SDK.Common{
	interface IAdListener
	{
		void onLoaded(String param);
		void onError(String param, String error);
		void onDismissed(String param);
	}
	interface SDKClient
	{
		void startSDK();
		void exitApp();
		void showTest(string str);
	}
	interface IntertitialAdClient
	{
		void setAdListener();
		void loadAds(String param);
		void loadAndShowAds(String param);
		void showAds(String param);
		void showTest(string str);
		void addDeviceTest(string str);
	}
	interface BannerAdClient{
		void showBanner(int position);
		void hideBanner();
	}
	interface ISDKListener
	{
		void onSuccess(String str);
		void onError(String str);
	}
}
