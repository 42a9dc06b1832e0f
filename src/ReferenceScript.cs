/*
 * Clones its effect prefab into the scene as a root object.
 */
using UnityEngine;

public class ReferenceScript : MonoBehaviour
{
	public GameObject effect;

	public void InstantiateEffect()
	{
		Instantiate(effect);
	}
}
