using UnityEngine;

/// <summary>
/// A racer that runs straight ahead.
/// </summary>
public class AINPC : MonoBehaviour
{
	public float speed = 10;

	void Update()
	{
		transform.position = transform.position + transform.forward * Time.deltaTime * speed;
	}
}
