/*
 * Dialogue action that saves the game through the player's Controls.SaveControls. It needs Start
 * to have run first, so player is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatNodeAction_ChronomancerSaveGame : ChatNodeAction
{
	public ChatNodeAction_ChronomancerSaveGame()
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
		((Controls)player.GetComponent(typeof(Controls))).SaveControls.SaveGame();
	}
}
