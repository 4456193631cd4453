// Drives the example's scenes through the stand-in's input, as a player would.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// A fresh engine with the example's scenes and prefabs, saves in memory, scene `level` loaded and started.
	public static void Scene(int level)
	{
		Engine.Reset();
		UnityEngine.Random.seed = 7;
		Scenes.Setup();
		Engine.SceneBuilder = Scenes.Build;
		Application.LoadLevel(level);
		Engine.Frames(2);
	}

	public static GameObject Avatar { get { return GameObject.Find("AvatarContainer"); } }
	public static Controls Player { get { return (Controls)Avatar.GetComponent(typeof(Controls)); } }
	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static void Wait(float seconds) { Engine.Run(seconds); }
	public static void Press(string name) { Input.Press(name); Engine.Frame(); }
	public static void Type(string text) { GUI.QueueText(text); Engine.Frame(); }

	// The n-th button with that text, as the host's `click`; fails when the last frame drew none.
	public static void Click(string text, int n = 1)
	{
		GUI.QueueClick(text, n);
		Engine.Frame();
		Assert.True(GUI.Unmatched.Count == 0, "no control \"" + text + "\" to click");
	}

	// The n-th icon button showing that texture (an item or spell icon), as the host's `click [ICON] N`.
	public static void ClickIcon(string icon, int n = 1)
	{
		var blank = GUI.Drawn.Where(c => (c.Kind == "Button" || c.Kind == "Toggle") && string.IsNullOrEmpty(c.Text)).ToList();
		var hits = Enumerable.Range(0, blank.Count).Where(b => GUI.Drawn.Any(d => d.Kind == "Texture" && d.Text == icon && Math.Abs(d.Rect.x - blank[b].Rect.x) < 0.5f && Math.Abs(d.Rect.y - blank[b].Rect.y) < 0.5f)).ToList();
		Assert.True(hits.Count >= n, "no icon button [" + icon + "] " + n);
		Click("", hits[n - 1] + 1);
	}

	// Walks up to the enemy and swings the weapon in hand (Fire1 held) for half a second.
	public static void Swing(Vector3 at)
	{
		WalkTo(at, 1.2f);
		Input.SetButton("Fire1", true);
		Wait(0.5f);
		Input.SetButton("Fire1", false);
	}

	public static bool Shows(string text) { return GUI.Drawn.Any(c => c.Text != null && c.Text.Contains(text)); }

	// Holds the axes toward the object (screen right is -x, screen up is -z) until within reach, or
	// until the player stops moving (a sign or a wall holds it).
	public static void WalkTo(string name, float reach = 0.5f) { WalkTo(Find(name).transform.position, reach); }

	public static void WalkTo(Vector3 to, float reach = 0.5f)
	{
		Vector3 last = Avatar.transform.position;
		for (int i = 0, still = 0; i < 10000 && still < 25; i++)
		{
			Vector3 at = Avatar.transform.position;
			float dx = at.x - to.x, dz = at.z - to.z;
			if (Math.Abs(dx) <= reach && Math.Abs(dz) <= reach) break;
			Input.SetAxis("Horizontal", Math.Abs(dx) > reach ? Math.Sign(dx) : 0);
			Input.SetAxis("Vertical", Math.Abs(dz) > reach ? Math.Sign(dz) : 0);
			Engine.Frame();
			still = Vector3.Distance(Avatar.transform.position, last) < 0.001f ? still + 1 : 0;
			last = Avatar.transform.position;
		}
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", 0);
		Engine.Frame();
	}
}
