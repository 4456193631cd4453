/*
 * Base for dialogue actions. Subclasses put their effect in ActionStart, and Start finds the
 * "AvatarContainer" player object they use.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ChatNodeAction : MonoBehaviour
{
	public GameObject player;
	public ChatNodeAction()
	{
	}

	public virtual void Start()
	{
		player = GameObject.Find("AvatarContainer");
	}

	public virtual void Update()
	{
	}

	public virtual void ActionStart()
	{
	}
}
