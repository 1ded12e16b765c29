// Stand-in for the ads and Game Center plugins (AdMobAndroid, GameCenterBinding) and the UnityEngine.SocialPlatforms.GameCenter namespace: there is no ad network or Game Center here.
using UnityEngine;

public static class AdMobAndroid
{
	public static void hideBanner(bool shouldHide) { Debug.Log("AdMobAndroid.hideBanner: " + shouldHide); }
}

/// <summary>No Game Center on this machine: it is never available and no player is signed in.</summary>
public static class GameCenterBinding
{
	public static bool isGameCenterAvailable() { return false; }
	public static bool isPlayerAuthenticated() { return false; }
	public static void authenticateLocalPlayer() { Debug.Log("GameCenterBinding.authenticateLocalPlayer: no Game Center"); }
	public static void showAchievements() { Debug.Log("GameCenterBinding.showAchievements: no Game Center"); }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
	/// <summary>Only here so the namespace the scripts import exists.</summary>
	public class GameCenterPlatform {}
}
