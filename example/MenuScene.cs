// The surfing game's "menu" scene: title screen, the main page (two halves), options, characters and share pages.
using UnityEngine;

/// <summary>
/// Builds every object of the menu scene in order: shared services, then the sea and waves, then
/// the menu template with its main page and three side pages, then the more-titles part. References
/// made early, such as the sea sprite, the achievements list and the touch text, are wired into
/// objects made later.
/// </summary>
static class MenuScene
{
	// An object at (x, y) from its parent's position (world units: 64 screen pixels each).
	static GameObject O(string name, float x, float y, Transform parent = null, string tag = null)
	{
		// The offset is added to the parent's world position without its scale or rotation, so (0,
		// 0) under a 3.5-scaled button is still the button's centre. With no parent it counts from
		// the world origin.
		Vector3 origin = parent != null ? parent.position : Vector3.zero;
		// global:: is needed because inside this class the name Build would find the Build method
		// below and not the Build class.
		return global::Build.Obj(name, origin + new Vector3(x, y, 0), parent, tag);
	}

	static TextMesh Txt(string name, float x, float y, string text, Transform parent = null)
	{
		TextMesh mesh = O(name, x, y, parent).AddComponent<TextMesh>();
		mesh.text = text;
		mesh.gameObject.AddComponent<MeshRenderer>();
		return mesh;
	}

	/// <summary>
	/// Every caller in this file ignores the returned AudioSource.
	/// </summary>
	static AudioSource Sound(GameObject go, string clip) { return global::Build.Sound(go, clip); }

	// A standard (641x184 px) button with a label; its collider covers its sprite.
	static T Button<T>(string name, float x, float y, Transform parent, string label) where T : SpriteButton
	{
		GameObject go = O(name, x, y, parent, "Button");
		// The box's 0.29 is 184/641 rounded, so the collider keeps the sprite's aspect.
		go.transform.localScale = new Vector3(3.5f, 3.5f, 1);
		global::Build.Box(go, new Vector3(1, 0.29f, 0.2f));
		T button = go.AddComponent<T>();
		button._standardButton = true;
		Sound(go, "click");
		// "Play Button" gives a child "Play Label". A name without " Button", such as "Music
		// Toggle", gives "Music Toggle Label", which is the name Toggle later finds.
		Txt(name.Replace(" Button", "") + " Label", 0, 0, label, go.transform);
		return button;
	}

	static ScrollOnClick PageButton(string name, float x, float y, Transform parent, string label, int page)
	{
		ScrollOnClick scroll = Button<SpriteButton>(name, x, y, parent, label).gameObject.AddComponent<ScrollOnClick>();
		// Page numbers here match those given to Page: 0 is the main page, 1 options, 2 characters
		// and 3 share.
		scroll.scrollToPage = page;
		return scroll;
	}

	static Transform Page(string name, int page, Transform parent, string title)
	{
		// Pages sit 15 world units apart along x, so the characters page (2) is built at x = 30.
		GameObject go = O(name, 15 * page, 0, parent);
		go.AddComponent<SetPositionAtPage>()._page = page;
		// "Options Page" gives a title named "Options Title" and a "Options Back Button" that
		// scrolls to page 0.
		Txt(name.Replace(" Page", " Title"), 0, 4, title, go.transform);
		PageButton(name.Replace(" Page", " Back Button"), 0, -3.5f, go.transform, "BACK", 0);
		return go.transform;
	}

	static void Picture(GameObject go, float w, float h, float left, float bottom)
	{
		// An existing loader is reused, so calling Picture twice on one object overwrites its
		// frame and does not add a second loader.
		SimpleSpriteLoader sprite = go.GetComponent<SimpleSpriteLoader>() ?? go.AddComponent<SimpleSpriteLoader>();
		sprite._frameSize = new Vector2(w, h);
		sprite._frameLowerLeftCorner = new Vector2(left, bottom);
	}

	public static void Build()
	{
		// The camera also gets a ScrollToPosition, its own ScrollOnClick and OrientScreen.
		Camera cam = global::Build.Camera();
		cam.backgroundColor = new Color(0.3f, 0.7f, 0.95f);
		GameObject camera = cam.gameObject;
		camera.AddComponent<ScrollToPosition>()._scrollSpeed = 5;
		camera.AddComponent<ScrollOnClick>().Android_ListenForAndroidBack = true;
		camera.AddComponent<OrientScreen>();
		// Kept for the achievements list built below.
		GameObject spriteManager = global::Build.SpriteManager();
		O("Clicker", 0, 0).AddComponent<Clicker>();
		GameObject transition = O("Transition", 0, 0);
		transition.AddComponent<Transition>()._image = global::Build.Texture("black");
		GameObject transitionSound = O("transition_sound_singleton", 0, 0);
		transitionSound.AddComponent<MyUnitySingleton>();
		Sound(transitionSound, "transition");
		Sound(O("Menu Music", 0, 0), "menu_music");
		// This name must stay equal to the clip given to "Menu Music" just above.
		O("Audio Muter", 0, 0).AddComponent<AudioMuter>()._musicName = "menu_music";
		O("Achievements", 0, 0).AddComponent<Achievements>();

		// The sea along the bottom (its colour is an option unlocked by achievements) and the waves rolling over it.
		GameObject seaObject = O("Sea", 0, -5);
		seaObject.AddComponent<FollowScreenEdge>()._left = true;
		LoopedSprite sea = seaObject.AddComponent<LoopedSprite>();
		// 15 columns of 128x64 px frames in one row make the sea strip.
		sea._columns = 15;
		sea._rows = 1;
		sea._frameSize = new Vector2(128, 64);
		sea._frameLowerLeftCorner = new Vector2(0, 1100);
		GameObject spawner = O("Wave Spawner", -9, -3.8f);
		FollowScreenEdge spawnerEdge = spawner.AddComponent<FollowScreenEdge>();
		spawnerEdge._left = true;
		spawnerEdge._offset = -1.5f;
		WaveLoop waveLoop = spawner.AddComponent<WaveLoop>();
		waveLoop._spawnInterval = 1.5f;
		waveLoop._waves = new MenuWaveMovement[3];
		for(int i = 0; i < 3; i++)
		{
			// Waves start at y -10, below the visible sea, and WaveLoop takes them from the array
			// filled in this loop.
			GameObject wave = O("Menu Wave " + (i + 1), -9, -10);
			MenuWaveMovement movement = wave.AddComponent<MenuWaveMovement>();
			Picture(wave, 256, 128, 0, 1000);
			movement._floatScale = 0.4f;
			// For i = 0, 1, 2 the start offsets are 0, 0.2 and 0.4 and the start rotations 0, 5
			// and 10.
			movement._startOffset = 0.2f * i;
			movement._startRot = 5 * i;
			movement._rotSpeed = 10;
			waveLoop._waves[i] = movement;
		}
		PreInstantiator pre = O("Pre Instantiator", 0, 0).AddComponent<PreInstantiator>();
		// Only the first wave is handed to the pre-instantiator.
		pre._instanceThese = new GameObject[] { waveLoop._waves[0].gameObject };

		// The achievements list, opened from the main page.
		AchievementsMenu achievementsMenu = global::Build.AchievementsList(spriteManager);

		// The menu template MenuCreator copies (then destroys it and its rate pop-up; the copy keeps its own).
		Transform menu = O("Main Menu", 0, 0).transform;
		// Kept because MainMenu and MenuCreator are both given this object.
		TextMesh touchText = Txt("Touch To Start", 0, -1, "TOUCH TO START", menu);
		Txt("Logo", 0, 3.8f, "LOGO", menu);
		GameObject surfers = O("Title Surfer", 0, 0, menu);
		// Both surfers share one spot. PickOneToDestroy gets both, and the pictures below are
		// adjacent 128 px cells on the same atlas row.
		GameObject[] surferChoices = { O("Title Surfer Robo", -5, -2.5f, surfers.transform), O("Title Surfer Blueberry", -5, -2.5f, surfers.transform) };
		Picture(surferChoices[0], 128, 128, 0, 1300);
		Picture(surferChoices[1], 128, 128, 128, 1300);
		surfers.AddComponent<PickOneToDestroy>()._gameObjects = surferChoices;
		GameObject gameCenter = Button<SpriteButton>("Game Center Button", 6, 3, menu, "GAME CENTER").gameObject;
		gameCenter.AddComponent<GameCenterLogin>();
		gameCenter.AddComponent<DestroyThisOnOtherThanIphone>();
		// It starts at the Game Center button's spot; the two position components added below are
		// then given their offsets.
		GameObject leaderboards = Button<SpriteButton>("Leaderboards Button", 6, 3, menu, "SCORES").gameObject;
		leaderboards.AddComponent<LeaderboardsButton>();
		leaderboards.AddComponent<PositionAtScreenEdge>()._offset = -1.9f;
		leaderboards.AddComponent<MoveThisIfNotGameCenter>()._offset = new Vector3(0, 1.2f, 0);

		// The main page: slides in on the first tap; its content scrolls between two halves (swipe or buttons).
		GameObject titlePage = O("Main Page", 0, 0, menu);
		Sound(titlePage, "whoosh");
		MainMenu mainMenu = titlePage.AddComponent<MainMenu>();
		mainMenu._x = 0;
		mainMenu._destroyThis = touchText.gameObject;
		mainMenu._achievementsMenuObject = achievementsMenu.gameObject;
		// This two-button list is replaced at the end of Build, once OtherTitlesScene has created
		// its button.
		mainMenu._otherButtons = new GameObject[] { gameCenter, leaderboards };
		Transform content = O("Main Content", 0, 0, titlePage.transform).transform;
		// The content scrolls only on Y; the More and Up buttons below give it the targets 10 and
		// 0.
		content.gameObject.AddComponent<ScrollToPositionY>()._scrollSpeed = 5;
		// Starts empty; the spinner is given its three texts, a 2.5 s pause and a spin speed of 2.
		TextMesh marqueeText = Txt("Marquee", 0, 2.9f, "", content);
		MarqueeSpinner marquee = marqueeText.gameObject.AddComponent<MarqueeSpinner>();
		marquee._marquee = marqueeText;
		marquee._texts = new string[] { "ONE TOUCH SURFING", "SWIPE UP OR DOWN FOR MORE", "BEAT THE BOSSES" };
		marquee._pause = 2.5f;
		marquee._spinSpeed = 2;
		// A run starts through the "loading" scene, in the standard or the ten-waves mode.
		for(int i = 0; i < 2; i++)
		{
			// i = 0 gives "Play Button" at x -3.5 labelled PLAY; i = 1 gives "Ten Waves Button" at
			// x 3.5 labelled "10 WAVES".
			LoadOnClick play = Button<LoadOnClick>(i == 0 ? "Play Button" : "Ten Waves Button", 7 * i - 3.5f, 1.5f, content, i == 0 ? "PLAY" : "10 WAVES");
			play._levelToLoad = "loading";
			// Only the second button sets the ten-waves flag; the first sets it to false.
			play.gameObject.AddComponent<SetTenWavesOnClick>()._setTenWaves = i == 1;
		}
		PageButton("Options Button", -3.5f, -0.5f, content, "OPTIONS", 1);
		PageButton("Characters Button", 3.5f, -0.5f, content, "CHARACTERS", 2);
		PageButton("Share Button", -3.5f, -2.5f, content, "SHARE", 3);
		ScrollMenuContent down = Button<SpriteButton>("More Button", 3.5f, -2.5f, content, "MORE").gameObject.AddComponent<ScrollMenuContent>();
		down._scrollTo = 10;
		// The lower half (seen once the content has scrolled up by 10).
		Button<SpriteButton>("Achievements Button", -3.5f, -8.5f, content, "ACHIEVEMENTS").gameObject.AddComponent<ActivateOnClick>()._objectToActivate = achievementsMenu.gameObject;
		TextMesh total = Txt("Achievements Total", 0, -8.5f, "", content);
		total.gameObject.AddComponent<TotalAchToText>()._t = total;
		ScrollMenuContent up = Button<SpriteButton>("Up Button", 3.5f, -8.5f, content, "BACK UP").gameObject.AddComponent<ScrollMenuContent>();
		up._scrollTo = 0;
		// The order is up first, then down.
		mainMenu._scrollMenuContents = new ScrollMenuContent[] { up, down };
		// At y -11 in the content, the pop-up comes to y -1 after the scroll by 10. Each of its
		// three buttons deletes it.
		GameObject ratePopUp = O("Rate PopUp", 0, -11, content);
		TextMesh rateText = Txt("Rate Text", 0, 0.4f, "", ratePopUp.transform);
		rateText.gameObject.AddComponent<SetRateText>()._textMesh = rateText;
		GameObject rate = Button<SpriteButton>("Rate Button", -4.5f, -1.5f, ratePopUp.transform, "RATE").gameObject;
		rate.AddComponent<RateOnClick>();
		rate.AddComponent<DeleteOnClick>()._destroyThis = ratePopUp;
		GameObject never = Button<SpriteButton>("Never Ask Button", 4.5f, -1.5f, ratePopUp.transform, "NEVER").gameObject;
		never.AddComponent<SetNeverAskOnClick>();
		never.AddComponent<DeleteOnClick>()._destroyThis = ratePopUp;
		Button<SpriteButton>("Later Button", 0, -1.5f, ratePopUp.transform, "LATER").gameObject.AddComponent<DeleteOnClick>()._destroyThis = ratePopUp;

		// Options (page 1): music, sound, where a restart starts, the sea colour (locked below 30 achievements).
		Transform options = Page("Options Page", 1, menu, "OPTIONS");
		// The label is empty because Toggle takes the child label and gives it the choice texts.
		OptionsToggleAudio music = Button<OptionsToggleAudio>("Music Toggle", -3.5f, 2, options, "");
		Toggle(music, "musicoption", new string[] { "MUSIC: ON", "MUSIC: OFF" });
		music._offSymbol = Txt("Music Off Symbol", -5.8f, 2, "X", options).transform;
		// 1 is the position of "MUSIC: OFF" in the choice list above.
		music._offValue = 1;
		OptionsToggleAudio sfx = Button<OptionsToggleAudio>("Sound Toggle", 3.5f, 2, options, "");
		Toggle(sfx, "sfxoption", new string[] { "SOUND: ON", "SOUND: OFF" });
		sfx._offSymbol = Txt("Sound Off Symbol", 1.2f, 2, "X", options).transform;
		sfx._offValue = 1;
		OptionsToggle restart = Button<OptionsToggle>("Restart Toggle", -3.5f, 0, options, "");
		Toggle(restart, "restartoption", new string[] { "RESTART: FROM START", "RESTART: CONTINUE" });
		// Both symbols are children of the restart button at the same offset, unlike the music and
		// sound X marks, which are children of the page.
		restart._toggleSymbols = new Transform[] { Txt("Restart Start Symbol", -2.2f, 0, "|<", restart.transform).transform, Txt("Restart Continue Symbol", -2.2f, 0, ">>", restart.transform).transform };
		OptionsColorToggle color = Button<OptionsColorToggle>("Sea Colour Toggle", 3.5f, 0, options, "");
		// The seven texts pair by index with the seven colours below, so both lists must keep the
		// same length and order.
		Toggle(color, "coloroption", new string[] { "SEA: BLUE", "SEA: TEAL", "SEA: GREEN", "SEA: PURPLE", "SEA: PINK", "SEA: GOLD", "SEA: BLACK" });
		SetMaterialColorFromAchievements seaColour = color.gameObject.AddComponent<SetMaterialColorFromAchievements>();
		seaColour._colors = new Color[] { new Color(0.1f, 0.4f, 0.9f), new Color(0.1f, 0.7f, 0.7f), new Color(0.2f, 0.7f, 0.3f), new Color(0.5f, 0.2f, 0.7f), new Color(0.9f, 0.4f, 0.7f), new Color(0.9f, 0.7f, 0.2f), Color.black };
		seaColour._toggleButton = color;
		seaColour._loopedSprite = sea;
		// The toggle and the colour setter point at each other, and the setter also holds the sea
		// sprite it recolours.
		color._setMaterialColor = seaColour;
		// "Sea Colour Toggle" gives a padlock named "Sea Colour Lock" at (5.8, 0) on the options
		// page.
		Lock(color, 30, 5.8f, 0, options);

		// Characters (page 2): pick a surfer; all but the first are locked until enough achievements.
		Transform characters = Page("Characters Page", 2, menu, "CHARACTERS");
		GameObject marker = O("Selection Marker", 0, 1, characters);
		// The 160 px marker frame starts at x 640 = 5 × 128, just after five 128 px cells on the
		// row the title surfers use.
		Picture(marker, 160, 160, 640, 1300);
		TextMesh nameText = Txt("Character Name", 0, -0.5f, "", characters);
		TempTextIndicator names = nameText.gameObject.AddComponent<TempTextIndicator>();
		names._mesh = nameText;
		names._rotateTime = 0.3f;
		names._displayTime = 1.5f;
		string[] characterNames = { "Robo", "Roby", "Blueberry", "Walkie Tonky", "Iji" };
		// Names and ids are parallel arrays in the same order; the loop below takes five of each.
		int[] characterIds = { Player.CHARACTER_STANDARD, Player.CHARACTER_ROBY, Player.CHARACTER_BLUEBERRY, Player.CHARACTER_WALKIETONKY, Player.CHARACTER_IJI };
		for(int i = 0; i < 5; i++)
		{
			// x = -6 + 3i puts the five buttons at -6, -3, 0, 3 and 6.
			GameObject go = O(characterNames[i] + " Button", -6 + 3 * i, 1, characters, "Button");
			go.transform.localScale = new Vector3(2, 2, 1);
			// These are built directly, not through Button, so they get a square 2x2 collider, no
			// click sound and no label.
			global::Build.Box(go, new Vector3(1, 1, 0.1f));
			SelectCharacterOnClick select = go.AddComponent<SelectCharacterOnClick>();
			// Portraits step 128 px along row 1428: 0, 128, 256, 384, 512.
			select._frameCorner = new Vector2(128 * i, 1428);
			select._frameSize = new Vector2(128, 128);
			select._characterId = characterIds[i];
			select._name = characterNames[i].ToUpper();
			select._marker = marker.transform;
			select._nameShower = names;
			// Robo is never locked. Roby needs 5 achievements, Blueberry 10, Walkie Tonky 15 and
			// Iji 20, each padlock sitting under its button at y -0.6.
			if(i > 0) Lock(select, 5 * i, -6 + 3 * i, -0.6f, characters);
		}

		// Share (page 3): share the last score or open the developer's page.
		Transform share = Page("Share Page", 3, menu, "SHARE");
		string[] sites = { "Twitter", "Facebook", "Digg", "Delicious", "StumbleUpon", "Reddit", "Developer" };
		for(int i = 0; i < sites.Length; i++)
		{
			// Columns are x = -4.5, 0, 4.5 by i % 3 and rows are y = 2, 0, -2 by i / 3, so
			// "Developer" (i = 6) stands alone at (-4.5, -2).
			OpenOnClick open = Button<SpriteButton>(sites[i] + " Button", -4.5f + 4.5f * (i % 3), 2 - 2 * (i / 3), share, sites[i].ToUpper()).gameObject.AddComponent<OpenOnClick>();
			open._twitter = i == 0; open._facebook = i == 1; open._digg = i == 2; open._delicious = i == 3;
			// Exactly one flag is true on each button.
			open._stumbleupon = i == 4; open._reddit = i == 5; open._welvotia = i == 6;
		}

		MenuCreator creator = O("Menu Creator", 0, 0).AddComponent<MenuCreator>();
		creator._mainMenu = menu.gameObject;
		creator._ratePopUp = ratePopUp;
		creator._touchText = touchText.gameObject;

		// This creates "MoreTitlesButton", so it must run before the GameObject.Find that follows.
		OtherTitlesScene.AddTo();
		// The 001 part's "more titles" button works on the title screen without sliding the menu in.
		mainMenu._otherButtons = new GameObject[] { gameCenter, leaderboards, GameObject.Find("MoreTitlesButton") };
	}

	static void Toggle(OptionsToggle toggle, string key, string[] choices)
	{
		toggle._key = key;
		toggle._choiceTexts = choices;
		// This depends on Button's label naming. A toggle whose name contained " Button" would get
		// a label without that word, and this Find would miss it.
		toggle._choiceText = toggle.transform.Find(toggle.name + " Label").GetComponent<TextMesh>();
	}

	// Locks a button until that many achievements: a padlock text showing the number needed.
	static void Lock(SpriteButton button, int required, float x, float y, Transform page)
	{
		// "Roby Button" gives "Roby Lock" and "Sea Colour Toggle" gives "Sea Colour Lock". The
		// text starts empty and is handed over as _requiredText.
		TextMesh padlock = Txt(button.name.Replace(" Button", "").Replace(" Toggle", "") + " Lock", x, y, "", page);
		ActivateButtonOnAchievements unlock = button.gameObject.AddComponent<ActivateButtonOnAchievements>();
		unlock._button = button;
		unlock._requiredNumber = required;
		unlock._destroyThese = new GameObject[] { padlock.gameObject };
		// An empty array, not null: unlocking only destroys the padlock.
		unlock._activateThese = new GameObject[0];
		unlock._requiredText = padlock;
	}
}
