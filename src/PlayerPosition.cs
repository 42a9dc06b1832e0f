/*
 * Once in Start, copies position and rotation from the "spawnpos" child of the object tagged
 * "spawnPositions".
 */
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
	private Transform defaultSpawnPos;

	private void Start()
	{
		defaultSpawnPos = GameObject.FindWithTag("spawnPositions").transform.FindChild("spawnpos");
		setPlayerPosition();
	}

	private void setPlayerPosition()
	{
		transform.position = defaultSpawnPos.position;
		transform.rotation = defaultSpawnPos.rotation;
	}
}
