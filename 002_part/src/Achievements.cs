/*
 * Keeps the fixed table of achievements and whether each is unlocked. Awake fills a static array
 * once. Each id constant is both its index there and its bit in integer flags saved through
 * PlayerPrefs, and the static methods read, set, count and reset those bits. Unlocking through
 * postAchievement also marks the entry as new and asks the last awakened instance to play its
 * unlock effect. The menu later reads those new marks and clears them.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

/// <summary>
/// Plain data for one entry; _isNew lives only in memory, is set on unlock and is cleared by
/// clearAllNewStatuses.
/// </summary>
public class Achievement {
	public string _title;
	public string _description;
	public string _gameCenterId;
	public bool _isNew;
	public Achievement(string title, string description, string gameCenterId) {
		_title = title;
		_description = description;
		_gameCenterId = gameCenterId;
	}
}

public class Achievements : MonoBehaviour {
	public AchievementGet _achievementGetEffect;
	/// <summary>
	/// Each id is an index into _achievements and a bit position in the saved flags. Ids must
	/// therefore stay unique and below the array size of 35, and must not change once players have
	/// saved data, or stored bits would point at other achievements.
	/// </summary>
	public static int Ach_TRAVEL1 = 5;
	public static int Ach_TRAVEL2 = 15;
	public static int Ach_TRAVEL3 = 29;
	public static int Ach_SURF1 = 0;
	public static int Ach_SURF2 = 1;
	public static int Ach_SURF3 = 9;
	public static int Ach_SURF4 = 19;
	public static int Ach_SURF5 = 26;
	public static int Ach_CLOSESHAVETOTURBO = 14;
	public static int Ach_MINIMAL = 17;
	public static int Ach_TURBOIN10WAVES = 32;
	public static int Ach_TURBODISTANCE1 = 2;
	public static int Ach_TURBODISTANCE2 = 18;
	public static int Ach_NOCLOSESHAVE = 10;
	public static int Ach_BIRDS1 = 27;
	public static int Ach_BIRDS2 = 30;
	public static int Ach_HEAD100 = 6;
	public static int Ach_HEAD200 = 13;
	public static int Ach_ALLBOSSESONERUN = 28;
	public static int Ach_SHARK = 3;
	public static int Ach_BLOWFISH = 4;
	public static int Ach_HOMINGHERMITS = 8;
	public static int Ach_OCTOHELI = 11;
	public static int Ach_STARFISH = 12;
	public static int Ach_QUICKDRAW_SHARK = 21;
	public static int Ach_QUICKDRAW_BLOW = 22;
	public static int Ach_QUICKDRAW_HOMING = 23;
	public static int Ach_QUICKDRAW_OCTO = 24;
	public static int Ach_QUICKDRAW_STAR = 25;
	public static int Ach_BARRELSINAROW1 = 7;
	public static int Ach_BARRELSINAROW2 = 20;
	public static int Ach_LONG10WAVES = 33;
	public static int Ach_LONG10WAVESNOTURBO = 34;
	public static int Ach_LONGSTANDARDNOTURBO = 16;
	public static int Ach_SHORT10WAVESNOTURBO = 31;
	/// <summary>
	/// Flags are packed 20 per PlayerPrefs integer, so ids 0 to 19 live under the key with suffix 0
	/// and ids 20 to 34 under suffix 1.
	/// </summary>
	private static int _maxAchievementsPerBatch = 20;
	private static string _achievementsKey = "achievements";
	private static Achievement[] _achievements;
	public static int getNumberOfAchievements() {
		return _achievements.Length;
	}
	public void Awake() {
		// The table is static and only the first Awake builds it. Later instances reuse it but
		// still take over _instance, so the unlock effect plays on the most recently awakened
		// object.
		if(_achievements==null) {
			_achievements = new Achievement[35];
			_achievements[Ach_QUICKDRAW_SHARK] = new Achievement("Quickdraw S", "Defeat Spring Shark in 80 meters", "quickdraw_shark");
			_achievements[Ach_QUICKDRAW_BLOW] = new Achievement("Quickdraw B", "Defeat The Blowfish Bros in 80 meters", "quickdraw_blowfish");
			_achievements[Ach_QUICKDRAW_HOMING] = new Achievement("Quickdraw H", "Defeat The Homing Hermits in 80 meters", "quickdraw_homing");
			_achievements[Ach_QUICKDRAW_OCTO] = new Achievement("Quickdraw O", "Defeat Octoheli in 80 meters", "quickdraw_octo");
			_achievements[Ach_QUICKDRAW_STAR] = new Achievement("Quickdraw F", "Defeat The Falling Starfish in 80 meters", "quickdraw_star");
			_achievements[Ach_SHARK] = new Achievement("Fin-ish him", "Defeat Spring Shark", "shark");
			_achievements[Ach_BLOWFISH] = new Achievement("Make like Jonathan", "Defeat The Blowfish Bros", "blowfish");
			_achievements[Ach_HOMINGHERMITS] = new Achievement("Home alone", "Defeat The Homing Hermits", "hominghermits");
			_achievements[Ach_OCTOHELI] = new Achievement("Spin span spun", "Defeat Octoheli", "octoheli");
			_achievements[Ach_STARFISH] = new Achievement("Starstruck", "Defeat The Falling Starfish", "starfish");
			_achievements[Ach_HEAD100] = new Achievement("Headache", "Bump your head 100 times in one run", "head100");
			_achievements[Ach_HEAD200] = new Achievement("Concussion", "Bump your head 200 times in one run", "head200");
			_achievements[Ach_ALLBOSSESONERUN] = new Achievement("Sushi time", "Defeat all bosses in one standard run", "allbossesonerun");
			_achievements[Ach_BARRELSINAROW1] = new Achievement("Do a barrel roll", "Collect 20 barrels in a row", "barrelsinarow1");
			_achievements[Ach_BARRELSINAROW2] = new Achievement("Environmentalist", "Collect 30 barrels in a row", "barrelsinarow2");
			_achievements[Ach_LONG10WAVES] = new Achievement("Economist", "Surf 300 meters in 10 waves", "long10waves");
			_achievements[Ach_LONG10WAVESNOTURBO] = new Achievement("Sinus wave", "Surf 180 meters in 10 waves without using turbo", "long10wavesnoturbo");
			_achievements[Ach_LONGSTANDARDNOTURBO] = new Achievement("Keepin' it cool", "Surf 1000 meters without using turbo", "longstandardnoturbo");
			_achievements[Ach_CLOSESHAVETOTURBO] = new Achievement("Daredevil", "Fill up the whole gauge with only close shaves", "closeshavetoturbo");
			_achievements[Ach_MINIMAL] = new Achievement("Beach boy", "Surf the minimal distance", "minimal");
			_achievements[Ach_TURBOIN10WAVES] = new Achievement("Firestarter", "Start a turbo in 10 waves", "turboin10waves");
			_achievements[Ach_TRAVEL1] = new Achievement("He's leaving home", "Travel a total of 2 km", "travel1");
			_achievements[Ach_TRAVEL2] = new Achievement("Going the distance", "Travel a total of 5 km", "travel2");
			_achievements[Ach_TRAVEL3] = new Achievement("Globetrotter", "Travel a total of 10 km", "travel3");
			_achievements[Ach_SURF1] = new Achievement("Baby steps", "Surf 250 meters", "surf1");
			_achievements[Ach_SURF2] = new Achievement("Gnarly", "Surf 500 meters", "surf2");
			_achievements[Ach_SURF3] = new Achievement("Mondo", "Surf 1000 meters", "surf3");
			_achievements[Ach_SURF4] = new Achievement("Kowabunga", "Surf 2000 meters", "surf4");
			_achievements[Ach_SURF5] = new Achievement("Surfin' safari", "Surf 3000 meters", "surf5");
			_achievements[Ach_TURBODISTANCE1] = new Achievement("Sonic speed", "Turbo for 150 meters", "turbodistance1");
			_achievements[Ach_TURBODISTANCE2] = new Achievement("Light speed", "Turbo for 250 meters", "turbodistance2");
			_achievements[Ach_NOCLOSESHAVE] = new Achievement("Safety first", "Surf 1000 meters without getting any close shaves", "nocloseshave");
			_achievements[Ach_BIRDS1] = new Achievement("Bird is the word", "Defeat 1000 birds", "birds1");
			_achievements[Ach_BIRDS2] = new Achievement("Bird massacre", "Defeat 5000 birds", "birds2");
			_achievements[Ach_SHORT10WAVESNOTURBO] = new Achievement("Roughin' it", "Surf 100 meters in 10 waves without using turbo", "short10wavesnoturbo");
		}
		_instance = this;
	}
	/// <summary>
	/// Returns the lowest id whose flag is still clear, or -1 when every achievement is unlocked.
	/// </summary>
	public static int getFirstUnclearedAchievement() {
		int end = getNumberOfAchievements();
		for(int i = 0; i<end; ++i) {
			if(!getAchievementStatus(i)) {return i;}
		}
		return -1;
	}
	public static Achievement getAchievement(int id) {
		return _achievements[id];
	}
	public static int getTakenAchievements() {
		int cnt = 0;
		int end = getNumberOfAchievements();
		for(int i=0; i<end; ++i) {
			if(getAchievementStatus(i)) ++cnt;
		}
		return cnt;
	}
	public static string getTotalStatusString() {
		return getTakenAchievements()+"/"+getNumberOfAchievements();
	}
	public static bool getAchievementStatus(int id) {
		// Worked example: id 26 gives batch 1 and bit 6, so the check becomes flags % 128 >= 64,
		// which is true exactly when bit 6 of the stored value is set. A key that was never
		// written reads as 0, meaning nothing in that batch is unlocked.
		var batch = Mathf.FloorToInt(id/_maxAchievementsPerBatch);
		var key = _achievementsKey + batch;
		id -= batch*_maxAchievementsPerBatch;
		var saveData = PlayerPrefs.GetInt(key);
		return saveData % (1 << (id+1)) >= (1 << id);
	}
	/// <summary>
	/// Returns true only on the first unlock of an id. If the flag is already set it returns false
	/// and nothing is saved or shown, so repeated posts of the same id do nothing.
	/// </summary>
	public static bool postAchievement(int id) {
		var batch = Mathf.FloorToInt(id/_maxAchievementsPerBatch);
		var key = _achievementsKey + batch;
		int t = id - batch*_maxAchievementsPerBatch;
		var saveData = PlayerPrefs.GetInt(key);
		if(saveData % (1 << (t+1)) >= (1 << t)) {
			return false;
		} else {
			// Adding 1 << t is the same as setting the bit here, because the test above showed the
			// bit is clear; the new value is written back at once.
			saveData += 1 << t;
			PlayerPrefs.SetInt(key, saveData);
			_achievements[id]._isNew = true;
			// Until some Achievements instance has awakened, the flag is still saved but no effect
			// plays.
			if(_instance) _instance.achievementGetEffect();
			return true;
		}
	}
	/// <summary>
	/// Walks every id and hands each unlocked one to postToExternal.
	/// </summary>
	public static void rePostAllAchievements() {
		var boolToUse = true;
		int end = getNumberOfAchievements();
		for(int i=0; i<end; ++i) {
			if(getAchievementStatus(i) == boolToUse) {
				postToExternal(i);	
			}
		}
	}
	private static void postToExternal(int id) {
	}
	/// <summary>
	/// Clears only the in-memory new marks; the saved flags are untouched.
	/// </summary>
	public static void clearAllNewStatuses() {
		int end = getNumberOfAchievements();
		for(int i=0; i<end; ++i) {
			_achievements[i]._isNew = false;
		}
	}
	public static bool hasNew() {
		int end = getNumberOfAchievements();
		for(int i=0; i<end; ++i) {
			if(_achievements[i]._isNew) return true;
		}
		return false;
	}
	public static void clearAllAchievements() {
		// 35 / 20 truncates to 1, and adding 1 gives 2 keys, so both stored batches are reset to
		// 0. The in-memory new marks stay as they are.
		var numBatches = Mathf.FloorToInt(getNumberOfAchievements()/_maxAchievementsPerBatch)+1;
		for (int i = 0; i<numBatches; ++i) {
			var key = _achievementsKey + i;
			PlayerPrefs.SetInt(key, 0);
		}
	}
	/// <summary>
	/// Plays the unlock badge only if one is assigned.
	/// </summary>
	public void achievementGetEffect() {
		if(_achievementGetEffect) _achievementGetEffect.show();
	}
	private static int _store;
	private static Achievements _instance;
}
