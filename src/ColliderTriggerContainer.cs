/*
 * Turns a trigger volume into a lootable container or enemy corpse. Start builds the loot list
 * from the items set in the inspector plus every item in the Resources folders for its tier, then
 * thins the list at random if asked. OnTriggerStay opens the container when the player presses
 * Activate. OnGUI then shows a lockpicking window while bLocked holds, and a grid of items to take
 * once the lock is picked. The pause, open-container and attack-block flags on the player's
 * Controls are shared with the player: opening sets them, and closing, leaving or jamming clears
 * them. The object is destroyed after use when bDestroyAfterUse is set.
 */
using UnityEngine;
using System;
using System.Linq;

[System.Serializable]
public class ColliderTriggerContainer : MonoBehaviour
{
	/// <summary>
	/// Once true, OnGUI shows no window and only shows the jam message and unpauses the player.
	/// </summary>
	public bool bLockJammed;
	public bool bLocked;					// lockpick required
	public int PickFails;					// number of times the player has failed the task
	/// <summary>
	/// The lock jams only when PickFails lands exactly on this value, so a count that starts past
	/// it never jams.
	/// </summary>
	public int MaxPickFails;				// maximum number of times before the lock is jammed
	public bool bDestroyAfterUse;			// destroys the trigger after opening the container
	public bool bRandomLoot;				// loot is randomized instead of hardcoded
	/// <summary>
	/// For corpses, Start replaces this with "Corpse of " plus the enemy's name.
	/// </summary>
	public string containerName;			// name of this container as shown in
	public Material OpenedMaterial;			// material to use if the container is opened
	public MeshRenderer MyRenderer;
	public Rect windowRect;					// dialog window
	public Rect textRect;					// dialog text/description
	public GUIStyle windowStyle, windowStyle2;
	public bool bActive;					// dialog active or not
	public string JournalUpdateText;		// text that appears in the player's journal on activation
	public bool bOneTime;					// can open once? or whatever
	public bool bActivatedBefore;			// true if player has already activated this once
	public Vector2 scrollPosition;			// used for scrolling the dialog window
	public GameObject player;
	/// <summary>
	/// Starts with the inspector items, and Start appends tiered and surviving rare items; slots
	/// set to null count as empty everywhere they are read.
	/// </summary>
	public GameObject[] Inventory;
	public GameObject[] RareInventory;
	/// <summary>
	/// Holds only the latest copy made from an Inventory entry; the entries themselves are never
	/// handed over.
	/// </summary>
	private GameObject itemInstance;
	public Vector2 InventoryScrollPosition;	// used for scrolling the inventory window
	public GUISkin mySkin;
	public AudioClip soundFX_openSound, soundFX_pickup;
	/// <summary>
	/// Stays 0 unless the object carries an EnemyAI, so plain containers load from the "Tier 0"
	/// folders.
	/// </summary>
	int Tier;
	bool bEnemyCorpse;

	// Initialize
	// ----------
	public void Start() 
	{
		// Found by object name; OnTriggerStay later replaces it with the collider that actually
		// touched the trigger.
		player = GameObject.Find("AvatarContainer");
		if(GetComponent(typeof(EnemyAI)))
			bEnemyCorpse = true;
		if(bEnemyCorpse)
		{
			// A corpse's loot tier follows the enemy's Level, for example a level 3 enemy loads
			// from "Items/Armor/Tier 3" and the sibling folders.
			Tier = (GetComponent(typeof(EnemyAI)) as EnemyAI).Level;
			containerName = "Corpse of " + (GetComponent(typeof(EnemyAI)) as EnemyAI).enemyName;
		}

		// tier specific stuff, ugh
		UnityEngine.Object[] armorItems = Resources.LoadAll("Items/Armor/Tier " + Tier, typeof(object));
		// Each Concat builds a new array. Loaded assets that are not GameObjects become null
		// slots, which the loot grid skips.
		for(int i=0; i<armorItems.Length; i++)
			Inventory = Inventory.Concat(new GameObject[]{armorItems[i] as GameObject}).ToArray();
		UnityEngine.Object[] weaponItems = Resources.LoadAll("Items/Weapons/Tier " + Tier, typeof(object));
		for(int i=0; i<weaponItems.Length; i++)
			Inventory = Inventory.Concat(new GameObject[]{weaponItems[i] as GameObject}).ToArray();
		UnityEngine.Object[] potionItems = Resources.LoadAll("Items/Potions/Tier " + Tier, typeof(object));
		for(int i=0; i<potionItems.Length; i++)
			Inventory = Inventory.Concat(new GameObject[]{potionItems[i] as GameObject}).ToArray();
		UnityEngine.Object[] ammunitionItems = Resources.LoadAll("Items/Ammunition/Tier " + Tier, typeof(object));
		for(int i=0; i<ammunitionItems.Length; i++)
			Inventory = Inventory.Concat(new GameObject[]{ammunitionItems[i] as GameObject}).ToArray();

		// When random loot is on, this runs over the whole list, inspector items included. With 40
		// tiered items, about 1.2 survive on average.
		for(int I=0; I<Inventory.Length; I++) // 97% chance of no loot for each item
				if(bRandomLoot)
				{
					if(UnityEngine.Random.value < 0.97f)
						Inventory[I] = null;
				}

		// A rare slot survives when Random.value is 0.9 or more, and only then is it added to
		// Inventory, so it can be taken.
		for(int J=0; J<RareInventory.Length; J++) // 10% chance for each rare item
				if(bRandomLoot)
				{
					if(UnityEngine.Random.value < 0.9f)
						RareInventory[J] = null;
					else
					{
						// Each rare item that survives is appended to Inventory, after the tiered
						// items.
						Inventory = Inventory.Concat(new GameObject[]{RareInventory[J]}).ToArray();
					}
				}
	}

	// Some updates
	// ------------
	public void Update() 
	{
		// stretch window width to screen (left border)
		windowRect = new Rect(16, 
			16,
			(Screen.width/2 - 32),
			(Screen.height - 32)
		);
		
		// text area
		textRect = new Rect(0, 16, 256, 312);
		
		// Recovers the player reference if the named object did not exist yet when Start ran.
		if(player == null)
			player = GameObject.Find("AvatarContainer");
	}

	// Draw GUI
	// --------
	public void OnGUI()
	{
		GUI.skin = mySkin;
		if(bActive)	// Enable if colliding
		{
			// A locked, unjammed container shows the lockpick window. Once the pick succeeds and
			// clears bLocked, the next pass shows the loot window instead.
			if(bLocked && !bLockJammed)
				windowRect = GUI.Window(0, windowRect, DoLockPickWindow, containerName);
			else if(!bLockJammed)
				windowRect = GUI.Window(0, windowRect, DoTextWindow, containerName);
			// While bActive stays true, this runs on every OnGUI call, so it starts a fresh
			// message coroutine and clears the pause flags each time.
			if(bLockJammed)
			{
				StartCoroutine((player.GetComponent(typeof(Controls)) as Controls).CenterScreenMessage("The lock is jammed"));
				(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = false;
				(player.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = false;
			}
			else if(player.GetComponent(typeof(Controls)))
			{
				(player.GetComponent(typeof(Controls)) as Controls).bBlockAttack = true;
				(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = true;
			}
		}
	}
	
	public void OnTriggerStay(Collider other) 
	{	// Detect player collisions
		// Both the tag and the exact object name must match; any other collider, even one tagged
		// Player, is ignored.
		if(other.tag == "Player" && other.name == "AvatarContainer")
		{	// Detected
			player = other.gameObject;	// store player object for when TriggerExit ends to deactivate window
			(player.GetComponent(typeof(Controls)) as Controls).Notify_ActivateButton("Press Interact (default 'E') to open " + containerName);

			// The prompt above is still shown before this check, so a used one-time container
			// keeps prompting but never reopens.
			if(bOneTime && bActivatedBefore)
				return;
			// Stops a second container from opening while the player already has one open.
			if((other.GetComponent(typeof(Controls)) as Controls).bOpenedContainer)
				return;

			// Opening needs an Activate press on a frame when the player is not paused, which
			// keeps the open window from retriggering itself.
			if(Input.GetButtonDown("Activate") && !(player.GetComponent(typeof(Controls)) as Controls).bPausedGame)
			{
				(player.GetComponent(typeof(Controls)) as Controls).Notify_ActivateButton(string.Empty);
				bActive = true;
				bActivatedBefore = true;
				// Swaps the material only when both the renderer and the opened material are
				// assigned.
				if(MyRenderer && OpenedMaterial)
					MyRenderer.renderer.material = OpenedMaterial;
				// Needs an AudioSource on this object.
				audio.clip = soundFX_openSound;
				audio.Play();
				if(player.GetComponent(typeof(Controls)))
				{
					(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = true;
					(player.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Runs for any collider that carries Controls, not only the named avatar.
	/// </summary>
	public void OnTriggerExit(Collider other) 
	{	// On exit
		// Only the player leaving the trigger closes the window, and it lifts the pause if it was open.
		if(other.GetComponent(typeof(Controls)))
		{
			// Clears the pause flags only if this container's window was open, so leaving a closed
			// container does not unpause another one.
			if(bActive)
			{
				(other.GetComponent(typeof(Controls)) as Controls).bPausedGame = false;
				(other.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = false;
			}
			bActive = false;
			(other.GetComponent(typeof(Controls)) as Controls).bBlockAttack = false;
			(other.GetComponent(typeof(Controls)) as Controls).Notify_ActivateButton(string.Empty);
		}
		// Runs for any collider leaving once the container has been used, even one without
		// Controls.
		if(bActivatedBefore && bDestroyAfterUse)
			Destroy(this.gameObject);
	}

	public void DoTextWindow(int windowID) 
	{
		if(OpenedMaterial)
			GUI.DrawTexture(new Rect(24, 24, 128, 128), OpenedMaterial.mainTexture);
		GUI.Label(new Rect(160, 16, 256, 256), containerName);
		
		// inventory scrolling
		InventoryScrollPosition = GUI.BeginScrollView(
	               new Rect(16, 160, (Screen.width/2 - 128), (Screen.height - 256)), 
	               InventoryScrollPosition, 
	               new Rect (16, 16, 368, (Inventory.Length)*80 + 16)
	         );

		GUI.skin.box.wordWrap = true;
		// Number of columns that fit the scroll area, minus one. With a 1280-pixel screen: (640 -
		// 128) / 64 - 1 = 7 columns.
		int columns = (Screen.width/2 - 128)/64 - 1;
		int row=0;
		int col=0;
		// Null slots do not advance col, so taken or missing items leave no gaps in the grid.
		for(int i=0; i<Inventory.Length; i++)
		{
			GameObject go = Inventory[i];
			if(go)
			{
				// The button has no visible label. Its tooltip carries every stat of the item, and
				// the tooltip overlay at the end of this method draws it.
				if(GUI.Button(new Rect(16 + 64 * col, (row*64 + 16), 64, 64), new GUIContent(string.Empty, (go.GetComponent(typeof(Item)) as Item).itemName + "\n" + "x" + (go.GetComponent(typeof(Item)) as Item).Amount 
				                                                       															+ "\n\n "+ (go.GetComponent(typeof(Item)) as Item).ArmorAmount  
				                                                       															+ " AR\n " + (go.GetComponent(typeof(Item)) as Item).Attack  
				                                                       															+ " ATK\n " + (go.GetComponent(typeof(Item)) as Item).bowAttack  
				                                                       															+ " BOW\n " + (go.GetComponent(typeof(Item)) as Item).stat_attackSpeed  
				                                                       															+ " SPD\n " + (go.GetComponent(typeof(Item)) as Item).stat_bowSpeed  
				                                                       															+ " BOW SPD\n " + (go.GetComponent(typeof(Item)) as Item).stat_attackSpeed_inc  
				                                                       															+ " ATK SPD INC\n " + (go.GetComponent(typeof(Item)) as Item).stat_bowSpeed_inc  
				                                                       															+ " BOW SPD INC\n " + (go.GetComponent(typeof(Item)) as Item).stat_intelligence  
				                                                       															+ " INT\n " + (go.GetComponent(typeof(Item)) as Item).stat_resist_fire  
				                                                       															+ " FIRE RES\n " + (go.GetComponent(typeof(Item)) as Item).stat_resist_water  
				                                                       															+ " WATER RES\n " + (go.GetComponent(typeof(Item)) as Item).stat_resist_earth  
				                                                       															+ " EARTH RES\n " + (go.GetComponent(typeof(Item)) as Item).stat_resist_air  + " AIR RES\n\n "
				                                                       															+ (go.GetComponent(typeof(Item)) as Item).itemDescription 
				                                                       	)))
				{
					// The player receives a fresh copy; the slot is then emptied so the item
					// cannot be taken twice.
					itemInstance = (GameObject)UnityEngine.Object.Instantiate(go);
					(player.GetComponent(typeof(Controls)) as Controls).InventoryAdd(itemInstance);
					audio.clip = (go.GetComponent(typeof(Item)) as Item).PickupSound;
					audio.Play();
					Inventory[i] = null;
					// Clearing go stops the icon and amount from being drawn over the emptied slot
					// this frame.
					go = null;
				}
				if(go)
				{
					GUI.DrawTexture(new Rect(16 + 64 * col, (row*64 + 16), 64, 64), (go.GetComponent(typeof(Item)) as Item).Icon);
					GUI.Label(new Rect(16 + 64 * col, (row*64 + 16), 64, 64), "x" + (go.GetComponent(typeof(Item)) as Item).Amount);
				}
				col++;
				if(col >= columns)
				{
					col = 0; row++;
				}
			}
		}

		GUI.EndScrollView();
		
		// buttons
		if(Input.GetButtonDown("Fire3") || GUI.Button(new Rect(16, Screen.height-80, 96, 32), "Close"))
		{
			bActive = false;
			if(player.GetComponent(typeof(Controls)) as Controls)
			{
				(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = false;
				(player.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = false;
				(player.GetComponent(typeof(Controls)) as Controls).Notify_ActivateButton(string.Empty);
			}
			if(bActivatedBefore && bDestroyAfterUse)
				Destroy(this.gameObject);
		}
		// GetButton and GetKey are true on every frame the key is held; after the first pass the
		// array is empty, so later passes take nothing but still run the close steps.
		if(Input.GetButton("Fire2") || Input.GetKey("r") || GUI.Button(new Rect(128, Screen.height-80, 128, 32), "Take All ('R')"))
		{
			int takenCount = 0;
			for(int I=0; I<Inventory.Length; I++)
			{
				GameObject go = Inventory[I];
				if(go)
				{
					itemInstance = (GameObject)UnityEngine.Object.Instantiate(go);
					(player.GetComponent(typeof(Controls)) as Controls).InventoryAdd(itemInstance);
					audio.clip = (go.GetComponent(typeof(Item)) as Item).PickupSound;
					audio.Play();
					// takenCount counts taken items and nulls that low slot as well as slot I.
					// Since every earlier slot has already been visited and cleared, this leaves
					// the whole array empty after the loop.
					Inventory[takenCount] = null;
					Inventory[I] = null;
					takenCount++;
				}
			}
			
			// Taking everything also closes the window and lifts the pause, as Close does.
			bActive = false;
			if(player.GetComponent(typeof(Controls)) as Controls)
			{
				(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = false;
				(player.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = false;
				(player.GetComponent(typeof(Controls)) as Controls).Notify_ActivateButton(string.Empty);
			}
			if(bActivatedBefore && bDestroyAfterUse)
				Destroy(this.gameObject);
		}
		
		// tooltip overlay
		if(!string.IsNullOrEmpty(GUI.tooltip)) 
		{
			// Mouse y counts up from the bottom of the screen while GUI y counts down, hence the
			// flip. These values are used inside the window, whose own origin Update sets at
			// (16,16).
			float tooltipX = Input.mousePosition.x + 48;
			float tooltipY = Screen.height - Input.mousePosition.y;
			// Keeps the 256-pixel box on screen. With a 1280-wide screen and the mouse at x 1100:
			// 1148 + 256 > 1280, so x becomes 1024.
			if (tooltipX + 256 > Screen.width) tooltipX = Screen.width - 256;
			if (tooltipY + 256 > Screen.height) tooltipY = Screen.height - 256;
			GUI.Box(new Rect(tooltipX,tooltipY,256,256), string.Empty);
			GUI.Label(new Rect(tooltipX, tooltipY, 224, 224), GUI.tooltip);
		}
	}

	public void DoLockPickWindow(int windowID) 
	{
		if(OpenedMaterial)
			GUI.DrawTexture(new Rect(24, 24, 128, 128), OpenedMaterial.mainTexture);
		GUI.Label(new Rect(160, 16, 256, 256), "Lockpicking " + containerName);
		if((player.GetComponent(typeof(Controls)) as Controls).LockPicks <= 0)
			GUI.Label(new Rect(160, 48, 256, 256), "You are out of lockpicks.");
		else
			GUI.Label(new Rect(160, 48, 256, 256), "Lockpicks: " + (player.GetComponent(typeof(Controls)) as Controls).LockPicks);

		// Out of lockpicks, the press only shows a message and returns, and nothing changes.
		if(GUI.Button(new Rect(16, 128, 256, 32), "Attempt to pick the lock"))
		{
			float rand = UnityEngine.Random.value;
			float skill = (player.GetComponent(typeof(Controls)) as Controls).skill_lockpicking;
			if((player.GetComponent(typeof(Controls)) as Controls).LockPicks <= 0)
				{	StartCoroutine((player.GetComponent(typeof(Controls)) as Controls).CenterScreenMessage("You are out of lockpicks.")); return;	}
			// Succeeds when rand > 0.5 - skill/100. At skill 20 that needs rand > 0.3, about a 70%
			// chance; from skill 50 up it fails only if rand is exactly 0.
			if(rand + skill/100 > 0.5f) // succeeded, the lock opens and the skill improves
			{
				// Skill grows by 0.5 / max(1, skill): at skill 20 by 0.025, and below 1 by a full
				// 0.5, so gains shrink as skill rises.
				bLocked = false;
				(player.GetComponent(typeof(Controls)) as Controls).skill_lockpicking = (player.GetComponent(typeof(Controls)) as Controls).skill_lockpicking + (0.5f/Mathf.Max(1,(player.GetComponent(typeof(Controls)) as Controls).skill_lockpicking));
			}
			else if(UnityEngine.Random.value > 0.5f) // failed and the lockpick broke
			{
				(player.GetComponent(typeof(Controls)) as Controls).LockPicks--;
				(player.GetComponent(typeof(Controls)) as Controls).InventoryRemove("Lockpicks",1);
				// A second roll decides whether a failed attempt breaks a pick. Failures that
				// break nothing cost nothing and do not count toward jamming.
				PickFails++;
				if(PickFails == MaxPickFails)
					bLockJammed = true;
			}
				
		}

		// window controls - close
		if(Input.GetButtonDown("Fire3") || GUI.Button(new Rect(16, Screen.height-80, 96, 32), "Close"))
		{
			// Unlike the loot window's Close, this leaves the activate prompt as it was.
			bActive = false;
			if(player.GetComponent(typeof(Controls)) as Controls)
			{
				(player.GetComponent(typeof(Controls)) as Controls).bPausedGame = false;
				(player.GetComponent(typeof(Controls)) as Controls).bOpenedContainer = false;
			}
			if(bActivatedBefore && bDestroyAfterUse)
				Destroy(this.gameObject);
		}
	}
}
