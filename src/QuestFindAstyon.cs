/*
 * Component whose Start and Update are empty, so attaching it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class QuestFindAstyon : MonoBehaviour
{
	public QuestFindAstyon()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
