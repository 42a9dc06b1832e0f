using UnityEngine;

public class PlayerIK : MonoBehaviour {
	public Animator animator;
	
	public bool ikActive = false;
	public Transform rightHandObj = null;
	public Transform lookObj = null;
	
	float movementFactor;

	
	/// <summary>
	/// Eases the right foot IK weight toward 1 while active, about 5 per second, and drops it
	/// straight to 0 when inactive.
	/// </summary>
	void Update () {
		if(ikActive)
		{
			movementFactor = Mathf.Lerp(movementFactor,1,Time.deltaTime*5);
		}
		else
		{
			movementFactor = 0;
		}

		
	}

	void OnAnimatorIK() {
		
		if(animator) {
			
			// Set the look target position, if one has been assigned
			if(ikActive) {
				if(lookObj != null) 
				{
					animator.SetLookAtWeight(1);
					animator.SetLookAtPosition(lookObj.position);
				}    
				
				// Set the IK goal target position and rotation, if one has been assigned
				if(rightHandObj != null) 
				{
					// The hand target drives the right foot goal.
					animator.SetIKPositionWeight(AvatarIKGoal.RightFoot,movementFactor);
					animator.SetIKRotationWeight(AvatarIKGoal.RightFoot,movementFactor);    
					animator.SetIKPosition(AvatarIKGoal.RightFoot, rightHandObj.position);
					animator.SetIKRotation(AvatarIKGoal.RightFoot, rightHandObj.rotation);
				}        
				
			}
			
			//if the IK is not active, set the IK goal weight and the look weight back
			else 
			{          
				animator.SetIKPositionWeight(AvatarIKGoal.RightFoot,movementFactor);
				animator.SetIKRotationWeight(AvatarIKGoal.RightFoot,movementFactor);
				animator.SetLookAtWeight(0);
			}
		}
	}    
}
