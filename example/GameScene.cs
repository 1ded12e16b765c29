// The surfing game's "game" scene: the run (Player, Spawner with its birds, barrels and bosses, the
// scenery), the HUD, the achievement pop-up and list, pause, and the game-over panel (restart, continue
// distance, menu, achievements). The camera follows the surfer along x; the HUD, the spawner and the
// game-over panel are its children. Built with the camera at x 0: positions below are also screen-relative
// (64 pixels a unit, screen centre at 0,0). Creation order is the Awake/Start order: the bar starts before
// its fire (HUDFire puts its sprite behind the bar's). Prefabs are templates made into assets (Build.Prefab).
using UnityEngine;

static class GameScene
{
	static GameObject O(string name, float x, float y, Transform parent = null, string tag = null)
	{
		return global::Build.Obj(name, new Vector3(x, y, 0), parent, tag);
	}

	static TextMesh Txt(string name, float x, float y, string text, Transform parent = null)
	{
		return global::Build.Text(name, new Vector3(x, y, 0), text, parent);
	}

	static AudioSource Sound(GameObject go, string clip, float seconds = 0.5f) { return global::Build.Sound(go, clip, seconds); }

	// A still sprite (an atlas cell) drawn at go, width 1 scaled by go's scale.
	static T Picture<T>(GameObject go, float w, float h, float left, float bottom) where T : SimpleSpriteLoader
	{
		T sprite = go.AddComponent<T>();
		sprite._frameSize = new Vector2(w, h);
		sprite._frameLowerLeftCorner = new Vector2(left, bottom);
		return sprite;
	}

	static GameObject Trigger(GameObject go, float w, float h)
	{
		global::Build.Box(go, new Vector3(w, h, 1), true);
		return go;
	}

	static Transform Bird(string name, bool bat)
	{
		GameObject go = Trigger(O(name, 0, 0), 1.6f, 1.1f);
		go.AddComponent<Gull>()._bat = bat;
		go.AddComponent<Hazardous>();
		return global::Build.Prefab(go).transform;
	}

	// Scenery a BackgroundHandler copies: three atlas cells, two areas (index 0 and 1 of the per-area arrays).
	static Transform Scenery(string name, int depth, float parallax, float y)
	{
		GameObject go = O(name, 0, 10);
		go.transform.localScale = new Vector3(2, 2, 1);
		BackgroundObjectRandomizer r = go.AddComponent<BackgroundObjectRandomizer>();
		r._spriteCorners = new Vector2[] { new Vector2(0, 1700), new Vector2(256, 1700), new Vector2(512, 1700) };
		r._spriteFrameSizes = new Vector2[] { new Vector2(256, 128), new Vector2(256, 128), new Vector2(128, 128) };
		r._spritesForEachIndex = new Vector2[] { new Vector2(0, 1), new Vector2(1, 2) };
		r._colors = new Color[] { Color.white, new Color(0.8f, 0.9f, 1), new Color(1, 0.85f, 0.7f) };
		r._colorsForEachIndex = new Vector2[] { new Vector2(0, 1), new Vector2(1, 2) };
		r._modScalesForEachIndex = new float[] { 0.5f, 1 };
		r._yPositionsForEachIndex = new float[] { y, y + 0.3f };
		r._randRotationsForEachIndex = new float[] { 0, 5 };
		r._randFlipForEachIndex = new bool[] { true, true };
		r._parallaxOffset = parallax;
		r._depth = depth;
		return global::Build.Prefab(go).transform;
	}

	static Transform Boss<T>(string name, float size, GameObject dieSound) where T : MonoBehaviour
	{
		GameObject go = Trigger(O(name, 0, 0), size, size * 0.8f);
		go.AddComponent<Boss>()._dieSound = dieSound;
		go.AddComponent<T>();
		go.AddComponent<Hazardous>();
		return go.transform;
	}

	public static void Build()
	{
		Camera cam = global::Build.Camera();
		Transform view = cam.transform;
		FollowX follow = cam.gameObject.AddComponent<FollowX>();
		follow._offset = 4.75f; // the surfer 4 units left of the centre once FollowX fits 16.5 units to the 15 shown
		cam.gameObject.AddComponent<OrientScreen>();
		GameObject spriteManager = global::Build.SpriteManager();
		O("Messenger", 0, 0).AddComponent<Messenger>();
		O("SinusLookup", 0, 0).AddComponent(typeof(Player).Assembly.GetType("SinusLookup")); // this part's table (001 has its own SinusLookup)
		O("Bring To Front", 0, 0).AddComponent<BringToFront>();
		GameObject popUp = O("Achievement Get", 0, 10);
		Sound(popUp, "achievement");
		O("Achievements", 0, 0).AddComponent<Achievements>()._achievementGetEffect = popUp.AddComponent<AchievementGet>();

		// The achievements list, opened from the game-over panel.
		AchievementsMenu list = global::Build.AchievementsList(spriteManager);

		// HUD texts the game-over panel also knows.
		TextMesh swipe = Txt("Swipe Text", 4.5f, 3.1f, "SWIPE!", view);
		swipe.renderer.enabled = false;
		TextMesh waves = Txt("Waves Left", -5, 4.4f, "10", view);

		// The game-over panel, parked by its Awake at the view's top-right corner and dropped to y 0 when shown:
		// built 5 units right of where it lands, so each child is given where it shows (+5 in x). Its Awake puts
		// the menu and achievement buttons 7.2 right of the bottom-left and 3.7 right of the bottom-right corner,
		// which the same 5 brings on screen.
		GameObject panel = O("GameOver", 12.5f, 0, view);
		Transform p = panel.transform;
		Sound(panel, "new_record", 1);
		GameOver gameOver = panel.AddComponent<GameOver>();
		gameOver._backdrop = O("Backdrop", 1.25f, 2.25f, p).transform;
		gameOver._wipeout = O("Wipeout", 5, 3.3f, p).transform;
		gameOver._youSurfedText = Txt("You Surfed", 5, 2.1f, "YOU SURFED", p);
		gameOver._newRecordText = Txt("New Record", 5, 2.1f, "NEW RECORD!", p);
		gameOver._numbersText = Txt("Score Number", 5, 1.3f, "0m", p);
		gameOver._totalText = Txt("Total", 5, 0.6f, "", p);
		Txt("Best Label", 3.4f, -0.2f, "BEST", p);
		gameOver._personalBestText = Txt("Best Number", 5.6f, -0.2f, "0m", p);
		GameObject restart = global::Build.Text("Restart Button", new Vector3(5, -1.5f, -1), "Restart", p).gameObject;
		restart.tag = "Button";
		restart.transform.localScale = new Vector3(4, 4, 1);
		global::Build.Box(restart, new Vector3(1, 0.29f, 0.2f));
		Picture<SimpleSpriteLoader>(restart, 641, 184, 1099, 2040);
		restart.AddComponent<ResetOnClick>()._clickAudio = Sound(restart, "click");
		gameOver._continueText = restart.GetComponent<TextMesh>();
		TextMesh counter = Txt("Continue Distance", 5, -2.8f, "0.0km", p);
		ChangeContinueDistance[] steps = new ChangeContinueDistance[2];
		for(int i = 0; i < 2; i++)
		{
			GameObject step = global::Build.Text(i == 0 ? "Continue Minus" : "Continue Plus", new Vector3(i == 0 ? 1.8f : 8.2f, -2.8f, -1), i == 0 ? "-" : "+", p).gameObject;
			step.tag = "Button";
			global::Build.Box(step, new Vector3(1.2f, 1.2f, 0.2f));
			SpriteButton look = step.AddComponent<SpriteButton>();
			look._frameCorner = new Vector2(1760 + 64 * i, 2040);
			look._frameSize = new Vector2(64, 64);
			Sound(step, "click");
			steps[i] = step.AddComponent<ChangeContinueDistance>();
			steps[i]._valueToChange = i == 0 ? -500 : 500;
			steps[i]._counter = counter;
		}
		steps[0]._friendButton = steps[1].gameObject;
		steps[1]._friendButton = steps[0].gameObject;
		GameObject menuButton = global::Build.Text("Menu Button", new Vector3(-0.3f, -4.17f, 0), "MENU", p).gameObject;
		menuButton.tag = "Button";
		menuButton.transform.localScale = new Vector3(3, 3, 1);
		BoxCollider menuBox = global::Build.Box(menuButton, new Vector3(1, 0.29f, 0.2f));
		menuBox.center = new Vector3(0, 0, -1); // in front of the surfer's near-miss box
		LoadOnClick toMenu = menuButton.AddComponent<LoadOnClick>();
		toMenu._standardButton = true;
		toMenu._levelToLoad = "menu";
		Sound(menuButton, "click");
		GameObject achievementButton = O("Achievement Button", 11.2f, -3.38f, p, "Button");
		global::Build.Box(achievementButton, new Vector3(1.2f, 1.2f, 0.2f)).center = new Vector3(0, 0, -1);
		achievementButton.AddComponent<ActivateOnClick>()._objectToActivate = list.gameObject;
		gameOver._menuText = menuButton.GetComponent<TextMesh>();
		gameOver._menuButton = menuButton.transform;
		gameOver._achievementButton = achievementButton.transform;
		gameOver._achievementIconObject = achievementButton;
		gameOver._swipeText = swipe;
		gameOver._tenWavesCounter = waves.gameObject;
		gameOver._normalModeColor = new Color(0.1f, 0.4f, 0.8f, 0.9f);
		gameOver._tenWavesColor = new Color(0.8f, 0.4f, 0.1f, 0.9f);

		// More HUD: score, the turbo gauge (bar, frame, fire), the turbo distance, the boss countdown, pause.
		GameObject score = O("Score HUD", 0, 4.4f, view);
		ScoreHUD scoreHUD = score.AddComponent<ScoreHUD>();
		scoreHUD._scoreText = Txt("Score", 0, 4.4f, "0m", score.transform);
		scoreHUD._totalText = Txt("Score Total", 0, 3.8f, "0.0km", score.transform);
		GameObject gauge = O("Turbo Bar", 4.5f, 3.9f, view);
		BarGui bar = gauge.AddComponent<BarGui>();
		bar._barFrame = global::Build.Texture("bar frame");
		bar._barImage = global::Build.Texture("bar");
		bar._barTransform = O("Bar", 2.9f, 3.9f, gauge.transform).transform;
		bar._borderTransform = O("Bar Border", 4.5f, 3.9f, gauge.transform).transform;
		bar._colors = new Color[] { new Color(1, 0.9f, 0.3f), new Color(1, 0.5f, 0), Color.red };
		bar._turboActiveSound = Sound(gauge, "turbo_ready");
		bar._swipeText = swipe;
		bar._hudFire = O("HUD Fire", 4.5f, 3.9f, view).AddComponent<HUDFire>();
		TextMesh turboText = Txt("Turbo Distance", 0, 2.8f, "0", view);
		TurboDistanceCounter turbo = turboText.gameObject.AddComponent<TurboDistanceCounter>();
		turbo._textMesh = turboText;
		turboText.gameObject.active = false;
		BossCounter bossCounter = O("Boss Counter", 0, 3.2f, view).AddComponent<BossCounter>();
		Blinker blink = Txt("Pause Icon", -7, 4.5f, "II", view).gameObject.AddComponent<Blinker>();
		blink._visibleTime = 2;
		blink._invisibleTime = 0.5f;
		TextMesh paused = Txt("Pause", 0, 0.5f, "PAUSED - TAP TO GO ON", view);
		paused.renderer.enabled = false;
		paused.gameObject.AddComponent<Pause>();
		TextMesh goText = Txt("Go Text", 0, 1, "GO!", view);
		goText.gameObject.AddComponent<ShrinkToDestroy>()._shrinkRate = 0.7f;
		TextMesh shaveText = Txt("Close Shave Counter", 0, 0, "0", null);
		ChallengeCounter shaves = shaveText.gameObject.AddComponent<ChallengeCounter>();
		shaves._textMesh = shaveText;
		shaves._rotSpeed = 180;
		shaves._moveSpeed = 1.5f;
		shaves._showTime = 1;
		shaveText.gameObject.active = false;

		// Prefabs the run copies.
		GameObject smoke = O("Smoke", 0, 0);
		smoke.AddComponent<Smoke>();
		global::Build.Prefab(smoke);
		GameObject hurt = O("Hurt Effect", 0, 0);
		Picture<HurtEffect>(hurt, 128, 128, 900, 1600)._timeScale = 1;
		global::Build.Prefab(hurt);
		GameObject dies = O("Player Dies", 0, 0);
		dies.AddComponent<PlayerDies>();
		global::Build.Prefab(dies);
		// The barrel: its copies wait inactive until the Spawner places and activates them.
		GameObject bonus = Trigger(O("Bonus", 0, 0), 1.2f, 1.4f);
		Bonus barrel = bonus.AddComponent<Bonus>();
		barrel._glowObject = O("Glow", 0, 0, bonus.transform).transform;
		barrel._barrelObject = O("Barrel", 0, 0, bonus.transform).transform;
		LocalSinusFloat barrelBob = barrel._barrelObject.gameObject.AddComponent<LocalSinusFloat>();
		barrelBob._floatScale = 0.15f;
		barrelBob._speed = 3;
		bonus.active = false;
		global::Build.Prefab(bonus);
		GameObject dieSound = O("Boss Die Sound", 0, 0);
		dieSound.AddComponent<TemporarySound>();
		AudioSource dieAudio = Sound(dieSound, "boss_die");
		global::Build.Prefab(dieSound);
		// Spring Shark: its eye blinks, a spring flies off as it comes in.
		Transform shark = Boss<Piranha>("Piranha", 2.5f, dieSound);
		Sound(shark.gameObject, "bite", 0.4f);
		O("Eye", 0.5f, 0.4f, shark).AddComponent<EyeAnimation>();
		GameObject spring = O("Spring", -0.5f, -0.8f, shark);
		Picture<SimpleSpriteLoader>(spring, 64, 96, 1600, 1400);
		spring.AddComponent<Spring>();
		global::Build.Prefab(shark.gameObject);
		Transform starfish = Boss<Starfish>("Starfish", 2, dieSound);
		global::Build.Prefab(starfish.gameObject);

		// The surfer: a trigger tagged Player, its near-miss collider tagged "Close Shave" around it.
		GameObject surfer = Trigger(O("Player", -4, -3.8f, null, "Player"), 0.9f, 1.1f);
		SinusWave rocking = surfer.AddComponent<SinusWave>();
		rocking._rotationScale = 10;
		surfer.AddComponent<TouchInput>();
		Player player = surfer.AddComponent<Player>();
		Trigger(O("Close Shave", -4, -3.8f, surfer.transform, "Close Shave"), 3, 3);
		follow._target = surfer.transform;
		player._hurtEffect = hurt;
		player._dies = dies;
		player._smoke = smoke;
		player._bar = bar;
		player._turboCounter = turbo;
		player._challengeCounter = shaves;
		player._wavesText = waves;

		// Birds, barrels and bosses come in just right of the view, from its top edge down.
		GameObject spawnerObject = O("Spawner", 9, 4.5f, view);
		Spawner spawner = spawnerObject.AddComponent<Spawner>();
		spawner._birdToSpawn = Bird("Gull", false);
		spawner._batToSpawn = Bird("Bat", true);
		spawner._bonusToSpawn = bonus.transform;
		spawner._bosses = new Transform[] { shark, starfish };
		spawner._bossCombinationsStartIndex = 0;
		spawner._bossCounter = bossCounter;

		// The sky's colours over the distance (dusk to dawn: night, when bats come), scenery, clouds.
		BackgroundHandler background = O("Background", 0, 0).AddComponent<BackgroundHandler>();
		background._bgColors = new Color[] { new Color(0.4f, 0.75f, 1), new Color(0.5f, 0.8f, 1), new Color(1, 0.6f, 0.3f), new Color(0.1f, 0.1f, 0.3f), new Color(0.05f, 0.05f, 0.2f), new Color(0.9f, 0.5f, 0.6f) };
		background._duskIndex = 2;
		background._dawnIndex = 5;
		background._distanceBetweenAreas = 500;
		background._numberOfAreas = 2;
		background._areaTransitionTime = 100;
		Transform island = Scenery("Island", 3, 0.6f, -2.6f), rock = Scenery("Rock", 1, 0, -3.4f);
		background._bgObjects = new Transform[] { island, island, rock, rock };
		background._spawner = spawnerObject.transform;
		player._background = background;
		for(int i = 0; i < 3; i++)
		{
			GameObject cloud = O("Cloud " + (i + 1), -5 + 5 * i, 2.4f + 0.6f * (i % 2));
			cloud.AddComponent<Cloud>()._smallOne = i == 1;
			cloud.AddComponent<FollowCamera>()._offset = 0;
		}
		GameObject sun = O("Sun", 5.5f, 2.6f, view);
		Picture<SimpleSpriteLoader>(sun, 128, 128, 1900, 400);
		sun.AddComponent<AutoRotate>()._speed = 15;
		GameObject rays = O("Sky Stripes", 1.5f, -2, view); // DiagonalScrollerLoop keeps it within 3 left and 6 above this
		Picture<SimpleSpriteLoader>(rays, 256, 256, 1400, 700);
		DiagonalScrollerLoop scroll = rays.AddComponent<DiagonalScrollerLoop>();
		scroll._speed = 0.3f;
		scroll._loop = 3;
		GameObject splash = O("Splash", -4, -4.4f, view);
		Picture<SimpleSpriteLoader>(splash, 128, 64, 1400, 1000);
		splash.AddComponent<Splash>();
		GameObject buoy = O("Start Buoy", 3, -3.4f);
		Picture<SimpleSpriteLoader>(buoy, 64, 128, 1500, 1200);
		buoy.AddComponent<FlyingObject>();
		SinusFloat buoyBob = buoy.AddComponent<SinusFloat>();
		buoyBob._floatScale = 0.15f;
		buoyBob._speed = 3;

		// Input for the buttons, the fade out to another scene, Android back to the menu, the saved mute options.
		O("Clicker", 0, 0).AddComponent<Clicker>()._useRepeat = true;
		GameObject transition = O("Transition", 0, 0);
		transition.AddComponent<Transition>()._image = global::Build.Texture("black");
		transition.AddComponent<GoToMenuOnBack>();
		Sound(O("Game Music", 0, 0), "game_music", 60).loop = true;
		AudioMuter muter = O("Audio Muter", 0, 0).AddComponent<AudioMuter>();
		muter._musicName = "game_music";
		muter._muteThesePrefabs = new AudioSource[] { dieAudio, shark.audio };
	}
}
