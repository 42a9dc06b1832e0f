using P31.Rest;
using P31.Rest.Implementation;
using P31.Rest.Model;
using SampleClassLibrary;
using System;
using System.Xml.Serialization;
using UnityEngine;

public class Lose : StateMachineBehaviour
{
    #region UnityOverrides
    /// <summary>
    /// Animates the player after a lose animation is triggered
    /// </summary>
    /// <param name="animator">A reference to the state variables</param>
    /// <param name="stateInfo">A reference to the state's info</param>
    /// <param name="layerIndex">A reference to the state's layer index</param>
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) 
    {
        // Only objects tagged Player get the effect call, so other characters sharing this state
        // skip the PlayerEffectsController lookup.
        if (animator.gameObject.tag.Equals("Player"))
        {
            // Play the run effect
            animator.GetComponent<PlayerEffectsController>().playRunEffect();
        }
        // Reset all the animations
        animator.SetBool("Walk", false);
        animator.SetBool("Jump", false);
        animator.SetBool("FastRun", false);
        animator.SetBool("SlowRun", false);
        animator.SetBool("Cheat", false);
        animator.SetBool("Run", false);

        // Reset the final results
        animator.ResetTrigger("Win");
        // Triggers stay set until a transition consumes them, so clearing both stops a leftover
        // Win or Lose from firing again.
        animator.ResetTrigger("Lose");
    }
    #endregion //UnityOverrides
}
