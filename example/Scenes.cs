// The scenes the code loads, in build order (Application.loadedLevel counts in this order):
// authorization -> logos -> intro -> menu -> loading -> game.
using UnityEngine;

static class Scenes
{
	public static void RegisterAll()
	{
		Host.RegisterScene("authorization", AuthorizationScene);
		Host.RegisterScene("logos", Logos);
		Host.RegisterScene("intro", Intro);
		Host.RegisterScene("menu", MenuScene.Build);
		Host.RegisterScene("loading", Loading);
		Host.RegisterScene("game", GameScene.Build);
	}

	// The password prompt (OnGUI); the right password loads "logos".
	static void AuthorizationScene()
	{
		Build.Camera();
		Build.Obj("Authorization", Vector3.zero).AddComponent<Authorization>()._texture = Build.Texture("white");
	}

	// Logos one after another on their background colours, the last while "intro" loads; Back goes to the menu.
	static void Logos()
	{
		Build.Camera();
		GameObject transition = Build.Obj("Transition", Vector3.zero);
		transition.AddComponent<Transition>()._image = Build.Texture("black");
		transition.AddComponent<GoToMenuOnBack>();
		GameObject loading = Build.Obj("Loading", new Vector3(0.9f, 0.05f, 0));
		loading.AddComponent<GUIText>();
		loading.AddComponent<LoadingPrinter>();
		loading.active = false;
		GameObject device = Build.Obj("DeviceInfo", new Vector3(0.01f, 0.05f, 0));
		device.AddComponent<GUIText>();
		device.AddComponent<AAAtesting>();
		LogoLoader logos = Build.Obj("LogoLoader", Vector3.zero).AddComponent<LogoLoader>();
		logos._logos = new GameObject[] { Logo("StudioLogo", "studio logo"), Logo("EngineLogo", "engine logo"), Logo("GameLogo", "game logo") };
		logos._bgColors = new Color[] { Color.white, Color.black, new Color(0.2f, 0.6f, 0.9f) };
		logos._loading = loading;
		logos._interval = 2f;
		logos._nextLevelName = "intro";
	}

	static GameObject Logo(string name, string text)
	{
		GameObject logo = Build.Text(name, Vector3.zero, text).gameObject;
		logo.active = false;
		return logo;
	}

	// Two intro movies, then the menu; the screen kept awake meanwhile; holding Back quits.
	static void Intro()
	{
		Build.Camera().backgroundColor = Color.black;
		FullScreenMoviePlayer first = Build.Obj("StudioMovie", Vector3.zero).AddComponent<FullScreenMoviePlayer>();
		first._movieUrl = "studio_intro.mp4";
		FullScreenMoviePlayer second = Build.Obj("GameMovie", Vector3.zero).AddComponent<FullScreenMoviePlayer>();
		second._movieUrl = "game_intro.mp4";
		MoviePlaylist movies = Build.Obj("MoviePlaylist", Vector3.zero).AddComponent<MoviePlaylist>();
		movies._moviePlayers = new FullScreenMoviePlayer[] { first, second };
		movies._levelToLoad = "menu";
		GameObject device = Build.Obj("Device", Vector3.zero);
		device.AddComponent<ForceScreenNeverSleep>();
		device.AddComponent<ScreenSleepReset>().WaitSecs = 3f;
		device.AddComponent<ExitOnBack>();
	}

	// Loads the run in the background.
	static void Loading()
	{
		Build.Camera();
		Build.Text("LoadingText", Vector3.zero, "Loading...");
		Build.Obj("BackgroundLoader", Vector3.zero).AddComponent<BackgroundLoader>().sceneToLoad = "game";
	}
}
