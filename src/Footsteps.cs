/*
 * Runs looping footstep audio and a particle system while the parent's Controls report movement
 * input. Both stop when there is no input or the game is paused. The parent must carry Controls.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Footsteps : MonoBehaviour
{
	public Vector3 LastPosition;
	public bool audioPlaying;
	public Footsteps()
	{
	}

	public virtual void Start()
	{
		LastPosition = transform.position;
		audio.Play();
	}

	public virtual void Update()
	{
		// Pause counts here only when xInput is 0. With sideways input this takes the playing
		// branch, even while paused.
		if (((Controls)transform.parent.GetComponent(typeof(Controls))).xInput == 0 && (((Controls)transform.parent.GetComponent(typeof(Controls))).yInput == 0 || ((Controls)transform.parent.GetComponent(typeof(Controls))).bPausedGame))
		{
			audio.Stop();
			audio.loop = false;
			((ParticleSystem)GetComponent(typeof(ParticleSystem))).Stop();
		}
		else
		{
			if (!audio.isPlaying)
			{
				audio.Play();
			}
			audio.loop = true;
			((ParticleSystem)GetComponent(typeof(ParticleSystem))).Play();
		}
		// This later pause check stops what the branch above may have just started, so pause
		// always wins for the frame.
		if (((Controls)transform.parent.GetComponent(typeof(Controls))).bPausedGame)
		{
			audio.Stop();
			audio.loop = false;
			((ParticleSystem)GetComponent(typeof(ParticleSystem))).Stop();
		}
	}

	public virtual void PlayFootStepsSound()
	{
		if (!audioPlaying)
		{
			audio.Play();
			((ParticleSystem)GetComponent(typeof(ParticleSystem))).Play();
		}
	}
}
