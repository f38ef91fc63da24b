/*
 * Levels are played through Game.Play with a command script. Each test writes a preferences file
 * that sets the level's progress. Level then prepends ToLevel, Start and Aim so that the test's
 * own moves begin while aiming. Results are checked in three ways: by cutting the printed record
 * at sound or text markers and searching for GUI records, by finding live objects with
 * GameObject.Find after the run has returned, and by reading back the stored values with
 * Game.Saved. The engine's state is static, so Game.cs turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Levels 1-10 played from the table: aiming, shooting, the cage and the result.</summary>
public class LevelTests {
	/// <summary>
	/// ToLevel taps the points that MenuTests names Continue and Play, with a frame after the first
	/// tap, so it leads from the menu through the table into the level. Start presses the level's
	/// Start button. Aim waits 5 s, which the first test shows is enough for the camera flight to
	/// end and the joystick to appear.
	/// </summary>
	public const string ToLevel = "tap 640 280\nwait 0.02\ntap 1120 640\nwait 0.1", Start = "tap 640 430", Aim = "wait 5";
	/// <summary>
	/// Good and Weak drag the slider at x 1200 down from y 50, by 216 and 72 pixels. SliderFires…
	/// expects the Good shot to give strength 43. Weak is still enough to fire in level 1, whose
	/// help asks for more than ten.
	/// </summary>
	public const string Good = "drag 1200 50 1200 266", Weak = "drag 1200 50 1200 122", Shot = "wait 6.2";

	/// <summary>
	/// Lines use the key, type and value form, separated by tabs, that PlayerPrefs.Open keeps
	/// (exactly three fields). Prefs(6) writes LevelDone 5 and LevelActive 6, so level 6 is the
	/// selected, playable one. Extra lines such as "Level6Seal\tint\t3" are appended after these.
	/// </summary>
	public static string Prefs(int level, params string[] more) {
		return Game.Prefs(new[] { "FirstStart\tint\t0", "LanguageCode\tstring\ten", "LevelDone\tint\t" + (level - 1), "LevelActive\tint\t" + level }.Concat(more).ToArray());
	}

	public static string Level(int level, params string[] commands) {
		return Game.Play(Prefs(level), new[] { ToLevel, Start, Aim }.Concat(commands).ToArray());
	}

	/// <summary>
	/// The stub's Find skips inactive objects, so a missing or inactive name ends here in a
	/// NullReferenceException.
	/// </summary>
	static T Script<T>(string name) where T : Component {
		return GameObject.Find(name).GetComponent<T>();
	}

	[Fact]
	public void StartButtonThenTheCameraFlightEndsInAimingSoonerWithTaps() {
		string o = Game.Play(Prefs(6), ToLevel, "screen", Start, "wait 3", "screen", "wait 2", "screen");
		// Every button tap prints sound button-24. Index 2 holds the level shown after Play,
		// before Start, and index 3 holds everything after Start. Inside index 3 the joystick may
		// appear only after the wink marker, at the 5 s screen and not at the 3 s screen.
		string[] screens = o.Split("sound button-24");
		Assert.Contains("button \"Start\"", screens[2]);
		Assert.Contains("guitext bannerText \"Level 6\"", screens[2]);
		Assert.DoesNotContain("guitexture joystick", screens[3].Split("wink")[0]);
		Assert.Contains("guitexture joystick joystick 80,90 160x136", screens[3].Split("wink")[1]);
		Assert.Equal(3, screens[3].Split("texture ballDark").Length - 1);
		Assert.Contains("button levelRetry", screens[3]);
		// Two taps 0.3 s after Start cut the flight short, so the joystick shows 1.8 s later
		// instead of after 5 s.
		o = Game.Play(Prefs(6), ToLevel, Start, "wait 0.3", "tap 640 400", "tap 640 400", "wait 1.5", "screen");
		Assert.Contains("guitexture joystick", o);
	}

	[Fact]
	public void StickTurnsTheCannonAndRaisesTheBarrelWithinTheirLimits() {
		// One-pixel drags held for 10 s and 5 s push the stick to its limits: 25° sideways and 30°
		// up. At that tilt the barrel's z angle reads 60. The opposite drags give -25 and 10, so
		// the ranges are -25..25 and 10..30.
		Level(6, "drag 240 562 241 562 10", "drag 160 492 160 491 5");
		Cannon cannon = Script<Cannon>("cannon");
		Assert.Equal(new[] { 25f, 30f }, new[] { cannon.GetAngleHor(), cannon.GetAngleVer() });
		Assert.Equal(25, GameObject.Find("cannon").transform.eulerAngles.y, 3);
		Assert.Equal(60, GameObject.Find("Rohr").transform.eulerAngles.z, 3);
		Level(6, "drag 81 562 80 562 10", "drag 160 700 160 701 5");
		cannon = Script<Cannon>("cannon");
		Assert.Equal(new[] { -25f, 10f }, new[] { cannon.GetAngleHor(), cannon.GetAngleVer() });
	}

	[Fact]
	public void SwipesTurnAndTiltTheCameraAndAPinchZooms() {
		// A 900-pixel swipe to the right over 1 s must turn the camera past -40°.
		Level(6, "drag 200 360 1100 360 1", "wait 2");
		Assert.True(Script<MyCamera>("MainCamera").GetTurnAngle() < -40);
		// A 300-pixel upward swipe tilts the camera above 10° and sets view mode. After 2 s with
		// no input the tilt has settled at 3.
		Level(6, "drag 640 200 640 500 0.5");
		MyCamera camera = Script<MyCamera>("MainCamera");
		Assert.True(camera.GetMoveUpAngle() > 10);
		Assert.True(camera.IsCameraInViewMode());
		Game.Frames(2);
		Assert.Equal(3, camera.GetMoveUpAngle());
		// Two fingers start 200 pixels apart and move to 240 and then 280 apart; the field of view
		// is expected to end at 52.
		Level(6, "touch began 500 360 began 700 360", "touch moved 480 360 moved 720 360", "touch moved 460 360 moved 740 360");
		Assert.Equal(52, Script<Camera>("MainCamera").fieldOfView);
	}

	[Fact]
	public void SliderFiresTheNextBallWithTheDrawnStrength() {
		// The first 30-pixel draw followed by 2 s must not fire: exactly one cannon sound is
		// expected, from Good.
		string o = Level(6, "drag 1200 50 1200 80", "wait 2", Good, "wait 1.2", "screen");
		Assert.Single(o.Split("sound soundCannon").Skip(1));
		Assert.Contains("particles muzzle", o);
		Rigidbody ball = GameObject.Find("Schuss1").rigidbody;
		// Worked number: -(300 + 10·43)·0.02·cos 20° = -14.6·0.9397 ≈ -13.72, checked to 2
		// decimals.
		Assert.Equal(-(300 + 10 * 43) * 0.02f * Mathf.Cos(20 * Mathf.PI / 180), ball.velocity.x, 2);
		Assert.True(ball.useGravity);
		Game.Frames(5);
		// A fresh run with one Weak shot expects a ballLight texture drawn at 845,616.
		Assert.Contains("texture ballLight 845,616", Game.Play(Prefs(6), ToLevel, Start, Aim, Weak, Shot, "screen"));
	}

	[Fact]
	public void CageRustsAboveOneAndBreaksFromTwelve() {
		Level(6, Weak, Shot);
		GameObject cage = GameObject.Find("Target");
		Rigidbody ball = GameObject.Find("Schuss2").rigidbody;
		// The second ball is placed by hand and pushed along -x. Within 0.1 s the first hit must
		// rust railing1, hide the cover and take the ball out of sight and out of collisions. The
		// wobby and the cage mesh move to their first damaged stage.
		ball.transform.position = new Vector3(1.3f, 1, 0);
		ball.AddForce(new Vector3(-150, 0, 0));
		Game.Frames(0.1f);
		Assert.Equal("rusty", GameObject.Find("railing1").renderer.material.name);
		Assert.False(GameObject.Find("cover").renderer.enabled);
		Assert.False(ball.renderer.enabled || ball.collider.enabled);
		Assert.Equal(new[] { "wobbyBody1", "cage" }, new[] { GameObject.Find("wobbyBody").renderer.material.name, cage.GetComponent<MeshCollider>().sharedMesh.name });
		ball = GameObject.Find("Schuss3").rigidbody;
		// A second identical hit must hide railing1 and switch to the broken materials and mesh.
		ball.transform.position = new Vector3(1.3f, 1, 0);
		ball.AddForce(new Vector3(-150, 0, 0));
		Game.Frames(0.1f);
		Assert.False(GameObject.Find("railing1").renderer.enabled);
		Assert.Equal(new[] { "wobbyBodyBroken1", "cageBroken" }, new[] { GameObject.Find("wobbyBody").renderer.material.name, cage.GetComponent<MeshCollider>().sharedMesh.name });
	}

	[Fact]
	public void WinShowsTheSealsAfterThreeSecondsAndSavesThem() {
		string prefs = Prefs(6);
		// The run is Good, then a screen 5 s later, then one after 6 s more, then a tap on
		// Continue. Cutting at soundHappy separates the win animation from the seal screen. There,
		// three soundSeal_edit sounds must come before Continue appears at 256,432, and the label
		// after Continue names level 7.
		string o = Game.Play(prefs, ToLevel, Start, Aim, Good, "wait 5", "screen", "wait 6", "screen", "tap 640 500", "wait 0.02", "screen");
		string[] parts = o.Split("sound soundHappy");
		Assert.Contains("animation wobby happy", parts[0]);
		Assert.DoesNotContain("Continue", parts[1].Split("sound soundSeal_edit")[0]);
		Assert.Equal(3, parts[1].Split("sound soundSeal_edit").Length - 1);
		Assert.Contains("button \"Continue\" 256,432", parts[1]);
		Assert.Equal(3, parts[1].Split("guitexture seal").Length - 1);
		Assert.Equal(3, parts[1].Split("sealColored").Length - 1);
		Assert.Contains("label \"Level 7\"", parts[1].Split("button \"Continue\"")[1]);
		Assert.Equal(new[] { "6", "7", "3" }, new[] { "LevelDone", "LevelActive", "Level6Seal" }.Select(k => Game.Saved(prefs)[k]));
	}

	[Fact]
	public void LaterWinsKeepTheBestSealsAndTheFifthLevelStaysActive() {
		string prefs = Prefs(6, "Level6Seal\tint\t3");
		// With 3 seals already saved, a miss followed by a hit earns only two seal sounds and a
		// transparent third seal, yet the stored value stays 3.
		string o = Game.Play(prefs, ToLevel, Start, Aim, Weak, Shot, Good, "wait 10", "screen");
		Assert.Equal(2, o.Split("sound soundSeal_edit").Length - 1);
		Assert.Contains("guitexture seal3 sealTransparent", o);
		Assert.Equal("3", Game.Saved(prefs)["Level6Seal"]);
		prefs = Prefs(10);
		// Winning level 10 stores LevelDone 10 but leaves LevelActive at 10 instead of moving on.
		Game.Play(prefs, ToLevel, Start, Aim, Good, "wait 10");
		Assert.Equal(new[] { "10", "10", "3" }, new[] { "LevelDone", "LevelActive", "Level10Seal" }.Select(k => Game.Saved(prefs)[k]));
	}

	[Fact]
	public void ThirdMissWorriesAndAgainReloadsStraightIntoAiming() {
		string prefs = Prefs(6);
		// Three Weak shots end the level. The worry animation comes before soundDisappointed, and
		// the Again button follows at 256,14. Tapping 640,80 presses Again, since touches count
		// from the bottom-left corner. The reload shows the joystick with no Start press, keeps
		// ProcessLvl on Castle and stores SkipCameraIntro 1, while LevelDone stays 5.
		string o = Game.Play(prefs, ToLevel, Start, Aim, Weak, Shot, Weak, Shot, Weak, Shot, "screen", "tap 640 80", "wait 0.1", "screen");
		string[] parts = o.Split("sound soundDisappointed");
		Assert.Contains("animation wobby worry", parts[0]);
		Assert.Contains("button \"Again\" 256,14", parts[1]);
		Assert.Contains("guitexture joystick", parts[1].Split("button-24")[1]);
		Assert.NotNull(GameObject.Find("Castle").GetComponent<ProcessLvl>());
		Assert.Equal(new[] { "5", "6", "1" }, new[] { "LevelDone", "LevelActive", "SkipCameraIntro" }.Select(k => Game.Saved(prefs)[k]));
	}

	[Fact]
	public void ShowdownCameraFliesToTheCageWhereItStandsEachTime() {
		Level(6, Weak, Shot, Weak, Shot, Weak, "wait 8");
		MyCamera camera = Script<MyCamera>("MainCamera");
		Vector3 first = camera.transform.position;
		// Moving Target 2 units along z and calling GotoShowDownView again must put the camera at
		// its first showdown spot shifted by the same offset within 1.1 s.
		GameObject.Find("Target").transform.position += new Vector3(0, 0, 2);
		camera.GotoShowDownView();
		Game.Frames(1.1f);
		Assert.Equal((first + new Vector3(0, 0, 2)).ToString(), camera.transform.position.ToString());
	}

	[Fact]
	public void WhileAimingTheTableAndRetryButtonsAndTheBackKeyWork() {
		// While aiming, 120,100 leads back to the table. 120,290 retries: the joystick returns
		// within 0.1 s and SkipCameraIntro is stored as 1. Escape also returns to the table.
		Assert.Contains("button \"Play\"", Level(6, "tap 120 100", "wait 0.02", "screen"));
		string prefs = Prefs(6);
		Assert.Contains("guitexture joystick", Game.Play(prefs, ToLevel, Start, Aim, "tap 120 290", "wait 0.1", "screen"));
		Assert.Equal("1", Game.Saved(prefs)["SkipCameraIntro"]);
		Assert.Contains("button \"Play\"", Level(6, "key Escape", "wait 0.02", "screen"));
	}

	[Fact]
	public void TutorialOneBlinksTheArrowUntilAStrengthAboveTenIsDrawn() {
		string prefs = Prefs(1);
		// In level 1, screens 5.1 s and 5.6 s after Start must hold exactly one arrow record, so
		// the arrow blinks. The joystick and the retry button stay hidden. A Weak draw fires and
		// stores HideHelpLvl1, so a second run shows no arrow.
		string o = Game.Play(prefs, ToLevel, Start, "wait 5.1", "screen", "wait 0.5", "screen", Weak, "wait 2");
		Assert.Contains("guitext bannerText \"Draw the slider on the right down and let go to fire.\"", o);
		Assert.Single(o.Split("guitexture texture arrow").Skip(1));
		Assert.DoesNotContain("joystick", o);
		Assert.DoesNotContain("levelRetry", o);
		Assert.Equal("1", Game.Saved(prefs)["HideHelpLvl1"]);
		Assert.Contains("sound soundCannon", o);
		Assert.DoesNotContain("guitexture texture arrow", Game.Play(prefs, ToLevel, Start, "wait 5.1", "screen"));
	}

	[Theory]
	[InlineData(2, "drag 200 360 1100 360 1", "Swipe left or right to turn the camera.")]
	[InlineData(3, "drag 240 562 241 562 2", "Move the stick sideways to turn the cannon.")]
	[InlineData(4, "drag 160 492 160 491 1", "Move the stick up to raise the barrel.")]
	[InlineData(5, "drag 640 200 640 400 0.5", "Swipe up or down to tilt the camera.")]
	public void TutorialHelpGoesForGoodOnceItsMoveIsMade(int level, string move, string help) {
		string prefs = Prefs(level);
		// Each screen contains an FPS record, so piece 1 is the screen before the move and piece 2
		// the screen after it: the help text first, then an empty banner. The stored flag keeps
		// the banner empty in a new run.
		string o = Game.Play(prefs, ToLevel, Start, Aim, "screen", move, "wait 2", "screen");
		Assert.Contains("guitext bannerText \"" + help + "\"", o.Split("FPS")[1]);
		Assert.Contains("guitext bannerText \"\"", o.Split("FPS")[2]);
		Assert.Equal("1", Game.Saved(prefs)["HideHelpLvl" + level]);
		Assert.Contains("guitext bannerText \"\"", Game.Play(prefs, ToLevel, Start, Aim, "screen"));
	}

	[Fact]
	public void TutorialsOpenTheStickAxesOneByOne() {
		// In level 2 a sideways drag leaves the horizontal angle at 0. In level 3 a drag that also
		// goes up gives 6° sideways while the vertical angle reads 20, and in level 4 one second
		// of upward drag reads 23.
		Level(2, "drag 240 562 241 562 2");
		Assert.Equal(0, Script<Cannon>("cannon").GetAngleHor());
		Level(3, "drag 240 492 241 491 2");
		Cannon cannon = Script<Cannon>("cannon");
		Assert.Equal(new[] { 6f, 20f }, new[] { cannon.GetAngleHor(), cannon.GetAngleVer() }.Select(a => (float)System.Math.Round(a)));
		Level(4, "drag 160 492 160 491 1");
		Assert.Equal(23, Script<Cannon>("cannon").GetAngleVer(), 0);
	}
}
