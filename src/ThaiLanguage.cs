/*
 * On wake, replaces the sprites of six UI images with alternate versions when the system language
 * is Thai; otherwise the images keep the sprites they were given.
 */
using UnityEngine;
using UnityEngine.UI;

public class ThaiLanguage : MonoBehaviour {

		[Header("UI")]
		public Image imgPour;

		public Image imgShake,imgDrink,imgMoreGame,imgBackground,imgFrame;

		[Header("Sprite")]
		public Sprite spPour;
		public Sprite spShake,spDrink,spMoreGame,spBackground,spFrame;
		void Awake () {
			if (Application.systemLanguage.ToString().Equals("Thai")) {
					ChangeLangue();
			}
		}

		void ChangeLangue(){
			imgPour.sprite = spPour;
			imgShake.sprite = spShake;
			imgDrink.sprite = spDrink;
			imgMoreGame.sprite = spMoreGame;
			imgBackground.sprite = spBackground;
			imgFrame.sprite = spFrame;
		}
		
}
