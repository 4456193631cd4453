/*
 * Dialogue action that logs a message including QuestObject, then activates that object when
 * ActionStart runs.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ChatNodeAction_startQuest : ChatNodeAction
{
	public GameObject QuestObject;
	public ChatNodeAction_startQuest()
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
		Debug.Log(RuntimeServices.op_Addition("Starting quest", QuestObject));
		QuestObject.SetActive(true);
	}
}
