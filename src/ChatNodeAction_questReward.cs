/*
 * Dialogue action that pays a quest reward. It adds QuestReward_Gold to the player's coins, then
 * instantiates each item prefab at this object and passes the copy to InventoryAdd.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatNodeAction_questReward : ChatNodeAction
{
	public int QuestReward_Gold;
	public GameObject[] QuestReward_items;
	public ChatNodeAction_questReward()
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
		((Controls)player.GetComponent(typeof(Controls))).coins = ((Controls)player.GetComponent(typeof(Controls))).coins + QuestReward_Gold;
		// Nothing here records payment, so every ActionStart call grants the gold and fresh item
		// copies again.
		for (int i = 0; i < QuestReward_items.Length; i++)
		{
			GameObject itemInstance = (GameObject)UnityEngine.Object.Instantiate(QuestReward_items[i], transform.position, transform.rotation);
			((Controls)player.GetComponent(typeof(Controls))).InventoryAdd(itemInstance);
		}
	}
}
