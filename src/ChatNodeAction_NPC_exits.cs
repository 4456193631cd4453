/*
 * Dialogue action that removes this NPC and tells the player to end the dialogue.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatNodeAction_NPC_exits : ChatNodeAction
{
	public ChatNodeAction_NPC_exits()
	{
	}

	public override void Start()
	{
		player = GameObject.Find("AvatarContainer");
	}

	public override void Update()
	{
	}

	public override void ActionStart()
	{
		// Destroy takes effect after the frame, so the message below is still sent.
		UnityEngine.Object.Destroy(gameObject);
		player.SendMessage("EndDialogue");
	}
}
