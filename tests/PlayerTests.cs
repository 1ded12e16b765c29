// Tests of Player (002_part) in a small game scene: the run (G9), game over and restart (G10), pause (G11),
// and the rules the run rests on (game over only outside turbo, gauge and turbo, ten waves, achievements posted once).
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	/// <summary>Listens on the "boss" channel, as the Spawner does, to see the turbo end.</summary>
	public class TurboEndProbe : MonoBehaviour
	{
		public int ends;
		public void Start() { Messenger.instance.Listen("boss", this); }
		public void _TurboEnd(MessageTurboEnd message) { ends++; }
	}

	class Scene
	{
		public Player player; public Gull gull; public Bonus bonus; public BarGui bar; public Pause pause; public TurboEndProbe probe;
		public TurboDistanceCounter turbo; public ChallengeCounter shaves;
		public TextMesh score, numbers, best, continueText, waves;
		public GameObject restart, popUp;
	}

	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	static TextMesh Text(string name, Transform parent) { return Obj(name, parent, typeof(TextMesh), typeof(MeshRenderer)).GetComponent<TextMesh>(); }

	static GameObject Prefab(string name, Type component) { GameObject go = Obj(name, null, component); Host.RegisterPrefab(name, go); return go; }

	static void Box(GameObject go, float w, float h) { BoxCollider b = go.AddComponent<BoxCollider>(); b.isTrigger = true; b.size = new Vector3(w, h, 1); }

	/// <summary>The game scene, with just what the run's scripts look up; no Spawner: the tests bring the bird and the barrel.</summary>
	static void Build(Scene s)
	{
		GameObject cam = Obj("Main Camera", null, typeof(Camera));
		cam.tag = "MainCamera";
		cam.GetComponent<Camera>().orthographic = true;
		cam.transform.position = new Vector3(0, 0, -10);
		Obj(" SpriteManager", null, typeof(LinkedSpriteManager));
		Obj("Messenger", null, typeof(Messenger));
		// OtherTitles has a SinusLookup of its own: this is the game's.
		Obj("SinusLookup", null, typeof(Player).Assembly.GetType("SinusLookup"));
		s.probe = Obj("Probe", null, typeof(TurboEndProbe)).GetComponent<TurboEndProbe>();
		s.popUp = Obj("AchievementGet", null, typeof(AchievementGet));
		Obj("Achievements", null, typeof(Achievements)).GetComponent<Achievements>()._achievementGetEffect = s.popUp.GetComponent<AchievementGet>();
		ScoreHUD hud = Obj("ScoreHUD", null, typeof(ScoreHUD)).GetComponent<ScoreHUD>();
		hud._scoreText = s.score = Text("Score", null);
		hud._totalText = Text("Total", null);
		s.bar = Obj("Bar", null, typeof(BarGui)).GetComponent<BarGui>();
		s.bar._colors = new[] { Color.white, Color.red, Color.yellow };
		s.bar._hudFire = Obj("Fire", null, typeof(HUDFire)).GetComponent<HUDFire>();
		s.bar._swipeText = Text("Swipe", null);
		s.bar._borderTransform = Obj("Border", null).transform;
		s.bar._barTransform = Obj("Gauge", null).transform;
		s.turbo = Obj("Turbo", null, typeof(TextMesh), typeof(MeshRenderer), typeof(TurboDistanceCounter)).GetComponent<TurboDistanceCounter>();
		s.turbo._textMesh = s.turbo.GetComponent<TextMesh>();
		s.shaves = Obj("Close Shaves", null, typeof(TextMesh), typeof(MeshRenderer), typeof(ChallengeCounter)).GetComponent<ChallengeCounter>();
		s.shaves._textMesh = s.shaves.GetComponent<TextMesh>();
		s.shaves._showTime = 1;
		s.shaves.gameObject.active = false;
		s.waves = Text("Ten Waves", null);
		s.pause = Obj("Pause", null, typeof(MeshRenderer), typeof(Pause)).GetComponent<Pause>();
		s.pause.renderer.enabled = false;

		GameObject over = Obj("GameOver", null, typeof(AudioSource), typeof(GameOver));
		GameOver g = over.GetComponent<GameOver>();
		g._numbersText = s.numbers = Text("Numbers", over.transform);
		g._personalBestText = s.best = Text("Best", over.transform);
		g._continueText = s.continueText = Text("Continue", over.transform);
		g._menuText = Text("Menu", over.transform);
		g._youSurfedText = Text("You Surfed", over.transform);
		g._newRecordText = Text("New Record", over.transform);
		g._totalText = Text("Total km", over.transform);
		g._tenWavesCounter = s.waves.gameObject;
		g._wipeout = Obj("Wipeout", over.transform).transform;
		g._backdrop = Obj("Backdrop", over.transform).transform;
		g._menuButton = Obj("Menu Button", over.transform).transform;
		g._achievementButton = Obj("Achievements Button", over.transform).transform;
		g._achievementIconObject = Obj("Achievement Icon", over.transform);
		s.restart = Obj("Restart", over.transform, typeof(AudioSource), typeof(ResetOnClick));
		s.restart.tag = "Button";
		Box(s.restart, 2, 1);
		s.restart.GetComponent<ResetOnClick>()._clickAudio = s.restart.GetComponent<AudioSource>();

		BackgroundObjectRandomizer r = Prefab("Scenery", typeof(BackgroundObjectRandomizer)).GetComponent<BackgroundObjectRandomizer>();
		r._spriteCorners = new[] { new Vector2(0, 100) };
		r._spriteFrameSizes = new[] { new Vector2(100, 100) };
		r._spritesForEachIndex = r._colorsForEachIndex = new[] { Vector2.zero };
		r._colors = new[] { Color.white };
		r._modScalesForEachIndex = r._yPositionsForEachIndex = r._randRotationsForEachIndex = new float[1];
		r._randFlipForEachIndex = new bool[1];
		BackgroundHandler bg = Obj("Background", null, typeof(BackgroundHandler)).GetComponent<BackgroundHandler>();
		bg._bgColors = new[] { Color.blue, Color.white };
		bg._bgObjects = new[] { r.transform };
		bg._spawner = cam.transform;
		bg._numberOfAreas = 1;
		bg._distanceBetweenAreas = 100;
		bg._duskIndex = bg._dawnIndex = 99;

		GameObject p = Obj("Player", null, typeof(SinusWave), typeof(Player));
		p.tag = "Player";
		Box(p, 1, 1.5f);
		GameObject closeShave = Obj("Close Shave", p.transform);
		closeShave.tag = "Close Shave";
		Box(closeShave, 3, 4);
		s.player = p.GetComponent<Player>();
		HurtEffect hurt = Prefab("HurtEffect", typeof(HurtEffect)).GetComponent<HurtEffect>();
		hurt._frameSize = new Vector2(64, 64);
		hurt._timeScale = 1;
		s.player._hurtEffect = hurt.gameObject;
		s.player._dies = Prefab("PlayerDies", typeof(PlayerDies));
		s.player._smoke = Prefab("Smoke", typeof(Smoke));
		s.player._bar = s.bar;
		s.player._turboCounter = s.turbo;
		s.player._challengeCounter = s.shaves;
		s.player._wavesText = s.waves;
		s.player._background = bg;

		GameObject bird = Obj("Gull", null, typeof(Hazardous), typeof(Gull));
		Box(bird, 1, 1);
		s.gull = bird.GetComponent<Gull>();
		GameObject barrel = Obj("Barrel", null, typeof(Bonus));
		Box(barrel, 1, 1);
		s.bonus = barrel.GetComponent<Bonus>();
		s.bonus._glowObject = Obj("Glow", barrel.transform).transform;
		s.bonus._barrelObject = Obj("Barrel Sprite", barrel.transform).transform;
		barrel.transform.position = new Vector3(1000, 0, 0);
	}

	static Scene Start(bool tenWaves = false, float continueDistance = 0, bool restartFromChosen = false)
	{
		// Destroyed, the last test's objects read as null to statics such as Messenger.instance.
		foreach (GameObject go in Host.Objects) UnityEngine.Object.DestroyImmediate(go);
		Host.Reset();
		Host.DataPath = Path.Combine(Path.GetTempPath(), "player-tests-" + Guid.NewGuid());
		Player.TEN_WAVES_MODE = tenWaves;
		Player.CONTINUE_DISTANCE = continueDistance;
		Player.PLAYER_CHARACTER = Player.CHARACTER_STANDARD;
		if (restartFromChosen) PlayerPrefs.SetInt("restartoption", 1);
		Scene s = new Scene();
		Host.RegisterScene("game", () => Build(s));
		Host.Start("game");
		Host.Frame();
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
		return s;
	}

	/// <summary>A bird just ahead of the surfer, dy above it (0: a hit; 2: a close shave only), for one frame.</summary>
	static void Bird(Scene s, float dy)
	{
		s.gull.activate(s.player.transform.position + new Vector3(0.3f, dy, 0), false);
		Host.Frame();
	}

	static void Barrel(Scene s)
	{
		s.bonus.gameObject.active = true;
		s.bonus.transform.position = s.player.transform.position + new Vector3(0.3f, 0, 0);
		// The stand-in forgets a contact only on a frame the barrel is away.
		Host.Frames(2);
	}

	static void CloseShave(Scene s) { Bird(s, 2); s.gull.destroy(); Host.Frame(); }

	static void Tap(float x, float y) { Host.MouseDown(x, y); Host.Frame(); Host.MouseUp(x, y); Host.Frame(); }

	static void Swipe() { Host.MouseDown(400, 300); Host.Frame(); Host.MouseMove(520, 300); Host.Frame(); Host.MouseUp(520, 300); Host.Frame(); }

	static float Gauge(Scene s) { return s.bar._barTransform.localScale.x; }

	[Fact]
	public void G9_TheRunAdvances_BarrelAndCloseShaveFillTheGauge()
	{
		Scene s = Start();
		Host.Frames(30);
		Assert.True(Player.IS_ALIVE);
		Assert.InRange(Player.DISTANCE, 7f, 9f);
		Assert.Equal(Player.getScore() + "m", s.score.text);
		Barrel(s);
		Assert.Equal(1, Player.BARRELS_COLLECTED_IN_A_ROW);
		Assert.False(s.bonus.gameObject.active);
		Assert.Equal(0.25f, Gauge(s), 3);
		Bird(s, 2);
		Assert.True(Player.IS_ALIVE);
		Assert.Equal(0.35f, Gauge(s), 3);
		Assert.True(s.shaves.gameObject.active);
		Assert.Equal("1", s.shaves._textMesh.text);
		// The bird passed above: the count flies down, away from it.
		Assert.True(s.shaves.transform.position.y < s.player.transform.position.y);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void G10_AHitEndsTheRun_PanelShowsScoreAndBest_RestartFromTheChosenDistance()
	{
		Scene s = Start(continueDistance: 500, restartFromChosen: true);
		Host.Frames(60);
		Bird(s, 0);
		Assert.False(Player.IS_ALIVE);
		int score = Player.getScore();
		Assert.InRange(score, 14, 18);
		Assert.Equal(2, Host.Objects.Count(o => o.GetComponent<PlayerDies>() != null));
		Assert.Single(Host.Objects, o => o.GetComponent<HurtEffect>() != null);
		Host.Wait(2);
		Assert.Equal(score + "m", s.numbers.text);
		Assert.Equal(score + "m", s.best.text);
		Assert.Equal(score, PlayerPrefs.GetInt(GameOver._bestKey));
		Assert.Equal("Restart from 0.5km", s.continueText.text);
		// The panel has landed at y 0; its restart button sits at world x 3.5: screen (704, 320).
		s.restart.transform.localPosition = new Vector3(-4, 0, 0);
		Tap(704, 320);
		Assert.True(Player.IS_ALIVE);
		Assert.False(s.numbers.gameObject.active);
		Assert.InRange(Player.DISTANCE, 500f, 501f);
		Host.Frames(30);
		Assert.InRange(Player.DISTANCE, 507f, 510f);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
	}

	[Fact]
	public void G11_TapTopLeftOrLosingFocusPauses_ATapResumes()
	{
		Scene s = Start();
		Host.Frames(5);
		Tap(20, 630);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(s.pause.renderer.enabled);
		float d = Player.DISTANCE;
		Host.Frames(10);
		Assert.Equal(d, Player.DISTANCE);
		Tap(480, 320);
		Assert.Equal(1f, Time.timeScale);
		Host.Frames(5);
		Assert.True(Player.DISTANCE > d);
		Host.Focus(false);
		Assert.Equal(0f, Time.timeScale);
		Tap(480, 320);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(s.pause.renderer.enabled);
	}

	[Fact]
	public void Rule_TurboNeedsAFullGaugeAndASwipe_AndOnlyOutsideTurboAHitEndsTheRun()
	{
		Scene s = Start();
		Host.Frames(3);
		Swipe();
		Assert.False(Player.IS_TURBO);
		for (int i = 0; i < 4; i++) Barrel(s);
		Assert.Equal(1f, Gauge(s));
		Assert.True(s.bar._swipeText.renderer.enabled);
		Swipe();
		Assert.True(Player.IS_TURBO);
		Assert.True(s.turbo.gameObject.active);
		Bird(s, 0);
		Assert.True(Player.IS_ALIVE);
		Assert.False(s.gull.gameObject.active);
		Assert.Equal(1, PlayerPrefs.GetInt(Player._birdsKey));
		Host.Wait(6);
		Assert.False(Player.IS_TURBO);
		Assert.Equal(1, s.probe.ends);
		Assert.Equal(0f, Gauge(s));
		Assert.InRange(int.Parse(s.turbo._textMesh.text), 100, 110);
		Bird(s, 0);
		Assert.False(Player.IS_ALIVE);
	}

	[Fact]
	public void Rule_TenWavesModeEndsTheRunAfterTenWaves()
	{
		Scene s = Start(tenWaves: true);
		Assert.True(s.waves.gameObject.active);
		for (int i = 0; i < 600 && Player.IS_ALIVE; i++) Host.Frame();
		Assert.False(Player.IS_ALIVE);
		Assert.Equal("0", s.waves.text);
		int score = Player.getScore();
		// Ten hops with no touch: the minimal distance.
		Assert.InRange(score, 45, 60);
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_MINIMAL));
		Host.Wait(2);
		Assert.Equal(score + "m", s.numbers.text);
		Assert.Equal(score, PlayerPrefs.GetInt(GameOver._tenWavesBestKey));
		Assert.False(s.waves.gameObject.active);
	}

	[Fact]
	public void Rule_AnAchievementIsPostedOnce()
	{
		Scene s = Start();
		Host.Frames(3);
		for (int i = 0; i < 10; i++) CloseShave(s);
		Assert.Equal(1f, Gauge(s));
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_CLOSESHAVETOTURBO));
		Assert.True(s.popUp.active);
		Host.Wait(5);
		Assert.False(s.popUp.active);
		Bird(s, 0);
		Host.Wait(2);
		s.restart.SendMessage("clicked");
		Assert.True(Player.IS_ALIVE);
		Assert.Equal(0f, Gauge(s));
		for (int i = 0; i < 10; i++) CloseShave(s);
		Assert.Equal(1f, Gauge(s));
		Assert.False(s.popUp.active);
	}
}
