/*
 * Routes sound states to SoundManager and game states to its own field, opening the Store prefab
 * on STORE; the two-argument ChangeState plays the sound before switching state.
 */
using UnityEngine;

public class GameManager : SingeltonBase<GameManager>
{
	public enum SoundState
	{
		NONE,
		BUTTONCLICKSOUND,
		GAMEPLAYSOUND,
		HITSOUND,
		WATERSPLASHSOUND,
		NEIGHSOUND,
		STOPSOUND
	}

	public enum GameState
	{
		GAMEPLAY,
		STORE
	}

	public GameState gameState;

	public void ChangeState(SoundState state)
	{
		SoundManager.Instance.PlayStateSound(state);
	}

	public void ChangeState(GameState state)
	{
		gameState = state;
		if (state == GameState.STORE)
		{
			Instantiate(Resources.Load("uGUIMenus/Store"));
		}
	}

	public void ChangeState(SoundState soundState, GameState state)
	{
		ChangeState(soundState);
		ChangeState(state);
	}

	/// <summary>
	/// A paid package unlocks the horse on offer in the player selection menu.
	/// </summary>
	public void PurchasePackage(string productId)
	{
		// Only a purchase that Billing reports paid unlocks the horse at UserPrefs.playerID and
		// saves; otherwise nothing changes.
		if (Billing.Purchase(productId))
		{
			UserPrefs.playerUnlockArray[UserPrefs.playerID] = true;
			UserPrefs.Save();
		}
	}
}
