/*
 * Drives the example host through its scenes with the same command lines a player would type,
 * capturing everything printed, and checks the status lines, printed lines and component state.
 * Each test's constructor points Console output at a fresh writer, sets an English UI culture,
 * sets the sound preference to 0 and turns ad failures off, then calls Program.Start. Those values
 * are static and carry over from test to test, so every test starts again from the menu. Play
 * clears the capture first, so it returns only what its own commands printed; Screen keeps just
 * the final status line of that output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Plays the game as the example starts it: its scenes, the engine stand-in's frames and the same
/// input, reading what it prints.
/// </summary>
public class GameTests {
	/// <summary>
	/// The 2.1 s wait outlasts the menu's 2 s Intro clip before Ready, so the tap counts. The 2.2 s
	/// that follow let the menu reach GamePlay, as the first test checks.
	/// </summary>
	static readonly string[] ToGame = { "wait 2.1", "tap", "wait 2.2" };
	StringWriter printed = new StringWriter ();

	public GameTests ()
	{
		// Engine.Print, Debug.Log and the status lines all write to the console, so they all end
		// up in printed.
		Console.SetOut (printed);
		CultureInfo.CurrentUICulture = new CultureInfo ("en-US");
		PlayerPrefs.SetInt ("sound", 0);
		AdNetwork.InterstitialClient.failShows = false;
		Program.Start ();
	}

	string Play (params string[] lines)
	{
		printed.GetStringBuilder ().Clear ();
		foreach (string line in lines) {
			Program.Do (line);
		}
		return printed.ToString ();
	}

	// The last status line.
	string Screen (params string[] lines)
	{
		// Trim drops the trailing newline, so Last is the final status line rather than an empty
		// string.
		return Play (lines).Trim ().Split ('\n').Last ();
	}

	// From the menu to a glass of Rum poured for the seconds given, bottle still in hand.
	string Pour (float seconds)
	{
		Play (ToGame);
		// Bottle 2 is Rum in the name list Program builds.
		return Screen ("PickWine 2", "wait 2", "ChamTuu", "wait " + seconds, "NgungChamTuu", "wait 1.5");
	}

	static T Find<T> () where T : Component
	{
		return Object.FindObjectOfType<T> ();
	}

	[Fact]
	public void MenuIgnoresTapsBeforeReadyThenZoomsShowsTheAdAndLoadsTheGame ()
	{
		Camera camera = Camera.main;
		// A tap 1 s in comes before Ready, so the scene and the camera size stay as they were.
		Assert.Equal ("StartGame", Screen ("wait 1", "tap", "wait 3"));
		Assert.Equal (3.6f, camera.orthographicSize);
		string shown = Play ("tap", "wait 2.2");
		// After the later tap, the zoom brings the size from 3.6 to between 1.95 and 2.
		Assert.InRange (camera.orthographicSize, 1.95f, 2);
		Assert.Contains ("Interstitial ad shows: play_game", shown);
		Assert.Equal ("GamePlay", Engine.scene);
	}

	[Fact]
	public void LinksOpenTheStorePages ()
	{
		string menu = Play ("MoreTurtles", "MorePeppa");
		Play (ToGame);
		string game = Play ("MoreGame", "Rate");
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.gameone", menu);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.gametwo", menu);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=com.example.gamethree", game);
		Assert.Contains ("OpenURL https://play.google.com/store/apps/details?id=" + Find<WineController> ().package, game);
	}

	[Fact]
	public void PickedBottleLeavesTheShelfAndGoesBackForTheNext ()
	{
		Play (ToGame);
		BarManController barMan = Find<BarManController> ();
		// A second pick while the first is under way is not taken: the status still names Rum and
		// bottle 15 stays on its shelf.
		Assert.Equal ("GamePlay | Rum | glass 0.00", Screen ("PickWine 2", "PickWine 15", "wait 2"));
		Assert.False (barMan._wineTranform [2].gameObject.activeSelf);
		Assert.True (barMan._wineTranform [15].gameObject.activeSelf);
		// Picking 15 afterwards hides it and brings bottle 2 back onto its shelf.
		Assert.Equal ("GamePlay | Sambuca | glass 0.00", Screen ("PickWine 15", "wait 3"));
		Assert.True (barMan._wineTranform [2].gameObject.activeSelf);
		Assert.False (barMan._wineTranform [15].gameObject.activeSelf);
	}

	[Fact]
	public void IceAndFruitGoIntoTheGlass ()
	{
		Play (ToGame);
		BarManController barMan = Find<BarManController> ();
		string added = Play ("PickWine 20", "wait 5", "PickWine 21", "wait 5");
		// Splitting on the line gives one piece more than the number of times it appears, so 3
		// pieces means the sound played twice.
		Assert.Equal (2, added.Split ("PlayClipAtPoint ChamDa").Length - 1);
		foreach (GameObject item in new[] { barMan._ice, barMan._fruit }) {
			Assert.True (Vector2.Distance (item.transform.position, barMan._leftToe.position) < 0.01f);
			Assert.False (item.activeSelf);
		}
	}

	[Fact]
	public void PourNeedsABottleAndFillsATenthASecond ()
	{
		Play (ToGame);
		Assert.Equal ("GamePlay | Please select the drink first | glass 0.00", Screen ("ChamTuu"));
		Image glass = Find<WineController> ()._water;
		Play ("PickWine 2", "wait 2", "ChamTuu", "wait 1");
		float before = glass.fillAmount;
		Play ("wait 2");
		// Two more seconds of pouring must add between 0.19 and 0.21, a tenth per second.
		Assert.InRange (glass.fillAmount - before, 0.19f, 0.21f);
		Assert.StartsWith ("GamePlay | What will you add? | glass 0.", Screen ("NgungChamTuu", "wait 1.5"));
	}

	[Fact]
	public void ShakeNeedsThreeSecondsOfPouringThenReturnsTheBottle ()
	{
		Pour (2);
		BarManController barMan = Find<BarManController> ();
		Animator anim = barMan.GetComponent<Animator> ();
		Play ("ShakingWine", "wait 1.5");
		// After only 2 s of pouring, ShakingWine leaves the animator in Idle.
		Assert.Equal ("Idle", anim.state);
		// After 3 s more of pouring, the same shake plays PayWine, puts bottle 2 back and enters
		// Shake.
		Play ("ChamTuu", "wait 3", "NgungChamTuu", "wait 1.5");
		string shaken = Play ("ShakingWine", "wait 1.5");
		Assert.Contains ("PlayClipAtPoint PayWine", shaken);
		Assert.True (barMan._wineTranform [2].gameObject.activeSelf);
		Assert.Equal ("Shake", anim.state);
	}

	[Fact]
	public void DrinkNeedsAShakeThenScoresAndEndsThePicking ()
	{
		Pour (4);
		// Drinking before a shake shows no score.
		Assert.DoesNotContain ("Score", Screen ("DrinkWine", "wait 2"));
		string over = Screen ("ShakingWine", "wait 2", "DrinkWine", "wait 2");
		Assert.DoesNotContain ("Please select the drink first", over);
		string score = over.Split (" | ").Last ();
		Assert.StartsWith ("Score ", score);
		// The score follows "Score " and lies between 201 and 500 after a 4 s pour.
		Assert.InRange (int.Parse (score.Substring (6)), 201, 500);
		// Once the game is over, picking a bottle plays no TakeWine.
		Assert.DoesNotContain ("TakeWine", Play ("PickWine 5", "wait 2"));
	}

	[Fact]
	public void LeavingLoadsTheScenesAndAnotherGameWorksAsTheFirst ()
	{
		Play (ToGame);
		Assert.Equal ("GamePlay | Rum | glass 0.00", Screen ("PickWine 2", "wait 2"));
		// ReplayGame loads GamePlay afresh, so the glass is back at 0.00 and the opening question
		// shows.
		Assert.Equal ("GamePlay | What will you add? | glass 0.00", Screen ("ReplayGame", "wait 0.1"));
		Assert.Equal ("GamePlay | Rum | glass 0.00", Screen ("PickWine 2", "wait 2"));
		// Escape in GamePlay goes back to the menu; in the menu it quits and sets Engine.quit.
		Assert.Equal ("StartGame", Screen ("key Escape"));
		Play (ToGame);
		Assert.Equal ("StartGame", Screen ("BackToMenu"));
		Assert.Contains ("Quit", Play ("key Escape"));
		Assert.True (Engine.quit);
	}

	[Fact]
	public void ThaiSystemsGetTheThaiArtAndQuestion ()
	{
		// The culture is set before Start, so Application.systemLanguage reads Thai when the
		// scenes are built.
		CultureInfo.CurrentUICulture = new CultureInfo ("th-TH");
		Program.Start ();
		StartGame menu = Find<StartGame> ();
		Assert.Same (menu.spFrame, menu.imgFrame.GetComponent<SpriteRenderer> ().sprite);
		Assert.Same (menu.spTapToStart, menu.imgTapToStart.GetComponent<SpriteRenderer> ().sprite);
		Assert.Equal ("GamePlay | สิ่งที่คุณจะเพิ่ม | glass 0.00", Screen (ToGame));
		ThaiLanguage thai = Find<ThaiLanguage> ();
		Assert.Equal (new[] { thai.spPour, thai.spShake, thai.spDrink, thai.spMoreGame, thai.spBackground, thai.spFrame },
			new[] { thai.imgPour, thai.imgShake, thai.imgDrink, thai.imgMoreGame, thai.imgBackground, thai.imgFrame }.Select (i => i.sprite));
	}

	[Fact]
	public void SoundPreferenceMutesEveryClip ()
	{
		PlayerPrefs.SetInt ("sound", 1);
		Program.Start ();
		Play (ToGame);
		Assert.DoesNotContain ("PlayClipAtPoint", Play ("PickWine 20", "wait 5", "PickWine 2", "wait 2", "PickWine 3", "wait 3"));
	}

	[Fact]
	public void FailedAdsStillMoveTheGameOn ()
	{
		// With every show failing, the menu still loads GamePlay, and drinking still prints
		// Gameover and a score.
		AdNetwork.InterstitialClient.failShows = true;
		Play ("wait 2.1", "PlayGame", "wait 2.2");
		Assert.Equal ("GamePlay", Engine.scene);
		Play ("PickWine 2", "wait 2", "ChamTuu", "wait 4", "NgungChamTuu", "wait 1.5", "ShakingWine", "wait 2");
		string over = Play ("DrinkWine", "wait 2");
		Assert.DoesNotContain ("Interstitial ad shows", over);
		Assert.Contains ("Gameover", over.Split ('\n'));
		Assert.Contains ("Score ", over.Trim ().Split ('\n').Last ());
	}
}
