/*
 * Dialogue action that sends ToggleActivate to a Vendor component, which must be on this same
 * object.
 */
using System;

[Serializable]
public class ChatNodeAction_openVendor : ChatNodeAction
{
	public ChatNodeAction_openVendor()
	{
	}

	public override void Start()
	{
		player = UnityEngine.GameObject.Find("AvatarContainer");
	}

	public override void Update()
	{
	}

	public override void ActionStart()
	{
		((Vendor)GetComponent(typeof(Vendor))).SendMessage("ToggleActivate");
	}
}
