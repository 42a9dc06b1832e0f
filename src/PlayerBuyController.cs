using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player selection menu's panels for the horse on offer.
/// </summary>
public class PlayerBuyController : MonoBehaviour
{
	public GameObject buyPanel;
	public GameObject upgradePanel;
	public Text totalCoinsText;

	public void setBuyPanel()
	{
		buyPanel.SetActive(!UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}

	public void setUpgradePanel()
	{
		upgradePanel.SetActive(UserPrefs.playerUnlockArray[UserPrefs.playerID]);
	}

	public void setTotalCoins()
	{
		totalCoinsText.text = UserPrefs.totalCoins.ToString();
	}
}
