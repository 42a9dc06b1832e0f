using UnityEngine;

/// <summary>
/// Swings the pendulum side to side about its pivot.
/// </summary>
public class RotationcontrollerPendulum : MonoBehaviour
{
	public float angle = 60;
	public float speed = 2;

	void Update()
	{
		transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle * Mathf.Sin(Time.time * speed)));
	}
}
