/*
 * Reacts to the player's collisions and triggers with course objects by lowering
 * PlayerController.translateSpeed, updating the HUD speed bar fill, playing hit or splash sounds
 * and particle effects, and counting hits in HurdleFallCount. Start first makes the child
 * colliders "WaterPatchCollider" and "SurfaceCollider" ignore obstacles, so these rules are driven
 * by the other colliders. A hit jump obstacle or tree hurdle is retagged "Untagged" so it is not
 * counted again, while water entry is gated by the collided flag for one second.
 */
using UnityEngine;

public class PlayerCollisionManager : MonoBehaviour
{
	private PlayerController playercontroller;

	/// <summary>
	/// Blocks repeat water-patch handling; set on entering water and cleared by setCollided one
	/// second later.
	/// </summary>
	private bool collided;

	private bool enableRunEffect = true;

	/// <summary>
	/// Grows by 1 for each jump obstacle hit, tree hurdle trigger or gated water entry.
	/// </summary>
	[HideInInspector]
	public float HurdleFallCount;

	public ParticleSystem dustEffect;

	public ParticleSystem sparksEffect;

	private Collider[] allPlayerColliers;

	private ContactPoint contact;

	private void Start()
	{
		playercontroller = GetComponent<PlayerController>();
		GameObject[] obstacles = GameObject.FindGameObjectsWithTag("JumpObstacle");
		Collider waterPatchCollider = transform.Find("WaterPatchCollider").GetComponent<Collider>();
		for (int i = 0; i < obstacles.Length; i++)
		{
			// The water-patch child collider ignores every jump obstacle found at start; obstacles
			// tagged later are not covered.
			Physics.IgnoreCollision(waterPatchCollider, obstacles[i].GetComponent<Collider>());
		}
		Collider surfaceCollider = transform.Find("SurfaceCollider").GetComponent<Collider>();
		for (int j = 0; j < obstacles.Length; j++)
		{
			Physics.IgnoreCollision(surfaceCollider, obstacles[j].GetComponent<Collider>());
		}
		// The array is reused for water patches, which only the surface collider ignores.
		obstacles = GameObject.FindGameObjectsWithTag("WaterPatch");
		for (int k = 0; k < obstacles.Length; k++)
		{
			Physics.IgnoreCollision(surfaceCollider, obstacles[k].GetComponent<Collider>());
		}
	}

	private void OnCollisionEnter(Collision collide)
	{
		if (collide.gameObject.CompareTag("JumpObstacle"))
		{
			HurdleFallCount += 1f;
			EffectOnHurdleHit(collide);
			// A non-convex MeshCollider cannot move with a non-kinematic Rigidbody, so it is made
			// convex before the Rigidbody is released and pushed along the player's forward.
			if (collide.gameObject.GetComponent<MeshCollider>())
			{
				MeshCollider meshCollider = collide.gameObject.GetComponent<MeshCollider>();
				if (!meshCollider.convex)
				{
					meshCollider.convex = true;
				}
			}
			if (collide.gameObject.GetComponent<Rigidbody>())
			{
				collide.gameObject.GetComponent<Rigidbody>().isKinematic = false;
				collide.gameObject.GetComponent<Rigidbody>().AddForce(transform.forward * 5f);
			}
			// A paired pendulum disables both of its colliders so one swing counts once, then
			// ragdolls the player along -right for the left arm and +right for the right arm.
			if (collide.gameObject.name == "LeftPendulum")
			{
				collide.gameObject.GetComponent<Collider>().enabled = false;
				collide.gameObject.transform.parent.FindChild("RightPendulum").GetComponent<Collider>().enabled = false;
				GetComponent<PlayerEffectsController>().RagdollEffect(-transform.right);
			}
			else if (collide.gameObject.name == "RightPendulum")
			{
				collide.gameObject.GetComponent<Collider>().enabled = false;
				collide.gameObject.transform.parent.FindChild("LeftPendulum").GetComponent<Collider>().enabled = false;
				GetComponent<PlayerEffectsController>().RagdollEffect(transform.right);
			}
			else if (collide.gameObject.name.Equals("Pendulum180"))
			{
				collide.gameObject.GetComponent<Collider>().enabled = false;
				GetComponent<PlayerEffectsController>().RagdollEffect(-transform.forward);
				// The single pendulum's parent rotation controller is switched off 0.4 s later.
				StartCoroutine(StopPendulumController(collide));
			}
			// Above originalSpeed, speed drops straight to originalSpeed with the bar at half;
			// otherwise it drops by 1, clamped to [2, fastBtnSpeed]. E.g. speed 5 with
			// fastBtnSpeed 10 becomes 4, fill 0.4.
			if (playercontroller.translateSpeed > EventHandlerHUD.Instance.originalSpeed)
			{
				playercontroller.translateSpeed = EventHandlerHUD.Instance.originalSpeed;
				EventHandlerHUD.Instance.speedBar.fillAmount = 0.5f;
			}
			else
			{
				playercontroller.translateSpeed -= 1f;
				playercontroller.translateSpeed = Mathf.Clamp(playercontroller.translateSpeed, 2f, EventHandlerHUD.Instance.fastBtnSpeed);
				EventHandlerHUD.Instance.speedBar.fillAmount = Mathf.Clamp(playercontroller.translateSpeed / EventHandlerHUD.Instance.fastBtnSpeed, 0f, 1f);
			}
			GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
			// Retagging stops this object matching "JumpObstacle" on any later contact.
			collide.gameObject.tag = "Untagged";
			// The HUD's current coroutine is stopped before a new SpeedBarFactorController starts
			// on this component: factor 1 for obstacles, 2 for water and trees.
			EventHandlerHUD.Instance.stopCoroutine();
			StartCoroutine(EventHandlerHUD.Instance.SpeedBarFactorController(1f));
		}
		else if (!collide.gameObject.CompareTag("AINPC"))
		{
			if (collide.gameObject.CompareTag("Chain") || collide.gameObject.CompareTag("Swing"))
			{
				collide.gameObject.GetComponent<Collider>().enabled = false;
				if (GetComponent<Collider>())
				{
					// Ignores the first "Swing" and first "Chain" found in the scene, not
					// necessarily the one hit.
					Physics.IgnoreCollision(GameObject.FindWithTag("Swing").GetComponent<Collider>(), GetComponent<Collider>());
					Physics.IgnoreCollision(GameObject.FindWithTag("Chain").GetComponent<Collider>(), GetComponent<Collider>());
				}
			}
			else if (collide.gameObject.CompareTag("WaterPatch") && !collided)
			{
				HurdleFallCount += 1f;
				// Water costs 2 speed above originalSpeed and 1 otherwise, clamped to [2,
				// fastBtnSpeed]; e.g. speed 8 above originalSpeed 6 becomes 6, fill 0.6 with
				// fastBtnSpeed 10.
				if (playercontroller.translateSpeed > EventHandlerHUD.Instance.originalSpeed)
				{
					playercontroller.translateSpeed -= 2f;
					playercontroller.translateSpeed = Mathf.Clamp(playercontroller.translateSpeed, 2f, EventHandlerHUD.Instance.fastBtnSpeed);
					EventHandlerHUD.Instance.speedBar.fillAmount = playercontroller.translateSpeed / EventHandlerHUD.Instance.fastBtnSpeed;
					EventHandlerHUD.Instance.speedBar.fillAmount = Mathf.Clamp(EventHandlerHUD.Instance.speedBar.fillAmount, 0f, 1f);
				}
				else
				{
					playercontroller.translateSpeed -= 1f;
					playercontroller.translateSpeed = Mathf.Clamp(playercontroller.translateSpeed, 2f, EventHandlerHUD.Instance.fastBtnSpeed);
					EventHandlerHUD.Instance.speedBar.fillAmount = playercontroller.translateSpeed / EventHandlerHUD.Instance.fastBtnSpeed;
					EventHandlerHUD.Instance.speedBar.fillAmount = Mathf.Clamp(EventHandlerHUD.Instance.speedBar.fillAmount, 0f, 1f);
				}
				playercontroller.translateSpeed = Mathf.Clamp(playercontroller.translateSpeed, 0f, EventHandlerHUD.Instance.fastBtnSpeed);
				collided = true;
				// Invoked by method name, so renaming setCollided must update this string.
				Invoke("setCollided", 1f);
				GameManager.Instance.ChangeState(GameManager.SoundState.WATERSPLASHSOUND);
				EventHandlerHUD.Instance.stopCoroutine();
				StartCoroutine(EventHandlerHUD.Instance.SpeedBarFactorController(2f));
				// The run effect is swapped for the water effect here and restored in
				// OnCollisionExit.
				playercontroller.effectsController.playWaterEffect();
				playercontroller.effectsController.stopRunEffect();
			}
		}
	}

	private System.Collections.IEnumerator StopPendulumController(Collision collide)
	{
		yield return new WaitForSeconds(0.4f);
		// The parent must still exist when the 0.4 s wait ends.
		collide.transform.parent.GetComponent<RotationcontrollerPendulum>().enabled = false;
	}

	private void OnCollisionStay(Collision collide)
	{
		if (collide.gameObject.CompareTag("WaterPatch"))
		{
			// Reasserted on every physics step in contact with water; enableRunEffect is cleared
			// once and comes back only through setEnableRunEffect.
			playercontroller.effectsController.isOnWater = true;
			if (enableRunEffect)
			{
				enableRunEffect = false;
			}
		}
	}

	private void OnCollisionExit(Collision collide)
	{
		if (collide.gameObject.CompareTag("WaterPatch"))
		{
			playercontroller.effectsController.isOnWater = false;
			// Resumes the run sound if the Run or FastRun state is current, otherwise the walk
			// sound.
			if (playercontroller.playerAnimation.GetCurrentAnimationState("Run") || playercontroller.playerAnimation.GetCurrentAnimationState("FastRun"))
			{
				SoundManager.Instance.playRunSound();
			}
			else
			{
				SoundManager.Instance.playWalkSound();
			}
			playercontroller.effectsController.stopWaterEffect();
			playercontroller.effectsController.playRunEffect();
		}
	}

	private void OnTriggerEnter(Collider collide)
	{
		// Trigger hits drop speed to originalSpeed when above it, otherwise by 2 clamped to [0,
		// fastBtnSpeed], so unlike obstacles and water a tree can bring speed to 0.
		if (collide.gameObject.CompareTag("TreeHurdles"))
		{
			HurdleFallCount += 1f;
			if (playercontroller.translateSpeed > EventHandlerHUD.Instance.originalSpeed)
			{
				playercontroller.translateSpeed = EventHandlerHUD.Instance.originalSpeed;
				EventHandlerHUD.Instance.speedBar.fillAmount = 0.5f;
			}
			else
			{
				playercontroller.translateSpeed -= 2f;
				playercontroller.translateSpeed = Mathf.Clamp(playercontroller.translateSpeed, 0f, EventHandlerHUD.Instance.fastBtnSpeed);
				EventHandlerHUD.Instance.speedBar.fillAmount = playercontroller.translateSpeed / EventHandlerHUD.Instance.fastBtnSpeed;
				EventHandlerHUD.Instance.speedBar.fillAmount = Mathf.Clamp(EventHandlerHUD.Instance.speedBar.fillAmount, 0f, 1f);
			}
			GameManager.Instance.ChangeState(GameManager.SoundState.HITSOUND);
			collide.gameObject.tag = "Untagged";
			EventHandlerHUD.Instance.stopCoroutine();
			StartCoroutine(EventHandlerHUD.Instance.SpeedBarFactorController(2f));
		}
	}

	private void setCollided()
	{
		collided = false;
	}

	private void setEnableRunEffect()
	{
		// Restores the flag cleared while on water and restarts the run effect.
		enableRunEffect = true;
		playercontroller.effectsController.playRunEffect();
	}

	private void EffectOnHurdleHit(Collision collide)
	{
		// Only the first contact point places the effect, so contacts must be non-empty. The name
		// check runs before the tag checks, so an obstacle named with "pasted" or "fence" gets
		// dust rather than sparks.
		contact = collide.contacts[0];
		if (collide.gameObject.name.Contains("pasted") || collide.gameObject.name.Contains("fence"))
		{
			dustEffect.transform.position = contact.point;
			dustEffect.Stop();
			dustEffect.Play();
			// Stops are invoked by method name after 1 s; renaming DisableDustEffect or
			// DisableExplosionEffect must update these strings.
			Invoke("DisableDustEffect", 1f);
		}
		else if (collide.gameObject.CompareTag("TreeHurdles"))
		{
			dustEffect.transform.position = contact.point;
			dustEffect.Stop();
			dustEffect.Play();
			Invoke("DisableDustEffect", 1f);
		}
		else if (collide.gameObject.CompareTag("JumpObstacle"))
		{
			sparksEffect.transform.position = contact.point;
			sparksEffect.Stop();
			sparksEffect.Play();
			Invoke("DisableExplosionEffect", 1f);
		}
	}

	private void DisableDustEffect()
	{
		dustEffect.Stop();
	}

	private void DisableExplosionEffect()
	{
		sparksEffect.Stop();
	}
}
