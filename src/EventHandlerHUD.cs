using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The race HUD: the speeds the player runs at, the speed and stamina bars and the run buttons.
/// </summary>
public class EventHandlerHUD : SingeltonBase<EventHandlerHUD>
{
	public float originalSpeed = 10;
	public float fastBtnSpeed = 20;
	public float slowBtnSpeed = 5;
	public float speedBoostTime = 5;
	// Stamina spent, and regained, per second.
	public float staminaRate = 0.1f;
	public Image speedBar;
	public Image staminaBar;
	public Behaviour motionBlur;
	public GameObject playerPreviewHud;
	[HideInInspector]
	public bool isSpeedBoostActive, isFastBtnPressed, isSlowBtnPressed;
	private int speedBarRun;

	PlayerController Player
	{
		get { return Refrences.Instance.Player.GetComponent<PlayerController>(); }
	}

	void Update()
	{
		float stamina = isFastBtnPressed ? -staminaRate : staminaRate;
		staminaBar.fillAmount = Mathf.Clamp(staminaBar.fillAmount + stamina * Time.deltaTime, 0, 1);
	}

	public void onFastRunBtnDown()
	{
		isFastBtnPressed = true;
	}

	public void onFastRunBtnUp()
	{
		isFastBtnPressed = false;
		Player.onFastRunBtnUp();
	}

	public void onSlowBtnRunDown()
	{
		isSlowBtnPressed = true;
		Player.onSlowBtnRunDown();
	}

	public void onSlowRunBtnUp()
	{
		isSlowBtnPressed = false;
		Player.onSlowRunBtnUp();
	}

	public void onSpeedBoostBtnClick()
	{
		isSpeedBoostActive = true;
		Invoke("EndSpeedBoost", speedBoostTime);
	}

	void EndSpeedBoost()
	{
		isSpeedBoostActive = false;
	}

	/// <summary>
	/// Eases the speed bar toward the player's share of fast speed until stopCoroutine is called.
	/// </summary>
	public IEnumerator SpeedBarFactorController(float factor)
	{
		int run = ++speedBarRun;
		while (run == speedBarRun)
		{
			speedBar.fillAmount = Mathf.Lerp(speedBar.fillAmount, Player.translateSpeed / fastBtnSpeed, Time.deltaTime * factor);
			yield return null;
		}
	}

	public void stopCoroutine()
	{
		speedBarRun++;
	}

	public void ReviveResume()
	{
		Time.timeScale = 1;
	}
}
