// Tests of the game scene's sprites, drawn through the sprite manager stand-in: an animated sprite shows a changing
// cell, and sprites stand in the draw order their scripts ask for (index in the manager's list: later on top).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpriteTests
{
	static Sprite Of(SpriteManager manager, GameObject client) { return manager.sprites.First(s => s.client == client); }

	[Fact]
	public void TheHudFireBurnsWithAChangingCellOnceTheGaugeFills()
	{
		Player p = PlayerTests.Start();
		Sprite fire = Of(PlayerTests.Find<LinkedSpriteManager>(), PlayerTests.Find("HUD Fire"));
		Assert.True(fire.hidden);
		PlayerTests.Barrel(p);
		HashSet<Vector2> cells = new HashSet<Vector2>();
		for(int i = 0; i < 8; i++) { Assert.False(fire.hidden); cells.Add(fire.lowerLeftUV); Host.Frame(); }
		Assert.Equal(3, cells.Count); // "burning": three cells at 16 a second
		Host.Wait(0.5f);
		Assert.True(fire.hidden); // a gauge not full: the fire fades out
		PlayerTests.NoErrors();
	}

	[Fact]
	public void BirdsAndBarrelsDrawBehindTheGameOverPanel_TheFireBehindTheBar_ThePopUpOverTheWaves()
	{
		PlayerTests.Start();
		Host.Frames(80); // the Spawner places its first barrel at 20 m
		SpriteManager m = PlayerTests.Find<LinkedSpriteManager>();
		List<Sprite> order = m.sprites;
		int panel = order.IndexOf(GameOver._bgSprite);
		List<Sprite> birds = order.Where(s => s.client.GetComponent<Gull>() != null).ToList();
		List<Sprite> barrels = order.Where(s => s.client.transform.parent != null && s.client.transform.parent.GetComponent<Bonus>() != null).ToList();
		Assert.Equal(50, birds.Count);
		Assert.NotEmpty(barrels);
		Assert.All(birds.Concat(barrels), s => Assert.True(order.IndexOf(s) < panel));
		Assert.True(order.IndexOf(Of(m, PlayerTests.Find("HUD Fire"))) < order.IndexOf(Of(m, PlayerTests.Find("Bar"))));
		int popUp = order.IndexOf(Of(m, PlayerTests.Find("Achievement Get")));
		Assert.All(BackgroundHandler._waves, w => Assert.True(order.IndexOf(w) < popUp));
		PlayerTests.NoErrors();
	}
}
