using System.Linq;
using UnityEngine;
using Xunit;

// The example's start and menu scenes through their own input: the "more titles" button (O4), the sprite
// buttons' press and release (issue 2), and the start behind and at the authorization (issue 6).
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
		Host.MouseDown(256, 448);
		Host.Frame();
		Assert.Equal("MUSIC: OFF", music.text);
		Assert.Equal(1, PlayerPrefs.GetInt("musicoption"));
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
	}
}
