// The host's part, in Unity's place: builds the StartGame and GamePlay scenes from the game's
// components with their inspector fields set, runs the frames on the engine stand-in and feeds the
// player's input, one command a line from standard input. Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Host for the example and the tests. Main feeds standard input to Do one line at a time; Start
/// registers the two scene builders and loads the menu; Do turns one command into engine frames and
/// then prints a status line.
/// </summary>
public static class Program {
	/// <summary>
	/// Do accepts these words as public methods of the StartGame component while the menu scene is
	/// loaded. Any other word prints this list instead of calling anything.
	/// </summary>
	static string[] menuButtons = { "PlayGame", "MoreTurtles", "MorePeppa" };
	/// <summary>
	/// Do accepts these words as public methods of WineController in any scene other than
	/// StartGame.
	/// </summary>
	static string[] gameButtons = { "PickWine", "ChamTuu", "NgungChamTuu", "ShakingWine", "DropShake", "DrinkWine", "BackToMenu", "ReplayGame", "MoreGame", "Rate" };

	// Usage: [sound N], the saved preference (1 mutes); then wait S, tap, key Escape, a button
	// NAME [N], or quit.
	public static void Main (string[] args)
	{
		// Only exactly two arguments are read, and int.Parse throws on a non-number. The
		// preference is stored before Start, so it is already set when the first scene is built.
		if (args.Length == 2 && args [0] == "sound") {
			PlayerPrefs.SetInt ("sound", int.Parse (args [1]));
		}
		Start ();
		string line;
		// The loop stops at end of input, at a "quit" line, or once Application.Quit has set
		// Engine.quit. Engine.quit is checked before the next line is read, so a command that
		// quits ends the loop.
		while (!Engine.quit && (line = Console.ReadLine ()) != null && line != "quit") {
			Do (line);
		}
	}

	public static void Start ()
	{
		// Engine.Load clears every live object and calls the builder registered under the scene's
		// name, so each load builds the scene afresh.
		Engine.scenes ["StartGame"] = BuildMenu;
		Engine.scenes ["GamePlay"] = BuildGame;
		// This reset lets Start run again after a quit, as each test's constructor does.
		Engine.quit = false;
		Engine.Load ("StartGame");
	}

	public static void Do (string line)
	{
		// Runs of spaces are dropped, so a blank line does nothing and prints no status.
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		if (words [0] == "wait") {
			// Seconds become whole frames of Time.deltaTime; with 0.02 s a frame, "wait 2.1" runs
			// 105 frames. The invariant culture reads "2.1" the same under any UI culture, and a
			// missing number throws.
			for (int i = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / Time.deltaTime); i > 0; i--) {
				Engine.Frame ();
			}
		} else if (words [0] == "tap") {
			// A tap is one frame with Input.mouse set before Update runs; Engine.Frame clears it
			// when that frame ends.
			Engine.Frame (() => Input.mouse = true);
		} else if (words [0] == "key") {
			// Enum.Parse throws on any name KeyCode lacks.
			Engine.Frame (() => Input.key = Enum.Parse<KeyCode> (words [1]));
		} else {
			MonoBehaviour target = Engine.scene == "StartGame" ? Object.FindObjectOfType<StartGame> () : Object.FindObjectOfType<WineController> ();
			string[] buttons = Engine.scene == "StartGame" ? menuButtons : gameButtons;
			if (!buttons.Contains (words [0])) {
				Console.WriteLine ("No button " + words [0] + " here: " + string.Join (", ", buttons));
				return;
			}
			// The remaining words become int arguments, so "PickWine 2" calls PickWine(2). An
			// argument count that does not fit the method makes Invoke throw.
			object[] number = words.Skip (1).Select (n => (object)int.Parse (n)).ToArray ();
			// The call runs as the frame's press step, after pending Start calls and before
			// Update, where a UI click would land.
			Engine.Frame (() => target.GetType ().GetMethod (words [0]).Invoke (target, number));
		}
		// Every command that gets this far prints one status line, and the tests read the last
		// one.
		Console.WriteLine (Status ());
	}

	// What the player sees: the scene, the message while it shows, the glass's fill and the score.
	static string Status ()
	{
		// The game parts are added only while a WineController is live; Load empties the object
		// list, so in the menu the search finds nothing.
		string status = Engine.scene;
		WineController wine = Object.FindObjectOfType<WineController> ();
		if (wine != null) {
			if (wine._txtMess.gameObject.activeSelf) {
				status += " | " + wine._txtMess.text;
			}
			// The fill is printed with two invariant decimals, so 0.2 prints as "glass 0.20".
			status += " | glass " + wine._water.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture);
			if (wine._objOver.activeSelf) {
				status += " | " + wine._txtScore.text;
			}
		}
		return status;
	}

	static void BuildMenu ()
	{
		// Camera.main finds this camera. The menu test expects a size of 3.6 before the tap and
		// about 2 after the zoom.
		new GameObject ("Main Camera").AddComponent<Camera> ().orthographicSize = 3.6f;
		GameObject menu = new GameObject ("StartGame");
		// The first clip is entered at Start and calls Ready 2 s later. Setting the bool VaoGame
		// enters the second clip, which calls VaoGame after 0.5 s, on every script of this object.
		Animator anim = menu.AddComponent<Animator> ();
		anim.AddClip ("Intro", null, 2, "Ready");
		anim.AddClip ("VaoGame", "VaoGame", 0.5f, "VaoGame");
		StartGame start = menu.AddComponent<StartGame> ();
		start.spEnFrame = Art ("spEnFrame");
		start.imgFrame = Shown ("imgFrame", start.spEnFrame).gameObject;
		start.imgTapToStart = Shown ("imgTapToStart", Art ("TapToStart")).gameObject;
		start.spFrame = Art ("spFrame");
		start.spTapToStart = Art ("spTapToStart");
	}

	static void BuildGame ()
	{
		new GameObject ("Main Camera").AddComponent<Camera> ().orthographicSize = 3.6f;
		GameObject body = new GameObject ("BarMan");
		Animator anim = body.AddComponent<Animator> ();
		// The animator is left disabled, but Engine.Frame calls Start whatever enabled says, so it
		// still enters Idle, its first clip.
		anim.enabled = false;
		anim.AddClip ("Idle");
		// The bool "shake" enters Shake, which calls SayRuou 0.5 s later. ChamTuu has no bool, so
		// only Play reaches it; it calls ShowGameOver after 1 s.
		anim.AddClip ("Shake", "shake", 0.5f, "SayRuou");
		anim.AddClip ("ChamTuu", null, 1, "ShowGameOver");
		// The clips anim1 to anim5 have no bool and no message.
		for (int i = 1; i <= 5; i++) {
			anim.AddClip ("anim" + i);
		}
		BarManController barMan = body.AddComponent<BarManController> ();
		// The arm's art faces left: the hand point lies one unit out along the forearm's -x.
		barMan._rightHand = Place ("rightHand", body.transform, 0.4f, 0.6f);
		barMan._CanhTay = Place ("CanhTay", barMan._rightHand, 0, 0);
		barMan._poinToe = Place ("poinToe", barMan._CanhTay, -1, 0);
		barMan._leftHand = Place ("leftHand", body.transform, -0.4f, 0.6f);
		// The left hand is turned 45 degrees about z.
		barMan._leftHand.localEulerAngles = new Vector3 (0, 0, 45);
		barMan._sprToe = Art ("toe");
		barMan._toe = Shown ("toe", barMan._sprToe).gameObject;
		barMan._water = Hidden ("water");
		barMan._ice = Hidden ("ice");
		barMan._fruit = Hidden ("fruit");
		barMan._info = new GameObject ("info");
		// leftToe has no parent, so its numbers are world coordinates. The ice and fruit test
		// expects both items to end within 0.01 of it.
		barMan._leftToe = Place ("leftToe", null, -0.8f, -0.2f);
		barMan.WaterFall = new GameObject ("WaterFall").AddComponent<AudioSource> ();
		barMan.WaterFall.enabled = false;
		WineController wine = new GameObject ("WineController").AddComponent<WineController> ();
		// These are 22 names split at spaces. Index i names shelf transform i and hand sprite i,
		// so 2 is Rum, 15 is Sambuca, 20 is Ice and 21 is Fruit.
		wine._nameWine = "Vodka Gin Rum Tequila Whisky Brandy Cognac Vermouth Campari Absinthe Sake Soju Baileys Kahlua Amaretto Sambuca Ouzo Grappa Cointreau Midori Ice Fruit".Split (' ').ToList ();
		// 0 to 9 on the shelf left of him, 10 to 19 right of him, 20 the ice and 21 the fruit.
		barMan._wineTranform = new List<Transform> ();
		barMan._listWineHand = new List<Sprite> ();
		for (int i = 0; i < 22; i++) {
			// For example, i = 2 gives -4 + 2 * 0.3 = -3.4, and i = 15 gives 1.3 + 5 * 0.3 = 2.8;
			// the bottles stand at y 2, and ice and fruit at y -1.
			float x = i < 20 ? (i < 10 ? -4 : 1.3f) + i % 10 * 0.3f : i == 20 ? -1.6f : 1.6f;
			barMan._wineTranform.Add (Place (wine._nameWine [i], null, x, i < 20 ? 2 : -1));
			barMan._listWineHand.Add (Art (wine._nameWine [i] + " in hand"));
		}
		wine._contentMess = new GameObject ("contentMess");
		wine._txtMess = new GameObject ("txtMess", wine._contentMess.transform).AddComponent<Text> ();
		wine._ly = Hidden ("ly");
		wine._water = new GameObject ("glass", wine._ly.transform).AddComponent<Image> ();
		// The fill starts at 0; the UI stub's Image otherwise starts at 1.
		wine._water.fillAmount = 0;
		wine._objOver = Hidden ("objOver");
		wine._txtScore = new GameObject ("txtScore", wine._objOver.transform).AddComponent<Text> ();
		wine.package = "com.example.bartender";
		SoundController sound = new GameObject ("SoundController").AddComponent<SoundController> ();
		// The audio stub prints "PlayClipAtPoint" with the clip's name, so these names are what
		// the tests search for.
		sound._takeWine = new AudioClip { name = "TakeWine" };
		sound._payWine = new AudioClip { name = "PayWine" };
		sound._chamDa = new AudioClip { name = "ChamDa" };
		ThaiLanguage thai = new GameObject ("ThaiLanguage").AddComponent<ThaiLanguage> ();
		// Button names each object "img" plus the name and gives it art of that name; the Thai
		// test expects the sp sprites to replace these.
		thai.imgPour = Button ("Pour");
		thai.imgShake = Button ("Shake");
		thai.imgDrink = Button ("Drink");
		thai.imgMoreGame = Button ("MoreGame");
		thai.imgBackground = Button ("Background");
		thai.imgFrame = Button ("Frame");
		thai.spPour = Art ("spPour");
		thai.spShake = Art ("spShake");
		thai.spDrink = Art ("spDrink");
		thai.spMoreGame = Art ("spMoreGame");
		thai.spBackground = Art ("spBackground");
		thai.spFrame = Art ("spFrame");
	}

	static Sprite Art (string name)
	{
		return new Sprite { name = name };
	}

	static SpriteRenderer Shown (string name, Sprite sprite)
	{
		SpriteRenderer renderer = new GameObject (name).AddComponent<SpriteRenderer> ();
		renderer.sprite = sprite;
		return renderer;
	}

	static Image Button (string name)
	{
		Image image = new GameObject ("img" + name).AddComponent<Image> ();
		image.sprite = Art (name);
		return image;
	}

	/// <summary>
	/// The object is deactivated at once, so Engine.Frame skips its Update until something
	/// activates it.
	/// </summary>
	static GameObject Hidden (string name)
	{
		GameObject o = new GameObject (name);
		o.SetActive (false);
		return o;
	}

	/// <summary>
	/// With a null parent, x and y are world coordinates. Under a parent, they are scaled and
	/// turned by the parent.
	/// </summary>
	static Transform Place (string name, Transform parent, float x, float y)
	{
		Transform t = new GameObject (name, parent).transform;
		t.localPosition = new Vector3 (x, y, 0);
		return t;
	}
}
