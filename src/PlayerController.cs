/*
 * Drives the player's forward motion and steering. Start sets a global speed factor from the horse
 * index, turns tilt steering off on the first two levels and raises the base translateSpeed. Each
 * Update picks one speed mode from HUD flags and eases translateSpeed toward that mode's target
 * while switching sounds, animation and the wind effect. FixedUpdate then moves the rigidbody
 * forward by that speed and turns it by accelerometer tilt. StopPlayerOnLevelComplete sets
 * LevelComplete so Update only slows down, then stops movement and disables this component.
 */
using UnityEngine;
using System.Collections;


public class PlayerController : MonoBehaviour
{
	#region VARIABLES
	public float translateSpeed;
	public float turnSpeed;
	/// <summary>
	/// Rate, in speed units per second, at which translateSpeed drifts toward its target; boost
	/// uses 1.8 times this and the post-level slow-down uses twice this.
	/// </summary>
	private float speedFactor = 0.8f;
	public Rigidbody playerRigidbody;
	public BoxCollider playerCollider;
	public PlayerAnimation playerAnimation;
	public PlayerEffectsController effectsController;
	public Transform RiderLink;
	public Animator riderAnim;
	private bool isBusy;
	/// <summary>
	/// Cleared only at the end of StopPlayerOnLevelComplete; while it is true, FixedUpdate keeps
	/// moving the rigidbody forward.
	/// </summary>
	private bool navigate=true;
	[HideInInspector]
	public float accelerometerRefrenceVal;
	[HideInInspector]
	public bool canTilt=true;
	[HideInInspector]
	public bool PlayerOnWrongWay;
	[HideInInspector]
	public bool LevelComplete;
	[HideInInspector]
	public bool isTutorialRunning;
	[HideInInspector]
	public int maxSpeedAttainedCount;
	private bool isCounted;
	private bool isEasyAnimationPlayed;
	#endregion

	void Start ()
	{
		// Sets the global PLAYER_SPEED_FACTOR that NavigatePlayer multiplies into every move.
		HorseSpeed();

		if(UserPrefs.currentLevel ==0 || UserPrefs.currentLevel == 1)
		{
			canTilt = false;
		}
		playerRigidbody = GetComponent<Rigidbody>();
		playerCollider = GetComponent<BoxCollider>();
		effectsController = GetComponent<PlayerEffectsController>();
		playerAnimation = new PlayerAnimation (GetComponent<Animator>(),riderAnim);

		// Double bet mode adds a flat 5; otherwise the bonus is half the selected player's stored
		// speed, so a stored 6 adds 3.
		if(Variables.currentModeType.Equals(Variables.ModeType.DoubleBetMode))
		{
			translateSpeed = translateSpeed + 5 ;
		}
		else
		{
			translateSpeed = translateSpeed + (UserPrefs.playerSpeed[UserPrefs.currentPlayer]/2) ;
		}

		GameManager.Instance.ChangeState(GameManager.GameState.GAMEPLAY);
		SoundManager.Instance.setGameLevelSounds(GameManager.SoundState.GAMEPLAYSOUND);
	}
	
	void Update ()
	{
		if(Input.GetKeyDown("space"))
		{
			jumpPlayer();
		}
		
		// Runs every frame, even after level completion, so the wrong-way image keeps following
		// PlayerOnWrongWay.
		CheckWrongWay();
		if(!LevelComplete)
		{
			#region SPEED BOOST
			// Mode priority is boost, then fast button while stamina remains, then slow button,
			// then default run; only the first matching branch runs each frame.
			if(EventHandlerHUD.Instance.isSpeedBoostActive)
			{
				// The fast-run sound plays only while not jumping and with no tutorial running;
				// otherwise it is stopped.
				if(!playerAnimation.GetCurrentAnimationState("Jump") && !LevelComplete && !isTutorialRunning)
				{ 
					SoundManager.Instance.playFastRunSound();
				}
				else 
				{
					SoundManager.Instance.stopFastRunSound();
				}
				
				playerAnimation.FastRunAnimation();
				effectsController.playWindEffect();
				EventHandlerHUD.Instance.motionBlur.enabled = true;
				
				// Boost climbs at 1.8 × 0.8 = 1.44 units per second; the check comes before the
				// add, so one frame's step can pass fastBtnSpeed.
				if(translateSpeed<EventHandlerHUD.Instance.fastBtnSpeed)
				{
					translateSpeed=translateSpeed+Time.deltaTime*speedFactor*1.8f;
				}
				
				// Coming within 0.2 of fastBtnSpeed counts as reaching top speed; isCounted keeps
				// this to one count per climb, and UserPrefs.Save is then called.
				if(translateSpeed>= EventHandlerHUD.Instance.fastBtnSpeed-0.2f && isCounted == false )
				{
					isCounted = true;
					maxSpeedAttainedCount +=1;
					UserPrefs.Save();
					
				}
			}
			#endregion
			#region FAST BUTTON RUNNING
			else if(EventHandlerHUD.Instance.isFastBtnPressed && EventHandlerHUD.Instance.staminaBar.fillAmount > 0)
			{
				if(!playerAnimation.GetCurrentAnimationState("Jump") && !LevelComplete && !isTutorialRunning)
				{ 
					SoundManager.Instance.playFastRunSound();
				}
				else 
				{
					SoundManager.Instance.stopFastRunSound();
				}
				
				// The fast-run look switches on above the midpoint of originalSpeed and
				// fastBtnSpeed; with 10 and 16 that midpoint is 13.
				if(translateSpeed>EventHandlerHUD.Instance.originalSpeed + (EventHandlerHUD.Instance.fastBtnSpeed-EventHandlerHUD.Instance.originalSpeed)/2)
				{
					playerAnimation.FastRunAnimation();
					effectsController.playWindEffect();
					EventHandlerHUD.Instance.motionBlur.enabled = true;
				}
				else					
				{
					playerAnimation.RunAnimation();
					effectsController.stopWindEffect();
					EventHandlerHUD.Instance.motionBlur.enabled = false;
					
				}
				if(translateSpeed<EventHandlerHUD.Instance.fastBtnSpeed)
				{
					// Without boost, the climb is 0.8 units per second.
					translateSpeed=translateSpeed+Time.deltaTime*speedFactor;
				}
				
				if(translateSpeed>= EventHandlerHUD.Instance.fastBtnSpeed-0.2f && isCounted == false  )
				{
					isCounted = true;
					maxSpeedAttainedCount +=1;
					UserPrefs.Save();
				}
			}
			#endregion
			#region SLOW BUTTON
			else if(EventHandlerHUD.Instance.isSlowBtnPressed)
			{
				
				if(!playerAnimation.GetCurrentAnimationState("Jump")  && !LevelComplete && !isTutorialRunning)
				{
					SoundManager.Instance.playWalkSound();
				}
				else
				{
					SoundManager.Instance.stopWalkSound();
				} 
				
				//speed control
				if(translateSpeed>EventHandlerHUD.Instance.slowBtnSpeed)
				{
					translateSpeed=translateSpeed-Time.deltaTime*speedFactor;
				}
				
				effectsController.stopWindEffect();
				EventHandlerHUD.Instance.motionBlur.enabled = false;
				// Clearing isCounted lets the next climb to top speed count again.
				isCounted = false;
			}
			#endregion
			#region DEFAULT RUN
			else
			{
				
				if(!playerAnimation.GetCurrentAnimationState("Jump") && !LevelComplete && !isTutorialRunning)
				{
					SoundManager.Instance.playRunSound();
				}
				else
				{
					SoundManager.Instance.stopRunSound();
				}
				// Eases translateSpeed toward originalSpeed from either side at 0.8 units per
				// second.
				if(translateSpeed>EventHandlerHUD.Instance.originalSpeed )
				{
					translateSpeed=translateSpeed-Time.deltaTime*speedFactor;
				}
				else if(translateSpeed<EventHandlerHUD.Instance.originalSpeed)
				{
					translateSpeed=translateSpeed+Time.deltaTime*speedFactor;
				}
				
				effectsController.stopWindEffect();
				EventHandlerHUD.Instance.motionBlur.enabled = false;
				playerAnimation.RunAnimation();
				
				// Clears isCounted once speed settles within 0.2 of originalSpeed.
				if(translateSpeed>= EventHandlerHUD.Instance.originalSpeed-0.2f && translateSpeed <= EventHandlerHUD.Instance.originalSpeed+0.2f && isCounted == true){ isCounted = false;}
			}
			#endregion
		}
		else
		{
			// After the level ends, the horse slows at twice the normal rate, 1.6 units per
			// second, down to slowBtnSpeed while navigate is still true.
			if(translateSpeed>EventHandlerHUD.Instance.slowBtnSpeed)
			{
				translateSpeed=translateSpeed-Time.deltaTime*speedFactor*2;
			}

			effectsController.stopWindEffect();
			EventHandlerHUD.Instance.motionBlur.enabled = false;
		}
	}
	
	
	void FixedUpdate ()
	{
		if(navigate)
		{
			NavigatePlayer();
		}
		
		if(!LevelComplete)
		{
			RotatePlayer();
		}
		
	}
	
	
	public void NavigatePlayer()
	{
		// In FixedUpdate, Time.deltaTime equals the fixed timestep, so with speed 10, factor 1.5
		// and a 0.02 s step, each step moves 0.3 units forward.
		playerRigidbody.MovePosition(transform.position + transform.forward * Time.deltaTime * translateSpeed * Constants.PLAYER_SPEED_FACTOR);
	}
	
	public void RotatePlayer()
	{
		#region Accelerometer Control
		// Tilt is measured against the reference value, and readings within ±0.13 of it are
		// ignored as a dead zone.
		float horVal = Input.acceleration.x - accelerometerRefrenceVal;
		
		if(horVal > 0.13f || horVal < -0.13f)
		{
			if(canTilt)
			{
				Vector3 newRotVector = new Vector3 (0, horVal, 0);
				// Normalising keeps only the sign, so any tilt past the dead zone turns by exactly
				// turnSpeed degrees per physics step, left or right.
				newRotVector = newRotVector.normalized * turnSpeed;
				Quaternion deltaMove = Quaternion.Euler (newRotVector);
				playerRigidbody.MoveRotation (playerRigidbody.rotation * deltaMove);
			}	
		}
		#endregion
	}
	
	void jumpPlayer()
	{
		playerAnimation.JumpAnimation();
		if(playerCollider)
		{
			// Lifts the collider centre to a y of 1.56 for the jump and keeps x and z.
			playerCollider.center = new Vector3(playerCollider.center.x,1.56f,playerCollider.center.z);
		}
	}
	
	#region RUN AND JUMP ANIMATION
	
	void playRunAnimation()
	{
		playerAnimation.RunAnimation();
	}
	
	void playSlowRunAnimation()
	{
		playerAnimation.SlowRunAnimation();
		// The stop sound follows 0.2 seconds after the slow-run animation starts.
		Invoke("playStopSound",0.2f);
	}
	#endregion

	void playStopSound()
	{
		GameManager.Instance.ChangeState(GameManager.SoundState.STOPSOUND);
	}
	
	public void onSlowBtnRunDown()
	{
		// The slow-run animation starts one second after the press.
		Invoke("playSlowRunAnimation",1);
		effectsController.stopWindEffect();
	}
	
	public void onSlowRunBtnUp()
	{
		playerAnimation.RunAnimation();
		effectsController.stopWindEffect();
	}
	
	public void onFastRunBtnUp()
	{
		playerAnimation.RunAnimation();
		effectsController.stopWindEffect();
	}

	void CheckWrongWay()
	{
		if(PlayerOnWrongWay)
		{
			if(Refrences.Instance.WrongWayImage != null)
			{
				Refrences.Instance.WrongWayImage.enabled = true;
			}
		}

		else
		{
			if(Refrences.Instance.WrongWayImage != null)
			{
				Refrences.Instance.WrongWayImage.enabled = false;
			}
		}
	}
	
	public void playDustEffect()
	{
	}

	void HorseSpeed()
	{
		// Lower horse indices get a larger global speed factor, from 1.50 at index 0 down to 1.25
		// at index 4; other indices leave the factor unchanged.
		if(Constants.HorseIndex == 4)
		{
			Constants.PLAYER_SPEED_FACTOR=1.25f;
		}
		else if(Constants.HorseIndex == 3)
		{
			Constants.PLAYER_SPEED_FACTOR=1.30f;
		}
		else if(Constants.HorseIndex == 2)
		{
			Constants.PLAYER_SPEED_FACTOR=1.35f;
		}
		else if(Constants.HorseIndex == 1)
		{
			Constants.PLAYER_SPEED_FACTOR=1.40f;
		}
		else if(Constants.HorseIndex == 0)
		{
			Constants.PLAYER_SPEED_FACTOR=1.50f;
		}
	}

	/// <summary>
	/// Run as a coroutine: after 2 s the horse walks, after 3 more it idles and navigation stops,
	/// then the run sounds stop and the component disables itself, which ends Update and
	/// FixedUpdate.
	/// </summary>
	public IEnumerator StopPlayerOnLevelComplete()
	{
		LevelComplete = true;
		SoundManager.Instance.stopRunSound();
		yield return new WaitForSeconds(2);
		playerAnimation.WalkAnimation();
		yield return new WaitForSeconds(3);
		playerAnimation.IdleAnimation();
		navigate = false;
		
		SoundManager.Instance.stopRunSound();
		SoundManager.Instance.stopWalkSound();
		SoundManager.Instance.stopFastRunSound();
		this.enabled = false;
		yield return null;
	}
}
