/*
 * Draws a spell shop window with Unity's immediate-mode GUI and lets the player buy spells from
 * it. The trigger callbacks capture the player object and set bActivated when the avatar stands in
 * the trigger and presses Activate, and OnGUI shows the window while that flag holds.
 * DrawVendorStock lays the Stock prefabs out as a grid of icon buttons whose tooltips list each
 * spell's stats. A click checks the player's coins, hands a fresh copy to Controls.SpellAdd, and
 * moves gold from player to vendor only when that call accepts it. Close and leaving the trigger
 * both clear bActivated.
 */
using UnityEngine;
	
[System.Serializable]
public class VendorSpells : Vendor
{
	public GameObject SpellInstance;

	public override void DrawVendorStock()
	{
		
		GUI.DrawTexture(new Rect(24, 24, 128, 128), MyPortrait);
		
		GUI.Label(new Rect(160,16,256,256), myName + " the " + myMerchantType);
		GUI.Label(new Rect(160,32,256,256), myGreeting);
		GUI.Label(new Rect(160, 128, 256, 256), VendorGold + "GP");
		
		// The content area is Stock.Length * 80 + 16 pixels tall, one 80-pixel band per stock
		// entry, including null entries.
		VendorInventoryScrollPosition = GUI.BeginScrollView(new Rect(16, 160, (Screen.width/2)-128, Screen.height-256), VendorInventoryScrollPosition, new Rect(16,16,368,(Stock.Length * 80) + 16));
							GUI.skin.box.wordWrap = true;
						
						// Cells that fit across the view, less one. With a screen 1280 wide: (640
						// - 128) / 64 = 8, minus 1 gives 7 icons per row.
						int CellsPerRow = (((Screen.width/2)-128) / 64) - 1;
						
			int rowNo = 0;
			int column = 0;
						
			int price;
			foreach (GameObject thisStockItem in Stock)
			{		
				// Null Stock entries are skipped and take no grid cell.
				if (thisStockItem)
				{
					// Each stock prefab is expected to carry a Spell component; its price is read
					// here so the purchase branch compares against it.
					price = ((Spell)thisStockItem.GetComponent(typeof(Spell))).GoldValue;			
					// The button has no caption, only a tooltip; the icon is drawn over the same
					// rect afterwards, and the tooltip text is shown by the hover box at the end
					// of this method.
					if (GUI.Button(new Rect(16 + (64 * column), (rowNo*64) +16, 64, 64), new GUIContent("", ("\n" +((Spell)thisStockItem.GetComponent(typeof(Spell))).SpellName +"\n\n"+      
					                        	 "Magik School: " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).MagicType + "\n" +     
					                        	 ((Spell)thisStockItem.GetComponent(typeof(Spell))).ManaCost + " Mana to cast\n" +
					                        	 ((Spell)thisStockItem.GetComponent(typeof(Spell))).Damage + " Damage\n" +
					                        	 ((Spell)thisStockItem.GetComponent(typeof(Spell))).CastSpeed + " Cast Speed\n" +
					                        	 ((Spell)thisStockItem.GetComponent(typeof(Spell))).HealAmount + " to health\n"+
					                        	 "Pearl? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Pearl + "\n"+
					                        	 "Honey? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Honey + "\n" +
					                        	 "Agrimony? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Agrimony + "\n" + 
					                        	 "Eggs? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Eggs + "\n" +
					                        	 "Allspice? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Allspice + "\n" + 
					                        	 "Dirt? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Dirt + "\n" +
												 "Teeth? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Teeth + "\n" +
					                        	 "Lodestone? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Lodestone + "\n" +
					                        	 "Valerian Root? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_ValerianRoot + "\n" +
					                         	 "Eggs? " + ((Spell)thisStockItem.GetComponent(typeof(Spell))).bReagent_Eggs + "\n\n" + 
					                         	 
					                         	((Spell)thisStockItem.GetComponent(typeof(Spell))).SpellDescription + 
					                         	"\n\n"+
					                          	((Spell)thisStockItem.GetComponent(typeof(Spell))).GoldValue + "GP to learn" +	
					                        	 "\n\n\n "))))
					{
						// Affordability is checked before anything is instantiated, so a short
						// purse creates no object.
						if (((Controls)player.GetComponent(typeof(Controls))).coins >= price)
						{
							// The player gets a new instance, not the shop's prefab.
							itemInstance = (GameObject)Instantiate(thisStockItem);			
							// A false return from SpellAdd is treated as an already known spell:
							// the copy is destroyed and no gold changes hands.
							if (((Controls)player.GetComponent(typeof(Controls))).SpellAdd(itemInstance))
							{
								// Gold moves only after SpellAdd accepted the spell: the vendor
								// gains price and the player's coins drop by the same amount.
								VendorGold = VendorGold + price;
								myGreeting = ("Thank you for your patronage.");
								((Controls)player.GetComponent(typeof(Controls))).coins = ((Controls)player.GetComponent(typeof(Controls))).coins - price;
								player.audio.clip = ((Controls)player.GetComponent(typeof(Controls))).soundFX_Menu_Negative;
								player.audio.Play();
							}
							else
							{
								myGreeting = ("You already know that spell.");
								Destroy(itemInstance);
							}								
						}
						else
						{
							myGreeting = ("You can't afford that spell.");								
						}	
					}	
					
										
					// Drawn after the button in the same rect so the icon sits on top of it.
					GUI.DrawTexture(new Rect(16 + (64 * column), (rowNo*64) +16, 64, 64), ((Spell)thisStockItem.GetComponent(typeof(Spell))).Icon);

					
					// NEXT COLUMNS/ROW/ITEM
					column = column + 1;
					// Wraps to the next row once the column index reaches CellsPerRow, keeping
					// column in 0..CellsPerRow-1.
					if (column >= CellsPerRow)
					{
						column = 0;
						rowNo = rowNo + 1;
					}
					
				}
			}	
			
		GUI.EndScrollView();			
		
		// CLOSE WINDOW
				if (GUI.Button(new Rect(16, Screen.height-96, 96, 32), "Close"))
				{
					player.audio.clip = ((Controls)player.GetComponent(typeof(Controls))).soundFX_Menu_Negative;
					player.audio.Play();
					// With bActivated false, the next OnGUI takes its else branch and releases
					// bBlockAttack.
					bActivated = false;
					((Controls)player.GetComponent(typeof(Controls))).bPausedGame = false;
				}




		// TOOLTIPS
		if (!string.IsNullOrEmpty(GUI.tooltip))
		{
			// The box sits 48 pixels right of the cursor; y is flipped because Input.mousePosition
			// counts from the bottom of the screen while GUI counts from the top.
			float x = (Input.mousePosition.x + 48);
			float y = (Screen.height - Input.mousePosition.y);
			
			// Keeps the 256-pixel box on screen. Screen width 1280, mouse x 1100: x = 1148, and
			// 1148 + 256 > 1280, so x becomes 1024.
			if (!(x + 256 <= Screen.width))
				x = (Screen.width - 256);
			
			if (!(y + 256 <= Screen.height))
				y = (Screen.height - 256);
		
			
			GUI.Box(new Rect(x, y, 256, 256), string.Empty);
			GUI.Label(new Rect(x, y, 224, 224), GUI.tooltip);				
		}	
		

	}
	
	#region BUILTIN METHODS
	public override void OnGUI()
	{
			
		
		// While the window is open, Controls.bBlockAttack is set again every GUI call, so clicks
		// on the window don't also trigger attacks.
		if (bActivated)
		{
			((Controls)player.GetComponent(typeof(Controls))).bBlockAttack = true;
			GUI.skin = mySkin;		
			// The window ignores its id and just calls DrawVendorStock; the rect GUI.Window
			// returns is stored back.
			VendorStockRect = GUI.Window(0, VendorStockRect, delegate(int windowID) { DrawVendorStock(); }, "Merchant Stock");		
		}
		else
		{
			// player is null until a trigger callback has captured it, so the release is skipped
			// before first use.
			if ((player) && (bActivated == false))
			{
				((Controls)player.GetComponent(typeof(Controls))).bBlockAttack = false;
			}
		}
	}
	
	public override void Start()
	{		
		// The window fills the screen less a 16-pixel margin and is sized only once, at Start.
		VendorStockRect = new Rect(16, 16, Screen.width-32, Screen.height-32);
	}
	
	public override void Update()
	{
		
	}	
	
	
	#endregion
	#region CUSTOM METHODS

	public override void ToggleActivate()
	{
		bActivated = !bActivated;
		
	}
	
	public override void OnTriggerEnter(Collider other)
	{
		if ((other.tag == "Player") && (other.name == "AvatarContainer"))
		{
			// GetButtonDown catches a press made in the same frame the avatar enters;
			// OnTriggerStay handles the button being held afterwards.
			if (Input.GetButtonDown("Activate"))
			{
				player = other.gameObject;
				bActivated = true;
			}

		}
	}
	
	public override void OnTriggerStay(Collider other)
	{
		if ((other.tag == "Player") && (other.name == "AvatarContainer"))
		{
			if (Input.GetButton("Activate"))
			{
				player = other.gameObject;
				bActivated = true;
			}

		}
	}	
	
	public override void OnTriggerExit(Collider other)
	{
		if ((other.tag == "Player") && (other.name == "AvatarContainer"))
		{
			// Leaving the trigger closes the window; OnGUI then releases bBlockAttack.
			bActivated = false;
		}
	}	
	#endregion
}
