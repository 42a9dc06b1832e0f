/*
 * Handles the swipe-up jump. SwipeUpCode jumps and ends the jump tutorial if one is shown.
 * jumpPlayer starts the jump animation, turns gravity on and disables the surface collider, then
 * schedules EnableSurfaceCollider after surfaceColliderResetTime. The neigh sound plays at most
 * once per second. EnableSurfaceCollider turns the collider back on and takes one speed unit if
 * the player was above originalSpeed without a boost.
 */
using UnityEngine;

public class SwipeHelper : MonoBehaviour
{
	#region VARIABLES
	PlayerController playerController;

	public float MinSwipeDistance;
	public float SwipeAllowedVariance;
	private bool trackSwipe;
	private Vector2 firstPressPos;
	private Vector2 secondPressPos;
	private Vector2 currentSwipe;
	public Collider surfaceCollider;
	[HideInInspector]
	public float surfaceColliderResetTime;
	/// <summary>
	/// Cleared after a neigh plays and set again one second later.
	/// </summary>
	bool isJumpSoundPlayable = true;
	#endregion

	void Start ()
	{
		playerController = GetComponent<PlayerController>();
	}
	
	void Update ()
	{
		
	}

	public void SwipeUpCode()
	{
		jumpPlayer();
		JumpTutorialFinished();
	}

	public void jumpPlayer()
	{
		SoundManager.Instance.stopRunSound();
		playerController.playerAnimation.JumpAnimation();
		playerController.playerRigidbody.useGravity = true;
		DisableSurfaceCollider();
		Invoke("EnableSurfaceCollider",surfaceColliderResetTime);
		
		if(isJumpSoundPlayable == true)
		{
			GameManager.Instance.ChangeState(GameManager.SoundState.NEIGHSOUND);
			isJumpSoundPlayable = false;
			Invoke("setIsJumpSoundPlayable",1);
		}
	}
	
	public void EnableSurfaceCollider()
	{
		// The penalty applies only while the collider is still off. For example, speed 12 drops to
		// 11, clamped to 2..fastBtnSpeed, and with fastBtnSpeed 16 the speed bar fills to 11/16.
		if(playerController.translateSpeed > EventHandlerHUD.Instance.originalSpeed && !surfaceCollider.enabled && !EventHandlerHUD.Instance.isSpeedBoostActive)
		{
			playerController.translateSpeed--;
			playerController.translateSpeed = Mathf.Clamp(playerController.translateSpeed,2,EventHandlerHUD.Instance.fastBtnSpeed);
			EventHandlerHUD.Instance.speedBar.fillAmount = Mathf.Clamp((playerController.translateSpeed / EventHandlerHUD.Instance.fastBtnSpeed),0,1);
			EventHandlerHUD.Instance.stopCoroutine();
			StartCoroutine(EventHandlerHUD.Instance.SpeedBarFactorController(2.0f));
		}
		surfaceCollider.enabled = true;
		playerController.playerRigidbody.useGravity = true;
		SoundManager.Instance.playRunSound();
	}
	
	public void DisableSurfaceCollider()
	{
		surfaceCollider.enabled = false;
	}
	
	void setIsJumpSoundPlayable()
	{
		isJumpSoundPlayable = true;
	}

	#region TUTORIAL
	void JumpTutorialFinished()
	{
		// The tutorial is found by its spawned clone name; finishing it logs an analytics event
		// and turns the player controller and animator back on.
		if(GameObject.Find("JumpTutorial(Clone)") != null)
		{
			GAManager.Instance.LogDesignEvent("Gameplay:Tutorial:JumpSuccess");
			playerController.enabled = true;
			playerController.GetComponent<Animator>().enabled = true;
			playerController.isTutorialRunning = false;
			Destroy(GameObject.Find("JumpTutorial(Clone)"));
		}
	}
	#endregion
}
