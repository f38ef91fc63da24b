/*
 * Drives the game with Game.Play scripts of taps, waits, drags and "screen" or "scene" dumps, then
 * checks the printed output, live scene objects and saved prefs. Prefs, Level, ToLevel and the
 * shot steps come in through the static import of LevelTests. Bonus builds prefs for level 41 with
 * a stored best count, and ToBonus taps through to that level. Several tests keep working on the
 * scene left by a previous Game.Play or Level call, so those calls must run first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelTests;

/// <summary>The bonus level, moving obstacles, the decoy cage, sky, foliage, FPS counter and sounds.</summary>
public class PlayTests {
	/// <summary>
	/// Two taps, each followed by a 0.02 second wait, joined by newlines into one script step.
	/// </summary>
	const string ToBonus = "tap 640 280\nwait 0.02\ntap 640 360\nwait 0.02";

	static string Bonus(int best) {
		return Prefs(41, "Level41Seal\tint\t" + best);
	}

	/// <summary>
	/// Teleports the named ball to height 1 at (x, z), pushes it along negative x, then runs 0.2
	/// seconds of frames so the physics can settle.
	/// </summary>
	static void Hit(string ball, float x, float z, float force) {
		Rigidbody rb = GameObject.Find(ball).rigidbody;
		rb.transform.position = new Vector3(x, 1, z);
		rb.AddForce(new Vector3(-force, 0, 0));
		Game.Frames(0.2f);
	}

	[Fact]
	public void BonusLevelCountsTheKnockedPiecesAndKeepsTheBestCount() {
		string prefs = Bonus(20);
		// The stored best is 20, so this run's count must not replace it.
		string o = Game.Play(prefs, ToBonus, "screen", Start, Aim, "screen", Good, Shot, "screen", Weak, Shot, Weak, "wait 10", "screen");
		Assert.Contains("guitext tipp \"Tip: knock as many pieces off the castle as you can.\"", o);
		Assert.Contains("box \"0/28\" 768,14 256x86", o);
		int count = GameObject.Find("Castle").GetComponent<ProcessBonusLevel>().GetObjectCount();
		Assert.True(count > 1);
		Assert.Contains("guitext statsText \"You knocked down " + count + " pieces.\"", o);
		Assert.Contains("button \"Again\" 256,360", o);
		// The best survives when the run's count does not exceed it.
		Assert.Equal("20", Game.Saved(prefs)["Level41Seal"]);
		prefs = Bonus(1);
		Game.Play(prefs, ToBonus, Start, Aim, Good, Shot, Weak, Shot, Weak, "wait 10");
		// With a stored best of 1, the larger count from the same shots replaces it.
		Assert.Equal(count.ToString(), Game.Saved(prefs)["Level41Seal"]);
		Assert.Equal("41", Game.Saved(prefs)["LevelActive"]);
	}

	[Fact]
	public void EachPieceCountsOnceWhenItFallsBelowTheCastleOrLeavesIt() {
		Game.Play(Bonus(0), ToBonus, Start, Aim);
		// piece1 drops below the castle at height 1.1 and piece28 leaves it at x 1.1, but piece27
		// at x 1 still counts as inside, giving a total of 2.
		GameObject.Find("piece1").transform.position = new Vector3(-0.6f, 1.1f, 0);
		GameObject.Find("piece28").transform.position = new Vector3(1.1f, 3.8f, 0);
		GameObject.Find("piece27").transform.position = new Vector3(1, 3.8f, 0);
		Game.Frames(0.1f);
		Assert.Equal(2, GameObject.Find("Castle").GetComponent<ProcessBonusLevel>().GetObjectCount());
		// Moving pieces back in and out again must not count them a second time.
		GameObject.Find("piece1").transform.position = new Vector3(-0.6f, 1.4f, 0);
		GameObject.Find("piece28").transform.position = new Vector3(0.6f, 3.8f, 0);
		GameObject.Find("piece28").transform.position = new Vector3(1.1f, 3.8f, 0);
		Game.Frames(0.1f);
		Assert.Equal(2, GameObject.Find("Castle").GetComponent<ProcessBonusLevel>().GetObjectCount());
	}

	[Fact]
	public void TheResultSaysOnePieceOrTheCount() {
		Assert.Contains("\"You knocked down 0 pieces.\"", Game.Play(Bonus(0), ToBonus, Start, Aim, Weak, Shot, Weak, Shot, Weak, "wait 10", "screen"));
		Game.Play(Bonus(0), ToBonus, Start, Aim, Weak, Shot, Weak, Shot, Weak);
		GameObject.Find("piece1").transform.position = new Vector3(-0.6f, 1.1f, 0);
		Game.Frames(10);
		Assert.Equal("You knocked down one piece.", GameObject.Find("statsText").guiText.text);
	}

	[Fact]
	public void BonusAgainTableAndRetryButtons() {
		string prefs = Bonus(0);
		string o = Game.Play(prefs, ToBonus, Start, Aim, Weak, Shot, Weak, Shot, Weak, "wait 10", "tap 640 430", "wait 0.1", "screen", "tap 120 290", "wait 0.1", "screen", "tap 120 100", "wait 0.02", "screen");
		// Splits the output at each button sound and skips the first four parts, so the three
		// screens follow the Again, retry and table taps in order.
		string[] screens = o.Split("sound button-24").Skip(4).ToArray();
		Assert.Contains("box \"0/28\"", screens[0]);
		Assert.Contains("guitexture joystick", screens[0]);
		Assert.Contains("box \"0/28\"", screens[1]);
		Assert.Contains("button \"BonusLevel\"", screens[2]);
		Assert.Equal("1", Game.Saved(prefs)["SkipCameraIntro"]);
	}

	[Theory]
	[InlineData(7, 4, new[] { 0, 2f }, new[] { 7, -4, 7, 4f })]
	[InlineData(8, 6, new[] { 0, 2f, 4 }, new[] { 7, -4, 9, 0, 7, 4f })]
	[InlineData(9, 8, new[] { 0, 2f, 4, 6 }, new[] { 7, -4, 9, 0, 7, 4, 5, 0f })]
	public void ObstaclesLoopThroughTheirPointsAndStopAtTheShowdown(int level, int period, float[] times, float[] xz) {
		Level(level);
		Transform obstacle = GameObject.Find("obstacle").transform;
		for (int i = 0; i < times.Length; i++) {
			// Steps frames until the previous frame's time modulo the period is within 0.001 of
			// the checkpoint. For period 4 and times 0 and 2, the obstacle must be near (7,-4) and
			// then (7,4).
			while (Mathf.Abs((Time.time - Time.deltaTime) % period - times[i]) > 0.001f) {
				Engine.Frame(new Touch[0]);
			}
			// Height is always 1, and the tolerance is 0.2 units.
			Assert.True((obstacle.position - new Vector3(xz[i * 2], 1, xz[i * 2 + 1])).magnitude < 0.2f);
		}
		// After the shots the showdown begins, and the obstacle must then hold still for a whole
		// second.
		Game.Play(Prefs(level), ToLevel, Start, Aim, Weak, Shot, Weak, Shot, Weak, "wait 6");
		Vector3 stopped = GameObject.Find("obstacle").transform.position;
		Game.Frames(1);
		Assert.Equal(stopped.ToString(), GameObject.Find("obstacle").transform.position.ToString());
	}

	[Fact]
	public void DecoyCageBendsAndSinksButNeverEndsTheLevel() {
		string o = Level(10, Weak, Shot);
		GameObject decoy = GameObject.Find("TargetFake");
		Hit("Schuss2", 1.3f, -4, 50);
		// A light hit hides both the ball and the cover but leaves the bar and cage unbent.
		Assert.Equal(new[] { "(0.10,0.45,0.10)", "(-0.90,1.45,-4.90)", "gridBar", "cage" }, Railing(decoy));
		Assert.False(GameObject.Find("Schuss2").renderer.enabled);
		Assert.False(decoy.GetComponent<TargetFake>().cover.renderer.enabled);
		Hit("Schuss3", 1.3f, -4, 100);
		Assert.Equal(new[] { "(0.10,0.25,0.10)", "(-0.90,1.25,-4.90)", "gridBarBent", "cageBent" }, Railing(decoy));
		// Moving the decoy sinks the railing to scale height 0 and switches the collider to the
		// broken cage.
		decoy.transform.position = new Vector3(0, 1, -6);
		Game.Frames(0.1f);
		Assert.Equal(new[] { "(0.10,0.00,0.10)", "(-0.90,0.99,-6.90)", "gridBar", "cageBroken" }, Railing(decoy));
		Assert.False(GameObject.Find("Castle").GetComponent<ProcessLvl>().IsShowDown());
	}

	/// <summary>
	/// Returns the railing's scale, position and material name along with the cage collider's mesh
	/// name.
	/// </summary>
	static string[] Railing(GameObject decoy) {
		Transform railing = decoy.GetComponent<TargetFake>().railings[0].transform;
		return new[] { railing.localScale.ToString(), railing.position.ToString(), railing.renderer.material.name, decoy.GetComponent<MeshCollider>().sharedMesh.name };
	}

	[Fact]
	public void EachTerrainLoadPicksASky() {
		// Eight retries, each followed by a scene dump.
		string o = Game.Play(Prefs(6), ToLevel, Start, Aim, string.Concat(Enumerable.Repeat("tap 120 290\nwait 0.1\nscene\n", 8)));
		string[] sky = o.Split('\n').Where(l => new[] { "rainbow", "sun", "skybox", "cloud1", "cloud2" }.Contains(l.Split(' ')[0])).ToArray();
		// Each dump lists five sky lines, 8 × 5 = 40.
		Assert.Equal(40, sky.Length);
		// More than three of the eight sky setups must differ.
		Assert.True(Enumerable.Range(0, 8).Select(i => string.Join(" ", sky.Skip(i * 5).Take(5))).Distinct().Count() > 3);
	}

	[Fact]
	public void FoliageFacesTheCameraAndHidesBehindIt() {
		Level(6);
		GameObject laub = GameObject.Find("laub");
		Assert.True(laub.renderer.enabled);
		Assert.Equal(94.96, laub.transform.eulerAngles.y, 2);
		Assert.Equal(0, laub.transform.eulerAngles.x);
		// Dragging turns the camera until the foliage falls behind it.
		Level(6, "drag 100 360 1200 360 4", "wait 2");
		Assert.False(GameObject.Find("laub").renderer.enabled);
	}

	[Fact]
	public void FpsCounterShowsAtTheTopLeftAndF1TogglesIt() {
		string o = Level(6, "screen", "key F1", "screen", "key F1", "screen");
		// Takes the output after "wink" and cuts it into the three screens: before F1, after the
		// first F1 and after the second F1.
		string[] screens = o.Split("wink")[1].Split("button levelRetry");
		Assert.Contains("label \"FPS : 51.00\" 0,0 200x20", screens[0]);
		Assert.DoesNotContain("FPS", screens[1]);
		Assert.Contains("FPS", screens[2]);
	}

	[Fact]
	public void TableLevelButtonsPlayTheirFiveClips() {
		string o = Game.Play(Prefs(1), "tap 640 280", "tap 140 250", "tap 380 250", "tap 640 250", "tap 900 250", "tap 1150 250");
		// The five buttons must play Wobby1 through Wobby5 in tap order.
		Assert.Equal(Enumerable.Range(1, 5).Select(i => "sound Wobby" + i), o.Split('\n').Where(l => l.StartsWith("sound Wobby")));
	}
}
