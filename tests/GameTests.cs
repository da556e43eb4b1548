// One short test a job, each driving the level that example/ builds through the engine stand-in's
// frames, taps, keys and button presses, as the start does; then the rules that the jobs rest on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with Launch, or with Engine.Reset in the demo-effect test, because the engine
/// and the scripts keep their state in statics. That shared state is also why the assembly turns
/// off parallel test runs.
/// </summary>
public class GameTests {
	/// <summary>
	/// Receives everything the engine prints through Engine.Out. Tests search it for lines such as
	/// "reloading scene" or "ad: … shown", and the ad test clears it before each round so only that
	/// round's lines count.
	/// </summary>
	readonly StringWriter log = new StringWriter();
	/// <summary>
	/// xUnit builds a new instance for each test, so each test gets its own temporary prefs file.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	/// <summary>
	/// Read afresh on every use, so after a Launch or a level reload they reach the new scripts
	/// rather than those of an earlier level.
	/// </summary>
	static MoonScript Boss { get { return MoonScript.instace; } }
	static PlaneScript Missile { get { return UIMAnagerScript.instance.arrowScriptRef; } }
	static GameManagerScript Game { get { return GameManagerScript.instance; } }
	static ScoreManagerScript Scores { get { return ScoreManagerScript.instance; } }
	static UIMAnagerScript UI { get { return UIMAnagerScript.instance; } }

	/// <summary>
	/// Every engine object that carries a RedObjectScript. The Object equality operator counts a
	/// component of a destroyed object as null, so such hazards are dropped too.
	/// </summary>
	static RedObjectScript[] Hazards {
		get { return Engine.Objects.Select(o => o.GetComponent<RedObjectScript>()).Where(r => r != null).ToArray(); }
	}

	/// <summary>
	/// A fresh start of the program with these saved settings, a fixed seed and the scripts' statics
	/// cleared.
	/// </summary>
	void Launch(params string[] saved) {
		Engine.Reset();
		// Sets every static field of every MonoBehaviour type in the game's assembly to its
		// default: zero or false for value types, null otherwise. This keeps an earlier test's
		// singletons and counters from leaking into this run.
		foreach (Type type in typeof(MoonScript).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(MonoBehaviour)))) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		// The clearing above left this false, so it is set back to true, the value the demo-effect
		// test also starts from.
		CFX_Demo_RotateCamera.rotating = true;
		// One setting per line, such as "HighScore=42". With no arguments the file is emptied, so
		// nothing counts as saved.
		File.WriteAllLines(prefs, saved);
		Engine.PrefsPath = prefs;
		Engine.Out = log;
		// A fixed seed makes each run draw the same random sequence, so the exact numbers asserted
		// below repeat.
		UnityEngine.Random.InitState(1);
		Program.Launch();
	}

	/// <summary>
	/// Runs text commands in order. The tests use "press method", "click x y" in screen pixels,
	/// "wait seconds" and "key Name".
	/// </summary>
	static void Do(params string[] commands) {
		foreach (string command in commands) {
			Program.Command(command);
		}
	}

	/// <summary>
	/// Runs frames until done, for at most 20 seconds.
	/// </summary>
	static void Until(Func<bool> done) {
		// 1200 frames at 60 a second make the 20 seconds. If done never holds, the loop simply
		// stops, and the test's next assertion fails instead of hanging.
		for (int i = 0; i < 1200 && !done(); i++) {
			Engine.Frame();
		}
	}

	static int Anim(GameObject go) { return go.GetComponent<Animator>().GetInteger("AnimationNumber"); }

	/// <summary>
	/// The default of -1 matches none of the values the tests ask for, so a key that was never
	/// saved reads as not equal.
	/// </summary>
	static bool Saved(string key, int value) { return PlayerPrefs.GetInt(key, -1) == value; }

	static void StartRound() {
		Do("press startGame");
		// The start test shows the boss stays kinematic through the intro. It is free to move only
		// once play begins.
		Until(() => !Boss.rigidbody2D.isKinematic);
	}

	static void Hold(float x, float y) {
		// z is -1, and zeroing appliedForceVelocity keeps the boss near this spot while a shot
		// climbs to it.
		Boss.transform.position = new Vector3(x, y, -1);
		Boss.appliedForceVelocity = Vector2.zero;
	}

	/// <summary>
	/// A tap in the touch area under world x.
	/// </summary>
	static void Fire(float x) {
		// Maps world x onto a 640-pixel-wide screen whose edges sit at x = ±5.333 (8 × 640 / 960).
		// For example, x = 0 gives 320, x = -2 gives (-0.375 + 1) × 320 = 200, and x = -4 gives
		// 80. Invariant culture keeps the decimal point a dot.
		Do("click " + ((x / (8f * 640 / 960) + 1) * 320).ToString(CultureInfo.InvariantCulture) + " 160");
	}

	/// <summary>
	/// Holds the boss at height y, fires under it, and waits until the touch area is back.
	/// </summary>
	static void Shoot(float y) {
		Hold(0, y);
		Fire(0);
		Until(() => !Missile.gameObject.activeSelf);
		// After a hit the touch area stays off for about a second, as the hit test shows. Firing
		// earlier would be ignored.
		Until(() => Boss.touchmanagerobject.activeSelf);
	}

	static void Miss() {
		// The missile climbs at x = -4 while the boss sits at x = 4, 8 units away, so it cannot
		// hit. Only the missile is awaited, because a miss may end the round.
		Hold(4, 0);
		Fire(-4);
		Until(() => !Missile.gameObject.activeSelf);
	}

	/// <summary>
	/// Waits until a hazard moves, then parks it still in the top right corner, out of the way.
	/// </summary>
	static RedObjectScript ParkHazard() {
		// First throws if no hazard has started moving within the 20 seconds.
		Until(() => Hazards.Any(h => !h.rigidbody2D.isKinematic));
		RedObjectScript hazard = Hazards.First(h => !h.rigidbody2D.isKinematic);
		// This corner lies inside the walls that the spawn test checks (x within ±5.4, y up to
		// 7.3) and far from x = 0, where Shoot fires.
		hazard.transform.position = new Vector3(4.5f, 6.5f, 0);
		hazard.rigidbody2D.velocity = Vector2.zero;
		return hazard;
	}

	[Fact]
	public void Launch_makes_TrackSetter_once_and_shows_the_menu_as_saved() {
		Launch("HighScore=42", "Animation=0");
		Assert.Single(Engine.Objects, o => o.name == "TrackSetter");
		// Launch reloads the scene exactly once.
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("reloading scene"));
		Assert.True(UI.MainMenu.activeSelf);
		Assert.Equal("Best : 42", Scores.highScore.text);
		Assert.True(UI.soundOnSprite.activeSelf);
		Assert.True(UI.animaitionOffSprite.activeSelf);
		Assert.False(UI.animationOnSprite.activeSelf);
		Assert.True(SoundManagerScript.instance.mainMenuMusic.isPlaying);
	}

	[Fact]
	public void StartGame_opens_eyes_then_title_then_lays_out_play_area_and_moves_boss() {
		Launch();
		Do("press startGame");
		// Timeline: eyes open at once, the title starts by 0.65 s, and the play area is laid out
		// by 1.65 s.
		Assert.Equal(1, Anim(Boss.gameObject));
		Do("wait 0.65");
		Assert.Equal(1, Anim(Game.title));
		Do("wait 1");
		Assert.True(UI.GamePlay.activeSelf);
		Assert.False(UI.MainMenu.activeSelf);
		Assert.Equal(-3.62f, GameObject.Find("Bottom").transform.position.y, 2);
		Assert.Equal(7.35f, GameObject.Find("Top").transform.position.y, 2);
		Assert.Equal(-5.43f, GameObject.Find("Left").transform.position.x, 2);
		Assert.Equal(5.43f, GameObject.Find("Right").transform.position.x, 2);
		Assert.Equal(-5.26f, Boss.touchmanagerobject.transform.position.y, 2);
		Assert.Equal(-8f, Scores.scoreTextMesh.transform.position.y, 2);
		Assert.True(Boss.rigidbody2D.isKinematic);
		Assert.True(Game.first.activeSelf);
		Do("wait 1.5");
		Vector3 before = Boss.transform.position;
		Engine.Frame();
		// One frame moves the boss 1.9/60 ≈ 0.0317 on each axis, that is, 1.9 units a second per
		// axis at 60 frames a second.
		Assert.Equal(1.9f / 60, Math.Abs(Boss.transform.position.x - before.x), 4);
		Assert.Equal(1.9f / 60, Math.Abs(Boss.transform.position.y - before.y), 4);
		Do("wait 5");
		Assert.False(Game.first.activeSelf);
		Assert.True(Game.second.activeSelf);
		Assert.True(Saved("initialInstruction", 1));
		Do("wait 5");
		Assert.False(Game.second.activeSelf);
	}

	[Fact]
	public void Tap_in_the_touch_area_fires_one_missile_that_climbs_with_the_eyes_on_it() {
		Launch();
		StartRound();
		Hold(4, 5);
		// A click at screen y 900 lies outside the touch area, so no missile is fired.
		Do("click 320 900");
		Assert.False(Missile.gameObject.activeSelf);
		Fire(-2);
		Assert.Equal(-2f, Missile.transform.position.x, 2);
		Assert.Equal(-7f, Missile.transform.position.y, 2);
		Engine.Frame();
		// One frame lifts the missile from -7 to -6.85, which is 0.15 a frame or 9 units a second.
		Assert.Equal(-6.85f, Missile.transform.position.y, 3);
		EyesFollowScript eyes = EyesFollowScript.instance;
		Vector3 offset = eyes.leftEye.transform.position - eyes.leftObjectInitial.transform.position;
		// The eye has moved 0.07 from its rest point toward the lower left, where the missile is.
		Assert.Equal(0.07f, Mathf.Sqrt(offset.x * offset.x + offset.y * offset.y), 3);
		Assert.True(offset.x < 0 && offset.y < 0);
		Fire(2);
		// A second tap while a missile is in flight leaves that missile where it is.
		Assert.Equal(-2f, Missile.transform.position.x, 2);
	}

	[Fact]
	public void Hit_scores_its_height_counts_the_total_up_and_stops_the_boss_for_a_second() {
		Launch();
		StartRound();
		Hold(0, 5.5f);
		Fire(0);
		Until(() => !Missile.gameObject.activeSelf);
		Assert.Equal("+10", Scores.singleScore.text);
		Assert.NotEqual("10", Scores.scoreTextMesh.text);
		Assert.True(Boss.rigidbody2D.isKinematic);
		Assert.False(Boss.touchmanagerobject.activeSelf);
		// The total counts up to "10" within 0.95 s. The boss stays still until somewhere between
		// 0.95 s and 1.05 s, then moves again at 1.9.
		Do("wait 0.95");
		Assert.True(Boss.rigidbody2D.isKinematic);
		Assert.Equal("10", Scores.scoreTextMesh.text);
		Do("wait 0.1");
		Assert.False(Boss.rigidbody2D.isKinematic);
		Assert.Equal(1.9f, Math.Abs(Boss.rigidbody2D.velocity.x), 3);
		Assert.True(Boss.touchmanagerobject.activeSelf);
	}

	[Theory]
	[InlineData(5.5f, 10)]
	[InlineData(4.5f, 9)]
	[InlineData(-2f, 2)]
	[InlineData(-2.45f, 1)]
	public void Score_is_10_in_the_top_band_1_at_the_floor_and_9_to_2_between(float height, int score) {
		Launch();
		StartRound();
		Shoot(height);
		Assert.Equal("+" + score, Scores.singleScore.text);
	}

	[Fact]
	public void Three_tens_in_a_row_double_the_next_scores_until_a_lower_one() {
		Launch();
		StartRound();
		string shown = "";
		// Traced: three tens, then a fourth hit doubled to 20. The first lower hit is still
		// doubled, 9 × 2 = 18, and the next one scores a plain 9.
		foreach (float height in new[] { 5.5f, 5.5f, 5.5f, 5.5f, 4.5f, 4.5f }) {
			Shoot(height);
			shown += Scores.singleScore.text;
			// A hazard appears after the fifth hit and is moved out of the firing column so it
			// cannot stop later shots.
			if (Hazards.Any()) {
				ParkHazard();
			}
		}
		Assert.Equal("+10+10+10+20+18+9", shown);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void Every_60_points_restart_the_bar_and_give_a_spare_life_or_30_points(bool lifeHeld) {
		Launch();
		StartRound();
		Missile.life = lifeHeld ? 1 : 0;
		for (int i = 0; i < 5; i++) {
			Shoot(5.5f);
		}
		// Five top hits give 10 + 10 + 10 + 20 + 20 = 70. Passing 60 restarts the bar, which is
		// left at (70 - 60) / 60 ≈ 0.167.
		Assert.Equal((70 - 60) / 60f, Game.progressBar.transform.localScale.y, 3);
		Assert.Equal(1, Missile.life);
		Assert.Equal(lifeHeld ? 0 : 1, Anim(Game.lifeObject));
		Assert.Equal(!lifeHeld, Game.BgObject.activeSelf);
		Assert.Equal(lifeHeld ? "Background" : "Background1", Game.BgObject.GetComponent<SpriteRenderer>().sprite.name);
		Do("wait 3");
		// With a life already held, the bonus is 30 points, so 70 + 30 shows "100" after the
		// count-up. Without one, the total stays 70 and a life plus Background1 are given instead.
		Assert.Equal(lifeHeld ? "100" : "70", Scores.scoreTextMesh.text);
	}

	[Fact]
	public void Speed_rises_by_015_with_hits_and_points_and_reaches_the_hazards() {
		Launch();
		StartRound();
		string speeds = "";
		RedObjectScript hazard = null;
		for (int i = 0; i < 7; i++) {
			Shoot(5.5f);
			speeds += Boss.forceValue.ToString("0.00 ", CultureInfo.InvariantCulture);
			if (i == 4) {
				hazard = ParkHazard();
			}
		}
		// After the seven hits the totals are 10, 20, 30, 50, 70, 90 and 110. The speed rises by
		// 0.15 after hits 3, 5 and 7.
		Assert.Equal("1.90 1.90 2.05 2.05 2.20 2.20 2.35 ", speeds);
		// Moving the parked hazard near the floor lets one frame start it again. Its speed then
		// matches the boss's current 2.35.
		hazard.transform.position = new Vector3(0, -3.2f, 0);
		Engine.Frame();
		Assert.Equal(2.35f, Math.Abs(hazard.appliedForceVelocity.x), 3);
	}

	[Fact]
	public void Every_fifth_hit_spawns_a_hazard_beside_the_boss_that_bounces_inside_the_walls() {
		Launch();
		StartRound();
		for (int i = 0; i < 5; i++) {
			Assert.Empty(Hazards);
			Shoot(4.5f);
		}
		RedObjectScript hazard = Hazards.Single();
		// The hazard spawns 0.6247 farther from the centre line than the boss.
		Assert.Equal(Math.Abs(Boss.transform.position.x) + 0.6247f, Math.Abs(hazard.transform.position.x), 2);
		Assert.True(Game.fourth.activeSelf);
		Assert.True(Saved("RefInstruction", 1));
		Until(() => !hazard.rigidbody2D.isKinematic);
		Assert.Equal("RedObjectParent(Clone)", hazard.transform.parent.name);
		Assert.Equal(3.4f, Math.Abs(hazard.rigidbody2D.velocity.x), 3);
		// 600 frames, ten seconds of bouncing, must stay inside the walls.
		for (int i = 0; i < 600; i++) {
			Engine.Frame();
			Assert.InRange(hazard.transform.position.x, -5.4f, 5.4f);
			Assert.InRange(hazard.transform.position.y, -3.6f, 7.3f);
		}
	}

	[Theory]
	[InlineData(5.5f)]
	[InlineData(4.5f)]
	public void Missile_on_a_hazard_costs_the_spare_life_or_ends_the_round(float height) {
		Launch();
		StartRound();
		for (int i = 0; i < 5; i++) {
			Shoot(height);
		}
		// Five hits at 5.5 reach 70, which passes 60 and earns a life. Five at 4.5 reach only 45,
		// so no life is held.
		bool lifeHeld = Missile.life == 1;
		Assert.Equal(height > 5, lifeHeld);
		RedObjectScript hazard = ParkHazard();
		// Puts the hazard straight in the path of a missile fired under x = -3, with the boss
		// safely away at (3, 5).
		hazard.transform.position = new Vector3(-3, 2, 0);
		Hold(3, 5);
		Fire(-3);
		Until(() => !Missile.gameObject.activeSelf);
		Assert.Equal(0, Missile.life);
		Assert.Equal(0, Anim(Game.lifeObject));
		Do("wait 1.4");
		Assert.False(UI.GameOver.activeSelf);
		Do("wait 0.2");
		// The round ends between 1.4 s and 1.6 s after the crash, but only if no life was held.
		Assert.Equal(!lifeHeld, UI.GameOver.activeSelf);
		Assert.False(hazard.gameObject.activeSelf);
		Fire(0);
		Engine.Frame();
		// The missile leaves y = -7 only when play goes on.
		Assert.Equal(lifeHeld, Missile.transform.position.y > -7);
	}

	[Fact]
	public void Miss_uses_a_held_life_then_ends_the_round() {
		Launch();
		StartRound();
		Missile.life = 1;
		Miss();
		Assert.Equal(0, Missile.life);
		Assert.False(UI.GameOver.activeSelf);
		Miss();
		Assert.True(UI.GameOver.activeSelf);
		Assert.Equal(5, Anim(Boss.gameObject));
		Assert.False(SoundManagerScript.instance.GamePlayMusic.isPlaying);
	}

	[Fact]
	public void Game_over_shows_average_counts_to_score_plus_average_and_saves_a_new_best() {
		Launch("HighScore=15");
		StartRound();
		Shoot(5.5f);
		Shoot(4.5f);
		Miss();
		// The two hits total 10 + 9 = 19, and their average of 9.5 shows as 9. The new best saved
		// is 19 + 9 = 28, and the shown score counts up to it between 2.3 s and 3.3 s.
		Assert.Equal("9", UI.avgScore.text);
		Assert.Equal("19", UI.yourScore.text);
		Assert.True(UI.isHighScore.activeSelf);
		Assert.True(Saved("HighScore", 28));
		Do("wait 2.3");
		Assert.NotEqual("28", UI.yourScore.text);
		Do("wait 1");
		Assert.Equal("28", UI.yourScore.text);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void Second_game_over_shows_the_offerwall_and_fourth_the_interstitial_when_online(bool online) {
		Launch();
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		string ads = "";
		// Four rounds, each ended by a miss and returned to the menu by Escape. Only the second
		// and fourth game overs show an ad, and only when online.
		for (int round = 1; round <= 4; round++) {
			StartRound();
			log.GetStringBuilder().Clear();
			Miss();
			ads += string.Join("", log.ToString().Split('\n').Where(l => l.StartsWith("ad: ") && l.Contains("shown")));
			Do("key Escape");
		}
		Assert.Equal(online ? "ad: offerwall shownad: interstitial shown at Default" : "", ads);
	}

	[Fact]
	public void Boss_bounces_off_each_wall_with_that_axis_flipped() {
		Launch();
		StartRound();
		// Each case starts the boss near one wall, moving toward it: the floor, the top, the left
		// and the right. Two frames let it reach the wall and turn.
		foreach ((float x, float y, float vx, float vy, bool flipX) in new[] { (0f, -2.55f, 1f, -1f, false), (0f, 6.3f, 1f, 1f, false), (-4.35f, 2f, -1f, 1f, true), (4.35f, 2f, 1f, 1f, true) }) {
			Hold(x, y);
			Boss.appliedForceVelocity = new Vector2(vx * 1.9f, vy * 1.9f);
			Engine.Frame();
			Engine.Frame();
			Vector2 v = Boss.appliedForceVelocity;
			Assert.Equal(flipX ? -vx : vx, Math.Sign(v.x));
			Assert.Equal(flipX ? vy : -vy, Math.Sign(v.y));
		}
	}

	[Fact]
	public void Pause_slides_in_and_freezes_time_and_resume_restarts_it_and_the_singing() {
		Launch();
		StartRound();
		Do("press pauseGame");
		float top = UI.Pause.transform.position.y;
		Do("wait 0.5");
		// Within 0.5 s the pause panel slides 3 units down. Time keeps running until after 0.6 s,
		// then the timeScale drops to 0.
		Assert.Equal(top - 3, UI.Pause.transform.position.y, 2);
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.1");
		Assert.Equal(0, Time.timeScale);
		Vector3 frozen = Boss.transform.position;
		Do("wait 1");
		Assert.Equal(frozen, Boss.transform.position);
		// Setting animation 7 before resuming shows that resume replaces it with the singing
		// animation, 3.
		Boss.moonAnimator.SetInteger("AnimationNumber", 7);
		Do("press resumeGame", "wait 0.5");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(top, UI.Pause.transform.position.y, 2);
		Assert.Equal(3, Anim(Boss.gameObject));
		Assert.NotEqual(frozen, Boss.transform.position);
		// Resuming before the freeze takes hold must still leave time running.
		Do("press pauseGame", "wait 0.3", "press resumeGame", "wait 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Replay_resets_the_round_puts_away_missile_life_hazard_and_panels_and_keeps_time_running() {
		Launch();
		StartRound();
		for (int i = 0; i < 4; i++) {
			Shoot(5.5f);
		}
		// The fifth hit brings the total to 70, giving a life and the first hazard, both of which
		// replay must clear.
		Hold(0, 5.5f);
		Fire(0);
		Until(() => !Missile.gameObject.activeSelf);
		Assert.Equal(1, Missile.life);
		Assert.Single(Hazards);
		Do("press pauseGame", "wait 1");
		float shown = UI.Pause.transform.position.y;
		Do("press replayGame");
		Assert.Equal(0, Missile.life);
		Assert.Equal("0", Scores.scoreTextMesh.text);
		Assert.Equal(0, Game.getCurrentScore());
		Assert.False(Game.BgObject.activeSelf);
		Assert.Equal(0, Anim(Game.lifeObject));
		// Replay returns the boss to its starting height.
		Assert.Equal(1.163489f, Boss.transform.position.y, 3);
		Until(() => !Boss.rigidbody2D.isKinematic);
		Assert.Empty(Hazards);
		Assert.Equal(1.9f, Math.Abs(Boss.appliedForceVelocity.x), 3);
		Miss();
		Assert.True(UI.GameOver.activeSelf);
		Do("press replayGame");
		Assert.False(UI.GameOver.activeSelf);
		Until(() => !Boss.rigidbody2D.isKinematic);
		Hold(4, 5);
		Fire(-2);
		Do("press pauseGame", "wait 1");
		// After replay the pause panel again slides down to the same place.
		Assert.Equal(shown, UI.Pause.transform.position.y, 2);
		Do("press replayGame");
		Assert.False(Missile.gameObject.activeSelf);
		// Replaying from a pause that has not yet frozen time must still leave time running.
		Do("press pauseGame", "wait 0.3", "press replayGame", "wait 1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Settings_switch_sound_and_singing_and_reset_the_hints() {
		Launch("initialInstruction=1");
		Assert.True(UI.instructionOffSprite.activeSelf);
		Do("press switchSoundValue");
		Assert.False(SoundManagerScript.instance.mainMenuMusic.isPlaying);
		Assert.True(UI.soundOffSprite.activeSelf);
		Assert.True(Saved("SoundValue", 0));
		Do("press switchAnimationValue");
		Assert.True(Saved("Animation", 0));
		StartRound();
		// Animation 7 is what the boss plays during a round when singing is switched off.
		Assert.Equal(7, Anim(Boss.gameObject));
		Assert.False(SoundManagerScript.instance.GamePlayMusic.isPlaying);
		Do("press activateInstruction");
		Assert.True(Saved("initialInstruction", 0));
		Assert.True(UI.instructionOnSprite.activeSelf);
	}

	[Fact]
	public void Escape_reloads_the_level_on_game_over_and_quits_on_the_main_menu() {
		Launch();
		StartRound();
		Miss();
		UIMAnagerScript before = UI;
		Do("key Escape");
		// The old UI script counts as false because its object was destroyed in the reload. The
		// Object bool operator checks that.
		Assert.False(before);
		Assert.True(UI.MainMenu.activeSelf);
		Assert.False(Engine.quit);
		Do("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void New_best_badge_shows_slides_away_and_is_gone_after_20_7_seconds() {
		Launch("HighScore=5");
		StartRound();
		Hold(0, 5.5f);
		Fire(0);
		GameObject badge = Scores.HighScoreObj;
		HighScoreAnimation animation = badge.GetComponent<HighScoreAnimation>();
		Until(() => badge.activeSelf);
		Assert.Equal(10, Game.getCurrentScore());
		float x = animation.HighScoreObject.transform.position.x;
		Do("wait 1");
		// In its first second the badge slides 8 units to the left.
		Assert.Equal(x - 8, animation.HighScoreObject.transform.position.x, 2);
		Assert.True(animation.ParticleArray.All(p => p.activeSelf));
		Do("wait 19.6");
		// The badge still exists 20.6 s after it appears, and is destroyed by 20.8 s.
		Assert.True(badge);
		Do("wait 0.2");
		Assert.False(badge);
	}

	[Fact]
	public void Paper_mail_or_pin_animation_plays_every_11_to_14_seconds() {
		Launch();
		Animator[] animators = Engine.Objects.Single(o => o.GetComponent<AnimationManager>() != null).GetComponent<AnimationManager>().animators;
		// No animator has started by 10.9 s. By 15.1 s exactly one of them has.
		Do("wait 10.9");
		Assert.All(animators, a => Assert.Equal(0, a.GetInteger("AnimationNumber")));
		Do("wait 4.2");
		Assert.Single(animators, a => a.GetInteger("AnimationNumber") > 0);
	}

	[Fact]
	public void Smoke_and_trail_remove_themselves_when_their_particles_die() {
		Launch();
		StartRound();
		Hold(0, 5.5f);
		Fire(0);
		Engine.Frame();
		GameObject trail = Missile.transform.GetComponentsInChildren<CFX_AutoDestructShuriken>().Single().gameObject;
		// The trail does not emit on its first frame, only from the second.
		Assert.False(trail.GetComponent<ParticleSystem>().enableEmission);
		Engine.Frame();
		Assert.True(trail.GetComponent<ParticleSystem>().enableEmission);
		Until(() => !Missile.gameObject.activeSelf);
		GameObject smoke = Boss.GetComponentsInChildren<CFX_AutoDestructShuriken>().Single().gameObject;
		Do("wait 1.5");
		Assert.False(smoke);
		// The flag is set on Boss.SmokeParticle's component. The next smoke found under the boss
		// is then deactivated instead of destroyed.
		Boss.SmokeParticle.GetComponent<CFX_AutoDestructShuriken>().OnlyDeactivate = true;
		Shoot(5.5f);
		smoke = Boss.GetComponentsInChildren<CFX_AutoDestructShuriken>().Single().gameObject;
		Do("wait 1.5");
		Assert.True(smoke);
		Assert.False(smoke.activeSelf);
	}

	[Fact]
	public void Demo_effects_destroy_when_childless_translate_on_their_turned_axis_and_circle_the_centre() {
		// Builds its objects by hand after a reset, without launching the game.
		Engine.Reset();
		GameObject parent = new GameObject("Parent");
		parent.AddComponent<CFX_AutodestructWhenNoChildren>();
		new GameObject("Child").transform.parent = parent.transform;
		GameObject lone = new GameObject("Lone");
		lone.AddComponent<CFX_AutodestructWhenNoChildren>();
		CFX3_Demo_Translate mover = new GameObject("Mover").AddComponent<CFX3_Demo_Translate>();
		mover.axis = new Vector3(1, 0, 0);
		GameObject camera = new GameObject("Camera");
		camera.transform.position = new Vector3(0, 0, -10);
		CFX_Demo_RotateCamera rotate = camera.AddComponent<CFX_Demo_RotateCamera>();
		rotate.rotationCenter = new GameObject("Centre").transform;
		CFX_Demo_RotateCamera.rotating = true;
		Engine.Frame();
		Assert.True(parent);
		// After one frame the object with a child survives, and the childless one has been
		// destroyed.
		Assert.False(lone);
		// The mover's z angle is read back, not assumed. One frame moves it 0.5 along its own x
		// axis turned by that angle.
		float angle = mover.transform.eulerAngles.z * (float)Math.PI / 180;
		Assert.Equal(0.5f * (float)Math.Cos(angle), mover.transform.position.x, 3);
		Assert.Equal(0.5f * (float)Math.Sin(angle), mover.transform.position.y, 3);
		// One frame turns the camera 0.5 degrees (π/360 radians) about the centre, keeping it 10
		// units away.
		Assert.Equal(-10 * (float)Math.Cos(Math.PI / 360), camera.transform.position.z, 3);
		Assert.Equal(-10 * (float)Math.Sin(Math.PI / 360), camera.transform.position.x, 3);
		CFX_Demo_RotateCamera.rotating = false;
		Vector3 stopped = camera.transform.position;
		Engine.Frame();
		Assert.Equal(stopped, camera.transform.position);
	}
}
