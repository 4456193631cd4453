/*
 * Draws the player's inventory window with Unity's immediate-mode GUI, so it must be called on
 * every GUI pass, and it both lays out and handles clicks in that same call. Filled inventory
 * entries appear as a wrapping grid of icon buttons in a scroll view, equipped items appear in a
 * fixed panel on the right, and the player's stats and XP bar fill a middle column. Hovered grid
 * buttons and hovered equipped items both write GUI.tooltip. That value is read at the very end to
 * draw one popup over everything else. Coordinates are relative to InventoryWindowRect, and the
 * hover tests for equipped items convert back to screen space from Input.mousePosition.
 */
using UnityEngine;

public partial class Controls:MonoBehaviour {
	/// <summary>
	/// Reads the shared Controls fields: the Inventory array, the Inventory_* slot objects, the
	/// stats, the audio clips and the window rect. Clicks write back bReading, bookText,
	/// bPausedGame and Inventory_WindowOpen. Each slot object is expected to carry an Item
	/// component, since every access goes straight through GetComponent&lt;Item&gt;().
	/// </summary>
	public virtual void  drawInventory (){
			
		// Background panels are the equipment panel at x 530 and the grid panel at x 16. Both are
		// 96 px shorter than the window, which leaves room for the buttons drawn 48 px above the
		// bottom edge.
		GUI.Box(new Rect(530,16,256,InventoryWindowRect.height-96), "");
		GUI.Box(new Rect(16,16,352,InventoryWindowRect.height-96), "");
		
		// The content rect is 192 wide, narrower than the 352 px viewport, so only vertical
		// scrolling is offered. Its height follows the array length rather than the filled count:
		// 20 entries give 20*80+16 = 1616 px. Grid positions below start at 16,16 to match the
		// content rect's origin.
		InventoryScrollPosition = GUI.BeginScrollView(new Rect(16,16,352,InventoryWindowRect.height-102),InventoryScrollPosition, new Rect(16,16,(6*32),Inventory.Length*80+16));
		 
 
		// Changes the box style of the shared skin, so word wrapping stays on for every later
		// GUI.Box drawn with that skin, not only in this window.
		GUI.skin.box.wordWrap = true;
		
		// column and row count only drawn entries, so empty array entries leave no gaps: the nth
		// filled entry, counting from 0, sits at column n%5, row n/5.
		int columns=5;
		int column=0;
		int row=0;
		
		// Null entries are skipped outright, including the column step at the end of the body.
		for (int a=0;a<Inventory.Length;a++) if (Inventory[a]){
			
			// The button has no text. Its GUIContent tooltip carries the item's full stat sheet,
			// which IMGUI copies into GUI.tooltip while the mouse is over the button. Example: the
			// seventh filled entry (n=6) lands at column 1, row 1, so x = 16+64 = 80 and y = 64+16
			// = 80.
			if(GUI.Button(new Rect(16+(64*column),(row*64)+(4*4),64,64),new GUIContent("",Inventory[a].GetComponent<Item>().itemName+"\nx"+Inventory[a].GetComponent<Item>().Amount+"\n\n "+Inventory[a].GetComponent<Item>().ArmorAmount+" AR\n "+Inventory[a].GetComponent<Item>().Attack+" ATK\n "+Inventory[a].GetComponent<Item>().bowAttack+" BOW\n "+Inventory[a].GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory[a].GetComponent<Item>().stat_bowSpeed+" BOW SPD\n "+Inventory[a].GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory[a].GetComponent<Item>().stat_bowSpeed_inc+" BOW SPD INC\n "+Inventory[a].GetComponent<Item>().stat_intelligence+" INT\n "+Inventory[a].GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory[a].GetComponent<Item>().stat_charisma+" CHA\n "+Inventory[a].GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory[a].GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory[a].GetComponent<Item>().stat_stamina+" STA\n "+Inventory[a].GetComponent<Item>().itemDescription+"\n CLICK TO EQUIP")))
			{
				// Books are not equipped: a click flips bReading and loads that item's bookText.
				// Clicking a second book while reading therefore turns reading off but still swaps
				// in the new text.
				if(Inventory[a].GetComponent<Item>().Type=="Book")
				{
					bReading=!bReading;
					bookText=Inventory[a].GetComponent<Item>().bookText;
				}else
				{
					// Every other type goes through Item.Equip; the equip sound plays after either
					// branch.
					Inventory[a].GetComponent<Item>().Equip();
				}
				audio.clip=soundFX_Menu_Equip;
				audio.Play();
			}
			
			// Tested again because the click handler above has just run. If the entry is null now,
			// its icon and count are skipped this pass, but its grid cell is still consumed by the
			// column step.
			if(Inventory[a])
			{
				// Drawn after the button so the icon sits on top of it. The count label starts 48
				// px lower, at y row*64+64, over the lower part of the cell.
				GUI.DrawTexture(new Rect(16+(64*column),(row*64)+(4*4),64,64),Inventory[a].GetComponent<Item>().Icon);
				GUI.Label(new Rect(16+(64*column),(row*64)+64,64,64), "x"+Inventory[a].GetComponent<Item>().Amount);	
			}
			
    		// Wraps to a new row after every five drawn items.
    		column++;
    		if (column>=columns){column=0;row++;}
		}
		GUI.EndScrollView ();
		
		// Each equipment slot follows the same pattern: an empty frame, then either the item's
		// icon with a hover test or a text label naming the slot.
		GUI.DrawTexture(new Rect(600,32,64,64), Icon_null);
		if(Inventory_Head)
		{
			
			// Head is the only slot with a click action: a blank button calls Unequip with the
			// item's own Slot value. The button is drawn before the icon, so the icon covers it.
			if(GUI.Button(new Rect(600,32,64,64)," ")){Inventory_Head.GetComponent<Item>().Unequip(Inventory_Head.GetComponent<Item>().Slot);}
			GUI.DrawTexture(new Rect(600,32,64,64), Inventory_Head.GetComponent<Item>().Icon);
			
			// Input.mousePosition counts y up from the bottom of the screen, so the window-local
			// rect is flipped. A slot at local y 32..96 matches mouse y from Screen.height-yMin-96
			// to Screen.height-yMin-32. Lower slots subtract their extra local y: 2*32 = 64 for
			// the row at 96, 2*64 = 128 for 160, and 3*64 = 192 for 224.
			if(new Rect(InventoryWindowRect.xMin+600,Screen.height-InventoryWindowRect.yMin-96,64,64).Contains(Input.mousePosition)){
			
				// Assigning GUI.tooltip directly lets a plain texture show a popup. This sheet
				// lists fewer lines than the grid one, leaving out the bow speed stats and the
				// equip prompt.
				GUI.tooltip=Inventory_Head.GetComponent<Item>().itemName+"\nx"+Inventory_Head.GetComponent<Item>().Amount+"\n\n "+Inventory_Head.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Head.GetComponent<Item>().Attack+" ATK\n "+Inventory_Head.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Head.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Head.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Head.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Head.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Head.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Head.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Head.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Head.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Head.GetComponent<Item>().itemDescription;
				// Drawn after the icon so the highlight overlays it while hovered.
				GUI.DrawTexture(new Rect(600,32,64,64), Icon_select);
				}
						
		}else{
			// With nothing equipped, the slot just shows its name over the empty frame.
			GUI.Label(new Rect(600,32,64,64),"Head");
		}
		GUI.DrawTexture(new Rect(600,96,64,64), Icon_null);
		// Chest and the slots after it have no button, so clicking an equipped item there does
		// nothing in this method.
		if(Inventory_Chest)
		{
			GUI.DrawTexture(new Rect(600,96,64,64), Inventory_Chest.GetComponent<Item>().Icon);
			
			if(new Rect(InventoryWindowRect.xMin+600,Screen.height-InventoryWindowRect.yMin-96-(2*32),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Chest.GetComponent<Item>().itemName+"\nx"+Inventory_Chest.GetComponent<Item>().Amount+"\n\n "+Inventory_Chest.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Chest.GetComponent<Item>().Attack+" ATK\n "+Inventory_Chest.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Chest.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Chest.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Chest.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Chest.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Chest.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Chest.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Chest.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Chest.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Chest.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(600,96,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(600,96,64,64),"Chest");
		}
		
		GUI.DrawTexture(new Rect(600,160,64,64), Icon_null);
		if(Inventory_Legs)
		{
			GUI.DrawTexture(new Rect(600,160,64,64), Inventory_Legs.GetComponent<Item>().Icon);
			if(new Rect(InventoryWindowRect.xMin+600,Screen.height-InventoryWindowRect.yMin-96-(2*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Legs.GetComponent<Item>().itemName+"\nx"+Inventory_Legs.GetComponent<Item>().Amount+"\n\n "+Inventory_Legs.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Legs.GetComponent<Item>().Attack+" ATK\n "+Inventory_Legs.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Legs.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Legs.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Legs.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Legs.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Legs.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Legs.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Legs.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Legs.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Legs.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(600,160,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(600,160,64,64),"Legging");
		}
		
		GUI.DrawTexture(new Rect(600,224,64,64), Icon_null);
		if(Inventory_Boots)
		{
			GUI.DrawTexture(new Rect(600,224,64,64), Inventory_Boots.GetComponent<Item>().Icon);
			if(new Rect(InventoryWindowRect.xMin+600,Screen.height-InventoryWindowRect.yMin-96-(3*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Boots.GetComponent<Item>().itemName+"\nx"+Inventory_Boots.GetComponent<Item>().Amount+"\n\n "+Inventory_Boots.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Boots.GetComponent<Item>().Attack+" ATK\n "+Inventory_Boots.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Boots.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Boots.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Boots.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Boots.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Boots.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Boots.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Boots.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Boots.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Boots.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(600,224,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(600,224,64,64),"Boots");
		}
		
		GUI.DrawTexture(new Rect(536,96,64,64), Icon_null);
		if(Inventory_Weapon)
		{
			GUI.DrawTexture(new Rect(536,96,64,64), Inventory_Weapon.GetComponent<Item>().Icon);
			// Weapon sits left of Chest at x 536 and shares its row, so it uses the same 2*32
			// offset.
			if(new Rect(InventoryWindowRect.xMin+536,Screen.height-InventoryWindowRect.yMin-96-(2*32),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Weapon.GetComponent<Item>().itemName+"\nx"+Inventory_Weapon.GetComponent<Item>().Amount+"\n\n "+Inventory_Weapon.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Weapon.GetComponent<Item>().Attack+" ATK\n "+Inventory_Weapon.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Weapon.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Weapon.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Weapon.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Weapon.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Weapon.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Weapon.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Weapon.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Weapon.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Weapon.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(536,96,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(536,96,64,64),"Weapon");
		}
		
		GUI.DrawTexture(new Rect(536,32,64,64), Icon_null);
		if(Inventory_Ammo)
		{
			GUI.DrawTexture(new Rect(536,32,64,64), Inventory_Ammo.GetComponent<Item>().Icon);
			// Ammo, like both potion slots, also shows its stack count over the icon.
			GUI.Label(new Rect(536,32,64,64), "x"+Inventory_Ammo.GetComponent<Item>().Amount);
			if(new Rect(InventoryWindowRect.xMin+536,Screen.height-InventoryWindowRect.yMin-96,64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Ammo.GetComponent<Item>().itemName+"\nx"+Inventory_Ammo.GetComponent<Item>().Amount+"\n\n "+Inventory_Ammo.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Ammo.GetComponent<Item>().Attack+" ATK\n "+Inventory_Ammo.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Ammo.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Ammo.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Ammo.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Ammo.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Ammo.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Ammo.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Ammo.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Ammo.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Ammo.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(536,32,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(536,32,64,64),"Ammo.");
		}
		
		GUI.DrawTexture(new Rect(664,96,64,64), Icon_null);
		if(Inventory_Shield)
		{
			GUI.DrawTexture(new Rect(664,96,64,64), Inventory_Shield.GetComponent<Item>().Icon);
			
			if(new Rect(InventoryWindowRect.xMin+664,Screen.height-InventoryWindowRect.yMin-96-(2*32),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Shield.GetComponent<Item>().itemName+"\nx"+Inventory_Shield.GetComponent<Item>().Amount+"\n\n "+Inventory_Shield.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Shield.GetComponent<Item>().Attack+" ATK\n "+Inventory_Shield.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Shield.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Shield.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Shield.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Shield.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Shield.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Shield.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Shield.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Shield.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Shield.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(664,96,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(664,96,64,64),"Shield");
		}
		
		GUI.DrawTexture(new Rect(664,160,64,64), Icon_null);
		if(Inventory_Clothes_Chest)
		{
			GUI.DrawTexture(new Rect(664,160,64,64), Inventory_Clothes_Chest.GetComponent<Item>().Icon);
			
			if(new Rect(InventoryWindowRect.xMin+664,Screen.height-InventoryWindowRect.yMin-96-(2*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Clothes_Chest.GetComponent<Item>().itemName+"\nx"+Inventory_Clothes_Chest.GetComponent<Item>().Amount+"\n\n "+Inventory_Clothes_Chest.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Clothes_Chest.GetComponent<Item>().Attack+" ATK\n "+Inventory_Clothes_Chest.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Clothes_Chest.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Clothes_Chest.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(664,160,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(664,160,64,64),"Clothing");
		}
		
		GUI.DrawTexture(new Rect(536,160,64,64), Icon_null);
		if(Inventory_Ring)
		{
			GUI.DrawTexture(new Rect(536,160,64,64), Inventory_Ring.GetComponent<Item>().Icon);
			
			if(new Rect(InventoryWindowRect.xMin+536,Screen.height-InventoryWindowRect.yMin-96-(2*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_Ring.GetComponent<Item>().itemName+"\nx"+Inventory_Ring.GetComponent<Item>().Amount+"\n\n "+Inventory_Ring.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_Ring.GetComponent<Item>().Attack+" ATK\n "+Inventory_Ring.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_Ring.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_Ring.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_Ring.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_Ring.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_Ring.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_Ring.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_Ring.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_Ring.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_Ring.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(536,160,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(536,160,64,64),"Ring");
		}
		
		GUI.DrawTexture(new Rect(536,224,64,64), Icon_null);
		if(Inventory_HealthPotion)
		{
			GUI.DrawTexture(new Rect(536,224,64,64), Inventory_HealthPotion.GetComponent<Item>().Icon);
			// The count label is 304 px wide, wider than the 64 px cell, so long counts extend
			// sideways rather than wrapping.
			GUI.Label(new Rect(536,224,304,32), "x"+Inventory_HealthPotion.GetComponent<Item>().Amount);
			if(new Rect(InventoryWindowRect.xMin+536,Screen.height-InventoryWindowRect.yMin-96-(3*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_HealthPotion.GetComponent<Item>().itemName+"\nx"+Inventory_HealthPotion.GetComponent<Item>().Amount+"\n\n "+Inventory_HealthPotion.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_HealthPotion.GetComponent<Item>().Attack+" ATK\n "+Inventory_HealthPotion.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_HealthPotion.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_HealthPotion.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_HealthPotion.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_HealthPotion.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_HealthPotion.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_HealthPotion.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_HealthPotion.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_HealthPotion.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_HealthPotion.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(536,224,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(536,224,64,64),"Potion 1");
		}
		GUI.DrawTexture(new Rect(664,224,64,64), Icon_null);
		if(Inventory_ManaPotion)
		{
			GUI.DrawTexture(new Rect(664,224,64,64), Inventory_ManaPotion.GetComponent<Item>().Icon);
			GUI.Label(new Rect(664,224,304,32), "x"+Inventory_ManaPotion.GetComponent<Item>().Amount);
			if(new Rect(InventoryWindowRect.xMin+664,Screen.height-InventoryWindowRect.yMin-96-(3*64),64,64).Contains(Input.mousePosition)){
			
			GUI.tooltip=Inventory_ManaPotion.GetComponent<Item>().itemName+"\nx"+Inventory_ManaPotion.GetComponent<Item>().Amount+"\n\n "+Inventory_ManaPotion.GetComponent<Item>().ArmorAmount+" AR\n "+Inventory_ManaPotion.GetComponent<Item>().Attack+" ATK\n "+Inventory_ManaPotion.GetComponent<Item>().bowAttack+" BOW\n "+Inventory_ManaPotion.GetComponent<Item>().stat_attackSpeed+" SPD\n "+Inventory_ManaPotion.GetComponent<Item>().stat_attackSpeed_inc+" ATK SPD INC\n "+Inventory_ManaPotion.GetComponent<Item>().stat_intelligence+" INT\n "+Inventory_ManaPotion.GetComponent<Item>().stat_spirituality+" SPI\n "+Inventory_ManaPotion.GetComponent<Item>().stat_charisma+" CHA\n "+Inventory_ManaPotion.GetComponent<Item>().stat_wisdom+" WIS\n "+Inventory_ManaPotion.GetComponent<Item>().stat_dexterity+" DEX\n "+Inventory_ManaPotion.GetComponent<Item>().stat_stamina+" STA\n "+Inventory_ManaPotion.GetComponent<Item>().itemDescription;
			
			GUI.DrawTexture(new Rect(664,224,64,64), Icon_select);}
		}else{
			GUI.Label(new Rect(664,224,64,64),"Potion 2");
		}
		
		// Fills 128 px at a full level: with experience 50 and ExperienceNextLevel 200 it gives
		// 128*50/200 = 32 px. If both fields are integers, the division truncates before the
		// result becomes a float.
		float xpBarWidth=(128*experience)/ExperienceNextLevel;
		
		// The middle stats column sits at x 370, between the grid panel (ending at 368) and the
		// equipment panel (starting at 530).
		GUI.Box(new Rect(16+354,16,160,InventoryWindowRect.height-96), "");
		
		// Rows step 16 px: row k sits at y 16+(k*16+16), so the name is at 32, Level at 48, Gold
		// at 64, and so on down to WIS at 240. Values are drawn 64 px right of their labels, or 96
		// px for gold.
		GUI.Label(new Rect(16+370,16+16,192,32), ""+playerName+" : ");
		GUI.Label(new Rect(16+370,16+(1*16+16),192,32), "Level "+level);
		GUI.Label(new Rect(16+370,16+(2*16+16),256,22), "Gold: ");
		
		GUI.Label(new Rect(16+370+96,16+(2*16+16),256,22), ""+coins);
		
		GUI.Label(new Rect(16+370,16+(3*16+16),192,64),"ATK: ");
		// Attack and bow lines join power and speed as power/speed with an "s" suffix.
		GUI.Label(new Rect(16+370+64,16+(3*16+16),192,64),""+stat_attackPower.ToString()+"/"+stat_attackSpeed+"s");
		
		GUI.Label(new Rect(16+370,16+(4*16+16),192,64),"BOW: ");
		GUI.Label(new Rect(16+370+64,16+(4*16+16),192,64),""+stat_bowPower.ToString()+"/"+stat_bowSpeed+"s");
		
		GUI.Label(new Rect(16+370,16+(5*16+16),192,64),"HP:");
		// Current health, mana and stamina are rounded for display; the maxima are shown as
		// stored.
		GUI.Label(new Rect(16+370+64,16+(5*16+16),192,64),""+Mathf.RoundToInt(health)+"/"+healthMax);
		
		GUI.Label(new Rect(16+370,16+(6*16+16),192,64),"MP:");
		GUI.Label(new Rect(16+370+64,16+(6*16+16),192,64),""+Mathf.RoundToInt(mana)+"/"+manaMax);
		
		GUI.Label(new Rect(16+370,16+(7*16+16),192,64),"SP:");
		GUI.Label(new Rect(16+370+64,16+(7*16+16),192,64),""+Mathf.RoundToInt(stat_stamina_current)+"/"+stat_stamina);
		
		
		GUI.Label(new Rect(16+370,16+(8*16+16),192,64),"STR: ");
		GUI.Label(new Rect(16+370+64,16+(8*16+16),192,64),""+stat_strength.ToString());
		
		GUI.Label(new Rect(16+370,16+(9*16+16),192,64),"DEX: ");
		GUI.Label(new Rect(16+370+64,16+(9*16+16),192,64),""+stat_dexterity.ToString());
		
		GUI.Label(new Rect(16+370,16+(10*16+16),192,64),"INT: ");
		GUI.Label(new Rect(16+370+64,16+(10*16+16),192,64),""+stat_intelligence.ToString());
		
		GUI.Label(new Rect(16+370,16+(11*16+16),192,64),"SPI: ");
		GUI.Label(new Rect(16+370+64,16+(11*16+16),192,64),""+stat_spirituality.ToString());
		
		GUI.Label(new Rect(16+370,16+(12*16+16),192,64),"CHA: ");
		GUI.Label(new Rect(16+370+64,16+(12*16+16),192,64),""+stat_charisma.ToString());
		
		GUI.Label(new Rect(16+370,16+(13*16+16),192,64),"WIS: ");
		GUI.Label(new Rect(16+370+64,16+(13*16+16),192,64),""+stat_wisdom.ToString());
		
		// The XP bar sits at y 272, below the stat rows. Its 128x10 box frame starts one pixel
		// left of the fill, and the fill width is xpBarWidth from above.
		GUI.Box(new Rect(16+369,16+(16*16),128,10), "");
		GUI.DrawTexture(new Rect(16+370,16+(16*16),xpBarWidth,8),img_xpBar);
		GUI.Label(new Rect(16+370,16+(17*16),128,22), "XP: "+Mathf.RoundToInt(experience)+"/"+ExperienceNextLevel);
		
		// The Close button sits at the bottom-left, 48 px above the window's bottom edge.
		if(GUI.Button(new Rect(16,InventoryWindowRect.height-48,96,32),"Close")){
			// Unpausing happens only if the window was still flagged open. The flag is cleared and
			// the negative sound played in either case, so with the flag set, Play is called twice
			// in one click.
			if(Inventory_WindowOpen)
			{
				audio.clip=soundFX_Menu_Negative;
				audio.Play();
				bPausedGame=false;
			}
		
		
			Inventory_WindowOpen=false;audio.clip=soundFX_Menu_Negative;
			audio.Play();
			
		 }
		// Quick Load hands off to SaveControls.LoadSaveGame without closing the window or changing
		// the pause state here.
		if(GUI.Button(new Rect(256,InventoryWindowRect.height-48,96,32),"Quick Load")){
			SaveControls.LoadSaveGame();
		}
		
		// Converts the mouse position to window-local coordinates, shifted 48 px right so the
		// popup does not sit under the cursor. y is flipped because Input.mousePosition counts up
		// from the bottom.
		float tooltip_x=Input.mousePosition.x-InventoryWindowRect.x+48;
		float tooltip_y=Screen.height-Input.mousePosition.y-InventoryWindowRect.y;
		
		// Handled last, so the popup is drawn after, and therefore above, every other control in
		// the window.
		if(!string.IsNullOrEmpty(GUI.tooltip))
		{
			// Pulls the 256x320 popup back inside the window. With width 800 and a local x of 700,
			// tooltip_x is 748; 748+256 = 1004 exceeds 800, so x becomes 544. The next line does
			// the same for y against the height, using 320.
			if(tooltip_x+256<=InventoryWindowRect.width){}else{tooltip_x=InventoryWindowRect.width-256;}
			if(tooltip_y+320<=InventoryWindowRect.height){}else{tooltip_y=InventoryWindowRect.height-320;}
			GUI.Box(new Rect(tooltip_x,tooltip_y,256,320), "");
			
			// The text is inset 16 px from the box's left and top edges, with a 224x288 label
			// inside the 256x320 box.
			GUI.Label(new Rect(tooltip_x+16,tooltip_y+16,224,288), GUI.tooltip);
		}
		
		
	}
}
