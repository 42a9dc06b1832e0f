/*
 * Drives the main menu scene through the buy popup, the rate-us stars and the loading screen, and
 * checks the saved prefs, console output, active panels and game state each action leaves. Each
 * test builds the menu anew from the state the base constructor resets and runs 0.1 simulated
 * seconds so start-up code has run. Buttons are pressed by handing the button object to the
 * popup's click handler. Captured console output shows the event names, links and package results
 * the game prints.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	/// <summary>
	/// The popup has one click handler that picks its action from the object passed in, so Yes and
	/// No both go through here.
	/// </summary>
	static void Press(string button)
	{
		Find<BuyPopUpController>("BuyPopup").onBtnClick(GameObject.Find(button));
	}

	static bool Exists(string tag)
	{
		return GameObject.FindWithTag(tag) != null;
	}

	[Fact]
	public void YesWithEnoughCoinsBuysTheHorse()
	{
		// 600 coins less the price leaves the 100 the asserts expect, so the horse costs 500; the
		// next test's 499 falls one short.
		UserPrefs.totalCoins = 600;
		Scenes.BuildMenu();
		Run(0.1f);
		Assert.Same(Find<Camera>("ParticleCamera"), Find<Canvas>("BuyPopup").worldCamera);
		// Marks the popup as opened from Play, which is what sends the menu on to level selection
		// after buying.
		Find<BuyPopUpController>("BuyPopup").IsSourcePlayBtn = true;
		PlayerBuyController menu = Find<PlayerBuyController>("PlayerSelection");
		// Buying must update the in-memory UserPrefs and also write totalCoins and playerUnlock1
		// to PlayerPrefs; the printed event counts horses from one, so slot 1 reports Unlock2.
		string output = Output(() => Press("btn_Yes"));
		Assert.Equal(100, UserPrefs.totalCoins);
		Assert.True(UserPrefs.playerUnlockArray[1]);
		Assert.Equal(100, PlayerPrefs.GetInt("totalCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("playerUnlock1"));
		Assert.Contains("PlayerSelection:Unlock2", output);
		Assert.False(Exists("BuyPopup"));
		Assert.True(GameObject.Find("UnlockEffect(Clone)") != null);
		Assert.False(menu.buyPanel.activeSelf);
		Assert.True(menu.upgradePanel.activeSelf);
		Assert.Equal("100", menu.totalCoinsText.text);
		// Opened from Play, the popup moves on to the next menu.
		Assert.False(menu.gameObject.activeSelf);
		Assert.True(GameObject.Find("LevelSelection") != null);
	}

	[Fact]
	public void YesWithoutCoinsOffersCoinsAndOtherButtonsClose()
	{
		UserPrefs.totalCoins = 499;
		Scenes.BuildMenu();
		Run(0.1f);
		// Short of coins, Yes opens the out-of-coins popup over the buy popup and touches neither
		// coins nor unlocks; No then closes it.
		Press("btn_Yes");
		Assert.True(Exists("LevelOutOfCoins") && Exists("BuyPopup"));
		Assert.Equal(499, UserPrefs.totalCoins);
		Assert.False(UserPrefs.playerUnlockArray[1]);
		Press("btn_No");
		Assert.False(Exists("BuyPopup"));
		Assert.False(UserPrefs.playerUnlockArray[1]);
	}

	[Fact]
	public void PackageFollowsTheHorsesUnlockedAndOnlyAPaidOneUnlocks()
	{
		Scenes.BuildMenu();
		Run(0.1f);
		BuyPopUpController popup = Find<BuyPopUpController>("BuyPopup");
		// The package offered follows the unlocked horses: package1 with only horse 0, package2
		// once slot 3 is unlocked, and an unpaid one unlocks nothing.
		Assert.Contains("package1 unpaid", Output(popup.purchasePackage));
		Assert.False(UserPrefs.playerUnlockArray[1]);
		UserPrefs.playerUnlockArray[3] = true;
		Assert.Contains("package2 unpaid", Output(popup.purchasePackage));
		Assert.False(UserPrefs.playerUnlockArray[1]);
		// Billing.paid is static and shared by all tests, so finally resets it even if the
		// purchase throws.
		Billing.paid = true;
		try
		{
			popup.purchasePackage();
		}
		finally
		{
			Billing.paid = false;
		}
		Assert.True(UserPrefs.playerUnlockArray[1]);
	}

	[Fact]
	public void StoreButtonOpensTheStore()
	{
		Scenes.BuildMenu();
		Run(0.1f);
		string output = Output(Find<BuyPopUpController>("BuyPopup").onStoreBtnClick);
		Assert.Contains("MainMenu:Store", output);
		Assert.True(Exists("Store") && !Exists("BuyPopup"));
		Assert.Equal(GameManager.GameState.STORE, GameManager.Instance.gameState);
		Assert.True(Playing("BUTTONCLICKSOUND"));
	}

	[Fact]
	public void RateUsLightsStarsByTheButtonsDigitThenOpensTheStorePage()
	{
		Scenes.BuildMenu();
		Run(0.1f);
		// The star's digit sets how many filled images show: with 3, filled Image3 is on and
		// Image4 off, and the empty set is the mirror image.
		Find<RateUsContoller>("Star3").BtnOnClick();
		Transform filled = GameObject.Find("FilledStars").transform;
		Transform empty = GameObject.Find("EmptyStars").transform;
		Assert.True(filled.Find("Image3").gameObject.activeSelf && !filled.Find("Image4").gameObject.activeSelf);
		Assert.True(!empty.Find("Image3").gameObject.activeSelf && empty.Find("Image4").gameObject.activeSelf);
		Assert.True(Variables.neverRateUs);
		// The store link opens after a delay under 0.6 simulated seconds, not on the click; the
		// popup then closes and the rated flag is set.
		string output = Output(() => Run(0.6f));
		Assert.Contains("OpenURL market://details?id=", output);
		Assert.True(UserPrefs.isRatesUS && !Exists("RateUs"));

		// Rebuilding with the Amazon flag switches the link to the Amazon store scheme.
		UserPrefs.isAmazonBuild = true;
		Scenes.BuildMenu();
		Run(0.1f);
		Find<RateUsContoller>("Star5").BtnOnClick();
		Assert.Contains("OpenURL amzn://apps/android?p=", Output(() => Run(0.6f)));
	}

	[Fact]
	public void LoadingScreenFadesInAndBeginsTheGame()
	{
		UserPrefs.isIgnoreAds = true;
		Scenes.BuildMenu();
		Find<AudioSource>("Run").Play();
		// A 5 ms frame already shows the tip at half alpha, no begin button yet, and the run sound
		// stopped by the loading screen.
		Host.Frame(0.005f);
		Assert.Equal(0.5f, Find<Text>("Tip").canvasRenderer.GetAlpha(), 3);
		Assert.False(Find<Image>("AdsImage").enabled);
		Assert.True(GameObject.Find("BeginBtn") == null && !Playing("Run"));
		Run(0.1f);
		Assert.Equal(1, Find<Text>("Tip").canvasRenderer.GetAlpha());
		// Set to STORE first so the assert proves the begin button itself switches the state to
		// GAMEPLAY.
		GameManager.Instance.gameState = GameManager.GameState.STORE;
		Find<Loading>("Loading").onBeginBtnClick();
		Assert.Equal(GameManager.GameState.GAMEPLAY, GameManager.Instance.gameState);
	}
}
