/*
 * Drives the bartender character through coroutines that pick a bottle or extra, return a bottle,
 * tilt it to pour, stop pouring, shake and drink. Each public entry point is called by
 * WineController. It checks the shared flags and the poured amount in _molWine, then starts a
 * coroutine that moves transforms frame by frame. Progress is reported back through
 * WineController.Instance, and sounds play through SoundController.Instance. Pouring needs a held
 * bottle, and shaking or drinking needs at least 3 seconds of pouring, so calls must come in the
 * order pick, pour, shake, drink.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarManController : MonoBehaviour {
		/// <summary>
		/// Set only by the first instance to wake; later instances leave it unchanged, so Instance
		/// keeps returning that first one.
		/// </summary>
		private static BarManController _instance;
		private Animator _myAnim;
		
		[Header("Object hand")]
		public Transform _rightHand;
		public Transform _leftHand;
		public Transform _poinToe;
		public Transform _CanhTay;
		public GameObject _toe;
		public Sprite _sprToe;
		public GameObject _water;
		
		[Header("Sprite Take Wine")]
		public List<Sprite> _listWineHand;
		public List<Transform> _wineTranform;
		
		private Transform _myTranform;
		//trang thai
		private bool _holdWine,_taking;
		/// <summary>
		/// Index of the last slot picked; TraRuou reads it to know where to put the held bottle
		/// back.
		/// </summary>
		private int _oldWine;
		/// <summary>
		/// Seconds spent pouring in total. Divided by 10 it gives the fill amount, so 10 seconds
		/// shows a full glass, and ChamTuu refuses to start once it passes 10.
		/// </summary>
		private float _molWine;
		
		[Header("Object fruit")]
		public GameObject _fruit;
		public GameObject _ice;
		public GameObject _info;
		public Transform _leftToe;
		public AudioSource WaterFall;
		private int _mute;
		
		//status
		private bool _shaked, _drank, _loz, _rot;
		public static BarManController Instance {
			get {
				return _instance;
			}
		}
		
		void Awake ()
		{
			if (_instance == null) {
				_instance = this;
			}
			
			Debug.Log(Application.systemLanguage.ToString());
		}
		// Use this for initialization
		void Start ()
		{
				init ();
		}
		
		void init ()
		{
				_myTranform = transform;

				_myAnim = GetComponent<Animator> ();
				// A nonzero stored "sound" value mutes PlaySound. A missing key reads as 0, so
				// sound is on by default.
				_mute = PlayerPrefs.GetInt ("sound");
		}

		void PlaySound (AudioClip clip)
		{
				if (_mute != 0) {
						return;
				}
				AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position);
		}
		
		/// <summary>
		/// Slots below 20 are bottles: the shelf copy is hidden and the bottle stays in hand. Slot
		/// 20 and above are extras that are dropped at _leftToe: exactly 20 uses _ice and anything
		/// higher uses _fruit.
		/// </summary>
		IEnumerator PickWine (int n)
		{
				// TraRuou clears _holdWine only when it finishes, so the loop below holds this
				// pick until the old bottle is back on the shelf.
				if (_holdWine) {
						StartCoroutine (TraRuou ());
				}
				
				while (_holdWine) {
						yield return null;
				}
				
				_oldWine = n;
				_taking = true;
				Transform _winePosition = _wineTranform [n];	
				Vector2 dir;

				// Mirrors the x scale so the character faces the target, and flips the aim vector
				// to match, so _rightHand.right points at the slot either way.
				if (_winePosition.position.x < _myTranform.position.x) {
						_myTranform.localScale = Vector3.one;
						dir = _rightHand.position - _winePosition.position;
				} else {
						_myTranform.localScale = new Vector3 (-1, 1, 1);
						dir = _winePosition.position - _rightHand.position;
				}
				_toe.GetComponent<SpriteRenderer> ().sprite = _sprToe;
				_rightHand.right = dir;	
				SoundController.Instance.PlaySound(SoundGame.TakeWine);
				while (Vector2.Distance (_poinToe.position, _winePosition.position) > 0.3f) {
						// The arm grows by 10 scale units per second, about 0.17 per frame at 60
						// fps, until the hand point is within 0.3 units of the slot.
						_CanhTay.localScale = new Vector3 (_CanhTay.localScale.x + Time.deltaTime * 10, 1, 1);
						_toe.transform.position = _poinToe.position;
						yield return null;
				}

				if (n < 20) {
						_winePosition.gameObject.SetActive (false);
				}
				
				_toe.GetComponent<SpriteRenderer> ().sprite = _listWineHand [n];
				// Retracts at 7 per second and stops once the scale is at or below 1.1, not at 1.
				while (_CanhTay.localScale.x > 1.1f) {
						_CanhTay.localScale = new Vector3 (_CanhTay.localScale.x - Time.deltaTime * 7, 1, 1);
						_toe.transform.position = _poinToe.position;
						yield return null;
				}
		
				if (n < 20) {
						_holdWine = true;
						WineController.Instance.ShowNameWine (n);
						// A local z below 315 degrees is set to -38, which Unity stores as 322.
						if (_rightHand.localEulerAngles.z < 315f) {
								_rightHand.localEulerAngles = new Vector3 (_rightHand.eulerAngles.x, _rightHand.eulerAngles.y, -38f);
						}
				} else {
						_holdWine = false;
						while (_leftHand.eulerAngles.z > 2f) {
								_leftHand.eulerAngles = new Vector3 (0, 0, _leftHand.eulerAngles.z - 1);	
								yield return null;
						}
						
						yield return new WaitForSeconds (0.2f);
				
						// Turns the right hand 1 degree per frame until its z is within 3 degrees
						// of 320.
						while (Mathf.Abs (_rightHand.eulerAngles.z - 320) > 3f) {
								_rightHand.eulerAngles = new Vector3 (0, 0, _rightHand.eulerAngles.z - 1);	
								yield return null;
						}
			
						_toe.GetComponent<SpriteRenderer> ().sprite = _sprToe;
						
						GameObject obj = n == 20 ? _ice : _fruit;
						
						obj.transform.position = _toe.transform.position;
						obj.SetActive (true);
						iTween.MoveTo (obj, _leftToe.position, 0.7f);
						// Waits 0.8 seconds so the 0.7 second move has finished before the object
						// is hidden.
						yield return new  WaitForSeconds (0.8f);
						obj.SetActive (false);
						SoundController.Instance.PlaySound(SoundGame.ChamDa);
						// The left hand rises 1 degree per frame to 45 degrees, while the right
						// hand turns 3 degrees per frame until it is within 3 degrees of 70.
						while (_leftHand.eulerAngles.z < 45f) {
								_leftHand.eulerAngles = new Vector3 (0, 0, _leftHand.eulerAngles.z + 1f);
								if (Mathf.Abs (_rightHand.eulerAngles.z - 70f) > 3f) {
										_rightHand.eulerAngles = new Vector3 (0, 0, _rightHand.eulerAngles.z + 3f);	
								}
						
								yield return null;
						}//ket thuc cham diu				
				}
				
				// Clearing _taking lets TakeWine accept the next pick.
				_taking = false;
				yield return null;
		}
		
		public void TakeWine (int n)
		{
				// Picks are ignored while an arm animation runs or once pouring, shaking or
				// drinking has begun. Nothing in this class clears _shaked or _drank, so after a
				// shake or a drink no further picks are taken.
				if (_taking || _shaked || _drank || _rot) {
						return;
				}
				StartCoroutine (PickWine (n));
		}
		
		/// <summary>
		/// Reaches back to slot _oldWine, shows the shelf copy again, restores the empty-hand
		/// sprite and retracts to scale 1. It then clears _holdWine, which PickWine and ShakeReady
		/// wait on.
		/// </summary>
		IEnumerator TraRuou ()
		{
				_taking = true;
				Transform _winePosition = _wineTranform [_oldWine];	
				Vector2 dir;
				
				if (_winePosition.position.x < _myTranform.position.x) {
						_myTranform.localScale = Vector3.one;
						dir = _rightHand.position - _winePosition.position;
				} else {
						_myTranform.localScale = new Vector3 (-1, 1, 1);
						dir = _winePosition.position - _rightHand.position;
				}
				
				_rightHand.right = dir;

				while (Vector2.Distance (_poinToe.position, _winePosition.position) > 0.3f) {
						_CanhTay.localScale = new Vector3 (_CanhTay.localScale.x + Time.deltaTime * 10, 1, 1);
						_toe.transform.position = _poinToe.position;
						yield return null;
				}
				
				_winePosition.gameObject.SetActive (true);
				_toe.GetComponent<SpriteRenderer> ().sprite = _sprToe;

				SoundController.Instance.PlaySound(SoundGame.PayWine);

				while (_CanhTay.localScale.x > 1) {
						_CanhTay.localScale = new Vector3 (_CanhTay.localScale.x - Time.deltaTime * 10, 1, 1);
						_toe.transform.position = _poinToe.position;
						yield return null;
				}				
				
				_holdWine = false;
				_taking = false;
		}
		
		IEnumerator RotRuou ()
		{
				// Tilts in three stages: left hand down, right hand to 320 degrees, bottle to 235
				// degrees. Each stage stops early if _rot is cleared.
				while (_rot && _leftHand.localEulerAngles.z > 5f) {
						_leftHand.localEulerAngles = new Vector3 (0f, 0f, _leftHand.localEulerAngles.z - 4f);
						yield return null;
				}
				
				while (_rot && Mathf.Abs (_rightHand.localEulerAngles.z - 320) > 3f) {
						_rightHand.localEulerAngles = new Vector3 (0f, 0f, _rightHand.localEulerAngles.z - 4);	
						yield return null;
				}
						
				// Snaps to the exact angle because the loop above stops anywhere within 3 degrees.
				_rightHand.localEulerAngles = new Vector3 (0f, 0f, 320);
				
				while (_rot && Mathf.Abs (_toe.transform.localEulerAngles.z - 235f) > 3f) {
						_toe.transform.localEulerAngles = new Vector3 (0f, 0, _toe.transform.localEulerAngles.z - 5);	
						yield return null;
				}
				
				_toe.transform.localEulerAngles = new Vector3 (0f, 0, 235);
				
				while (_rot) {
						_molWine += Time.deltaTime;
						// For example, after 4 seconds of pouring _molWine is 4 and the fill shows
						// 0.4.
						WineController.Instance.ShowWater (_molWine / 10);
						_water.SetActive (true);
						WaterFall.enabled = true;

						yield return null;
				}
				
		}
		
		public void ChamTuu ()
		{
				
				if (!_holdWine) {
						WineController.Instance.MustSelect ();
				}
				
				// MustSelect above only updates the message, so the same no-bottle case still has
				// to return here.
				if (!_holdWine || _molWine > 10f || _taking) {
						return;
				}
		
				_rot = true;
				StartCoroutine (RotRuou ());
				
		}
		/// <summary>
		/// Hides the stream right away, then turns the bottle and left hand back. If pouring
		/// resumes, the loops stop and the prompt is not restored.
		/// </summary>
		IEnumerator NgungRot ()
		{
				_water.SetActive (false);
				WaterFall.enabled = false;
				
				// Starting from 235 degrees, each frame adds 4 until the angle wraps past 360 and
				// reads 5 degrees or less.
				while (!_rot && Mathf.Abs (_toe.transform.localEulerAngles.z) > 5f) {
						_toe.transform.localEulerAngles = new Vector3 (0, 0, _toe.transform.localEulerAngles.z + 4);	
						yield return null;
				}

				while (!_rot && _leftHand.localEulerAngles.z < 45f) {
						_leftHand.localEulerAngles = new Vector3 (0f, 0f, _leftHand.localEulerAngles.z + 3f);
						yield return null;
				}
				
				if (!_rot) {
						WineController.Instance.Ask ();
				}
		}
		
		public void NgungChamTuu ()
		{
				if (!_holdWine) {
						return;
				}
				
				_rot = false;
				StartCoroutine (NgungRot ());
		}
		
		/// <summary>
		/// Returns the held bottle first and waits for _holdWine to clear before starting the shake
		/// animation.
		/// </summary>
		IEnumerator ShakeReady ()
		{
				StartCoroutine (TraRuou ());
                
				while (_holdWine) {
						yield return null;
				}
                
				_myAnim.enabled = true;
				_myAnim.Play ("Shake");
				_info.SetActive (false);
				_shaked = true;
		}
		
		IEnumerator SayRiu ()
		{
				yield return new WaitForSeconds(Random.Range(1f,2.5f));
				// The integer form of Random.Range excludes its maximum, so this plays one of
				// anim1 to anim5 after a delay of 1 to 2.5 seconds.
				_myAnim.Play("anim"+ Random.Range(1,6));
		}

		void SayRuou ()
		{
				StartCoroutine(SayRiu());
		}
		public void ShakeWine ()
		{
				if (!_holdWine && _molWine < 3) {
						WineController.Instance.MustSelect();
				}
				
				// Shaking needs at least 3 seconds of pouring and is refused once drinking has
				// happened.
				if (_molWine < 3 || _drank) {
						return;
				}
				
				// A held bottle is returned first through ShakeReady; with an empty hand, the
				// "shake" animator bool starts the shake at once.
				if (_holdWine) {
						StartCoroutine (ShakeReady ());
				} else {
						_myAnim.enabled = true;
						_myAnim.SetBool ("shake", true);
						_info.SetActive (false);
						_shaked = true;
				}
				
			
		}
		
		public void DropShake ()
		{

				if (_molWine < 3 || _drank) {
						return;
				}
				
				// Only clears the animator bool; _shaked stays set, so DrinkWine remains allowed.
				_myAnim.SetBool ("shake", false);
				
		}
		
		public void DrinkWine ()
		{
				// A shake always returns the bottle, so only a glass not yet poured asks for one.
				if (!_holdWine && _molWine < 3) {
						WineController.Instance.MustSelect();
				}
				// Drinking also needs a shake first, because _shaked is set only by ShakeWine or
				// ShakeReady.
				if (_molWine < 3 || !_shaked) {
						return;
				}
	
				_myAnim.Play ("ChamTuu");
       			_drank = true;
			 
		}
		
		private void ShowGameOver ()
		{
				
				WineController.Instance.ShowGameOver ();

		}
}
