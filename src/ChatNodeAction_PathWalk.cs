/*
 * Dialogue action that walks the NPC through PathNodes in order once ActionStart sets
 * bStartWalking. Each Update moves it toward the current node with its CharacterController,
 * steering by MyEyes. After the last node it destroys deleteObject, activates NextQuestObject and
 * sets bStop, so the finish runs only once.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class ChatNodeAction_PathWalk : ChatNodeAction
{
	public float WalkSpeed;
	public GameObject[] PathNodes;
	public int PathNodesIndex;
	public bool bStartWalking;
	public bool bFinished;
	public GameObject deleteObject;
	public GameObject NextQuestObject;
	public GameObject MyEyes;
	public bool bStop;
	public ChatNodeAction_PathWalk()
	{
	}

	public override void Start()
	{
		player = GameObject.Find("AvatarContainer");
	}

	public override void Update()
	{
		if (bStop)
		{
			return;
		}
		if (bStartWalking && !bFinished)
		{
			WalkNodes();
		}
		if (bFinished)
		{
			if (deleteObject)
			{
				UnityEngine.Object.Destroy(deleteObject);
			}
			if (NextQuestObject)
			{
				NextQuestObject.SetActive(true);
			}
			bStop = true;
		}
	}

	public override void ActionStart()
	{
		Debug.Log("Starting PATH");
		bStartWalking = true;
	}

	public virtual void WalkNodes()
	{
		// A node counts as reached within 2 units, and the index advances in the else branch.
		float distance = Vector3.Distance(transform.position, PathNodes[PathNodesIndex].transform.position);
		if (!(distance <= 2))
		{
			MyEyes.transform.LookAt(PathNodes[PathNodesIndex].transform.position);
			((CharacterController)GetComponent(typeof(CharacterController))).Move(MyEyes.transform.forward * Time.deltaTime * WalkSpeed);
			if (!(distance > 2))
			{
				PathNodesIndex++;
				Debug.Log(distance.ToString());
			}
		}
		else
		{
			PathNodesIndex++;
			// Once the index equals Length, bFinished keeps WalkNodes from indexing past the
			// array.
			if (PathNodesIndex == PathNodes.Length)
			{
				bFinished = true;
			}
		}
	}
}
