/*
 * An NPC whose overrides replace the base Start and Update, so it only finds the avatar and never
 * cycles chat bubbles.
 */
using UnityEngine;

[System.Serializable]
public class NPCPriest : NPC
{
	private GameObject player;

	public override void Start()
	{
		player = GameObject.Find("AvatarContainer");
	}

	public override void Update()
    {
	
	}
}
