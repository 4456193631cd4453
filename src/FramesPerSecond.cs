/*
 * Shows an on-screen frame rate at three quarters of the screen width. It averages per-frame rates
 * over updateInterval seconds.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class FramesPerSecond : MonoBehaviour
{
	public float updateInterval;
	private float accum;
	private int frames;
	private float timeleft;
	private string FPS;
	public FramesPerSecond()
	{
		updateInterval = 0.5f;
	}

	public virtual void Start()
	{
		timeleft = updateInterval;
	}

	public virtual void OnGUI()
	{
		GUI.Label(new Rect(Screen.width * 3 / 4, 16, 256, 256), RuntimeServices.op_Addition(FPS, "FPS"));
	}

	public virtual void Update()
	{
		timeleft -= Time.deltaTime;
		// Adds the instantaneous rate. A deltaTime of 0.02 at timeScale 1 adds 50, and the sum
		// divided by the frame count becomes the shown value.
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		if (timeleft <= 0)
		{
			FPS = RuntimeServices.op_Addition(string.Empty, (accum / frames).ToString("f2"));
			timeleft = updateInterval;
			accum = 0;
			frames = 0;
		}
	}
}
