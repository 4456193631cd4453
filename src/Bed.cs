/*
 * Lets the player rest at a bed. Inside the trigger a prompt is shown, and pressing Activate while
 * unpaused opens a GUI window. Its Sleep button saves the game, restores health, mana and stamina,
 * raises the sleeping skill, and fades the "Sun" light down and back up. bActive gates the window
 * and is cleared by Close, by leaving the trigger and by the fade reaching dark.
 */
using System;
using System.Collections;
using UnityEngine;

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
		// Centres a 480×416 window using the screen size at start. Later screen resizes don't move
		// it.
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

	public virtual IEnumerator DimLights(int amt)
	{
		bool goingDown = false;
		// The direction is fixed once from the starting intensity. Intensity then changes by
		// deltaTime each frame, about one unit per second.
		if (!(amt >= ((Light)Sun.GetComponent(typeof(Light))).intensity))
		{
			goingDown = true;
		}
		if (goingDown)
		{
			// Stops as soon as intensity has dropped below amt.
			while (amt <= ((Light)Sun.GetComponent(typeof(Light))).intensity)
			{
				((Light)Sun.GetComponent(typeof(Light))).intensity = ((Light)Sun.GetComponent(typeof(Light))).intensity - Time.deltaTime;
				yield return null;
			}
		}
		else
		{
			while (amt > ((Light)Sun.GetComponent(typeof(Light))).intensity)
			{
				((Light)Sun.GetComponent(typeof(Light))).intensity = ((Light)Sun.GetComponent(typeof(Light))).intensity + Time.deltaTime;
				yield return null;
			}
		}
	}

	public virtual IEnumerator Sleep()
	{
		((Controls)player.GetComponent(typeof(Controls))).SaveControls.SaveGame();
		((Controls)player.GetComponent(typeof(Controls))).health = ((Controls)player.GetComponent(typeof(Controls))).healthMax;
		((Controls)player.GetComponent(typeof(Controls))).mana = ((Controls)player.GetComponent(typeof(Controls))).manaMax;
		((Controls)player.GetComponent(typeof(Controls))).stat_stamina_current = ((Controls)player.GetComponent(typeof(Controls))).stat_stamina;
		((Controls)player.GetComponent(typeof(Controls))).skill_Sleeping = ((Controls)player.GetComponent(typeof(Controls))).skill_Sleeping + 0.4f / Mathf.Max(1, ((Controls)player.GetComponent(typeof(Controls))).skill_Sleeping);
		// Waits for the fade to dark before hiding the window, then waits for the fade back up to
		// 1 before ending.
		yield return StartCoroutine(DimLights(0));
		bActive = false;
		yield return StartCoroutine(DimLights(1));
	}

	public virtual void DoBedWindow(int windowID)
	{
		if (GUI.Button(new Rect(112f, windowRect.height - 48f, 192f, 32f), "Sleep (Save & Restore)"))
		{
			StartCoroutine(Sleep());
		}
		GUI.DrawTexture(new Rect(windowRect.width / 2 - 128, 16f, 256f, 256f), BedTexture);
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
		if (other.tag == "Player" && other.name == "AvatarContainer")
		{
			// The window opens only while the button is held inside the trigger and the game is
			// unpaused. The prompt is resent every stay frame.
			if (Input.GetButton("Activate") && !((Controls)player.GetComponent(typeof(Controls))).bPausedGame)
			{
				bActive = true;
			}
			other.SendMessage("Notify_ActivateButton", "Press 'E' to use bed.");
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		bActive = false;
		// The window closes for any object leaving, but only objects with Controls get the prompt
		// cleared.
		if ((Controls)other.GetComponent(typeof(Controls)))
		{
			other.SendMessage("Notify_ActivateButton", string.Empty);
		}
	}
}
