/*
 * Builds each scene in code: Host.Clear destroys the previous roots, then a SoundManager with
 * child audio sources and the scene's objects are made and their fields filled. Make creates a
 * named, tagged object under an optional parent; Add does the same and returns one new component
 * on it, so its fields can be set at once. Static state such as UserPrefs survives the switch from
 * BuildMenu to BuildRace.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the editor's part: builds the menu and race scenes in code, with the objects, tags, names
/// and wired fields that the scripts look up. Prefabs load as Resources placeholders.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Setting parent goes through Transform.parent, which moves the object from the roots into the
	/// parent's children and keeps its world position.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		return g;
	}

	static T Add<T>(string name, Transform parent = null, string tag = "Untagged") where T : Component
	{
		return Make(name, parent, tag).AddComponent<T>();
	}

	static void Sounds()
	{
		SoundManager sounds = Add<SoundManager>("SoundManager");
		// Every gait, music and state source is a child of the SoundManager object, so Host.Clear
		// destroys them with it.
		Func<string, AudioSource> source = name => Add<AudioSource>(name, sounds.transform);
		sounds.runSound = source("Run");
		sounds.walkSound = source("Walk");
		sounds.fastRunSound = source("FastRun");
		sounds.music = source("Music");
		// Skip(1) drops NONE, so stateSounds holds one source per remaining SoundState in enum
		// order; PlayStateSound subtracts one, so HITSOUND (3) plays stateSounds[2], the HITSOUND
		// source.
		sounds.stateSounds = Enum.GetNames(typeof(GameManager.SoundState)).Skip(1).Select(source).ToArray();
	}

	public static void BuildMenu()
	{
		Host.Clear();
		Application.loadedLevel = 1;
		Sounds();
		GameObject selection = Make("PlayerSelection", null, "PlayerSelectionMenu");
		PlayerBuyController buy = selection.AddComponent<PlayerBuyController>();
		buy.buyPanel = Make("BuyPanel", selection.transform);
		buy.upgradePanel = Make("UpgradePanel", selection.transform);
		buy.totalCoinsText = Add<Text>("TotalCoins", selection.transform);
		GameObject levelSelection = Make("LevelSelection");
		// LevelSelection starts inactive so that MenuManager.SwitchNextMenu, which hides menus[0]
		// and shows menus[1], has a hidden menu to reveal; Find skips it until then.
		levelSelection.SetActive(false);
		Add<MenuManager>("MenuManager").menus = new[] { selection, levelSelection };
		// Resources.Load gives a placeholder prefab detached from the roots, so Find cannot reach
		// it; ReferenceScript.InstantiateEffect clones it into the scene.
		Add<ReferenceScript>("Referrer", null, "Referrer").effect = (GameObject)Resources.Load("Effects/UnlockEffect");
		Add<Camera>("ParticleCamera");

		GameObject popup = Make("BuyPopup", null, "BuyPopup");
		popup.AddComponent<Canvas>();
		BuyPopUpController controller = popup.AddComponent<BuyPopUpController>();
		controller.buyText = Add<Text>("BuyText", popup.transform);
		controller.coinsSprite = Add<Image>("Coins", popup.transform);
		Make("btn_Yes", popup.transform);
		Make("btn_No", popup.transform);

		GameObject rateUs = Make("RateUs", null, "RateUs");
		foreach (string panel in new[] { "FilledStars", "EmptyStars" })
		{
			Transform stars = Make(panel, rateUs.transform).transform;
			// Each pass makes five images, active only under EmptyStars, and five RateUsContoller
			// objects under RateUs, so ten Star objects, two of each name.
			for (int i = 1; i <= 5; i++)
			{
				Make("Image" + i, stars).SetActive(panel == "EmptyStars");
				Add<RateUsContoller>("Star" + i, rateUs.transform);
			}
		}

		Loading loading = Add<Loading>("Loading");
		loading.AdsImage = Add<Image>("AdsImage", loading.transform);
		loading.loadingPanel = Make("LoadingPanel", loading.transform);
		loading.beginBtn = Make("BeginBtn", loading.transform);
		Add<Text>("Tip", loading.transform);
	}

	public static void BuildRace()
	{
		// Clearing destroys the menu, SoundManager included; a SingeltonBase instance cached from
		// the menu then compares equal to null, so Instance looks up the new one.
		Host.Clear();
		Application.loadedLevel = 2;
		Sounds();
		Material[] coats = Enumerable.Range(0, 5).Select(i => new Material("Coat" + i)).ToArray();

		GameObject player = Make("Player", null, "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();
		Animator horse = player.AddComponent<Animator>();
		horse.stateBehaviours["Lose"] = new Lose();
		SkinnedMeshRenderer horseSkin = player.AddComponent<SkinnedMeshRenderer>();
		Animator rider = Add<Animator>("Rider", player.transform);
		SkinnedMeshRenderer riderSkin = rider.gameObject.AddComponent<SkinnedMeshRenderer>();
		Transform emptyBody = Make("EmptyBody", player.transform).transform;
		foreach (string effect in new[] { "WindEffect", "RunningEffect", "WaterEffect" })
		{
			Add<ParticleSystem>(effect, player.transform);
		}
		Add<BoxCollider>("WaterPatchCollider", player.transform);

		PlayerController controller = player.AddComponent<PlayerController>();
		controller.translateSpeed = 10;
		controller.turnSpeed = 2;
		controller.riderAnim = rider;
		PlayerEffectsController effects = player.AddComponent<PlayerEffectsController>();
		// Hips is a child of the placeholder ragdoll outside the scene, so it is copied along when
		// the ragdoll is instantiated.
		effects.ragdoll = (GameObject)Resources.Load("Ragdoll");
		Add<Rigidbody>("Hips", effects.ragdoll.transform);
		effects.human = riderSkin;
		effects.allSkinMeshRenderers = new Renderer[] { horseSkin, riderSkin };
		effects.ragdollParent = rider.transform;
		PlayerCollisionManager collisions = player.AddComponent<PlayerCollisionManager>();
		collisions.dustEffect = Add<ParticleSystem>("Dust", player.transform);
		collisions.sparksEffect = Add<ParticleSystem>("Sparks", player.transform);
		SwipeHelper swipe = player.AddComponent<SwipeHelper>();
		// A swipe counts when it rises more than 50 and strays less than 100 sideways: Program's
		// from (200, 100) to (210, 300) rises 200 and strays 10.
		swipe.MinSwipeDistance = 50;
		swipe.SwipeAllowedVariance = 100;
		swipe.surfaceCollider = Add<BoxCollider>("SurfaceCollider", player.transform);
		swipe.surfaceColliderResetTime = 0.8f;
		player.AddComponent<SwipeController>();
		player.AddComponent<PlayerTexture>().HorseMaterials = coats;
		player.AddComponent<PlayerPosition>();
		PlayerIK ik = player.AddComponent<PlayerIK>();
		ik.animator = horse;
		ik.rightHandObj = Make("FootTarget", player.transform).transform;
		player.AddComponent<IgnoreCollider>();

		Camera camera = Add<Camera>("Main Camera", null, "MainCamera");
		SmoothFollow follow = camera.gameObject.AddComponent<SmoothFollow>();
		follow.target = emptyBody;
		follow.offset = new Vector3(0, 3, -6);
		Make("spawnpos", Make("SpawnPositions", null, "spawnPositions").transform).transform.position = new Vector3(0, 0, 5);

		EventHandlerHUD hud = Add<EventHandlerHUD>("HUD");
		hud.speedBar = Add<Image>("SpeedBar", hud.transform);
		// Starts at half; SpeedBarFactorController eases it toward translateSpeed / fastBtnSpeed,
		// which with translateSpeed 10, as set above, is 10 / 20 = 0.5.
		hud.speedBar.fillAmount = 0.5f;
		hud.staminaBar = Add<Image>("StaminaBar", hud.transform);
		hud.motionBlur = camera.gameObject.AddComponent<Behaviour>();
		hud.playerPreviewHud = Make("PlayerPreviewHud", hud.transform);
		// The preview HUD and, below, the black image start inactive, so Find and FindWithTag skip
		// them until they are shown.
		hud.playerPreviewHud.SetActive(false);
		Refrences refrences = Add<Refrences>("Refrences");
		refrences.Player = player;
		refrences.WrongWayImage = Add<Image>("WrongWayImage", hud.transform);
		LevelsPreviewManager preview = Add<LevelsPreviewManager>("LevelsPreviewManager");
		preview.BlackImage = Add<Image>("BlackImage", hud.transform);
		preview.BlackImage.gameObject.SetActive(false);

		// A kinematic body tagged JumpObstacle; neither it nor the player's collider is a trigger,
		// so a contact between them is sent as OnCollisionEnter rather than OnTriggerEnter.
		Add<MeshCollider>("fence", null, "JumpObstacle").gameObject.AddComponent<Rigidbody>().isKinematic = true;
		Add<BoxCollider>("WaterPatch", null, "WaterPatch");
		Add<BoxCollider>("Tree", null, "TreeHurdles").isTrigger = true;
		// The pendulum colliders are children of a rotating pivot, so their world positions swing
		// with it.
		Transform pendulums = Add<RotationcontrollerPendulum>("Pendulums").transform;
		Add<BoxCollider>("LeftPendulum", pendulums, "JumpObstacle");
		Add<BoxCollider>("RightPendulum", pendulums, "JumpObstacle");
		Add<BoxCollider>("Pendulum180", Add<RotationcontrollerPendulum>("Pendulum180Pivot").transform, "JumpObstacle");
		Add<BoxCollider>("Chain", null, "Chain");
		Add<BoxCollider>("Swing", null, "Swing");
		for (int i = 1; i <= 2; i++)
		{
			GameObject racer = Make("Racer" + i, null, "AINPC");
			racer.AddComponent<AINPC>();
			racer.AddComponent<Animator>();
			racer.AddComponent<SkinnedMeshRenderer>();
			racer.AddComponent<NPCTexture>().materials = coats;
			racer.AddComponent<RendrerPerformanceOptimization>();
		}

		GameObject manager = Make("Manager", null, "Manager");
		manager.AddComponent<LevelsDataManager>();
		manager.AddComponent<DeviceSpecificationCheck>();
		ShadowsPerDevice shadows = manager.AddComponent<ShadowsPerDevice>();
		shadows.ObjectsCastingShadows = shadows.ObjectsReciveingShadows = new[] { Add<MeshRenderer>("Ground") };
		shadows.Lights = new[] { Add<Light>("Sun") };
		shadows.Lights[0].shadows = LightShadows.Soft;
	}
}
