// Stand-in for Unity's UI: the Image and Text members that src/ calls.
using System;

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		float fill = 1;

		// Unity keeps the fill within 0 to 1.
		public float fillAmount {
			get {
				return fill;
			}
			set {
				fill = Math.Clamp (value, 0, 1);
			}
		}
	}

	public class Text : Component {
		public string text;
	}
}
