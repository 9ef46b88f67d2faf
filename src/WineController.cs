/*
 * Serves as the gameplay UI hub. Button handlers forward to BarManController.Instance, and the
 * bartender calls back to change the message text, the fill image and the game-over panel. The
 * prompt text is chosen once on wake from the system language. Interstitial ads are requested by
 * key ("game_over", "back_to_menu"). The load, error and dismiss handlers use one flag per key to
 * decide whether to show the score panel or go back to the StartGame scene.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using SDK.Api;


public class WineController : MonoBehaviour {
		private static WineController _instance;
		
		public List<string> _nameWine;
		
		[Header("Ui Message")]
		public GameObject _contentMess;
		public Text _txtMess;
		public GameObject _ly;
		
		public Image _water;
		
		private bool _pour, _shake, _drink;
	
		public GameObject _objOver;
		public Text _txtScore;
		public string package;
		private string _message;
		private InterstitialAdControl interAdControl;
		private bool isLoadedBackToMenu;
		private bool isLoadedGameOver;
		private BannerAdControl bannerAdControl;
		/// <summary>
		/// Set only by the first instance to wake, so BarManController always calls back into that
		/// one.
		/// </summary>
		public static WineController Instance {
				get {
						return _instance;
				}
		}
		
		// Use this for initialization
		void Awake ()
		{
				if (_instance == null) {
						_instance = this;
				}
				
				if (Application.systemLanguage.ToString().Equals("Thai")) {
						// Stored so that Ask can restore the prompt after a bottle name or a
						// warning has replaced it.
						_message = "สิ่งที่คุณจะเพิ่ม";
				} else {
						_message = "What will you add?";
				}
				_txtMess.text = _message;
					
		}

		public void PickWine (int n)
		{
				BarManController.Instance.TakeWine (n);
		}

		public void ShowNameWine (int n)
		{
				_txtMess.gameObject.SetActive (true);
				_ly.SetActive (false);
				// n indexes _nameWine directly, so the list needs an entry for every bottle slot
				// below 20.
				_txtMess.text = _nameWine [n];
		}
		
		public void MustSelect ()
		{
				// This warning stays in English whatever the system language is.
				_txtMess.text = "Please select the drink first";
		}
		

		public void ShowWater (float n)
		{
				_txtMess.gameObject.SetActive (false);
				_ly.SetActive (true);
				// n is _molWine divided by 10, from RotRuou; Image.fillAmount keeps it within 0 to
				// 1.
				_water.fillAmount = n;
		}
		
		public void Ask ()
		{
				_txtMess.gameObject.SetActive (true);
				_ly.SetActive (false);
				_txtMess.text = _message;
		}
		
		public void ChamTuu ()
		{
				BarManController.Instance.ChamTuu ();
		}
		
		public void NgungChamTuu ()
		{
				BarManController.Instance.NgungChamTuu ();
		}
		
		public void ShakingWine ()
		{
				BarManController.Instance.ShakeWine ();		
		}
		
		public void DropShake ()
		{
				BarManController.Instance.DropShake ();
		}
		
		public void DrinkWine ()
		{
				BarManController.Instance.DrinkWine ();	
		}
		
		public void ShowGameOver ()
		{
				interAdControl.loadAndShowAds("game_over");
				_txtScore.text = "Score " + Random.Range (500, 200);
				_objOver.SetActive (true);
				

		}
		
		public void BackToMenu ()
		{
				// Check ads to show
				bannerAdControl.hideBanner();
				interAdControl.loadAndShowAds("back_to_menu");
				Application.LoadLevel ("StartGame");
		}
		
		public void MoreGame ()
		{
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.gamethree");
		}
		
		public void ReplayGame ()
		{
				bannerAdControl.hideBanner();
				Application.LoadLevel ("GamePlay");
		}
		
		public void Rate ()
		{
				Application.OpenURL ("https://play.google.com/store/apps/details?id=" + package);
		}

		/// <summary>
		/// The ad and banner controls are created here, after Awake, so any handler that uses them
		/// needs Start to have run first.
		/// </summary>
		void Start(){
			interAdControl = new InterstitialAdControl();
			interAdControl.setAdListener();
			interAdControl.AdLoaded += HandleAdLoaded;
			interAdControl.AdError += HandleAdError;
			interAdControl.AdDismissed += HandleAdDismissed;
			bannerAdControl = new BannerAdControl();
			bannerAdControl.showBanner(2);
		}

		public void HandleAdLoaded(object sender, AdListenerEventAgr args){			
			if (args.param == "back_to_menu") {
				isLoadedBackToMenu = true;
			}
			
			if (args.param == "game_over") {
				isLoadedGameOver = true;
			}
		}
		
		public void HandleAdError(object sender, AdListenerEventAgr args) {			
			Debug.Log("Chay vao Error ");
			// An error leads to navigation only if that key's ad had loaded; a load failure leaves
			// the flag false and does nothing here.
			if (args.param == "back_to_menu" && isLoadedBackToMenu) {
					bannerAdControl.hideBanner();
					Application.LoadLevel("StartGame");	
					Debug.Log("Back to menu");
			}
			
			if (args.param == "game_over" && isLoadedGameOver) {
					_txtScore.text = "Score " + Random.Range (500, 200);
					_objOver.SetActive (true);
					Debug.Log("Gameover");
			}
		}

		
		public void HandleAdDismissed(object sender, AdListenerEventAgr args) {			
			Debug.Log("Vua Chay Vao Dismiss");
			// Dismissing the ad moves on for its key without checking the loaded flags.
			if (args.param == "back_to_menu") {
					bannerAdControl.hideBanner();
					Application.LoadLevel("StartGame");	
					Debug.Log("Called back to menu");
			} 
			
			if (args.param == "game_over") {
					_txtScore.text = "Score " + Random.Range (500, 200);
					_objOver.SetActive (true);
					Debug.Log("Called Gameover");
			}
		}
		
		
		void Update(){
			if (Input.GetKeyDown (KeyCode.Escape)) {
					 // Check ads to show
					bannerAdControl.hideBanner();
					interAdControl.loadAndShowAds("back_to_menu");
					Application.LoadLevel ("StartGame");	
			}
		}
		
	
	
}
