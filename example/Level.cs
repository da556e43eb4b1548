// Level 0 as the scene would hold it, built in code for the engine stand-in: every object, name and
// tag that the scripts look up, their public fields wired. Art is blank placeholder sprites with a
// size; sizes and positions are in world units (the camera shows y -8 to 8).
using UnityEngine;

/// <summary>
/// Builds level 0 entirely in code: the camera, managers, menu, game play objects, walls, the moon
/// and its eyes, and the panels, with each script's public fields set to the objects it uses.
/// Engine.LoadLevel runs Build while it is building, so nothing goes live until Build returns; only
/// then are the roots that are not Hidden switched on, so each script's Start in the next frame
/// finds its fields already set. Each call makes a fresh set of objects, after LoadLevel has
/// destroyed the earlier roots that DontDestroyOnLoad did not keep. Prefabs made here are left out
/// of the level and are only copied.
/// </summary>
public static class Level {
	public static void Build() {
		// Camera.main finds the camera by this tag while it is active; taps and OnMouseOver depend
		// on it. With size 8 on the 640 by 960 screen, the view spans y -8 to 8 and x -5.33 to
		// 5.33 (8 × 640 / 960), so a tap at pixel (320, 480) maps to (0, 0).
		GameObject camera = Obj("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>().orthographicSize = 8;

		new GameObject("DataManager").AddComponent<DataManagerScript>();

		SoundManagerScript sound = new GameObject("SoundManager").AddComponent<SoundManagerScript>();
		// Play logs "sound: " plus the source's name, so these names are what the output shows.
		sound.mainMenuMusic = Sound("MainMenuMusic", sound);
		sound.ClickSound = Sound("ClickSound", sound);
		sound.GamePlayMusic = Sound("GamePlayMusic", sound);
		sound.DevilLaugh = Sound("DevilLaugh", sound);
		sound.BossHit = Sound("BossHit", sound);
		sound.arrowThrow = Sound("ArrowThrow", sound);
		sound.devilPopupSound = Sound("DevilPopup", sound);
		sound.MissLaugh = Sound("MissLaugh", sound);

		// The sprite is 80 by 80 pixels, and the collider is the same 0.8 units. Once Prefab runs,
		// the object gets no Start, Update or contacts and only its copies take part.
		GameObject redObject = Art("RedObject", null, 0, 0, 0.8f, 0.8f);
		redObject.AddComponent<RedObjectScript>();
		// Being kinematic keeps Contacts from moving it by velocity. Having a body still lets its
		// collider report contacts with objects that have none, such as the walls.
		redObject.AddComponent<Rigidbody2D>().isKinematic = true;
		redObject.AddComponent<Animator>();
		redObject.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		Engine.Prefab(redObject);
		GameObject redObjectParent = Engine.Prefab(new GameObject("RedObjectParent"));
		GameObject trackSetter = Engine.Prefab(new GameObject("TrackSetter"));

		GameObject mainMenu = Obj("MainMenu", null, 0, 0);
		GameObject title = Art("Title", mainMenu, 0, 5, 8, 2);
		title.AddComponent<Animator>();
		// A Button's default 1 by 1 collider matches its 1 by 1 art, so OnMouseOver fires over
		// exactly the drawn square.
		GameObject leaderBoard = Button("LeaderBoardButton", mainMenu);
		GameObject setting = Button("SettingButton", mainMenu);
		GameObject instruction = Button("InstructionButton", mainMenu);
		GameObject menuBase = Obj("MainMenuBottomBase", mainMenu, 0, 0);

		// LoadLevel switches on only roots that are active, so GamePlay and everything under it
		// stay dormant until something activates them.
		GameObject gamePlay = Hidden(Obj("GamePlay", null, 0, 0));
		GameObject touchArea = Obj("TouchArea", gamePlay, 0, 0);
		TouchManager touch = touchArea.AddComponent<TouchManager>();
		touchArea.AddComponent<BoxCollider2D>();
		touch.touchManagerInstruction = Art("TouchHereToShoot", touchArea, 0, 0, 3, 0.5f);
		GameObject pauseButton = Button("PauseButton", gamePlay);
		GameObject life = Art("Life", gamePlay, 0, 0, 0.6f, 0.6f);
		life.AddComponent<Animator>();
		GameObject multiplier = Art("ScoreMultiplier", gamePlay, 0, 0, 0.6f, 0.6f);
		multiplier.AddComponent<Animator>();
		GameObject progressBar = Art("ProgressBar", gamePlay, 0, 0, 0.3f, 4);
		TextMesh score = Text("Score", gamePlay, 0, 0);
		TextMesh singleScore = Text("SingleScore", gamePlay, 0, 6.5f);

		// Walls have colliders but no bodies, so they only report contacts with bodied objects
		// such as the missile, moon or red objects. The left and right walls at x ±5.43 sit just
		// outside the 5.33 visible half width.
		GameObject bottom = Wall("Bottom", 0, -3.62f, 11, 0.2f);
		GameObject top = Wall("Top", 0, 7.35f, 11, 0.2f);
		GameObject left = Wall("Left", -5.43f, 0, 0.2f, 16);
		GameObject right = Wall("Right", 5.43f, 0, 0.2f, 16);

		// The missile starts at y -7, one unit above the bottom edge at -8.
		GameObject missile = Hidden(Art("Missile", null, 0, -7, 0.2f, 0.6f));
		missile.tag = "Missile";
		PlaneScript plane = missile.AddComponent<PlaneScript>();
		plane.PlaneParticle = Effect("MissileTrail");
		missile.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.6f);
		missile.AddComponent<Rigidbody2D>().isKinematic = true;
		touch.missile = missile;

		GameObject moon = Art("Moon", null, 0, 1.163489f, 2, 2);
		MoonScript boss = moon.AddComponent<MoonScript>();
		moon.AddComponent<Rigidbody2D>().isKinematic = true;
		// A radius of 1 matches the moon's 2 by 2 art.
		moon.AddComponent<CircleCollider2D>().radius = 1;
		boss.moonAnimator = moon.AddComponent<Animator>();
		boss.particle = Obj("HitParticle", moon, 0, 1.163489f);
		// A ParticleSystem plays as soon as it goes live, so the hit particle starts once the moon
		// is switched on.
		boss.particle.AddComponent<ParticleSystem>();
		boss.opendEyeMoonSprite = new Sprite("MoonEyesOpen", 200, 200);
		boss.touchmanagerobject = touchArea;
		boss.missileScriptRef = plane;
		boss.SmokeParticle = Effect("Smoke");

		EyesFollowScript eyes = new GameObject("EyesFollow").AddComponent<EyesFollowScript>();
		eyes.moonObject = moon;
		// Each anchor sits at the same spot as its eye, giving a fixed reference point beside the
		// eye that can move.
		eyes.leftObjectInitial = Obj("LeftEyeAnchor", moon, -0.4f, 1.5f);
		eyes.rightObjectInitial = Obj("RightEyeAnchor", moon, 0.4f, 1.5f);
		eyes.leftEye = Art("LeftEye", moon, -0.4f, 1.5f, 0.15f, 0.15f);
		eyes.rightEye = Art("RightEye", moon, 0.4f, 1.5f, 0.15f, 0.15f);

		AnimationManager animations = new GameObject("AnimationManager").AddComponent<AnimationManager>();
		animations.animators = new[] { Art("Paper", null, -3, 3, 1, 1).AddComponent<Animator>(), Art("Mail", null, 3, 3, 1, 1).AddComponent<Animator>(), Art("Pin", null, 0, 7, 0.5f, 0.5f).AddComponent<Animator>() };

		GameObject pause = Hidden(Art("Pause", null, 0, 0, 6, 4));
		pause.AddComponent<PauseScript>();

		GameObject gameOver = Hidden(Art("GameOver", null, 0, 2, 8, 6));

		ScoreManagerScript scores = new GameObject("ScoreManager").AddComponent<ScoreManagerScript>();
		scores.moonObject = moon;
		scores.scoreTextMesh = score;
		scores.singleScore = singleScore;
		scores.highScore = Text("Best", null, 3, -7.5f);
		scores.scoreMultiplierObject = multiplier;
		// HighScoreEffect is parented under the ScoreManager's object and starts hidden along with
		// its badge and sparkles.
		scores.HighScoreObj = Hidden(Obj("HighScoreEffect", scores.gameObject, 0, 0));
		HighScoreAnimation highScoreAnimation = scores.HighScoreObj.AddComponent<HighScoreAnimation>();
		highScoreAnimation.HighScoreObject = Hidden(Art("NewBestBadge", scores.HighScoreObj, 0, 3, 3, 1));
		highScoreAnimation.ParticleArray = new[] { Sparkle(scores.HighScoreObj, -2), Sparkle(scores.HighScoreObj, 2) };

		GameObjectsPositionManager positions = new GameObject("PositionManager").AddComponent<GameObjectsPositionManager>();
		positions.bottomBoundry = bottom.transform;
		positions.leftBoundry = left.transform;
		positions.rightBoundry = right.transform;
		positions.topBoundty = top.transform;
		positions.touchManager = touchArea;
		positions.touchManagerDisplayingLine = Art("TouchLine", gamePlay, 0, 0, 11, 0.05f);
		positions.lineObject_TopBoundry = Art("TopLine", gamePlay, 0, 0, 11, 0.05f);
		positions.currentScore = score.gameObject;
		positions.highScore = scores.highScore.gameObject;
		positions.clock = Art("Clock", null, 0, 0, 1, 1);
		positions.board = Art("Board", null, 0, 0, 2, 3);
		positions.shelf = Art("Shelf", null, 0, 0, 2, 1);
		positions.mainMenuBottomBase = menuBase;
		positions.ScoreManagerScriptRef = scores;
		positions.LeaderBoardButton = leaderBoard;
		positions.settingButton = setting;
		positions.pauseButton = pauseButton;
		positions.pausePanel = pause;
		positions.lifeSprite = life;
		positions.scoreMultiplier = multiplier;
		positions.touchheretoshoot = touch.touchManagerInstruction;
		positions.progressBar = progressBar;
		positions.instructionObject = instruction;

		GameManagerScript game = new GameObject("GameManager").AddComponent<GameManagerScript>();
		game.gameObjectPositionManagerRef = positions;
		game.progressBar = progressBar;
		game.first = Hidden(Art("FirstInstruction", gamePlay, 0, 3, 6, 2));
		game.second = Hidden(Art("SecondInstruction", gamePlay, 0, 3, 6, 2));
		game.third = Hidden(Art("ThirdInstruction", gamePlay, 0, 3, 6, 2));
		game.fourth = Hidden(Art("FourthInstruction", gamePlay, 0, 3, 6, 2));
		// At 100 pixels a unit, 1067 by 1600 is 10.67 by 16 units, the size of the Background
		// object and the full 16-unit camera height.
		game.bgs = new[] { new Sprite("Background1", 1067, 1600), new Sprite("Background2", 1067, 1600), new Sprite("Background3", 1067, 1600) };
		game.BgObject = Hidden(Art("Background", null, 0, 0, 10.67f, 16));
		game.title = title;
		game.mainmenuPanel = mainMenu;
		game.gamePlay = gamePlay;
		game.moonobject = moon;
		game.redObjectPrefeb = redObject;
		game.redObjectParentPrefeb = redObjectParent;
		game.arrowScriptRef = plane;
		game.lifeObject = life;

		UIMAnagerScript ui = new GameObject("UIManager").AddComponent<UIMAnagerScript>();
		ui.MainMenu = mainMenu;
		ui.GamePlay = gamePlay;
		ui.Pause = pause;
		ui.GameOver = gameOver;
		ui.tracksetterPrefeb = trackSetter;
		ui.isHighScore = Hidden(Art("NewBest", gameOver, 0, 4.5f, 2, 1));
		ui.soundOnSprite = Art("SoundOn", setting, 0, 0, 0.5f, 0.5f);
		ui.soundOffSprite = Art("SoundOff", setting, 0, 0, 0.5f, 0.5f);
		ui.animationOnSprite = Art("AnimationOn", setting, 0, 0, 0.5f, 0.5f);
		ui.animaitionOffSprite = Art("AnimationOff", setting, 0, 0, 0.5f, 0.5f);
		ui.instructionOnSprite = Art("InstructionOn", instruction, 0, 0, 0.5f, 0.5f);
		// Only the On icon starts visible; the Off icon is hidden.
		ui.instructionOffSprite = Hidden(Art("InstructionOff", instruction, 0, 0, 0.5f, 0.5f));
		ui.arrowScriptRef = plane;
		ui.avgScore = Text("AverageScore", gameOver, 0, 2);
		ui.yourScore = Text("YourScore", gameOver, 0, 3);
	}

	/// <summary>
	/// With a null parent, the object stays a root, which is what LoadLevel checks to decide what
	/// to switch on.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		return go;
	}

	/// <summary>
	/// The sprite's pixel size is the world size times 100; the 8 by 2 Title, for example, gets an
	/// 800 by 200 sprite.
	/// </summary>
	static GameObject Art(string name, GameObject parent, float x, float y, float width, float height) {
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<SpriteRenderer>().sprite = new Sprite(name, width * 100, height * 100);
		return go;
	}

	static TextMesh Text(string name, GameObject parent, float x, float y) {
		return Obj(name, parent, x, y).AddComponent<TextMesh>();
	}

	static GameObject Button(string name, GameObject parent) {
		GameObject go = Art(name, parent, 0, 0, 1, 1);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	static GameObject Wall(string name, float x, float y, float width, float height) {
		GameObject go = Obj(name, null, x, y);
		go.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
		return go;
	}

	/// <summary>
	/// Returns the same object so the call can wrap a constructor inline. A hidden root keeps its
	/// whole subtree off at load.
	/// </summary>
	static GameObject Hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Each source becomes a child of the manager's object at the origin.
	/// </summary>
	static AudioSource Sound(string name, Component parent) {
		return Obj(name, parent.gameObject, 0, 0).AddComponent<AudioSource>();
	}

	static GameObject Sparkle(GameObject parent, float x) {
		GameObject go = Hidden(Obj("Sparkle", parent, x, 3));
		// Once played, a sparkle stays alive for 20 seconds of scaled time, since IsAlive compares
		// the current time with start plus duration.
		go.AddComponent<ParticleSystem>().duration = 20;
		return go;
	}

	/// <summary>
	/// A prefab of a particle effect that removes itself when its particles die.
	/// </summary>
	static GameObject Effect(string name) {
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>();
		go.AddComponent<CFX_AutoDestructShuriken>();
		go.AddComponent<CFX_ShurikenThreadFix>();
		// Prefab runs after every component is attached, so copies made from it carry the particle
		// system and both effect scripts.
		return Engine.Prefab(go);
	}
}
