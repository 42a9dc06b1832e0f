/*
 * Plays the game's audio sources: starting one gait sound stops the other two, state sounds map to
 * GameManager.SoundState, and muting sets the mute flag on the gait and state sounds together, or
 * on music alone.
 */
using UnityEngine;

public class SoundManager : SingeltonBase<SoundManager>
{
	// Looping gait sounds: one plays at a time.
	public AudioSource runSound;
	public AudioSource walkSound;
	public AudioSource fastRunSound;
	public AudioSource music;
	// One sound for each GameManager.SoundState after NONE, in the enum's order.
	public AudioSource[] stateSounds;

	public void playRunSound()
	{
		PlayGait(runSound);
	}

	public void stopRunSound()
	{
		runSound.Stop();
	}

	public void playWalkSound()
	{
		PlayGait(walkSound);
	}

	public void stopWalkSound()
	{
		walkSound.Stop();
	}

	public void playFastRunSound()
	{
		PlayGait(fastRunSound);
	}

	public void stopFastRunSound()
	{
		fastRunSound.Stop();
	}

	void PlayGait(AudioSource gait)
	{
		foreach (AudioSource source in new[] { runSound, walkSound, fastRunSound })
		{
			if (source != gait)
			{
				source.Stop();
			}
		}
		// A gait already playing is not restarted, so calling this every frame keeps it running.
		if (!gait.isPlaying)
		{
			gait.Play();
		}
	}

	public void setGameLevelSounds(GameManager.SoundState state)
	{
		music.Play();
	}

	public void PlayStateSound(GameManager.SoundState state)
	{
		if (state != GameManager.SoundState.NONE)
		{
			// The value minus one indexes stateSounds, which has no NONE entry: STOPSOUND (6)
			// plays stateSounds[5].
			stateSounds[(int)state - 1].Play();
		}
	}

	public void MuteSound()
	{
		SetSoundMute(true);
	}

	public void UnMuteSound()
	{
		SetSoundMute(false);
	}

	void SetSoundMute(bool mute)
	{
		// Music is left as it is; MuteMusic and UnMuteMusic control it apart.
		runSound.mute = walkSound.mute = fastRunSound.mute = mute;
		foreach (AudioSource source in stateSounds)
		{
			source.mute = mute;
		}
	}

	public void MuteMusic()
	{
		music.mute = true;
	}

	public void UnMuteMusic()
	{
		music.mute = false;
	}
}
