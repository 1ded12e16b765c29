using System.Linq;
using UnityEngine;
using Xunit;

// The example's start and menu scenes through their own input: the "more titles" button (O4), the sprite
// buttons' press and release (issue 2), the start behind and at the authorization (issue 6), the main menu (G3),
// characters (G5), rate and share (G7) and the scene helpers (G12).
public class MenuTests
{
	[Fact]
	public void O4_HoldingMoreTitlesGrowsIt_ReleasingOpensTheOtherTitlesMenu()
	{
		Assert.False(OtherTitlesTests.StartMenu());
		GameObject button = GameObject.Find("MoreTitlesButton");
		float normal = button.transform.localScale.x;
		Host.MouseDown(864, 58);
		Host.Frame();
		Assert.True(button.transform.localScale.x > normal);
		Assert.False(OtherTitlesTests.Find("OtherTitlesMenu").active);
		Host.MouseUp(864, 58);
		Host.Frame();
		Assert.True(OtherTitlesTests.Find("OtherTitlesMenu").active);
		Assert.NotNull(GameObject.Find("Touch To Start")); // one of MainMenu's other buttons: the title screen stays
	}

	[Fact]
	public void SpriteButtons_AToggleChangesOnPress_PlayLoadsOnRelease()
	{
		OtherTitlesTests.Begin();
		Host.Start("menu");
		Host.Wait(1f);
		OtherTitlesTests.Tap(480, 320); // slides the menu in
		Host.Wait(1f);
		OtherTitlesTests.Tap(256, 288); // Options
		Host.Wait(2f);
		TextMesh music = GameObject.Find("Music Toggle Label").GetComponent<TextMesh>();
		Assert.Equal("MUSIC: ON", music.text);
		Camera.main.gameObject.AddComponent<AudioSource>(); // a source with no clip yet, found first
		Host.MouseDown(256, 448);
		Host.Frame();
		Assert.Equal("MUSIC: OFF", music.text);
		Assert.Equal(1, PlayerPrefs.GetInt("musicoption"));
		Assert.True(GameObject.Find("Menu Music").audio.mute);
		Host.MouseUp(256, 448);
		Host.Frame();
		Assert.Equal("MUSIC: OFF", music.text);

		OtherTitlesTests.Tap(480, 96); // Back
		Host.Wait(2f);
		Host.MouseDown(256, 416); // Play, held
		Host.Wait(2f);
		Assert.DoesNotContain("LoadLevel: loading", Host.Log);
		Host.MouseUp(256, 416);
		Host.Wait(1f);
		Assert.Contains("LoadLevel: loading", Host.Log);
	}

	[Fact]
	public void Authorization_AWrongPasswordShowsIncorrectAndLoadsNothing()
	{
		OtherTitlesTests.Begin();
		Host.Start("authorization");
		Host.Frame();
		Host.Type("wrong");
		Host.Frame();
		Host.KeyDown(KeyCode.Return);
		Host.Frame();
		Host.KeyUp(KeyCode.Return);
		Host.Frame();
		Assert.Contains("INCORRECT!", Host.GuiLabels);
		Host.Wait(1f);
		Assert.DoesNotContain("LoadLevel: logos", Host.Log);
		Assert.Equal("authorization", Application.loadedLevelName);
	}

	[Fact]
	public void Start_LogosThenTwoIntroMoviesThenTheMenu()
	{
		OtherTitlesTests.Begin();
		Host.Start("logos");
		Host.Wait(15f);
		Assert.Equal(new[] { "LoadLevel: logos", "LoadLevel: intro", "PlayFullScreenMovie: Video/studio_intro.mp4", "PlayFullScreenMovie: Video/game_intro.mp4", "LoadLevel: menu" },
			Host.Log.Where(l => l.StartsWith("LoadLevel") || l.StartsWith("PlayFullScreenMovie")).ToArray());
		Assert.Equal("menu", Application.loadedLevelName);

		// A player with no movie path counts as done: the playlist goes on to the menu.
		Host.Start("intro");
		OtherTitlesTests.Find("GameMovie").GetComponent<FullScreenMoviePlayer>()._movieUrl = "";
		Host.Wait(8f);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	// Slides the main page in, then taps a button on it (Play, Options, Characters, Share, More).
	static void MainPage(float x, float y)
	{
		Host.Wait(1f);
		OtherTitlesTests.Tap(480, 320);
		Host.Wait(1f);
		OtherTitlesTests.Tap(x, y);
		Host.Wait(2f);
	}

	[Fact]
	public void G3_FirstTapSlidesIn_SwipesFlipTheHalves_ShortBackReturnsFromAPage_HeldBackQuits()
	{
		OtherTitlesTests.Begin();
		MainMenu._activePage = 0; // as at a launch
		Host.Start("menu");
		Host.Wait(1f);
		Transform page = GameObject.Find("Main Page").transform, content = GameObject.Find("Main Content").transform;
		Assert.Equal(15f, page.position.x, 1); // a screen width to the right
		OtherTitlesTests.Tap(480, 320);
		Host.Wait(1f);
		Assert.Equal(0f, page.position.x, 1);
		PlayerTests.Swipe(480, 200, 480, 500);
		Host.Wait(2f);
		Assert.Equal(10f, content.position.y, 1);
		PlayerTests.Swipe(480, 500, 480, 200);
		Host.Wait(2f);
		Assert.Equal(0f, content.position.y, 1);

		OtherTitlesTests.Tap(256, 288); // Options
		Host.Wait(2f);
		Assert.Equal(15f, Camera.main.transform.position.x, 1);
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Host.KeyUp(KeyCode.Escape);
		Host.Wait(2f);
		Assert.Equal(0f, Camera.main.transform.position.x, 1);
		Assert.DoesNotContain("Quit", Host.Log);
		Host.KeyDown(KeyCode.Escape);
		Host.Wait(2.1f);
		Assert.Contains("Quit", Host.Log);
	}

	[Fact]
	public void G5_ALockedCharacterStaysUnselected_UnlockedItIsSelectedSavedAndPlayed()
	{
		OtherTitlesTests.Begin();
		Host.Start("menu");
		MainPage(704, 288); // Characters
		OtherTitlesTests.Tap(288, 384); // Roby: five achievements needed
		Assert.Equal(Player.CHARACTER_STANDARD, Player.PLAYER_CHARACTER);
		Assert.Equal(Player.CHARACTER_STANDARD, PlayerPrefs.GetInt("lastSelectedCharacter"));

		PlayerPrefs.SetInt("achievements0", 31); // five awards of earlier runs
		Host.Start("menu");
		MainPage(704, 288);
		OtherTitlesTests.Tap(288, 384);
		Assert.Equal(Player.CHARACTER_ROBY, Player.PLAYER_CHARACTER);
		Assert.Equal(Player.CHARACTER_ROBY, PlayerPrefs.GetInt("lastSelectedCharacter"));
		OtherTitlesTests.Tap(480, 96); // Back
		Host.Wait(2f);
		OtherTitlesTests.Tap(256, 416); // Play
		Host.Wait(3f);
		Assert.Equal("game", Application.loadedLevelName);
		Player player = PlayerTests.Find<Player>();
		Assert.Contains(PlayerTests.Find<LinkedSpriteManager>().sprites, s => s.client == player.gameObject && Mathf.Abs(s.height - 1.5f * 119 / 92) < 0.01f); // Roby's cell, 92x119
	}

	[Fact]
	public void G7_AShareLinkCarriesTheLastScore_NeverSavesTheFlagAndRemovesTheRatePopUp()
	{
		PlayerTests.Start();
		Host.Frames(60);
		Host.KeyDown(KeyCode.Escape); // to the menu
		Host.Frame();
		Host.KeyUp(KeyCode.Escape);
		Host.Wait(3f);
		Assert.Equal("menu", Application.loadedLevelName);
		int score = Player.getScore();
		Assert.True(score > 10);
		MainPage(256, 160); // Share
		OtherTitlesTests.Tap(192, 448); // Twitter
		Assert.Contains("OpenURL: http://mobile.twitter.com/home?status=I%20just%20Robo%20Surfed%20" + score + "%20meters!%20http%3A%2F%2Fwww.game.example", Host.Log);

		OtherTitlesTests.Tap(480, 96); // Back
		Host.Wait(2f);
		OtherTitlesTests.Tap(704, 160); // More: the lower half with the rate pop-up
		Host.Wait(2f);
		Assert.NotNull(GameObject.Find("Rate PopUp"));
		OtherTitlesTests.Tap(768, 160); // Never
		Assert.Equal(1, PlayerPrefs.GetInt(SetNeverAskOnClick.NO_ASK_TO_RATE));
		Assert.Null(GameObject.Find("Rate PopUp"));
	}

	[Fact]
	public void G12_OneTitleSurferLeft_NoGameCenterButton_ScoresMoved_TheTransitionSoundComesAlongOnce()
	{
		OtherTitlesTests.Begin();
		Host.Start("menu");
		Host.Wait(1f);
		Assert.Single(Host.Objects, o => o.name.StartsWith("Title Surfer "));
		Assert.Null(GameObject.Find("Game Center Button"));
		Vector3 scores = GameObject.Find("Leaderboards Button").transform.position;
		Assert.Equal(7.5f - 1.9f, scores.x, 2); // the right edge, less its offset
		Assert.Equal(3f + 1.2f, scores.y, 2);
		MainPage(256, 416); // Play
		Host.Wait(1f);
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Single(Host.Objects, o => o.name == "transition_sound_singleton");
		Host.KeyDown(KeyCode.Escape);
		Host.Frame();
		Host.KeyUp(KeyCode.Escape);
		Host.Wait(3f);
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Single(Host.Objects, o => o.name == "transition_sound_singleton");
	}
}
