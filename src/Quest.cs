/*
 * Runs one quest on its GameObject. Start finds the Player-tagged object and appends this quest's
 * GameObject to its Controls.Quests array. IncreaseKills counts kills whose type string matches
 * KillType. Update calls Complete once that count reaches KillGoal; only the kill flag is checked
 * there. Complete pays the gold, activates or spawns the configured objects and opens the reward
 * window. OnGUI then draws that window each frame through QuestFinishedWindow, where clicking a
 * reward copies it into the player's inventory and empties its slot.
 */
using UnityEngine;
using System.Linq;

[System.Serializable]
public class Quest : MonoBehaviour {
	
	// KILL QUESTS
	public bool bQuestType_kill;
	public int KillCount;
	public string KillType;
	public int KillGoal;

	// COLLECT QUESTS
	public bool bQuestType_collect;

	// FIND QUESTS
	public bool bQuestType_findPlace;

	// DELIVERY QUESTS
	public bool bQuestType_delivery;
	
	// ESCORT QUESTS
	public bool bQuestType_Escort;

	// GENERAL
	public string QuestName;
	/// <summary>
	/// Update sets this before calling Complete, so the kill check completes the quest only once.
	/// </summary>
	public bool QuestComplete;
	public GameObject Player;

	public GameObject Complete_DeleteObject;
	public GameObject Complete_CreateObject;
	public GameObject Complete_ActivateObject;
	public Transform Complete_CreateObject_loc;
	public bool bDestroyOnComplete;

	public GameObject[] RewardInventory;
	public int RewardGold;
 
	public GameObject ObjectClone;
	public AudioClip CompleteSound;

	// INTERFACE
	public bool bQuestFinishedWindowOpen;
	public Rect QuestFinishedRect;
	public GUISkin mySkin;
	public Vector2 RewardScrollPosition;

	public virtual void Start (){

		Player = GameObject.FindGameObjectWithTag("Player");
		// Concat followed by ToArray builds a new array with this quest at the end and stores it
		// back, so Quests must already be non-null.
		Player.GetComponent<Controls>().Quests = Player.GetComponent<Controls>().Quests.Concat(new GameObject[]{gameObject}).ToArray();
		Player.SendMessage("CenterScreenMessage", "Quest: " + QuestName);

		QuestFinishedRect = new Rect(64, 128, 960 ,720);
	}
	
	public virtual void  Update (){
		
		// KILL QUESTS
		if ( bQuestType_kill && (KillCount >= KillGoal) && (!QuestComplete) ){
			QuestComplete = true;
			Complete();
		}
	}
	
	public virtual void  OnGUI (){
		
		if (bQuestFinishedWindowOpen){
			GUI.skin = mySkin;
			// GUI.Window returns the rect after DragWindow moves it. Storing it back keeps the
			// window's position between frames.
			QuestFinishedRect = GUI.Window (0, QuestFinishedRect, windowId => QuestFinishedWindow(), "Quest Complete");
		}
	}
	
	public virtual void  QuestFinishedWindow (){
		
		GUI.Box(new Rect( 16, 16, 352, QuestFinishedRect.height - 32 ),"");
		
		// The scroll content height allows 80 px per reward plus 16. For example, 3 rewards give
		// 256, while the view is 352 tall.
		RewardScrollPosition = GUI.BeginScrollView(new Rect(16, 16, 352, 352), RewardScrollPosition, new Rect(16, 16, 192, (RewardInventory.Length * 80) + 16));
		
		GUI.skin.box.wordWrap = true;
		int inventoryWidth = 5;
		int uiheightcount = 0;
		int uiwidthcount = 0;
		
		// Slots fill a grid 5 wide with 64 px cells, and empty slots still advance the counters,
		// so claimed rewards leave gaps. For example, index 7 lands in column 2, row 1, at x 144,
		// y 80.
		for (int rewardIndex = 0; rewardIndex < RewardInventory.Length; rewardIndex++){
			GameObject item = RewardInventory[rewardIndex];
			
			if (item != null){
				// The empty label holds the item's stats as tooltip text, which is read back
				// through GUI.tooltip below.
				if (GUI.Button(new Rect(16 + (64 * uiwidthcount), (uiheightcount * 64) + 16, 64, 64), new GUIContent( "" , item.GetComponent<Item>().itemName + "\n" + "x" + item.GetComponent<Item>().Amount + "\n\n " + item.GetComponent<Item>().ArmorAmount + " AR\n " + item.GetComponent<Item>().Attack + " ATK\n " + item.GetComponent<Item>().bowAttack + " BOW\n " + item.GetComponent<Item>().stat_attackSpeed + " SPD\n " + item.GetComponent<Item>().stat_bowSpeed + " BOW SPD\n " + item.GetComponent<Item>().stat_attackSpeed_inc + " ATK SPD INC\n " + item.GetComponent<Item>().stat_bowSpeed_inc + " BOW SPD INC\n " + item.GetComponent<Item>().stat_intelligence + " INT\n " + item.GetComponent<Item>().stat_spirituality + " SPI\n " + item.GetComponent<Item>().stat_charisma + " CHA\n " + item.GetComponent<Item>().stat_wisdom + " WIS\n " + item.GetComponent<Item>().stat_dexterity + " DEX\n " + item.GetComponent<Item>().stat_stamina + " STA\n " + item.GetComponent<Item>().stat_resist_fire + " FIRE RES\n " + item.GetComponent<Item>().stat_resist_water + " WATER RES\n " + item.GetComponent<Item>().stat_resist_earth + " EARTH RES\n " + item.GetComponent<Item>().stat_resist_air + " AIR RES\n\n " +item.GetComponent<Item>().itemDescription ) )){
					if (item){
						
						GameObject currentItem = (GameObject)Instantiate(item, transform.position, transform.rotation);
						Player.GetComponent<Controls>().InventoryAdd(currentItem);
						
						Player.SendMessage("CenterScreenMessage", "Reward: " + item.GetComponent<Item>().itemName );
						
						// Clearing both the array slot and the local variable means each reward
						// can be claimed only once, and its icon is skipped this frame.
						RewardInventory[rewardIndex] = null;
						item = null;
					}
				}
				
				if (item){
					GUI.DrawTexture(new Rect(16 + (64 * uiwidthcount), (uiheightcount * 64) + 16, 64, 64), item.GetComponent<Item>().Icon );
					GUI.Label( new Rect( 16 + (64 * uiwidthcount), (uiheightcount * 64) + 64, 64, 64 ), "x" + item.GetComponent<Item>().Amount );
				}
			}
			
			uiwidthcount++;
			if (uiwidthcount >= inventoryWidth){
				uiwidthcount = 0;
				uiheightcount++;
			}
		}
		
		GUI.EndScrollView();
		
		GUI.Label( new Rect( 512, 64, 256, 256), "'" + QuestName + "'" + " Complete. Earned: " + RewardGold + " GP" );
		
		// Close hides the window, unpauses the game if the window was open, and destroys
		// Complete_DeleteObject if one is set.
		if (GUI.Button( new Rect( 16, QuestFinishedRect.height - 80, 96, 64), "Close")){
			if (bQuestFinishedWindowOpen){
				audio.clip = Player.GetComponent<Controls>().soundFX_Menu_Negative;
				audio.Play();
				
				Player.GetComponent<Controls>().bPausedGame = false;
			}
			bQuestFinishedWindowOpen = false;
			audio.clip = Player.GetComponent<Controls>().soundFX_Menu_Negative;
			audio.Play();
			
			if (Complete_DeleteObject){
				Destroy(Complete_DeleteObject);
			}
		}
		
		if (!string.IsNullOrEmpty(GUI.tooltip)){
			
			// Mouse y counts up from the bottom of the screen, so it is flipped and offset by the
			// window position. Both axes are clamped so the 512 px box stays on screen.
			float tooltipX = Input.mousePosition.x - QuestFinishedRect.x + 48;
			float tooltipY = Screen.height - Input.mousePosition.y - QuestFinishedRect.y;
			if (!(tooltipX + 512 <= Screen.width)){
				tooltipX = Screen.width - 512;
			}
			
			if (!(tooltipY + 512 <= Screen.height)){
				tooltipY = Screen.height - 512;
			}
			
			GUI.Box( new Rect( tooltipX, tooltipY, 512, 512 ), "" );
			GUI.Label( new Rect( tooltipX + 16 , tooltipY + 16 , 480 , 480 ), GUI.tooltip );
		}
		
		// Called last, so the other controls in the window get mouse input before dragging does.
		GUI.DragWindow();
	}
	
	public virtual void  IncreaseKills ( string type  ){
		
		// The comparison is an exact string match, so any other type is ignored.
		if ( type == KillType ) KillCount++;
	}
	
	public virtual void  Complete (){
		
		bQuestFinishedWindowOpen = true;
		
		// SHOW INFO
		Player.SendMessage("CenterScreenMessage", "Complete: " + QuestName);
		Player.SendMessage("CenterScreenMessage", "Reward: " + RewardGold + "GP");
		
		// Gold is added here at completion, separately from the item rewards claimed in the
		// window.
		Player.GetComponent<Controls>().coins = Player.GetComponent<Controls>().coins + RewardGold;
		
		if (Complete_ActivateObject){
			Complete_ActivateObject.SetActive(true);
		}
		
		if (Complete_CreateObject){
			// Complete_CreateObject_loc must be assigned whenever Complete_CreateObject is.
			Instantiate(Complete_CreateObject, Complete_CreateObject_loc.position, Complete_CreateObject_loc.rotation);
		}
		
		if (bDestroyOnComplete)Destroy(gameObject);
		
		audio.clip = CompleteSound;
		audio.Play();
	}

	public virtual void Main (){
	}
}
