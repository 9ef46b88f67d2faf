/*
 * Runs the title scene. It shows Thai artwork when the system language is Thai, shows a banner,
 * and preloads an interstitial ad under the "play_game" key. A tap, or a call to PlayGame, is
 * ignored until Ready sets _isReady. After that it sets the animator's "VaoGame" bool, and VaoGame
 * then zooms the camera in. After the zoom, a loaded ad is shown and dismissing it loads GamePlay;
 * if no ad has loaded, GamePlay loads at once. Escape quits.
 */
using UnityEngine;
using System.Collections;
using System;
using SDK.Api;

public class StartGame : MonoBehaviour {

		private Animator myAnim;
		private bool _isReady;
		private InterstitialAdControl interAdControl;
		private bool isLoadedPlayGame;

		public GameObject imgFrame,imgTapToStart;
		public Sprite spTapToStart,spFrame,spEnFrame;
		BannerAdControl bannerAdControl;
		void Awake()
		{
				if (Application.systemLanguage.ToString().Equals("Thai")) {
						imgFrame.GetComponent<SpriteRenderer>().sprite = spFrame;
						imgTapToStart.GetComponent<SpriteRenderer>().sprite = spTapToStart;
				}
	
		}
		void Start ()
		{
				myAnim = GetComponent<Animator> ();
				
				interAdControl = new InterstitialAdControl();
				interAdControl.setAdListener();
				interAdControl.AdLoaded += HandleAdLoaded;
				interAdControl.AdError += HandleAdError;
				interAdControl.AdDismissed += HandleAdDismissed;
				interAdControl.loadAds("play_game");
				
				bannerAdControl = new BannerAdControl();
				bannerAdControl.showBanner(2);
		}
		
		public void HandleAdLoaded(object sender, AdListenerEventAgr args){
			if (args.param == "play_game") {
				isLoadedPlayGame = true;
			}
		}

		public void HandleAdError(object sender, AdListenerEventAgr args) {
			// The scene only loads here if the ad had already loaded. If loading itself failed,
			// isLoadedPlayGame stays false and ZoomIn loads the scene instead.
			if (args.param == "play_game" && isLoadedPlayGame) {
					bannerAdControl.hideBanner();
					Application.LoadLevel("GamePlay");	
			}
		}


		public void HandleAdDismissed(object sender, AdListenerEventAgr args) {
			
			// Every path to GamePlay hides the banner first, because showBanner was called in
			// Start.
			if (args.param == "play_game") {
				bannerAdControl.hideBanner();
				Application.LoadLevel("GamePlay");	
			}
		}

		void Update ()
		{
				if (Input.GetMouseButtonDown (0) && _isReady) {		
						myAnim.SetBool ("VaoGame", true);
				}
		
				
				
				if (Input.GetKeyDown (KeyCode.Escape)) {
						Application.Quit ();	
				}
		
		}
		
		public void PlayGame ()
		{

				if (_isReady) {		
						myAnim.SetBool ("VaoGame", true);
				}
		}
		
		public void MoreTurtles ()
		{

				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gameone");
		}
		
		public void MorePeppa ()
		{
				
				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gametwo");
		}

		
		void Ready ()
		{
				_isReady = true;
		}

		void VaoGame ()
		{
				StartCoroutine(ZoomIn());
		}

		IEnumerator ZoomIn(){
				float size = 3.6f;

				// Shrinks the orthographic size by 1 per second from 3.6 to 2, which takes about
				// 1.6 seconds.
				while(size > 2)
				{
						size -= Time.deltaTime;
						Camera.main.orthographicSize = size;
						yield return null;
				}
				
					// If the ad is shown, the scene change waits for HandleAdDismissed, or for
					// HandleAdError if showing fails.
					if(isLoadedPlayGame){
							interAdControl.showAds("play_game");
						} else {
							bannerAdControl.hideBanner();
							Application.LoadLevel("GamePlay");	
				}
		}

}
