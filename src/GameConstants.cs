/*
 * Holds static fields shared by every scene: the chosen level, mode and character, PlayerPrefs key
 * names, ad IDs, store links, and the counters and flags that gameplay scripts read and write each
 * level. Being static, values survive scene loads until code assigns them.
 */
using UnityEngine;

public static class GameConstants {
	
	//levels etc.
	public static int activeLevel = 1;
	public static int activeMode = 1;
	public static int parkingCount = 0;
	public static int carDestructionCount = 0;
	public static int rateUsCount = 0;
	public static int privacyCount = 0;
	public static int activeCar = 1;
	public static int activeCharacter = 1;
	
	//ADS
	public static string AdmobRewardedVideoID = "ca-app-pub-0000000000000000/0000000000";
	public static string AdmobIOSRewardedVideoID = "ca-app-pub-0000000000000000/0000000000";
	public static string UnityAndroidAdID = "0000000";
	public static string UnityIOSAdID = "0000000";

	//riders and exitters
	public static int[] riderCount    = {1,  1,  2,  1,  2,  2,  3,  2,  3,  2,  3,  1,  4,  5,  5};
	public static int[] exitterCount  = {1,  1,  2,  1,  2,  2,  3,  2,  3,  2,  3,  1,  4,  5,  5};
	
	/// <summary>
	/// These strings are PlayerPrefs keys, not stored values.
	/// </summary>
	public static string unlockedLevels = "unlockedLevels";
	public static string rateUs = "rateUs";
	public static string car1 = "car1";
	public static string removeAds = "removeAds";
	public static string car2 = "car2";
	public static string privacy = "privacy";
	public static string tutorial = "tutorial";

	//App IDs
	public static string packageName = "com.example.flame.man.flying.hero.city.rescue.mission";
	public static string marketingPackageName1 = "com.example.flying.spider.hero.president.escort.game";
	public static string marketingPackageName2 = "com.example.turtle.hero.action.game";
	public static string marketingPackageName3 = "com.example.mummy.mad.city.fighting.game";
	
	public static string moreAppsLink = "https://play.google.com/store/apps/developer?id=Example+Developer";
	/// <summary>
	/// Static initializers run in textual order, so packageName is set before these links are built
	/// from it.
	/// </summary>
	public static string rateUsLink = "https://play.google.com/store/apps/details?id="+ packageName;
	public static string marketingLink1 = "https://play.google.com/store/apps/details?id="+ marketingPackageName1;
	public static string marketingLink2 = "https://play.google.com/store/apps/details?id="+ marketingPackageName2;
	public static string marketingLink3 = "https://play.google.com/store/apps/details?id="+ marketingPackageName3;

	/// <summary>
	/// GamePlayManager.Start resets these level and objective flags and both counters, but not
	/// pauseCheck or the attack flags.
	/// </summary>
	public static bool isLevelComplete = false;
	public static bool isLevelFail = false;
	public static int enemyDeadCount = 0;
	public static bool firstObjectiveCleared = false;
	public static bool secondObjectiveCleared = false;
	public static bool pauseCheck = false;
	public static bool isThrowing = false;
	public static bool isHadu = false;
	public static bool isAttacking = false;
	/// <summary>
	/// While isRocket is true, GamePlayManager fills the button bar by 0.1 per second, taking ten
	/// seconds before it clears this flag.
	/// </summary>
	public static bool isRocket = false;
}
