/*
 * Drives a confirmation popup for buying the currently selected player with coins. On the yes
 * button, if the saved coin total covers that player's price, the price is deducted, the player is
 * marked unlocked, prefs are saved, the event is logged, the selection menu is refreshed and the
 * popup closes; otherwise an out-of-coins menu is loaded. Separate handlers request a store
 * package or switch the game to the store state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPopUpController : MonoBehaviour
{
	private bool isSourcePlayBtn;

	public Text buyText;

	public Image coinsSprite;

	private string coinsUnlockText = string.Empty;

	private string inAppUnlockText = "0.99$";

	private Camera ParticlesCamera;

	public bool IsSourcePlayBtn
	{
		get
		{
			return isSourcePlayBtn;
		}
		set
		{
			isSourcePlayBtn = value;
		}
	}

	private void Start()
	{
		// Binds the canvas to the scene's "ParticleCamera" so the popup renders through that
		// camera; the lookup needs that object and its Camera to exist.
		ParticlesCamera = GameObject.Find("ParticleCamera").GetComponent<Camera>();
		GetComponent<Canvas>().worldCamera = ParticlesCamera;
	}

	/// <summary>
	/// Any sender not named "btn_Yes" only closes the popup. On yes, the price is read from
	/// Constants.PLAYER_PRICES at UserPrefs.playerID; e.g. 500 coins against a price of 300 leaves
	/// 200 and unlocks that player.
	/// </summary>
	public void onBtnClick(GameObject sender)
	{
		if (sender.name.Equals("btn_Yes"))
		{
			if (UserPrefs.totalCoins >= Constants.PLAYER_PRICES[UserPrefs.playerID])
			{
				GameObject.FindWithTag("Referrer").GetComponent<ReferenceScript>().InstantiateEffect();
				UserPrefs.totalCoins -= Constants.PLAYER_PRICES[UserPrefs.playerID];
				UserPrefs.playerUnlockArray[UserPrefs.playerID] = true;
				// Saving after both the deduction and the unlock flag persists them together
				// before the menu refreshes.
				UserPrefs.Save();
				// The logged number is one-based: playerID 0 logs "Unlock1".
				GAManager.Instance.LogDesignEvent("PlayerSelection:Unlock" + (UserPrefs.playerID + 1));
				PlayerBuyController playerBuyController = GameObject.FindGameObjectWithTag("PlayerSelectionMenu").GetComponent<PlayerBuyController>();
				playerBuyController.setBuyPanel();
				playerBuyController.setTotalCoins();
				playerBuyController.setUpgradePanel();
				destroyBuyMenu();
				// When the popup was opened from the play button, a successful purchase also
				// advances to the next menu.
				if (isSourcePlayBtn)
				{
					MenuManager.Instance.SwitchNextMenu();
				}
			}
			else
			{
				Instantiate(Resources.Load("uGUIMenus/LevelOutOfCoins"));
			}
		}
		else
		{
			destroyBuyMenu();
		}
	}

	private void destroyBuyMenu()
	{
		Destroy(GameObject.FindWithTag("BuyPopup"));
	}

	public void purchasePackage()
	{
		int num = 0;
		// Counts unlocked players; more than one selects the second package id, otherwise the
		// first.
		for (int i = 0; i < UserPrefs.playerUnlockArray.Length; i++)
		{
			if (UserPrefs.playerUnlockArray[i])
			{
				num++;
			}
		}
		if (num > 1)
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.horse.racing.derby2016.package2");
		}
		else
		{
			SingeltonBase<GameManager>.Instance.PurchasePackage("com.brilaro.horse.racing.derby2016.package1");
		}
	}

	public void onStoreBtnClick()
	{
		GAManager.Instance.LogDesignEvent("MainMenu:Store");
		Resources.UnloadUnusedAssets();
		GameManager.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.STORE);
		Destroy(gameObject);
	}
}
