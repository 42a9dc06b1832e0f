/*
 * Holds two sled animator controllers for the player; Start is empty.
 */
using UnityEngine;

public class PlayerJumpSetter : MonoBehaviour
{
	#region VARIABLES
	Animator playerAnimator;
	public RuntimeAnimatorController wolfSledPlayer;
	public RuntimeAnimatorController shepherdSledPlayer;
	#endregion

	void Start ()
	{

	}

}
