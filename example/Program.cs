using System;
using UnityEngine;

/// <summary>
/// Plays a short session as Unity and a player would: buys a horse in the menu, begins, then runs
/// the race with the fast button held, one hurdle contact and one swipe up.
/// </summary>
public static class Program
{
	static void Run(float seconds)
	{
		for (float t = 0; t < seconds; t += 0.02f)
		{
			Host.Frame(0.02f);
		}
	}

	static void Race(string step)
	{
		PlayerController player = GameObject.Find("Player").GetComponent<PlayerController>();
		Console.WriteLine($"{step}: speed {player.translateSpeed:F2}, speed bar {EventHandlerHUD.Instance.speedBar.fillAmount:F2}, position {player.transform.position}");
	}

	public static void Main()
	{
		// A saved game with 800 coins, on offer the second horse.
		UserPrefs.totalCoins = 800;
		UserPrefs.playerID = 1;
		Scenes.BuildMenu();
		Run(0.1f);
		GameObject.FindWithTag("BuyPopup").GetComponent<BuyPopUpController>().onBtnClick(GameObject.Find("btn_Yes"));
		Console.WriteLine($"Yes on the buy popup: coins {UserPrefs.totalCoins}, unlocked {string.Join(", ", UserPrefs.playerUnlockArray)}");
		GameObject.Find("Loading").GetComponent<Loading>().onBeginBtnClick();
		Console.WriteLine("Begin: game state " + GameManager.Instance.gameState);

		Scenes.BuildRace();
		Run(1);
		Race("Race start");
		EventHandlerHUD.Instance.onFastRunBtnDown();
		Run(3);
		Race("Fast button held 3 s");
		Physics.Contact(GameObject.Find("Player").GetComponent<Collider>(), GameObject.Find("fence").GetComponent<Collider>());
		Race("Hurdle hit");
		Run(0.5f);
		Input.mouseDown = true;
		Input.mousePosition = new Vector3(200, 100, 0);
		Host.Frame(0.02f);
		Input.mouseUp = true;
		Input.mousePosition = new Vector3(210, 300, 0);
		Host.Frame(0.02f);
		Race("Swipe up, jumping " + GameObject.Find("Player").GetComponent<PlayerController>().playerAnimation.GetCurrentAnimationState("Jump"));
		Run(1);
		Race("Landed");
	}
}
