/*
 * Crafts CraftedItem for the Controls on the object named AvatarContainer. Craft first checks the
 * skill requirement, then confirms that each ingredient is in the inventory in the required
 * amount. Only after both checks pass does it add the new item, train HandyCraft, play the sound
 * and remove the ingredients. Setting TestTrigger runs Craft once on the next Update.
 */
using UnityEngine;

[System.Serializable]
public class Recipe : MonoBehaviour {
	
	public string RecipeName;
	public string AssociatedSkill;
	public int AssociatedSkill_req;
	/// <summary>
	/// This array is parallel to IngredientsAmount: the amount at position i belongs to the
	/// ingredient at position i.
	/// </summary>
	public GameObject[] Ingredients;
	public int[] IngredientsAmount;
	public string StationUsed;
	
	public GameObject CraftedItem;
	public AudioClip Sound_Working;
	
	public GameObject Player;
	public Controls PlayerControls;
	
	public bool TestTrigger;
	
	public virtual void Start (){
		Player = GameObject.Find("AvatarContainer");
		PlayerControls = Player.GetComponent<Controls>();
	}
	
	public virtual void Update (){
		
		if (TestTrigger){
			Craft();
			TestTrigger = false;
		}
	}
	
	public virtual void Craft (){
		
		Player = GameObject.Find("AvatarContainer");
		PlayerControls = Player.GetComponent<Controls>();
		
		// Only HandyCraft and Blacksmith have their levels checked; any other skill name skips the
		// requirement.
		if ( (AssociatedSkill == "HandyCraft") && (!(PlayerControls.skill_handyCraft >= AssociatedSkill_req))){
			StartCoroutine(PlayerControls.CenterScreenMessage("Not enough " + AssociatedSkill + " skill"));
		}else if ( (AssociatedSkill == "Blacksmith") && (!(PlayerControls.skill_blacksmith >= AssociatedSkill_req))){
			StartCoroutine(PlayerControls.CenterScreenMessage("Not enough " + AssociatedSkill + " skill"));
		}else{
			
			int i = 0;
			foreach (GameObject ingredient in Ingredients){
				
				bool bCheck = false;
				
				// A null ingredient leaves bCheck false, so the craft fails.
				if (ingredient){
					foreach (GameObject invItem in PlayerControls.Inventory){
						// Items are matched by itemName, and one stack must hold the full amount;
						// separate stacks are not added together.
						if ( (invItem)  &&  (ingredient.GetComponent<Item>().itemName == invItem.GetComponent<Item>().itemName)  &&  (invItem.GetComponent<Item>().Amount >= IngredientsAmount[i])){
							bCheck = true;
							break;
						}
					}
				}
				
				i++;
				if (bCheck == false){
					StartCoroutine(PlayerControls.CenterScreenMessage("Not enough ingredients"));
					return;
				}
			}
			
			GameObject newCraftedItem = (GameObject)Instantiate(CraftedItem, transform.position, transform.rotation);
			
			PlayerControls.InventoryAdd(newCraftedItem);
			
			if (AssociatedSkill == "HandyCraft"){
				// Skill gain shrinks as skill grows: at 5 it is 0.1 / 5 = 0.02, and below 1 it is
				// 0.1. Experience then gains 0.01 times the new skill.
				PlayerControls.skill_handyCraft = PlayerControls.skill_handyCraft + (0.1f / Mathf.Max(1f, PlayerControls.skill_handyCraft));
				PlayerControls.experience = PlayerControls.experience + (0.01f * PlayerControls.skill_handyCraft);
			}
			
			PlayerControls.audio.clip = Sound_Working;
			PlayerControls.audio.Play();
			
			// Ingredients are removed only after every check has passed, so a failed craft
			// consumes nothing.
			int s = 0;
			foreach (GameObject ingredient in Ingredients){
				PlayerControls.InventoryRemove(ingredient.GetComponent<Item>().itemName , IngredientsAmount[s]);
				s++;
			}
			
			StartCoroutine(PlayerControls.CenterScreenMessage("Created " + RecipeName));
		}
		
	}

	public virtual void Main (){
	}
}
