/*
 * Dialogue action that sets the player's Controls health to healthMax when ActionStart runs. Mana
 * and stamina are left as they are.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatNodeAction_healPlayer : ChatNodeAction
{
	public ChatNodeAction_healPlayer()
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
		((Controls)player.GetComponent(typeof(Controls))).health = ((Controls)player.GetComponent(typeof(Controls))).healthMax;
		Debug.Log("healing player");
	}
}
