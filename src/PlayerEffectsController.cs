/*
 * Manages the player's particle effects and the fall-and-revive sequence. Start finds three child
 * particle systems and stops them, and the controllers start and stop them later. RagdollEffect
 * swaps the rider for a spawned ragdoll that the camera follows, mutes audio and freezes the
 * player and the AI racers. Two seconds later it either revives directly (levels up to 5) or
 * spawns a revive popup. Revive fades to black, and ResetGame then restores the rider, controller,
 * camera and sound before BlinkingEffect flashes the renderers while jump obstacles act as
 * triggers.
 */
using UnityEngine;
using System.Collections;
public class PlayerEffectsController : MonoBehaviour 
{
	#region VARIABLES
	private ParticleSystem windEffect,runningEffect,waterEffect;	
	public GameObject ragdoll;
	public SkinnedMeshRenderer human;
	public Renderer[] allSkinMeshRenderers;
	public Transform ragdollParent;
	[HideInInspector]
	public bool isOnWater;

	public bool isLevelFinished;


	private GameObject ragdollObject;
	/// <summary>
	/// Set during a fall and cleared 3 s later, so repeat calls in that window are ignored.
	/// </summary>
	private bool ragdollEffectToggle=false;
	/// <summary>
	/// Colliders of the JumpObstacle objects, switched to triggers while the player blinks after a
	/// revive.
	/// </summary>
	private Collider[] collide;
	#endregion

	void Start () 
	{
		// Each named child must exist under this object for its particle system to be found.
		windEffect = transform.FindChild("WindEffect").GetComponent<ParticleSystem>();
		runningEffect = transform.FindChild("RunningEffect").GetComponent<ParticleSystem>();
		waterEffect = transform.FindChild("WaterEffect").GetComponent<ParticleSystem>();
		
		windEffect.Stop();
		runningEffect.Stop();
		waterEffect.Stop();
	}

	public void playWindEffect()
	{
		// PlayerController calls this every Update in fast modes, so the isPlaying guard stops the
		// particles from restarting each frame.
		if(!windEffect.isPlaying)
		{
			windEffect.Play();
			windEffect.enableEmission = true;
		}
	}

	public void stopWindEffect()
	{
		windEffect.Stop();
		windEffect.enableEmission = false;
	}
	
	public void playRunEffect()
	{
		runningEffect.Play();
		runningEffect.enableEmission = true;
	}
	
	public void stopRunEffect()
	{
		runningEffect.Stop();
		runningEffect.enableEmission = false;
	}

	public void playWaterEffect()
	{
		waterEffect.Play();
	}

	public void stopWaterEffect()
	{
		waterEffect.Stop();
	}
	
	#region RAGDOLL EFFECT
	public void RagdollEffect(Vector3 direction)
	{
		if(ragdollEffectToggle==false)
		{
			ragdollEffectToggle=true;
			Invoke("RagdollEffectToggle",3);
			OnStartSoundSystem();
			// Parenting with zero local offset places the ragdoll at ragdollParent's pose;
			// unparenting then leaves it free in world space.
			ragdollObject = Instantiate(ragdoll) as GameObject;
			ragdollObject.transform.parent = ragdollParent;
			ragdollObject.transform.localPosition = Vector3.zero;
			ragdollObject.transform.localRotation = Quaternion.identity;
			ragdollObject.transform.parent = null;
			// The camera follows the ragdoll's first rigidbody until ResetGame points it back at
			// EmptyBody.
			Camera.main.GetComponent<SmoothFollow>().target = ragdollObject.GetComponentInChildren<Rigidbody>().gameObject.transform;

			human.enabled = false;
			this.GetComponent<PlayerController>().enabled= false;
			this.GetComponent<Animator>().SetBool("Run",false);
			EnableMovingObjects(false);

			// When the level is finished, neither revive path is scheduled.
			if(!isLevelFinished && UserPrefs.currentLevel <= 5)
			{
				Invoke("Revive",2);
			}

			else if(!isLevelFinished && UserPrefs.currentLevel > 5)
			{
				Invoke("InstantiateRevivePopUp",2);
			}

		}
	}

	void InstantiateRevivePopUp()
	{
		Instantiate(Resources.Load("uGUIMenus/Revive"));
	}

	void RagdollEffectToggle()
	{
		ragdollEffectToggle = false;
	}
	
	public void Revive()
	{
		// A popup tagged Revive, if present, resumes the HUD and is destroyed.
		if(GameObject.FindWithTag("Revive") != null)
		{
			EventHandlerHUD.Instance.ReviveResume();
			Destroy(GameObject.FindWithTag("Revive"));
		}

		EnableMovingObjects(true);
		EventHandlerHUD.Instance.playerPreviewHud.SetActive(true);
		LevelsPreviewManager.Instance.BlackImage.gameObject.SetActive(true);
		// Makes the black image transparent at once, then fades it to opaque over 1 s; ResetGame
		// runs as that fade ends.
		LevelsPreviewManager.Instance.BlackImage.CrossFadeAlpha(0.0f,0, true);
		LevelsPreviewManager.Instance.BlackImage.CrossFadeAlpha(1f,1,true);
		Invoke("ResetGame",1);
	}

	void ResetGame()
	{
		OnReviveSoundSystem();
		human.enabled = true;

		if(ragdollObject)
		{
			Destroy(ragdollObject);
		}

		// The rider swap happened under the opaque black image; it now fades out, so the race and
		// the blink show again.
		LevelsPreviewManager.Instance.BlackImage.CrossFadeAlpha(0f, 0.4f, true);

		this.GetComponent<PlayerController>().enabled= true;
		this.GetComponent<Animator>().SetBool("Run",true);
		Camera.main.GetComponent<SmoothFollow>().target=GameObject.Find("EmptyBody").transform;
		EventHandlerHUD.Instance.playerPreviewHud.SetActive(false);
		StartCoroutine(BlinkingEffect());
	}
	
	IEnumerator BlinkingEffect()
	{
		// Collects a collider from every JumpObstacle-tagged object present now, replacing the
		// previous array.
		collide = GetColliders(GameObject.FindGameObjectsWithTag("JumpObstacle"),collide);
		IgnoreCollision(collide, true);
		bool value=true;
		// Six 0.2 s toggles give 1.2 s of blinking; value flips before each wait, so the renderers
		// go off, on, off, on, off, on and end visible.
		for (int i = 0; i < 6; i++) 
		{
			value=!value;
			yield return new WaitForSeconds(0.2f);
			EnableRenderers(value);
		}
		IgnoreCollision(collide, false);
	}

	void EnableRenderers(bool value)
	{
		foreach (Renderer item in allSkinMeshRenderers) 
		{
			item.enabled=value;
		}
	}

	void IgnoreCollision(Collider[] colliders , bool value)
	{
		for (int i = 0; i < colliders.Length; i++)
		{
			// As triggers, the obstacles let the player pass through without a physical collision.
			colliders[i].isTrigger =value;
		}
	}

	Collider[] GetColliders(GameObject[] obstacles , Collider[] colliders)
	{
		// The passed array is replaced, not filled, so the result comes only through the return
		// value.
		colliders = new Collider[obstacles.Length];
		for (int i = 0; i < obstacles.Length; i++)
		{
			colliders[i] = obstacles[i].GetComponent<Collider>();
		}
		return colliders;
	}
	#endregion
	void OnReviveSoundSystem()
	{
		// Restores sound and music to match the saved settings.
		if(UserPrefs.isSound)
		{
			SoundManager.Instance.UnMuteSound();
		}
		else
		{
			SoundManager.Instance.MuteSound();
		}
		
		if(UserPrefs.isMusic)
		{
			SoundManager.Instance.UnMuteMusic();
		}
		else
		{
			SoundManager.Instance.MuteMusic();
		}
	}
	
	void OnStartSoundSystem()
	{
		// Mutes only the channels that are on, since channels already off are silent.
		if(UserPrefs.isSound)
		{
			SoundManager.Instance.MuteSound();
		}
		
		if(UserPrefs.isMusic)
		{
			SoundManager.Instance.MuteMusic();
		}
	}

	public void EnableMovingObjects(bool value)
	{
		// Freezes or resumes the AI script and animator of every AINPC-tagged racer, plus the
		// player's swipe input and animator.
		GameObject[] racers = GameObject.FindGameObjectsWithTag("AINPC");
		foreach (var item in racers) 
		{
			item.GetComponent<AINPC>().enabled = value;
			item.GetComponent<Animator>().enabled = value;
		}
		Refrences.Instance.Player.GetComponent<SwipeController>().enabled = value;
		Refrences.Instance.Player.GetComponent<Animator>().enabled = value;
	}
}
