using UnityEngine;

/// <summary>
/// Plays one animation at a time on the horse and its rider, by the bool of that name.
/// </summary>
public class PlayerAnimation
{
	private static readonly string[] animations = { "Run", "FastRun", "SlowRun", "Walk", "Jump", "Idle" };
	private Animator horse;
	private Animator rider;

	public PlayerAnimation(Animator horse, Animator rider)
	{
		this.horse = horse;
		this.rider = rider;
	}

	public void RunAnimation()
	{
		Play("Run");
	}

	public void FastRunAnimation()
	{
		Play("FastRun");
	}

	public void SlowRunAnimation()
	{
		Play("SlowRun");
	}

	public void WalkAnimation()
	{
		Play("Walk");
	}

	public void JumpAnimation()
	{
		Play("Jump");
	}

	public void IdleAnimation()
	{
		Play("Idle");
	}

	public bool GetCurrentAnimationState(string name)
	{
		return horse.GetCurrentAnimatorStateInfo(0).IsName(name);
	}

	void Play(string animation)
	{
		foreach (Animator animator in new[] { horse, rider })
		{
			foreach (string name in animations)
			{
				animator.SetBool(name, name == animation);
			}
		}
	}
}
