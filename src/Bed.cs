using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Bed that opens a window when the player presses Activate inside its trigger, then saves,
/// restores the player and fades the Sun.
/// </summary>
[Serializable]
public class Bed : MonoBehaviour
{
	public GameObject player;
	public Rect windowRect;
	public bool bActive;
	public GUISkin mySkin;
	public GameObject Sun;
	public Texture2D BedTexture;
	public Bed()
	{
	}

	public virtual void Start()
	{
		player = GameObject.Find("AvatarContainer");
		Sun = GameObject.Find("Sun");
		// The window is centred on the screen size read at Start; 480×416 gives offsets of 240 and
		// 208.
		windowRect = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
	}

	public virtual void OnGUI()
	{
		if (bActive)
		{
			GUI.skin = mySkin;
			windowRect = GUI.Window(0, windowRect, new GUI.WindowFunction(DoBedWindow), "Bed");
		}
	}

	/// <summary>
	/// Moves the Sun's intensity toward amt by one unit per second. It may overshoot by one frame's
	/// step.
	/// </summary>
	public virtual IEnumerator DimLights(int amt)
	{
		bool goingDown = false;
		if (!(amt >= ((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity))
		{
			goingDown = true;
		}
		if (goingDown)
		{
			// Using <= means it keeps going until the intensity falls below amt.
			while (amt <= ((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity)
			{
				((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity = ((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity - Time.deltaTime;
				yield return (object)null;
			}
		}
		else
		{
			while (amt > ((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity)
			{
				((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity = ((Light)((Light)Sun.GetComponent(typeof(Light)))).intensity + Time.deltaTime;
				yield return (object)null;
			}
		}
	}

	/// <summary>
	/// Saving comes before the restore, so the saved file holds the pre-sleep health and mana.
	/// </summary>
	public virtual IEnumerator Sleep()
	{
		((Controls)((Controls)player.GetComponent(typeof(Controls)))).SaveControls.SaveGame();
		((Controls)((Controls)player.GetComponent(typeof(Controls)))).health = ((Controls)((Controls)player.GetComponent(typeof(Controls)))).healthMax;
		((Controls)((Controls)player.GetComponent(typeof(Controls)))).mana = ((Controls)((Controls)player.GetComponent(typeof(Controls)))).manaMax;
		((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_stamina_current = ((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_stamina;
		((Controls)((Controls)player.GetComponent(typeof(Controls)))).skill_Sleeping = ((Controls)((Controls)player.GetComponent(typeof(Controls)))).skill_Sleeping + 0.4f / Mathf.Max(1, ((Controls)((Controls)player.GetComponent(typeof(Controls)))).skill_Sleeping);
		// The window closes only after the fade to dark finishes; after that the light comes back
		// to 1.
		yield return (object)StartCoroutine(DimLights(0));
		bActive = false;
		yield return (object)StartCoroutine(DimLights(1));
	}

	public virtual void DoBedWindow(int windowID)
	{
		if (GUI.Button(new Rect(112f, windowRect.height - 48f, 192f, 32f), "Sleep (Save & Restore)"))
		{
			// Pressing this again while a sleep is running starts another coroutine.
			StartCoroutine(Sleep());
		}
		GUI.DrawTexture(new Rect(windowRect.width / 2 - 128, 16f, 256f, 256f), (Texture)(object)BedTexture);
		if (GUI.Button(new Rect(16f, windowRect.height - 48f, 96f, 32f), "Close"))
		{
			bActive = false;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// Needs both the Player tag and the name AvatarContainer.
		if (((Component)other).tag == "Player" && ((UnityEngine.Object)other).name == "AvatarContainer")
		{
			// Input is ignored while the game is paused, but the prompt is still sent.
			if (Input.GetButton("Activate") && !((Controls)((Controls)player.GetComponent(typeof(Controls)))).bPausedGame)
			{
				bActive = true;
			}
			((Component)other).SendMessage("Notify_ActivateButton", (object)"Press 'E' to use bed.");
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// Any collider leaving the trigger closes the window, not just the player.
		bActive = false;
		if ((bool)(Controls)((Controls)((Component)other).GetComponent(typeof(Controls))))
		{
			((Component)other).SendMessage("Notify_ActivateButton", (object)string.Empty);
		}
	}
}
