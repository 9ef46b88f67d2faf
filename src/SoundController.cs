/*
 * Plays one of three clips at this object's position for a SoundGame value, unless the stored
 * "sound" setting is nonzero. Callers reach it through Instance, which is set by the first
 * instance to wake.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {
	private static SoundController _instance;
	int _mute;
	public AudioClip _takeWine;
	public AudioClip _payWine;
	public AudioClip _chamDa;
		public static SoundController Instance
		{
			get
			{
				return _instance;
			}
		}
		void Awake()
		{
				if (_instance == null) {
						_instance = this;
				}
				// The mute flag is read once, on wake, so a later change to the setting does not
				// affect this instance.
				_mute = PlayerPrefs.GetInt ("sound");
	
		}
		// Update is called once per frame
		void Update ()
		{
		}

		public void PlaySound(SoundGame s)
		{				
				if (_mute !=0) {
						return;
				}
				// Any value without a case falls through to default and plays nothing.
				switch (s) {
				case SoundGame.TakeWine:
					AudioSource.PlayClipAtPoint (_takeWine, transform.position);
						break;
				case SoundGame.PayWine:
					AudioSource.PlayClipAtPoint (_payWine, transform.position);
						break;
				case SoundGame.ChamDa:
					AudioSource.PlayClipAtPoint (_chamDa, transform.position);
						break;
				default:
						break;
				}

		}
}
