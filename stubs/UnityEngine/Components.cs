// Stands in for the Unity engine's components, physics, assets and device: plain state that the
// game's scripts set and read, with no simulation and no rendering.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool useGravity = true, isKinematic;
		public Quaternion rotation => transform.rotation;
		public void MovePosition(Vector3 position) => transform.position = position;
		public void MoveRotation(Quaternion rotation) => transform.rotation = rotation;
		// No physics simulation: a force moves nothing.
		public void AddForce(Vector3 force)
		{
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
	}

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider a, Collider b)
		{
			ignored.Add((a, b));
			ignored.Add((b, a));
		}

		// Delivers a contact of two colliders as Unity's physics would: none when the pair is ignored
		// or a collider is disabled, OnTrigger... when one is a trigger, else OnCollision... with a
		// Collision, to the object holding each collider's Rigidbody. message is OnCollisionEnter,
		// OnCollisionStay or OnCollisionExit.
		public static void Contact(Collider a, Collider b, string message = "OnCollisionEnter")
		{
			if (ignored.Contains((a, b)) || !a.enabled || !b.enabled) return;
			Deliver(a, b, message);
			Deliver(b, a, message);
		}

		static void Deliver(Collider self, Collider other, string message)
		{
			Rigidbody body = self.GetComponentInParent<Rigidbody>();
			GameObject receiver = body != null ? body.gameObject : self.gameObject;
			if (self.isTrigger || other.isTrigger) receiver.SendMessage(message.Replace("Collision", "Trigger"), other);
			else receiver.SendMessage(message, new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = other.transform.position } } });
		}
	}

	public struct AnimatorStateInfo
	{
		private string state;
		internal AnimatorStateInfo(string state) => this.state = state;
		public bool IsName(string name) => name == state;
	}

	public enum AvatarIKGoal
	{
		RightFoot
	}

	public class StateMachineBehaviour : Object
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}
	}

	public class RuntimeAnimatorController : Object
	{
	}

	// A bool set true, or a trigger set, makes the state of that name current at once and calls the
	// state's behaviour, which the editor attaches in the animator controller.
	public class Animator : Behaviour
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		private Dictionary<AvatarIKGoal, float> ikWeights = new Dictionary<AvatarIKGoal, float>();
		private string state = "";
		public Dictionary<string, StateMachineBehaviour> stateBehaviours = new Dictionary<string, StateMachineBehaviour>();

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
			if (value && state != name) Enter(name);
		}
		public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
		public void SetTrigger(string name) => Enter(name);
		// A trigger is taken as soon as it is set, so none is left to reset.
		public void ResetTrigger(string name)
		{
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);

		void Enter(string name)
		{
			state = name;
			if (stateBehaviours.TryGetValue(name, out StateMachineBehaviour behaviour)) behaviour.OnStateEnter(this, new AnimatorStateInfo(name), 0);
		}

		// No skeleton is posed: the goals' weights are kept, their targets are not.
		public void SetIKPositionWeight(AvatarIKGoal goal, float value) => ikWeights[goal] = value;
		public float GetIKPositionWeight(AvatarIKGoal goal) => ikWeights.TryGetValue(goal, out float value) ? value : 0;
		public void SetIKRotationWeight(AvatarIKGoal goal, float value)
		{
		}
		public void SetIKPosition(AvatarIKGoal goal, Vector3 position)
		{
		}
		public void SetIKRotation(AvatarIKGoal goal, Quaternion rotation)
		{
		}
		public void SetLookAtWeight(float weight)
		{
		}
		public void SetLookAtPosition(Vector3 position)
		{
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool enableEmission;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		public bool mute;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Material : Object
	{
		public Material(string name) => this.name = name;
	}

	public class Renderer : Behaviour
	{
		public Material material;
		public Rendering.ShadowCastingMode shadowCastingMode = Rendering.ShadowCastingMode.On;
		public bool receiveShadows = true;

		// Stands in for the cameras' culling: an enabled renderer that enters or leaves their view
		// sends OnBecameVisible or OnBecameInvisible to its object; a disabled one is not culled.
		public void SetInView(bool visible)
		{
			if (enabled) gameObject.SendMessage(visible ? "OnBecameVisible" : "OnBecameInvisible");
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public enum LightShadows
	{
		None,
		Hard,
		Soft
	}

	public class Light : Behaviour
	{
		public LightShadows shadows;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public class CanvasRenderer
	{
		private float alpha = 1;
		public float GetAlpha() => alpha;
		public void SetAlpha(float value) => alpha = value;
	}

	public class AsyncOperation
	{
	}

	// Prefabs are engine assets and are not written: each path loads a blank placeholder prefab,
	// named and tagged after the path's last part, outside the scene.
	public static class Resources
	{
		public static Object Load(string path)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			GameObject prefab = new GameObject(name) { tag = name };
			prefab.transform.Detach();
			return prefab;
		}
		public static void UnloadUnusedAssets()
		{
		}
	}

	public static class Application
	{
		// The index of the scene that the driver loaded.
		public static int loadedLevel;
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
	}

	public static class QualitySettings
	{
		private static int level;
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
		public static int GetQualityLevel() => level;
	}

	// The device, as the driver sets it.
	public static class SystemInfo
	{
		public static int systemMemorySize, graphicsMemorySize;
		public static bool supportsShadows;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		private static Dictionary<string, int> values = new Dictionary<string, int>();
		public static void SetInt(string key, int value) => values[key] = value;
		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
		public static void Save()
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On
	}
}

namespace UnityEngine.UI
{
	// CrossFadeAlpha eases the alpha to its target over the duration while the graphic is active.
	public class Graphic : MonoBehaviour
	{
		private float from, to, duration, elapsed;
		public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
		{
			from = canvasRenderer.GetAlpha();
			to = alpha;
			this.duration = duration;
			elapsed = 0;
			if (duration <= 0) canvasRenderer.SetAlpha(alpha);
		}

		protected void Update()
		{
			if (elapsed >= duration) return;
			elapsed += Time.deltaTime;
			canvasRenderer.SetAlpha(Mathf.Lerp(from, to, elapsed / duration));
		}
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public class Text : Graphic
	{
		public string text;
	}
}
