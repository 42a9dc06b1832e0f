using UnityEngine;

/// <summary>
/// The player's progress and settings; Save stores them in PlayerPrefs.
/// </summary>
public static class UserPrefs
{
	public static int totalCoins;
	// The horse on offer in the player selection menu.
	public static int playerID;
	// The first horse is owned from the start.
	public static bool[] playerUnlockArray = { true, false, false, false, false };
	public static int currentPlayer;
	public static int currentLevel;
	public static int[] playerSpeed = new int[5];
	public static bool isIgnoreAds;
	public static bool isSound = true;
	public static bool isMusic = true;
	public static bool isAmazonBuild;
	public static bool isRatesUS;

	public static void Save()
	{
		PlayerPrefs.SetInt("totalCoins", totalCoins);
		PlayerPrefs.SetInt("playerID", playerID);
		PlayerPrefs.SetInt("currentPlayer", currentPlayer);
		PlayerPrefs.SetInt("currentLevel", currentLevel);
		for (int i = 0; i < playerUnlockArray.Length; i++)
		{
			PlayerPrefs.SetInt("playerUnlock" + i, playerUnlockArray[i] ? 1 : 0);
			PlayerPrefs.SetInt("playerSpeed" + i, playerSpeed[i]);
		}
		PlayerPrefs.SetInt("isIgnoreAds", isIgnoreAds ? 1 : 0);
		PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
		PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
		PlayerPrefs.SetInt("isRatesUS", isRatesUS ? 1 : 0);
		PlayerPrefs.Save();
	}
}
