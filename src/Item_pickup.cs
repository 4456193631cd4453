/*
 * Turns a trigger area into a one-time pickup. A copy of the item prefab is made at Start. When
 * the player avatar enters, that copy goes into its inventory and a status line names the item.
 * Certain item names also raise a reagent counter on the avatar's Controls. A sound then plays on
 * the avatar and the pickup object is destroyed. The item name is always read from the Item
 * component on the prefab, not on the copy.
 */
using UnityEngine;

// Attached to a pickup gameObject, which is a trigger area.
[System.Serializable]
public class Item_pickup : MonoBehaviour
{
	public GameObject myItem;
	public int amount = 1;
	/// <summary>
	/// Made once in Start, so the object handed to InventoryAdd is this instance rather than the
	/// myItem prefab.
	/// </summary>
	private GameObject ItemInstance;

	public AudioClip soundFX_pickupSound;

	public virtual void Start()
	{
		ItemInstance = (GameObject)GameObject.Instantiate(myItem);
	}

	public virtual void Update()
	{
		
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// Both the Player tag and the object name must match; any other Player-tagged collider
		// does nothing and the pickup stays.
		if(other.tag == "Player")
		{
			if(other.name == "AvatarContainer")
			{
				// Without a Controls component there is no inventory or reagent change, yet the
				// sound below still plays and the pickup is still destroyed.
				if((Controls)(other.GetComponent(typeof(Controls))))
				{
					StartCoroutine(((Controls)(other.GetComponent(typeof(Controls)))).DrawStatusUpdate("Picked up: " + ((Item)(myItem.GetComponent(typeof(Item)))).itemName));
					((Controls)(other.GetComponent(typeof(Controls)))).InventoryAdd(ItemInstance);
					

					// Each listed name adds 10 to its reagent counter, except Teeth, which adds 1;
					// a name matching none of these only goes to the inventory.
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Pearl")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Pearl = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Pearl + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Honey")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Honey = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Honey + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Agrimony")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Agrimony = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Agrimony + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Hen Eggs")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Eggs = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Eggs + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Allspice Berries")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Allspice = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Allspice + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Graveyard Dirt")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Dirt = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Dirt + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Teeth")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Teeth = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Teeth + 1;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Lodestone")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Lodestone = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_Lodestone + 10;
					}
					
					if(((Item)(myItem.GetComponent(typeof(Item)))).itemName == "Valerian Root")
					{
						((Controls)(other.GetComponent(typeof(Controls)))).Reagent_ValerianRoot = ((Controls)(other.GetComponent(typeof(Controls)))).Reagent_ValerianRoot + 10;
					}
				}

				// The sound plays on the avatar's AudioSource because this object is destroyed on
				// the next line and its own audio would stop with it.
				other.audio.clip = soundFX_pickupSound;
                other.audio.Play();
				GameObject.Destroy(gameObject);
			}
		}
	}
}
