/*
 * At start, disables physics collisions between every pair of enabled colliders on this object and
 * its children, so they no longer collide with one another.
 */
using UnityEngine;

public class IgnoreCollider : MonoBehaviour
{
	void Start () 
	{
		Collider [] colliderChildren = GetComponentsInChildren<Collider>();
		
		for (int i = 0; i < colliderChildren.Length; i++) 
		{
			for (int j = 0; j < colliderChildren.Length; j++) 
			{
				if (colliderChildren[j].enabled && colliderChildren[i].enabled)
				{
					Physics.IgnoreCollision(colliderChildren[i], colliderChildren[j]);
				}
			}
		}
	}
}
