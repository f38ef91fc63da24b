/*
 * The menu scenes are driven through Game.Play as a player would. Each test writes a preferences
 * file, either empty for a first start or through Later and Progress for a returning English
 * player. It then feeds taps, drags, multi-finger touches, keys and waits. The printed record is
 * cut at sound markers to separate the screens before and after each press, and GUI records are
 * matched by kind, text and rect. Game.Saved reads back the stored progress. One test swaps the UI
 * culture and another resets a static field by reflection.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Menu, texts, intro, help, level table and loading screen, played as a user would.</summary>
public class MenuTests {
	/// <summary>
	/// Points are screen pixels from the bottom-left corner, as Touch takes them. Continue and
	/// NewGame add a 0.02 s frame so that the next screen is drawn before the following command.
	/// </summary>
	const string Start = "tap 640 350", Continue = "tap 640 280\nwait 0.02", NewGame = "tap 640 420\nwait 0.02", Yes = "tap 350 620", No = "tap 900 620";
	const string End = "tap 640 570", De = "tap 1000 640", En = "tap 1150 640", Next = "tap 1100 80";
	const string Info = "tap 70 640\nwait 0.02", Exit = "tap 70 70", Play = "tap 1120 640", Frame = "wait 0.02";

	/// <summary>
	/// A file with FirstStart and LanguageCode en counts as a later start: the menu offers Continue
	/// and New game instead of Start.
	/// </summary>
	static string Later(params string[] more) {
		return Game.Prefs(new[] { "FirstStart\tint\t0", "LanguageCode\tstring\ten" }.Concat(more).ToArray());
	}

	static string Progress(int done, int active) {
		return Later("LevelDone\tint\t" + done, "LevelActive\tint\t" + active);
	}

	[Fact]
	public void FirstStartShowsStartWritesDefaultsAndOpensTheIntro() {
		string prefs = Game.Prefs();
		// An empty file is a first start: Start without Continue, then the intro's first text
		// after one frame. The defaults are written as the run goes: 0 for progress, help flags
		// 1–5 and seals 1–41, and 1 for LevelActive.
		string[] o = Game.Play(prefs, "screen", Start, Frame, "screen").Split("sound button-24");
		Assert.Contains("button \"Start\"", o[0]);
		Assert.DoesNotContain("Continue", o[0]);
		Assert.Contains("guitext Text \"The Wobbies lived happily in their valley.\"", o[1]);
		var saved = Game.Saved(prefs);
		Assert.True(saved.ContainsKey("FirstStart"));
		Assert.Equal(new[] { "0", "1", "0", "0" }, new[] { "LevelDone", "LevelActive", "SkipCameraIntro", "SealCount" }.Select(k => saved[k]));
		Assert.All(Enumerable.Range(1, 5), i => Assert.Equal("0", saved["HideHelpLvl" + i]));
		Assert.All(Enumerable.Range(1, 41), i => Assert.Equal("0", saved["Level" + i + "Seal"]));
	}

	[Fact]
	public void LaterStartContinuesToTheTable() {
		string[] o = Game.Play(Later(), "screen", Continue, Frame, "screen").Split("sound button-24");
		Assert.Contains("button \"Continue\"", o[0]);
		Assert.Contains("button \"New game\"", o[0]);
		Assert.DoesNotContain("\"Start\"", o[0]);
		Assert.Contains("button \"Play\"", o[1]);
	}

	[Fact]
	public void NewGameAsksFirstNoGoesBackYesWipesAll() {
		string prefs = Progress(4, 5);
		// No must keep LevelDone at 4 and return to the menu with Continue. Yes must remove
		// LevelDone from the file entirely and bring back the Start button.
		string o = Game.Play(prefs, NewGame, "screen", No, Frame, "screen");
		Assert.Contains("label \"Start a new game?\\nAll levels and seals will be lost.\"", o);
		Assert.Contains("button \"Continue\"", o.Split("button \"Yes\"")[1]);
		Assert.Equal("4", Game.Saved(prefs)["LevelDone"]);
		o = Game.Play(prefs, NewGame, Yes, Frame, "screen");
		Assert.Contains("button \"Start\"", o);
		Assert.DoesNotContain("LevelDone", Game.Saved(prefs).Keys);
	}

	[Fact]
	public void LanguageButtonsSwitchEveryTextAtOnce() {
		string prefs = Later();
		// Piece 1 is the record after De and piece 2 after En. The stored language is the last one
		// chosen, en.
		string[] o = Game.Play(prefs, De, Frame, "screen", En, Frame, "screen").Split("label");
		Assert.Contains("\"Brich den Käfig\"", o[1]);
		Assert.Contains("button \"Neues Spiel\"", o[1]);
		Assert.Contains("button \"Ende\"", o[1]);
		Assert.Contains("button \"New game\"", o[2]);
		Assert.Equal("en", Game.Saved(prefs)["LanguageCode"]);
	}

	[Fact]
	public void EndAndTheBackKeyQuit() {
		// After End or Escape, the later screen command prints nothing, so the output is only the
		// button sound.
		Assert.Equal("sound button-24", Game.Play(Later(), End, "screen").Trim());
		Assert.Equal("sound button-24", Game.Play(Later(), "key Escape", "screen").Trim());
		// A fresh program, whose sound manager is made in the menu's first frame, with the key down then.
		typeof(SoundManager).GetField("soundButton", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		StringWriter o = new StringWriter();
		Engine.Out = o;
		Engine.Start(Later(), "Menu");
		// The key is held in the very first frame of a fresh menu, and still only the button sound
		// is printed.
		Engine.Frame(new Touch[0], KeyCode.Escape);
		Assert.Equal("sound button-24", o.ToString().Trim());
	}

	[Fact]
	public void FirstStartFollowsTheSystemLanguageLaterTheSavedOne() {
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try {
			// The stub's systemLanguage reads CurrentUICulture. With de-DE a first start shows
			// German and stores "de", while a file that already holds "en" stays English. The
			// finally block restores the culture for the other tests.
			CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
			string prefs = Game.Prefs();
			Assert.Contains("\"Brich den Käfig\"", Game.Play(prefs, "screen"));
			Assert.Equal("de", Game.Saved(prefs)["LanguageCode"]);
			Assert.Contains("\"Break the Cage\"", Game.Play(Later(), "screen"));
		} finally {
			CultureInfo.CurrentUICulture = culture;
		}
		// A key with no text gives this fixed message.
		Assert.Equal("Language file ERROR!", TextManager.GetText("NO_SUCH_KEY"));
	}

	[Fact]
	public void IntroShowsSixPagesThenTheTable() {
		// After Start, five taps and one touch that only begins turn six pages, and six button-16
		// sounds are expected, one per press. After the last page comes Loading and then the table
		// with Play.
		string o = Game.Play(Game.Prefs(), Start, Frame, "screen", Enumerable.Repeat("tap 10 10\nscreen", 5).Aggregate((a, b) => a + "\n" + b), "touch began 10 10", "screen", Frame, "screen");
		for (int i = 1; i <= 6; i++) {
			Assert.Contains("guitexture background background" + i, o);
		}
		Assert.Contains("\"Free every Wobby, and use as few balls as you can.\"", o);
		Assert.Equal(6, o.Split("sound button-16").Length - 1);
		Assert.Contains("guitext Text \"Loading...\"", o);
		Assert.Contains("button \"Play\"", o.Split("Loading...")[1]);
	}

	[Fact]
	public void HelpPagesOneToFourThenTheTable() {
		string o = Game.Play(Later(), Continue, Info, "screen", Next, "screen", Next, "screen", Next, "screen", Next, "screen", Frame, "screen");
		// The first two cut pieces belong to Continue and Info. Four Next taps then show the help
		// pages, and the fifth leads through Loading to the table.
		string[] pages = o.Split("sound button-24").Skip(2).ToArray();
		Assert.Contains("box \"How to play\"", pages[0]);
		Assert.Contains("texture cageStage3", pages[1]);
		Assert.Contains("texture threeSeals", pages[2]);
		Assert.Contains("label \"Metal\"", pages[3]);
		Assert.Contains("label \"Loading...\"", pages[4]);
		Assert.Contains("button \"Play\"", pages[4].Split("Loading...")[1]);
	}

	[Fact]
	public void SevenFingerGestureMarksLevelsOneToTenDone() {
		string prefs = Progress(0, 1);
		string fingers = string.Concat(Enumerable.Range(0, 5).Select(i => " stationary " + (100 + i * 100) + " 300"));
		// In one frame on the help page, five stationary fingers, one ending and one beginning
		// make seven touches. The run must log backdoor1, store LevelDone 10 and 3 seals for
		// levels 1–10.
		string o = Game.Play(prefs, Continue, Info, "touch" + fingers + " ended 700 300 began 800 300");
		Assert.Contains("log backdoor1 opened", o);
		var saved = Game.Saved(prefs);
		Assert.Equal("10", saved["LevelDone"]);
		Assert.All(Enumerable.Range(1, 10), i => Assert.Equal("3", saved["Level" + i + "Seal"]));
	}

	[Fact]
	public void EightFingerGestureGivesTheActiveLevelThreeSeals() {
		string prefs = Progress(1, 3);
		// Eight touches ending together log backdoor2. They give the active level, 3, three seals
		// and raise LevelDone from 1 to 3.
		string o = Game.Play(prefs, Continue, Info, "touch" + string.Concat(Enumerable.Range(0, 8).Select(i => " ended " + (100 + i * 100) + " 300")));
		Assert.Contains("log backdoor2 opened", o);
		Assert.Equal(new[] { "3", "3" }, new[] { "LevelDone", "Level3Seal" }.Select(k => Game.Saved(prefs)[k]));
	}

	[Fact]
	public void TableSelectsSavesAndOffersPlayUpToOnePastTheLastDone() {
		string prefs = Later("LevelDone\tint\t1", "LevelActive\tint\t2", "Level1Seal\tint\t2", "Level2Seal\tint\t1");
		// The cut falls at the Wobby3 sound from tapping level 3. Before it, level 1 is coloured
		// and level 2 is selected with Play. After it, level 3 is selected at 512,72 with no Play,
		// since only level 1 is done, yet LevelActive 3 is still stored.
		string o = Game.Play(prefs, Continue, "screen", "tap 640 250", Frame, "screen");
		string[] screens = o.Split("sound Wobby3");
		Assert.Contains("button wobbyColor1 13,144", screens[0]);
		Assert.Contains("button wobbybwShine2 256,86", screens[0]);
		Assert.Contains("label \"Level 2\"", screens[0]);
		Assert.Equal(1, screens[0].Split("texture sealColor ").Length - 1);
		Assert.Contains("box \"3\"", screens[0]);
		Assert.Contains("button \"Play\"", screens[0]);
		Assert.Contains("button wobbybwShine3 512,72", screens[1]);
		Assert.DoesNotContain("\"Play\"", screens[1]);
		Assert.Equal("3", Game.Saved(prefs)["LevelActive"]);
	}

	[Fact]
	public void PlayShowsTheLoadingScreenAndOpensTerrainWithTheLevel() {
		string o = Game.Play(Progress(1, 2), Continue, Play, Frame, "screen", "scene");
		Assert.Contains("guitext Text \"Loading...\"", o);
		Assert.Contains("guitext tipp \"Tip: swipe to turn the camera around the cage.\"", o);
		Assert.Contains("dontDestroy tag=dontDestroy", o);
		Assert.Contains("cannon tag=cannon", o);
		Assert.Contains("Castle tag=Castle", o);
	}

	[Fact]
	public void SwipeLeftMovesOnOnlyOnceFiveLevelsAreDone() {
		string prefs = Progress(4, 4);
		// With four levels done, a 200-pixel swipe to the left leaves the first page in place.
		Assert.Contains("button wobbyColor1 13,144", Game.Play(prefs, Continue, "drag 1000 300 800 300", "wait 1", "screen"));
		Assert.Equal("4", Game.Saved(prefs)["LevelActive"]);
		prefs = Progress(5, 5);
		// With five done, a 100-pixel swipe reaches the page starting at level 6. LevelActive
		// still reads 5 afterwards, so the Level 6 label is not stored.
		string o = Game.Play(prefs, Continue, "drag 1000 300 900 300", "wait 1", "screen");
		Assert.Contains("button wobbybwShine1 13,144", o);
		Assert.Contains("label \"Level 6\"", o);
		Assert.Contains("button wobbyColorShine5 1024,144", Game.Play(prefs, Continue, "drag 300 300 400 300", "wait 1", "screen"));
		Assert.Equal("5", Game.Saved(prefs)["LevelActive"]);
	}

	[Fact]
	public void ExitInfoAndTheBackKeyLeaveTheTable() {
		Assert.Contains("button \"Continue\"", Game.Play(Later(), Continue, Exit, Frame, "screen"));
		Assert.Contains("box \"How to play\"", Game.Play(Later(), Continue, Info, "screen"));
		Assert.Contains("button \"Continue\"", Game.Play(Later(), Continue, "key Escape", Frame, "screen"));
	}

	[Fact]
	public void HintsBlinkAtZeroFiveAndTenLevelsDone() {
		// The first hint is in the screen at 0.6 s and gone at 0.8 s, so it blinks. At 5 and 10
		// levels done other hints are expected; twoArrows is already there at 0.3 s.
		string o = Game.Play(Progress(0, 1), Continue, "wait 0.6", "screen", "wait 0.2", "screen");
		Assert.Contains("box \"Press Play to start the first level.\"", o.Split("button \"Play\"")[1]);
		Assert.DoesNotContain("Press Play", o.Split("button \"Play\"")[2]);
		Assert.Contains("box \"Swipe to the left for the next levels.\"", Game.Play(Progress(5, 1), Continue, "wait 0.6", "screen"));
		Assert.Contains("texture twoArrows", Game.Play(Progress(5, 1), Continue, "wait 0.3", "screen"));
		Assert.Contains("box \"All levels done. Try to earn every seal!\"", Game.Play(Progress(10, 6), Continue, "wait 0.6", "screen"));
	}

	[Fact]
	public void SavedLevelFortyOneShowsTheBonusLevelButton() {
		// A stored LevelActive of 41 replaces Play with a large BonusLevel button.
		string o = Game.Play(Progress(10, 41), Continue, Frame, "screen");
		Assert.Contains("button \"BonusLevel\" 384,144 512x432", o);
		Assert.DoesNotContain("\"Play\"", o);
	}
}
