/*
 * Serializable dialogue-tree node holding its text, follow-up nodes, player reply strings and an
 * optional action. It isn't a MonoBehaviour, so Unity won't call its Start or Update.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatNode
{
	public string chatContent;
	public ChatNode[] chatResponses;
	public string[] chatResponse_Player;
	public ChatNodeAction triggerScript;
	public ChatNode()
	{
	}

	public virtual void Start()
	{
		if (triggerScript != null)
		{
			Debug.Log("TRIGGER script");
		}
	}

	public virtual void Update()
	{
		if (triggerScript != null)
		{
			Debug.Log("TRIGGER script");
		}
	}
}
