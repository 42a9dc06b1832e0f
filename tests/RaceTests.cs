/*
 * Plays the race scene frame by frame and checks the player's speed, position, animations, sounds,
 * effects and HUD bars after button presses, tilt, swipes and obstacle contacts. Each test builds
 * the race from the state the base constructor resets, usually runs 0.1 s so start-up code has
 * placed the horses, then acts through the HUD singleton, the static Input fields or synthetic
 * physics contacts. Frames step 0.02 s, so the times and speeds in the asserts follow from how
 * many frames were run. The last tests cover racer coats, ignored own colliders, off-screen
 * animators and device-driven quality.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
	/// <summary>
	/// Looked up on every use, since each rebuilt scene holds a new player object.
	/// </summary>
	static PlayerController Player => Find<PlayerController>("Player");
	static EventHandlerHUD Hud => EventHandlerHUD.Instance;

	// A contact of the player's collider with the obstacle, as the physics engine delivers it.
	static void Hit(string obstacle, string playerCollider = "Player", string message = "OnCollisionEnter")
	{
		// The game reacts to which of the player's colliders touched, so the tests pass
		// SurfaceCollider or WaterPatchCollider where that matters.
		Physics.Contact(Find<Collider>(playerCollider), Find<Collider>(obstacle), message);
	}

	/// <summary>
	/// Press and release land in consecutive frames; Swipe(10, 200) jumps, while Swipe(0, 40) and
	/// Swipe(150, 200) do not.
	/// </summary>
	static void Swipe(float sideways, float up)
	{
		Input.mouseDown = true;
		Input.mousePosition = new Vector3(200, 100, 0);
		Host.Frame(0.02f);
		Input.mouseUp = true;
		Input.mousePosition = new Vector3(200 + sideways, 100 + up, 0);
		Host.Frame(0.02f);
	}

	[Fact]
	public void FastButtonSpeedsUpUntilTheStaminaRunsOut()
	{
		Scenes.BuildRace();
		Run(1);
		// Normal running speed is 10.
		Assert.Equal(10, Player.translateSpeed, 3);
		// From the spawn at z 5, at 10 × the first horse's factor 1.5.
		Assert.Equal(20, Player.transform.position.z, 0);
		Assert.True(Playing("Run"));

		// Held for 8 s, the speed climbs to about 16.4 while stamina drains to 0.2; 3 s more
		// empties it, the speed drops under 17.5 and the normal run sound returns.
		Hud.onFastRunBtnDown();
		Run(8);
		Assert.InRange(Player.translateSpeed, 16.2f, 16.6f);
		Assert.True(Playing("FastRun") && !Playing("Run"));
		Assert.True(Find<ParticleSystem>("WindEffect").isPlaying && Hud.motionBlur.enabled);
		Assert.Equal(0.2f, Hud.staminaBar.fillAmount, 2);

		Run(3);
		Assert.Equal(0, Hud.staminaBar.fillAmount);
		Assert.True(Player.translateSpeed < 17.5f && Playing("Run"));
		// Releasing the button lets stamina refill and stops the wind effect.
		Hud.onFastRunBtnUp();
		Run(1);
		Assert.True(Hud.staminaBar.fillAmount > 0 && !Find<ParticleSystem>("WindEffect").isPlaying);
	}

	[Fact]
	public void BoostCountsTopSpeedOncePerRunUp()
	{
		Scenes.BuildRace();
		// Capping the boost at 12 lets it reach the top quickly: from 10 at 1.44 a second, about
		// 1.39 s.
		Hud.fastBtnSpeed = 12;
		Run(0.1f);
		Hud.onSpeedBoostBtnClick();
		Run(1);
		// Boost accelerates at 0.8 × 1.8 units a second.
		Assert.Equal(11.44f, Player.translateSpeed, 1);
		Assert.True(Playing("FastRun") && Find<ParticleSystem>("WindEffect").isPlaying);
		Run(3);
		// Holding the top speed counts once; only a fresh run-up after the boost ends counts
		// again, as the second click shows.
		Assert.Equal(1, Player.maxSpeedAttainedCount);
		Run(5);
		// By 9 s the boost has ended on its own.
		Assert.False(Hud.isSpeedBoostActive);
		Hud.onSpeedBoostBtnClick();
		Run(2);
		Assert.Equal(2, Player.maxSpeedAttainedCount);
	}

	[Fact]
	public void SlowButtonWalksDownToSlowSpeed()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// Slowing loses 0.8 a second, so 1.3 s takes 10 to about 8.96, and 10 s more settles at
		// the slow speed of 5.
		Hud.onSlowBtnRunDown();
		Run(1.3f);
		Assert.Equal(10 - 0.8f * 1.3f, Player.translateSpeed, 1);
		Assert.True(Playing("Walk") && Playing("STOPSOUND"));
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("SlowRun"));
		Run(10);
		Assert.InRange(Player.translateSpeed, 4.9f, 5);
		// Releasing switches the animation back to Run at once, without a frame.
		Hud.onSlowRunBtnUp();
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("Run"));
	}

	[Fact]
	public void TiltSteersFromLevelTwoPastTheDeadZone()
	{
		// At level 2 tilt steers; at level 0 below, the same tilt does not.
		UserPrefs.currentLevel = 2;
		Scenes.BuildRace();
		Run(0.02f);
		// A 0.1 tilt falls inside the dead zone and leaves the heading straight.
		Input.acceleration = new Vector3(0.1f, 0, 0);
		Run(0.2f);
		Assert.Equal(0, Player.transform.forward.x, 3);
		Input.acceleration = new Vector3(0.5f, 0, 0);
		Run(0.2f);
		// Ten fixed steps of turnSpeed 2 degrees.
		Assert.Equal((float)System.Math.Sin(20 * System.Math.PI / 180), Player.transform.forward.x, 3);

		// Input.acceleration is still 0.5 here, since only the base constructor resets it.
		UserPrefs.currentLevel = 0;
		Scenes.BuildRace();
		Run(0.2f);
		Assert.Equal(0, Player.transform.forward.x, 3);
	}

	[Fact]
	public void SpaceJumpsAndWrongWayShowsTheSign()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// Space held for one frame starts a jump, seen as the collider center moving up to 1.56.
		Input.keysDown.Add("space");
		Host.Frame(0.02f);
		Assert.Equal(1.56f, Player.playerCollider.center.y);
		// The wrong-way sign follows the flag within one frame each way.
		Player.PlayerOnWrongWay = true;
		Run(0.02f);
		Assert.True(Refrences.Instance.WrongWayImage.enabled);
		Player.PlayerOnWrongWay = false;
		Run(0.02f);
		Assert.False(Refrences.Instance.WrongWayImage.enabled);
	}

	[Fact]
	public void LevelCompleteStopsThePlayerInStages()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// By 2.1 s the horse has slowed to a walk; by 5.1 s it idles, the controller is off at the
		// slow speed of 5 and every gait sound is stopped.
		Player.StartCoroutine(Player.StopPlayerOnLevelComplete());
		Run(2.1f);
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("Walk"));
		Run(3);
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("Idle"));
		Assert.False(Player.enabled);
		Assert.InRange(Player.translateSpeed, 4.9f, 5);
		Assert.False(Playing("Run") || Playing("Walk") || Playing("FastRun"));
	}

	[Fact]
	public void HurdleHitSlowsTheHorseOnce()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// A touch by the surface collider is not a hurdle hit; only the player's main collider
		// counts.
		Hit("fence", "SurfaceCollider");
		Assert.Equal(10, Player.translateSpeed, 3);
		// One hit drops 10 to 9 and the bar to 9 / 20 = 0.45, knocks the fence loose as a convex
		// non-kinematic body and counts one fall; hitting the same fence again changes nothing.
		Hit("fence");
		Assert.Equal(9, Player.translateSpeed, 3);
		Assert.Equal(0.45f, Hud.speedBar.fillAmount, 3);
		Assert.True(Playing("HITSOUND") && Find<ParticleSystem>("Dust").isPlaying);
		Assert.True(Find<MeshCollider>("fence").convex && !Find<Rigidbody>("fence").isKinematic);
		Assert.Equal(1, Find<PlayerCollisionManager>("Player").HurdleFallCount);
		Hit("fence");
		Assert.Equal(1, Find<PlayerCollisionManager>("Player").HurdleFallCount);
		Run(1.1f);
		Assert.False(Find<ParticleSystem>("Dust").isPlaying);
		// The bar eases after the speed as it climbs back.
		Assert.InRange(Hud.speedBar.fillAmount, 0.46f, Player.translateSpeed / 20);
	}

	[Fact]
	public void EachHitSlowsByItsRuleAboveAndBelowNormalSpeed()
	{
		// Above normal speed a fence or tree drops to 10 and water takes 2; below it a fence or
		// water takes 0.5 and a tree stops the horse. The bar is speed / 20 in every row.
		var hits = new (string obstacle, string collider, float before, float after, float bar)[]
		{
			("fence", "Player", 15, 10, 0.5f),
			("fence", "Player", 2.5f, 2, 0.1f),
			("WaterPatch", "WaterPatchCollider", 15, 13, 0.65f),
			("WaterPatch", "WaterPatchCollider", 2.5f, 2, 0.1f),
			("Tree", "Player", 15, 10, 0.5f),
			("Tree", "Player", 1.5f, 0, 0),
		};
		foreach (var hit in hits)
		{
			// Rebuilt per row so the obstacle is untouched and the fall count starts at zero.
			Scenes.BuildRace();
			Run(0.02f);
			Player.translateSpeed = hit.before;
			Hit(hit.obstacle, hit.collider);
			Assert.Equal(hit.after, Player.translateSpeed, 3);
			Assert.Equal(hit.bar, Hud.speedBar.fillAmount, 3);
			Assert.Equal(1, Find<PlayerCollisionManager>("Player").HurdleFallCount);
		}
	}

	[Fact]
	public void WaterSlowsOnceASecondAndSplashes()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// Only the water-patch collider reacts to water; two enters in a row slow by 1 only once,
		// since a second one within a second is ignored.
		Hit("WaterPatch", "SurfaceCollider");
		Assert.Equal(10, Player.translateSpeed, 3);
		Hit("WaterPatch", "WaterPatchCollider");
		Hit("WaterPatch", "WaterPatchCollider");
		Assert.Equal(9, Player.translateSpeed, 3);
		Assert.True(Playing("WATERSPLASHSOUND") && Find<ParticleSystem>("WaterEffect").isPlaying);
		// Stay marks the horse as on water; Exit clears that, stops the splash and restarts the
		// running dust.
		Hit("WaterPatch", "WaterPatchCollider", "OnCollisionStay");
		Assert.True(Player.effectsController.isOnWater);
		Run(1.1f);
		Hit("WaterPatch", "WaterPatchCollider", "OnCollisionExit");
		Assert.False(Player.effectsController.isOnWater || Find<ParticleSystem>("WaterEffect").isPlaying);
		Assert.True(Find<ParticleSystem>("RunningEffect").isPlaying);
		float speed = Player.translateSpeed;
		Hit("WaterPatch", "WaterPatchCollider");
		Assert.Equal(speed - 1, Player.translateSpeed, 3);
	}

	[Fact]
	public void PendulumsChainAndSwingAreTouchedOnce()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// The hit disables this pendulum's collider at once and its pivot's rotation within half a
		// second, while the controller on Pendulums stays on.
		Hit("Pendulum180");
		Assert.False(Find<Collider>("Pendulum180").enabled);
		Run(0.5f);
		Assert.False(Find<RotationcontrollerPendulum>("Pendulum180Pivot").enabled);
		Assert.True(Find<RotationcontrollerPendulum>("Pendulums").enabled);

		// Hitting the chain disables its collider.
		Hit("Chain");
		Assert.False(Find<Collider>("Chain").enabled);
		// The swing of that pair no longer touches the player.
		Hit("Swing");
		Assert.True(Find<Collider>("Swing").enabled);
	}

	[Fact]
	public void PendulumCrashThrowsTheRiderAndRevivesWithABlink()
	{
		// At level 5 a crash revives on its own; from level 6 it waits for the revive popup.
		UserPrefs.currentLevel = 5;
		Scenes.BuildRace();
		Run(0.1f);
		// The crash spawns a ragdoll the camera follows by its hips, disables the other pendulum,
		// hides the rider, stops the player, racers and swipe input, and mutes music and the run
		// sound.
		Hit("LeftPendulum");
		GameObject ragdoll = GameObject.Find("Ragdoll(Clone)");
		SmoothFollow camera = Camera.main.GetComponent<SmoothFollow>();
		Assert.Same(ragdoll.transform.Find("Hips"), camera.target);
		Assert.False(Find<Collider>("RightPendulum").enabled);
		Assert.False(Find<SkinnedMeshRenderer>("Rider").enabled || Player.enabled);
		Assert.False(Find<AINPC>("Racer1").enabled || Find<SwipeController>("Player").enabled);
		Assert.True(Find<AudioSource>("Music").mute && Find<AudioSource>("Run").mute);

		// By 2.1 s the black image shows and racers move again; by 3.1 s the ragdoll is gone, the
		// camera follows EmptyBody and the player and music are back.
		Run(2.1f);
		Image black = LevelsPreviewManager.Instance.BlackImage;
		Assert.True(black.gameObject.activeSelf && Find<AINPC>("Racer1").enabled);
		Run(1);
		Assert.True(ragdoll == null);
		Assert.Equal("EmptyBody", camera.target.name);
		Assert.True(Player.enabled && !Find<AudioSource>("Music").mute);
		// Over 75 frames, 1.5 s, the rider must switch off at least once and end visible, while
		// the black image fades to zero.
		bool blinked = false;
		for (int i = 0; i < 75; i++)
		{
			Host.Frame(0.02f);
			blinked |= !Find<SkinnedMeshRenderer>("Rider").enabled;
		}
		Assert.True(blinked && Find<SkinnedMeshRenderer>("Rider").enabled);
		Assert.Equal(0, black.canvasRenderer.GetAlpha());
	}

	[Fact]
	public void AfterLevelFiveACrashWaitsForTheRevivePopup()
	{
		UserPrefs.currentLevel = 6;
		Scenes.BuildRace();
		Run(0.1f);
		// The ragdoll stays and the popup waits until Revive is called, which closes it and clears
		// the ragdoll within 1.1 s.
		Hit("RightPendulum");
		Run(4);
		Assert.True(GameObject.FindWithTag("Revive") != null);
		Assert.True(GameObject.Find("Ragdoll(Clone)") != null);
		Find<PlayerEffectsController>("Player").Revive();
		Assert.True(GameObject.FindWithTag("Revive") == null);
		Run(1.1f);
		Assert.True(GameObject.Find("Ragdoll(Clone)") == null && Player.enabled);
	}

	[Fact]
	public void SwipeUpJumpsAndEndsTheJumpTutorial()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// The tutorial object and flag are set by hand so the swipe can be seen ending them.
		Object.Instantiate(Resources.Load("Tutorials/JumpTutorial"));
		Player.isTutorialRunning = true;
		// The jump turns the surface collider off while airborne, neighs, and destroys the
		// tutorial as a success; within 0.9 s the horse has landed with the collider back on.
		string output = Output(() => Swipe(10, 200));
		Assert.True(Player.playerAnimation.GetCurrentAnimationState("Jump"));
		Assert.False(Find<Collider>("SurfaceCollider").enabled);
		Assert.True(Playing("NEIGHSOUND"));
		Assert.True(GameObject.Find("JumpTutorial(Clone)") == null && !Player.isTutorialRunning);
		Assert.Contains("Gameplay:Tutorial:JumpSuccess", output);
		Run(0.9f);
		Assert.True(Find<Collider>("SurfaceCollider").enabled && Playing("Run"));
	}

	[Fact]
	public void SwipeRulesLandingPenaltyAndNeighOnceASecond()
	{
		Scenes.BuildRace();
		Run(0.1f);
		// Neither a short 40 upward swipe nor one 150 sideways starts a jump.
		Swipe(0, 40);
		Swipe(150, 200);
		Assert.True(Find<Collider>("SurfaceCollider").enabled);

		// Landing at 15 costs 1, shown as 14 / 20 = 0.7 on the bar, unless a boost is active.
		Swipe(0, 200);
		Find<AudioSource>("NEIGHSOUND").Stop();
		Player.translateSpeed = 15;
		Find<SwipeHelper>("Player").EnableSurfaceCollider();
		Assert.Equal(14, Player.translateSpeed, 3);
		Assert.Equal(0.7f, Hud.speedBar.fillAmount, 2);

		// The neigh is limited by time, not by the sound playing: it was stopped above, yet this
		// jump stays silent until a second has passed.
		Swipe(0, 200);
		Assert.False(Playing("NEIGHSOUND"));
		Hud.isSpeedBoostActive = true;
		Find<SwipeHelper>("Player").EnableSurfaceCollider();
		Assert.Equal(14, Player.translateSpeed, 1);
		Run(1);
		Swipe(0, 200);
		Assert.True(Playing("NEIGHSOUND"));
	}

	[Fact]
	public void LoseStateResetsTheAnimationsAndRunsTheDust()
	{
		Scenes.BuildRace();
		Run(0.1f);
		Animator horse = Find<Animator>("Player");
		Assert.True(horse.GetBool("Run"));
		// Triggering Lose clears the Run bool at once, and the running dust plays.
		horse.SetTrigger("Lose");
		Assert.False(horse.GetBool("Run"));
		Assert.True(Find<ParticleSystem>("RunningEffect").isPlaying);
	}

	[Fact]
	public void FootIKEasesInWhileActive()
	{
		Scenes.BuildRace();
		PlayerIK ik = Find<PlayerIK>("Player");
		// With IK on, the foot weight is 0.3 to 0.5 after 0.1 s and nearly 1 after 1.1 s, and
		// drops straight to 0 when turned off.
		ik.ikActive = true;
		Run(0.1f);
		ik.gameObject.SendMessage("OnAnimatorIK");
		float early = ik.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot);
		Run(1);
		ik.gameObject.SendMessage("OnAnimatorIK");
		Assert.InRange(early, 0.3f, 0.5f);
		Assert.InRange(ik.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot), 0.99f, 1);
		ik.ikActive = false;
		Run(0.02f);
		ik.gameObject.SendMessage("OnAnimatorIK");
		Assert.Equal(0, ik.animator.GetIKPositionWeight(AvatarIKGoal.RightFoot));
	}

	[Fact]
	public void PlayerSpawnsAtTheSpawnPointInItsCoat()
	{
		// Horse 2 wears Coat2, and the racers take the remaining coats in order.
		UserPrefs.currentPlayer = 2;
		Scenes.BuildRace();
		Transform spawn = GameObject.Find("spawnpos").transform;
		// The spawn point is moved before the first frame; at 90 degrees forward is +x, and one
		// 0.02 s step at 13.5 adds 0.27.
		spawn.position = new Vector3(3, 0, 7);
		spawn.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
		Host.Frame(0.02f);
		// Placed, then one step along its new forward at 10 × horse 3's factor 1.35.
		Assert.Equal(3.27f, Player.transform.position.x, 2);
		Assert.Equal(7, Player.transform.position.z, 2);
		Assert.Equal("Coat2", Find<SkinnedMeshRenderer>("Player").material.name);
		Assert.Equal("Coat0", Find<SkinnedMeshRenderer>("Racer1").material.name);
		Assert.Equal("Coat1", Find<SkinnedMeshRenderer>("Racer2").material.name);
	}

	[Fact]
	public void RacerCoatsSkipThePlayersAndThoseTaken()
	{
		Scenes.BuildRace();
		// With coats 1 to 3 marked taken and Coat0 on the player, only Coat4 is left for Racer1
		// and none for Racer2.
		GameObject.FindWithTag("Manager").GetComponent<LevelsDataManager>().AINPCTextureCounter.AddRange(new[] { 1, 2, 3 });
		Host.Frame(0.02f);
		Assert.Equal("Coat4", Find<SkinnedMeshRenderer>("Racer1").material.name);
		Assert.Null(Find<SkinnedMeshRenderer>("Racer2").material);
	}

	/// <summary>
	/// Counts collision messages the player object receives, to tell contacts that reach it from
	/// ignored ones.
	/// </summary>
	class ContactRecorder : MonoBehaviour
	{
		public int contacts;

		void OnCollisionEnter(Collision collision)
		{
			contacts++;
		}
	}

	[Fact]
	public void PlayersOwnCollidersIgnoreEachOther()
	{
		Scenes.BuildRace();
		ContactRecorder recorder = GameObject.Find("Player").AddComponent<ContactRecorder>();
		Run(0.1f);
		// Contacts between two of the player's own colliders never reach its scripts; an outside
		// object such as the swing does.
		Hit("SurfaceCollider");
		Hit("WaterPatchCollider", "SurfaceCollider");
		Assert.Equal(0, recorder.contacts);
		Hit("Swing");
		Assert.Equal(1, recorder.contacts);
	}

	[Fact]
	public void RacerOffScreenStopsAnimatingUntilSeenAgain()
	{
		Scenes.BuildRace();
		Run(0.1f);
		GameObject racer = GameObject.Find("Racer1");
		// Leaving the view disables the racer's animator and coming back enables it, each without
		// a frame.
		racer.GetComponent<Renderer>().SetInView(false);
		Assert.False(racer.GetComponent<Animator>().enabled);
		racer.GetComponent<Renderer>().SetInView(true);
		Assert.True(racer.GetComponent<Animator>().enabled);
	}

	[Fact]
	public void QualityAndShadowsFollowTheDevice()
	{
		// 512 MB gives quality 0 and no shadows even with support; 1024 with support gives quality
		// 0 and hard sun shadows the ground receives; 2048 without support gives quality 1 and
		// none.
		var devices = new (int memory, bool shadows, int quality, LightShadows light)[]
		{
			(512, true, 0, LightShadows.None),
			(1024, true, 0, LightShadows.Hard),
			(2048, false, 1, LightShadows.None),
		};
		foreach (var device in devices)
		{
			// Clearing onlyOnce lets the device check run again for each row.
			StaticVariables.onlyOnce = false;
			SystemInfo.systemMemorySize = device.memory;
			SystemInfo.supportsShadows = device.shadows;
			// The check runs once in the app; each scene loaded after it sets its shadows.
			Scenes.BuildRace();
			Run(0.02f);
			Scenes.BuildRace();
			Run(0.02f);
			Assert.Equal(device.quality, QualitySettings.GetQualityLevel());
			Assert.Equal(device.light, Find<Light>("Sun").shadows);
			Assert.Equal(device.light == LightShadows.Hard, Find<MeshRenderer>("Ground").receiveShadows);
		}
		// Without clearing onlyOnce the check does not repeat, so a low-memory device keeps the
		// last row's quality 1.
		SystemInfo.systemMemorySize = 512;
		Scenes.BuildRace();
		Run(0.02f);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}
}
