// Tests of the run in the example's game scene: the run (G9), game over and restart (G10), pause (G11), the
// achievements list from the game-over panel (G8), and the
// rules they rest on (game over only outside turbo, gauge and turbo, ten waves, an achievement posted once).
// Birds and barrels are the game's own: a pooled Gull or a copy of the Spawner's barrel placed at the surfer.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	internal static Player Start(bool tenWaves = false, float continueDistance = 0)
	{
		Host.Reset();
		Host.DataPath = Path.Combine(Path.GetTempPath(), "player-tests-" + Guid.NewGuid());
		// What the menu leaves for the run.
		Player.TEN_WAVES_MODE = tenWaves;
		Player.CONTINUE_DISTANCE = continueDistance;
		Player.PLAYER_CHARACTER = Player.CHARACTER_STANDARD;
		Scenes.RegisterAll();
		Host.Start("game");
		Host.Frames(2);
		return Find<Player>();
	}

	internal static GameObject Find(string name) { return Host.Objects.First(o => o.name == name); }

	internal static T Find<T>() where T : Component { return Host.Objects.Select(o => o.GetComponent<T>()).First(c => c != null); }

	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }

	static bool Shown(string name) { return Find(name).active && Find(name).renderer.enabled; }

	// The stand-in logs what a script throws as "Error: ...".
	internal static void NoErrors() { Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error")); }

	static float Gauge() { return Find("Bar").transform.localScale.x; }

	/// <summary>A pooled bird just ahead of the surfer, dy above it (0: a hit; 1.6: a close shave), for one frame; away: then back to the pool.</summary>
	static Gull Bird(Player p, float dy, bool away = false)
	{
		Gull gull = Host.Objects.Select(o => o.GetComponent<Gull>()).Last(g => g != null && !g.gameObject.active);
		gull.activate(p.transform.position + new Vector3(0.3f, dy, 0), false);
		Host.Frame();
		if(away) { gull.destroy(); Host.Frame(); }
		return gull;
	}

	/// <summary>A copy of the Spawner's barrel just ahead of the surfer.</summary>
	internal static void Barrel(Player p)
	{
		Transform t = UnityEngine.Object.Instantiate(Find<Spawner>()._bonusToSpawn, p.transform.position + new Vector3(0.3f, 0, 0), Quaternion.identity) as Transform;
		t.gameObject.active = true;
		Host.Frame();
	}

	static void Tap(float x, float y) { Host.MouseDown(x, y); Host.Frame(); Host.MouseUp(x, y); Host.Frame(); }

	internal static void Swipe(float x1 = 200, float y1 = 320, float x2 = 800, float y2 = 320)
	{
		Host.MouseDown(x1, y1);
		Host.Frame();
		for(int i = 1; i <= 5; i++) { Host.MouseMove(x1 + (x2 - x1) * i / 5, y1 + (y2 - y1) * i / 5); Host.Frame(); }
		Host.MouseUp(x2, y2);
		Host.Frame();
	}

	[Fact]
	public void G9_TheRunAdvancesOnTheScore_ABarrelFillsTheGauge()
	{
		Player p = Start();
		Host.Frames(30);
		Assert.True(Player.IS_ALIVE);
		Assert.InRange(Player.DISTANCE, 7f, 9f);
		Assert.Equal(Player.getScore() + "m", Text("Score"));
		Barrel(p);
		Assert.Equal(1, Player.BARRELS_COLLECTED_IN_A_ROW);
		Assert.Equal(0.25f, Gauge(), 3);
		NoErrors();
	}

	[Fact]
	public void G10_AHitEndsTheRun_PanelShowsScoreAndBest_RestartRunsFromTheChosenDistance()
	{
		Player p = Start(continueDistance: 500);
		PlayerPrefs.SetInt(GameOver._continueDistanceKey, 1000); // an earlier run got past 1 km
		Host.Frames(60);
		Bird(p, 0);
		Assert.False(Player.IS_ALIVE);
		int score = Player.getScore();
		Assert.InRange(score, 14, 18);
		Host.Wait(2);
		Assert.Equal(score + "m", Text("Score Number"));
		Assert.Equal(score + "m", Text("Best Number"));
		Assert.True(Shown("New Record"));
		Assert.Equal("Restart from 0.5km", Text("Restart Button"));
		Tap(685, 141);
		Assert.Equal("1.0km", Text("Continue Distance"));
		Tap(480, 224);
		Assert.True(Player.IS_ALIVE);
		Assert.False(Find("Score Number").active);
		Host.Frames(30);
		Assert.InRange(Player.DISTANCE, 1007f, 1010f);
		NoErrors();
	}

	[Fact]
	public void G11_TapTopLeftOrLosingFocusPauses_ATapResumes()
	{
		Start();
		Tap(30, 610);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Shown("Pause"));
		float d = Player.DISTANCE;
		Host.Frames(10);
		Assert.Equal(d, Player.DISTANCE);
		Tap(480, 320);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Shown("Pause"));
		Host.Frames(5);
		Assert.True(Player.DISTANCE > d);
		Host.Focus(false);
		Assert.Equal(0f, Time.timeScale);
		Tap(480, 320);
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void Rule_AFullGaugeAndASwipeStartTurbo_InTurboABirdIsDefeated_OutsideItEndsTheRun()
	{
		Player p = Start();
		Swipe();
		Assert.False(Player.IS_TURBO);
		for(int i = 0; i < 4; i++) Barrel(p);
		Assert.Equal(1f, Gauge());
		Assert.True(Shown("Swipe Text"));
		Swipe();
		Assert.True(Player.IS_TURBO);
		Assert.True(Find("Turbo Distance").active);
		Gull gull = Bird(p, 0);
		Assert.True(Player.IS_ALIVE);
		Assert.False(gull.gameObject.active);
		Assert.Equal(1, PlayerPrefs.GetInt(Player._birdsKey));
		for(int i = 0; i < 300 && Player.IS_TURBO; i++) Host.Frame();
		Assert.False(Player.IS_TURBO);
		Assert.Equal(0f, Gauge());
		Assert.True(int.Parse(Text("Turbo Distance")) >= 100); // 5 s at 20 m/s, more for each bird
		Bird(p, 0);
		Assert.False(Player.IS_ALIVE);
		NoErrors();
	}

	[Fact]
	public void Rule_TenWavesModeEndsTheRunAfterTenWaves()
	{
		Start(tenWaves: true);
		Assert.True(Find("Waves Left").active);
		for(int i = 0; i < 600 && Player.IS_ALIVE; i++) Host.Frame();
		Assert.False(Player.IS_ALIVE);
		Assert.Equal("0", Text("Waves Left"));
		int score = Player.getScore();
		Assert.InRange(score, 45, 60); // ten hops with no touch: the minimal distance
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_MINIMAL));
		Host.Wait(2);
		Assert.Equal(score + "m", Text("Score Number"));
		Assert.Equal(score, PlayerPrefs.GetInt(GameOver._tenWavesBestKey));
		Assert.False(Find("Waves Left").active);
		NoErrors();
	}

	[Fact]
	public void Rule_AnAchievementIsPostedOnce()
	{
		Player p = Start();
		GameObject popUp = Find("Achievement Get");
		for(int i = 0; i < 10; i++) Bird(p, 1.6f, true);
		Assert.Equal(1f, Gauge());
		Assert.True(Achievements.getAchievementStatus(Achievements.Ach_CLOSESHAVETOTURBO));
		Assert.True(popUp.active);
		Host.Wait(5);
		Assert.False(popUp.active);
		Bird(p, 0);
		Host.Wait(2);
		Tap(480, 224);
		Assert.True(Player.IS_ALIVE);
		Assert.Equal(0f, Gauge());
		for(int i = 0; i < 10; i++) Bird(p, 1.6f, true);
		Assert.Equal(1f, Gauge());
		Assert.False(popUp.active);
		NoErrors();
	}

	[Fact]
	public void G8_TheListShowsTheAwardsAndTheTotal_ATapTopRightClosesItClearsTheNewMarksShowsTheSprites()
	{
		Start(tenWaves: true);
		for(int i = 0; i < 600 && Player.IS_ALIVE; i++) Host.Frame(); // earns Beach boy
		Host.Wait(2);
		Tap(877, 104);
		Host.Wait(2);
		Assert.Contains("BABY STEPS", Host.GuiLabels); // the first rows: not taken yet
		Assert.Contains("Surf 250 meters", Host.GuiLabels);
		Assert.Contains("1/35", Host.GuiLabels);
		Assert.True(Achievements.hasNew());
		Assert.False(Find(" SpriteManager").active);
		Tap(930, 600);
		Assert.False(Find("Achievements Menu").active);
		Assert.False(Achievements.hasNew());
		Assert.True(Find(" SpriteManager").active);
		NoErrors();
	}
}
