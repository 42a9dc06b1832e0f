using UnityEngine;

/// <summary>
/// Keeps the camera at offset from its target.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public Vector3 offset;

	void LateUpdate()
	{
		if (target)
		{
			transform.position = target.position + offset;
		}
	}
}
