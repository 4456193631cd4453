/*
 * Saves the player's state to PlayerPrefs and restores it after each scene load. SaveGame clears
 * every pref, then reads the Controls component on this object and writes the scene index, rounded
 * position, level, stats, maximum health and mana, name, hair, portrait index, one key per owned
 * item or spell, and each equipped slot. OnLevelWasLoaded reads those keys back, using defaults
 * where a value reads as zero or too low. It rebuilds the inventory and spell book from Resources
 * prefabs, then sets LevelLoaded. MovePlayerToSaveSpot waits for that flag before moving the
 * avatar it found by name.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class SaveController : MonoBehaviour {

public float PlayersCurrentZone;
public GameObject ThePlayer;
public bool LevelLoaded;
public GameObject[] SpellBook;
/// <summary>
/// Hair prefabs are searched by item name when loading, so the saved hair only comes back if its
/// prefab is in this array.
/// </summary>
public GameObject[] HairChoices;
/// <summary>
/// The portrait is saved as an index into this array, so reordering it changes which portrait a
/// saved game loads.
/// </summary>
public Texture2D[] PortraitChoices;
public int[] EquippedSlots; 
/// <summary>
/// Holds the most recent instance made during loading and is overwritten on each loop pass.
/// </summary>
public GameObject ObjectClone;
public virtual  void Start (){
	ThePlayer=GameObject.Find("AvatarContainer");
}

public virtual  void Update (){
}

public virtual  void LoadSaveGame (){
	// The zone is stored as a float and cast back to a scene index. With no save, GetFloat returns
	// 0, so scene 0 loads, and OnLevelWasLoaded skips that scene.
	Application.LoadLevel(((int)(PlayerPrefs.GetFloat("Zone"))));
}

/// <summary>
/// DeleteAll runs first so that items or spells no longer held leave no key behind. Loading reads a
/// missing key as 0 and treats it as not owned.
/// </summary>
public virtual  void SaveGame (){
	//Destroy old pref
	PlayerPrefs.DeleteAll();
	
	//Save zone
	PlayerPrefs.SetFloat("Zone", UnityScript.Lang.UnityBuiltins.parseFloat(Application.loadedLevel));
	//Save Player data
	if(GetComponent<Controls>())//if this exists
	{
			//Save Zone info
			PlayerPrefs.SetFloat("Zone",UnityScript.Lang.UnityBuiltins.parseFloat(Application.loadedLevel));
			//Save Player Location info
			PlayerPrefs.SetFloat("LocationX",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(transform.position.x)));
			// Coordinates are rounded to whole units, so x = 12.6 is stored as 13 and the restored
			// spot can be off by up to half a unit per axis.
			PlayerPrefs.SetFloat("LocationY",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(transform.position.y)));
			PlayerPrefs.SetFloat("LocationZ",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(transform.position.z)));
		
			//Save Player Class Info (Core)
			PlayerPrefs.SetFloat("PlayerLevel",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().level));
			//Save Player Stats
			PlayerPrefs.SetFloat("Strength",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_strength));
			PlayerPrefs.SetFloat("Dexterity",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_dexterity));
			PlayerPrefs.SetFloat("Stamina",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_stamina));
			PlayerPrefs.SetFloat("Wisdom",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_wisdom));
			PlayerPrefs.SetFloat("Intelligence",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_intelligence));
			PlayerPrefs.SetFloat("Charisma",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_charisma));
			PlayerPrefs.SetFloat("Spirituality",UnityScript.Lang.UnityBuiltins.parseFloat(GetComponent<Controls>().stat_spirituality));
			
			//Save Player Attributes
			PlayerPrefs.SetFloat("PlayerHealth",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(GetComponent<Controls>().healthMax)));
			// Only the maxima are saved. Loading uses them for both current and maximum values, so
			// the player comes back at full health and mana.
			PlayerPrefs.SetFloat("PlayerMana",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(GetComponent<Controls>().manaMax)));
			PlayerPrefs.SetFloat("StatPoints",UnityScript.Lang.UnityBuiltins.parseFloat(Mathf.RoundToInt(GetComponent<Controls>().StatPoints)));
			
			//Save Player Name
			PlayerPrefs.SetString("PlayerName",GetComponent<Controls>().playerName);
			
			//Save Player Appearance
			PlayerPrefs.SetString("Hair",GetComponent<Controls>().HairObject.GetComponent<Item>().itemName);
			// The hair colour is stored as four separate floats and written back onto HairColor
			// when the hair prefab is found during loading.
			PlayerPrefs.SetFloat("Hair_Alpha",GetComponent<Controls>().HairColor.a);
			PlayerPrefs.SetFloat("Hair_Red",GetComponent<Controls>().HairColor.r);
			PlayerPrefs.SetFloat("Hair_Green",GetComponent<Controls>().HairColor.g);
			PlayerPrefs.SetFloat("Hair_Blue",GetComponent<Controls>().HairColor.b);
			
			// Clearing this flag makes the next MovePlayerToSaveSpot use the Location keys written
			// above.
			PlayerPrefs.SetInt("LoadCustomLocation",0);
		
			for (var i = 0; i < PortraitChoices.Length; i++)
			{
					// If no entry matches, the Portrait key is never written and loading reads 0,
					// which picks the first portrait.
					if(PortraitChoices[i]==GetComponent<Controls>().PlayerPortrait)
					PlayerPrefs.SetInt("Portrait",i);
			}
			
			//Save Player Items
			for (var a = 0; a < GetComponent<Controls>().Inventory.Length; a++)
			{   
				if(GetComponent<Controls>().Inventory[a]!=null)
				{
				   // The item's amount is stored under its name. An equipped item also stores its
				   // name under its slot followed by "_Slot", and loading checks that key to
				   // re-equip it.
				   PlayerPrefs.SetInt(GetComponent<Controls>().Inventory[a].GetComponent<Item>().itemName,GetComponent<Controls>().Inventory[a].GetComponent<Item>().Amount);
				   if(GetComponent<Controls>().Inventory[a].GetComponent<Item>().bEquipped)
					PlayerPrefs.SetString(GetComponent<Controls>().Inventory[a].GetComponent<Item>().Slot+"_Slot",GetComponent<Controls>().Inventory[a].GetComponent<Item>().itemName);
				}
			}
			//Save Spell Book
			for (var h = 0; h < GetComponent<Controls>().SpellBook.Length; h++)
			{   
				if(GetComponent<Controls>().SpellBook[h]!=null)
				{
				   // Spells only need to be present, so 1 is enough, because loading checks for a
				   // value above 0.
				   PlayerPrefs.SetInt(GetComponent<Controls>().SpellBook[h].GetComponent<Spell>().SpellName,1);
				}
			}
			
			
	}
}

public virtual  void OnLevelWasLoaded (int level){//load the Player Header in this level

	// Scene index 0 is skipped, so no player data is applied there and LevelLoaded is not set.
	if (Application.loadedLevel == 0)//if main menu
	return;//end the load function
	// Every prefab in the folder is instantiated below and then kept or destroyed, so the loading
	// work grows with the whole catalogue rather than with the inventory size.
	Object[] ItemArray=Resources.LoadAll("Items"); //load all the Item into the level
	Object[] SpellArray=Resources.LoadAll("Spells");//load all the Spells into the level
	Debug.Log("SAVE ITEM LENGTH:"+ItemArray.Length);
	ThePlayer=GameObject.Find("AvatarContainer");
	
	
	
	//Load Player Name
	if(!string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerName")))
	GetComponent<Controls>().playerName=PlayerPrefs.GetString("PlayerName");
	
	//Load StatPoints
	if((PlayerPrefs.GetFloat("StatPoints")!=0))
	GetComponent<Controls>().StatPoints=((int)(PlayerPrefs.GetFloat("StatPoints")));
	
	
	//Load Player Class Info
	if(PlayerPrefs.GetFloat("PlayerLevel")>=1)
	GetComponent<Controls>().level=((int)(PlayerPrefs.GetFloat("PlayerLevel")));
	else
	GetComponent<Controls>().level=1;
	
	// Values below 75 are raised to 75. A saved 60 loads as 75, and a missing key reads 0 and also
	// loads as 75.
	if(PlayerPrefs.GetFloat("PlayerMana")>=75)
	GetComponent<Controls>().mana=(PlayerPrefs.GetFloat("PlayerMana"));
	else
	GetComponent<Controls>().mana=75;
		
	if(PlayerPrefs.GetFloat("PlayerHealth")>=75)
	GetComponent<Controls>().health=(PlayerPrefs.GetFloat("PlayerHealth"));
	else
	GetComponent<Controls>().health=75;
		
	if(PlayerPrefs.GetFloat("PlayerHealth")>=75)
	GetComponent<Controls>().healthMax=((int)(PlayerPrefs.GetFloat("PlayerHealth")));
	else
	GetComponent<Controls>().healthMax=75;
		
	if(PlayerPrefs.GetFloat("PlayerMana")>=75)
	GetComponent<Controls>().manaMax=((int)(PlayerPrefs.GetFloat("PlayerMana")));
	else
	GetComponent<Controls>().manaMax=75;
		
	//Load Player Stats
	if(PlayerPrefs.GetFloat("Strength")==0)
	GetComponent<Controls>().stat_strength=1;
	else
	GetComponent<Controls>().stat_strength=((int)(PlayerPrefs.GetFloat("Strength")));
	
	if(PlayerPrefs.GetFloat("Dexterity")==0)
	GetComponent<Controls>().stat_dexterity=1;
	else
	GetComponent<Controls>().stat_dexterity=((int)(PlayerPrefs.GetFloat("Dexterity")));
	
	if(PlayerPrefs.GetFloat("Stamina")==0)
	GetComponent<Controls>().stat_stamina=75;
	else
	GetComponent<Controls>().stat_stamina=((int)(PlayerPrefs.GetFloat("Stamina")));
	
	if(PlayerPrefs.GetFloat("Wisdom")==0)
	GetComponent<Controls>().stat_wisdom=1;
	else
	GetComponent<Controls>().stat_wisdom=((int)(PlayerPrefs.GetFloat("Wisdom")));
	
	if(PlayerPrefs.GetFloat("Intelligence")==0)
	GetComponent<Controls>().stat_intelligence=1;
	else
	GetComponent<Controls>().stat_intelligence=((int)(PlayerPrefs.GetFloat("Intelligence")));
	
	if(PlayerPrefs.GetFloat("Charisma")==0)
	GetComponent<Controls>().stat_charisma=1;
	else
	GetComponent<Controls>().stat_charisma=((int)(PlayerPrefs.GetFloat("Charisma")));
	
	if(PlayerPrefs.GetFloat("Spirituality")==0)
	GetComponent<Controls>().stat_spirituality=1;
	else
	GetComponent<Controls>().stat_spirituality=((int)(PlayerPrefs.GetFloat("Spirituality")));
	
	//Load Player Items
	for(var i = 0; i<ItemArray.Length;i++)//for all the items
	if(ItemArray[i])
	{
		// Each clone is placed at this object's position and kept only when its saved amount is
		// above 0.
		ObjectClone=(Instantiate(ItemArray[i], transform.position, transform.rotation) as GameObject);
		if(PlayerPrefs.GetInt(ObjectClone.GetComponent<Item>().itemName)>0)//if we have one
		{
		ObjectClone.GetComponent<Item>().Amount=PlayerPrefs.GetInt(ObjectClone.GetComponent<Item>().itemName);//with the saved amount
		GetComponent<Controls>().InventoryAdd(ObjectClone);//add it to the inventory
		// The item is equipped only after InventoryAdd, and only when its slot key holds this
		// item's name.
		if(PlayerPrefs.GetString(ObjectClone.GetComponent<Item>().Slot+"_Slot")==ObjectClone.GetComponent<Item>().itemName)//equip it if it was saved in its slot
		ObjectClone.GetComponent<Item>().Equip();
		}
		else
		Destroy(ObjectClone);//delete it if we don't have it
	}
	//Load Spell Book
	for(var s = 0; s<SpellArray.Length;s++)//for all the Spell
	if(SpellArray[s])
	{
		// Spell clones are destroyed when the spell is not owned.
		ObjectClone= Instantiate(SpellArray[s], transform.position, transform.rotation) as GameObject;
		if(ObjectClone.GetComponent<Spell>())
		if(PlayerPrefs.GetInt(ObjectClone.GetComponent<Spell>().SpellName)>0)//if we have one
		GetComponent<Controls>().SpellAdd(ObjectClone);//add it to the spell book
		else
		Destroy(ObjectClone);//delete it if we don't have it
	}
	
	
	//Load Player Appearance
	for (var i = 0; i < HairChoices.Length; i++)
	{
		// The saved Hair string is compared with each prefab's itemName. On a match a new instance
		// becomes the HairObject, and the saved colour is then applied.
		if(HairChoices[i])
		if((PlayerPrefs.GetString("Hair")==HairChoices[i].GetComponent<Item>().itemName))//load the hair from the hair array
		{
			ObjectClone=(Instantiate(HairChoices[i], transform.position, transform.rotation) as GameObject);
			GetComponent<Controls>().HairObject=ObjectClone;
			// Items are loaded before hair, so a head item that was re-equipped above keeps the
			// hair from being equipped.
			if(!GetComponent<Controls>().Inventory_Head)//only wear the hair when nothing is on the head
			GetComponent<Controls>().HairObject.GetComponent<Item>().Equip();//equip it on the player
			
			GetComponent<Controls>().HairColor.a=PlayerPrefs.GetFloat("Hair_Alpha");
			GetComponent<Controls>().HairColor.r=PlayerPrefs.GetFloat("Hair_Red");
			GetComponent<Controls>().HairColor.g=PlayerPrefs.GetFloat("Hair_Green");
			GetComponent<Controls>().HairColor.b=PlayerPrefs.GetFloat("Hair_Blue");
		}
	}
		
	//Load Player Portrait
	for (var i = 0; i < PortraitChoices.Length; i++)
	{
		// An index that matches no entry leaves the current portrait unchanged.
		if(PortraitChoices[i])
		if(PlayerPrefs.GetInt("Portrait")==i)//then load the portrait
		GetComponent<Controls>().PlayerPortrait=PortraitChoices[i];
	}
	// This is set last so that MovePlayerToSaveSpot moves the player only after all the data above
	// has been applied.
	LevelLoaded=true;//set the bool
}



public virtual  IEnumerator MovePlayerToSaveSpot (){
// Checks once per frame until OnLevelWasLoaded has finished.
while(!LevelLoaded)
yield return null;
if(LevelLoaded)
	if(PlayerPrefs.GetInt("LoadCustomLocation")!=0)
	{
	
	Debug.Log("yay");
	
	Vector3 customPosition=ThePlayer.transform.position;
	customPosition.x=PlayerPrefs.GetFloat("CustomLocationX");
	customPosition.y=PlayerPrefs.GetFloat("CustomLocationY");
	customPosition.z=PlayerPrefs.GetFloat("CustomLocationZ");
	ThePlayer.transform.position=customPosition;
	
	PlayerPrefs.SetInt("LoadCustomLocation",0);
	}
	else
	{
	// Starts from the current position and overwrites all three axes with the saved, rounded
	// coordinates.
	Vector3 savedPosition=ThePlayer.transform.position;
	savedPosition.x=PlayerPrefs.GetFloat("LocationX");
	savedPosition.y=PlayerPrefs.GetFloat("LocationY");
	savedPosition.z=PlayerPrefs.GetFloat("LocationZ");
	ThePlayer.transform.position=savedPosition;
	}
}

public virtual  void Main (){
}
}
