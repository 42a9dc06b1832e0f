/*
 * In Awake, sets the skinned mesh's material to HorseMaterials[Constants.HorseIndex].
 */
using UnityEngine;

public class PlayerTexture : MonoBehaviour
{
	public Material[] HorseMaterials;

	private void Awake()
	{
		GetComponent<SkinnedMeshRenderer>().material = HorseMaterials[Constants.HorseIndex];
	}

	private void Update()
	{
	}
}
