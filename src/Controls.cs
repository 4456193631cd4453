/*
 * Holds the player character's state as one Unity component: vitals, stats, skills, reagent
 * counters, equipment slots, spell and item arrays, HUD textures, styles, sounds and window
 * rectangles, most of them set in the Inspector. Start runs once before the first frame. It clones
 * the hair and the first three quick-spell prefabs, centres every window on the current screen,
 * restores level and position from PlayerPrefs and derives the experience threshold. The other
 * methods let callers learn spells and add or remove inventory items by matching SpellName or
 * itemName strings. They grow the SpellBook and Inventory arrays by reassigning the array that
 * AddArrays returns, and they report results through the DrawStatusUpdate and CenterScreenMessage
 * coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class Controls : MonoBehaviour {
	
	//Core Settings
	public bool     	bShowHud				= true;
	public string   	playerName;
	public int      	coins;
	public float    	health 					= 100;
	public	int     	healthMax				= 100;
	public float    	mana 					= 100;
	public	int     	manaMax					= 100;
	public float    	experience 				= 1;
	/// <summary>
	/// Recomputed from level at the end of Start, so an Inspector value here is overwritten on
	/// play.
	/// </summary>
	public	int     	ExperienceNextLevel 	= 1;
    public int      	StatPoints				= 0;
    public int      	lastDamage				= 0;
    public int      	lastDamageTime			= 0;
    public GameObject[] ActiveSpellBuffs;
    public int      	level					= 1;
	public int      	armorAmount				= 1;
	public bool     	bFreezeControls			= false;
	public bool     	bAttacking				= false;
	public bool    		bBlockAttack			= false;
    public GameObject   MapCam;
    public int      	MapToggleCount			= 0;
    public bool			miniMapToggle			= false;
    

	//MapCamera position and Size
	private	int			CameraScroll_OrthoSize		= 10; 
	private	int			orthographicSizeMin			= 1;
	private	int			orthographicSizeMax			= 40;
	
	//Camera Settings
    private float		camOrthoSize;
	private float		camOrthoSizeMax;
	private float		camOrthoSizeMin;

	//Attacking
	public float		LastAttackTime 				= 0;
    public bool			bOpenedContainer			= false;

    public Texture2D	PlayerPortrait;
    //Lockpicking
    public int          LockPicks					= 0;

    //Reagents
    public int Reagent_Pearl		= 0;
    /// <summary>
    /// Each reagent counter rises by a fixed 10 per pickup in InventoryAdd, whatever the picked-up
    /// item's Amount. It is kept apart from the matching Inventory stack, which ReagentSubtract
    /// decrements instead.
    /// </summary>
    public int Reagent_Honey		= 0;
    public int Reagent_Agrimony		= 0;
    public int Reagent_Eggs			= 0;
    public int Reagent_Allspice		= 0;
    public int Reagent_Dirt			= 0;
    public int Reagent_Teeth		= 0;
    public int Reagent_Lodestone	= 0;
    public int Reagent_ValerianRoot = 0;

    //Death
    public GameObject GraveStone    = null;
    public bool bPausedGame			= false;

    //Monster Info
    public GameObject LastMonsterAttacked;
    public float LastMonsterAttacked_Time;

    //Center Screen Alert
    public string CenterScreenLog;
    private int CenterScreenLog_lineCount = 0;

    //Selected Spell
    private GameObject SpellBook_selectedSpell                = null;
    public Vector2 ConsoleScrollPosition = Vector2.zero;
    private bool bConsoleActive          = false;//Toggle Console 

    //On Screen Activate Message
    public string NotifyActivate_ScreenMessage;

    //Boss Variables
    public bool Boss1Dead = false;
    public bool Boss2Dead = false;
    public bool Boss3Dead = false;

    //Save Controls
    public SaveController SaveControls = null;

    //Attachment Objects
    public GameObject HeadAttachment;
    public GameObject ClothingAttachment;
    public GameObject WeaponAttachment;

    //Attachment Objects
    public CharacterController  controller;
    /// <summary>
    /// Start reads the MeshRenderer from this object, so it must be assigned before play or Start
    /// throws before the windows and level are set up.
    /// </summary>
    public GameObject           meshObject;
    public MeshRenderer         meshRenderer;
    public TextureAnimation1x2  spriteAnimator;
    public GameObject           rightCollider;
    public GameObject           leftCollider;
    public GameObject           upCollider;
    public GameObject           downCollider;
    private float               lastMaterialDumpTime;
    
    
    //Attachment Materials
    public Material             material_attack_up;
    public Material             material_attack_forward;
    public Material             material_attack_side;
    public Material             material_walk_right;
    public Material             material_walk_forward;
    public Material             material_walk_backward;
    public Material             material_idle_backward;
    public Material             material_idle_right;
    public Material             material_idle_forward;
    public Material             material_bowShoot_right;
    public Material             material_spellCast;
	public Material             material_dead;
	
	//Motion Controls
	public string   lastMoveKey                     = "right";
    public float    speed                           = 6.0f;
    private float   gravity                         = 200.0f;

    //Skills
    public float skill_acrobatics                   = 0;
    public float skill_alchemy                      = 0;
    public float skill_archery                      = 0;
    public float skill_athletics                    = 0;
    public float skill_bartering                    = 0;
    public float skill_lockpicking                  = 0;
    public float skill_pickpocket                   = 0;
    public float skill_1hswords                     = 0;
    public float skill_2hswords                     = 0;
    public float skill_1hmaces                      = 0;
    public float skill_2hmaces                      = 0;
    public float skill_polearms                     = 0;
    public float skill_fencing                      = 0;
    public float skill_axes                         = 0;
    public float skill_unarmed                      = 0;
    public float skill_healingMagic                 = 0;
    public float skill_destructionMagic             = 0;
    public float skill_summoningMagic               = 0;
    public float skill_alterationMagic              = 0;
    public float skill_enchantingMagic              = 0;
    public float skill_illusionMagic                = 0;
    public float skill_teleportationMagic           = 0;
    public float skill_geomancy                     = 0;
    public float skill_chronomancy                  = 0;
    public float skill_Harvesting                   = 0;
    public float skill_Mining                       = 0;
    public float skill_Lumberjacking                = 0;
    public float skill_Sleeping                     = 0;
    public float skill_Eating                       = 0;
    public float skill_handyCraft                   = 0;
    public float skill_culinary                     = 0;
    public float skill_blacksmith                   = 0;

    //Stats
    public float stat_attackPower                   = 1;
    public float stat_bowPower                      = 1;
    public float stat_attackSpeed                   = 1;
    public float stat_attackSpeed_inc               = 0;
    public float stat_bowSpeed                      = 1;
    public int stat_strength                        = 1;
    public int stat_intelligence                    = 1;
    public int stat_spirituality                    = 1;
    public int stat_charisma                        = 1;
    public int stat_wisdom                          = 1;
    public int stat_dexterity                       = 1;
    public int stat_stamina                         = 1;
    public float stat_stamina_current               = 0;
    public int stat_resist_fire                     = 1;
    public int stat_resist_water                    = 1;
    public int stat_resist_earth                    = 1;
    public int stat_resist_air                      = 1;



    //Last Action Times
	public float	LastBowAttackTime				= 0;
	public float	LastItemConsumeTime				= 0;

	//other
	public bool 	damageTicking					= false;
    public GameObject projectile;
	public GameObject Explosion;
	public GameObject MagicBolt;
	
	//HUD
	public Texture2D	img_Cursor;
    public Texture2D    img_healthBar;
    public Texture2D	img_manaBar;
    public Texture2D	img_xpBar;
    public Texture2D	img_hpMpBarFrame;
    public Texture2D	img_hpMpBarFrame2;
    public Texture2D	img_hpMpBarFrame3;
    public Texture2D	img_hpMpBarFrame4;
    public Texture2D	HUDImage;
	public Texture2D	Icon_Spellbook;
	public Texture2D	Icon_Skills;
	public Texture2D	Icon_Inventory;
	public Texture2D	Icon_Options;
	public Texture2D	Icon_Help;
	public Texture2D	Icon_Map;
	public Texture2D	Icon_null;
    public Texture2D    Icon_heal;
    public Texture2D    Icon_magicSpray;
    public Texture2D    Icon_explosion;
    public Texture2D	Icon_select;
	public Texture2D	ToolTipIcon;
	
	public float			LastHealAmount			= 0;
	public float			LastHealTextDisplayTime	= 0;
	public string			centerScreenMessage;
	
	//HUD GUIStyles (Look)
	public Texture2D HUD_paperDoll;
    public Texture2D HUD_GraveStone;
	public Texture2D HUDTex_Inventorybackground;
    public Texture2D HUDTex_bookbackground;
    public GUIStyle hudStyle_levelUp;
    public GUIStyle hudStyle_levelUpb;
    public GUIStyle hudStyle;
	public GUIStyle hudStyle2;
    public GUIStyle hudStyle2b;
    public GUIStyle hudStyle3;
    public GUIStyle hudStyle3b;
    public GUIStyle hudStyle_enemyName;
    public GUIStyle hudStyle_Console;
	public GUIStyle HealDisplayGUIStyle;
	public GUIStyle DamageDisplayGUIStyle;
    public GUIStyle HealDisplayGUIStyleb;

    //Sound FX
    public AudioClip soundFX_pickupSound;
    public AudioClip soundFX_levelUp;
    public AudioClip soundFX_Die;
    public AudioClip soundFX_Ding;
    public AudioClip soundFX_Bow;
    public AudioClip soundFX_Heal;
    public AudioClip soundFX_Damage;
    public AudioClip soundFX_Sword;
    public AudioClip soundFX_Ressurect;
    public AudioClip soundFX_Menu_Okay;
    public AudioClip soundFX_Menu_Cancel;
    public AudioClip soundFX_Menu_Equip;
    public AudioClip soundFX_Menu_Positive;
    public AudioClip soundFX_Menu_Negative;
    public AudioClip soundFX_Menu_Error;
    //Music
    public AudioClip music_oldMusic;
	public AudioClip music_Death;
	public AudioClip music_Battle;
    public bool      bMusicPlaying_Battle				= false;

    //Mobile Input
    public float xInput                                 = 0;
    public float yInput                                 = 0;

    //FX
    public GameObject FX_damageRecieved;
    public GameObject FX_spellCast;
    public GameObject FX_levelUp;

    //rect for death window
    public Rect deathWindowRect;
	public Rect deathChatRect;
	public Rect deathAnswerRect;
	public GUIStyle deathWindowStyle;
	
	public bool bDead								    = false;
	public GameObject respawnPoint;
	public Camera cam;
    
	//Objects
	public GameObject[] Quests;

	//Options Window
	public bool 	Options_WindowOpen					= false;
	public Rect 	OptionsWindowRect;
	
	//LevelUp Window
	public bool LevelUp_WindowOpen					    = false;
	public Rect LevelUpRect;
	
	//Inventory Screen
    public bool Inventory_WindowOpen                    = false;
    /// <summary>
    /// Slots can be null or hold destroyed objects. Every loop here tests != null, and Unity's
    /// overloaded comparison treats a destroyed GameObject as null too.
    /// </summary>
    public GameObject[] Inventory;
	public Rect InventoryWindowRect;
	public Vector2 InventoryScrollPosition              = Vector2.zero;
    public GUISkin InventorySkin;
	public bool bInventoryViewBagOnly				    = false;
    public GUISkin BookSkin;//Book Screen
    //Inventory Slots
    public GameObject Inventory_Head;
	public GameObject Inventory_Chest;
    public GameObject Inventory_Legs;
    public GameObject Inventory_Boots;
    public GameObject Inventory_Gloves;
    public GameObject Inventory_Weapon;
    public GameObject Inventory_Bow;
    public GameObject Inventory_Ammo;
    public GameObject Inventory_Shield;
    public GameObject Inventory_Ring;
    public GameObject Inventory_Necklace;
    public GameObject Inventory_Clothes_Chest;
    public GameObject Inventory_Clothes_Legs;
    public GameObject Inventory_HealthPotion;
    public GameObject Inventory_ManaPotion;

	//Book
	public bool 		bReading						= false;
    public Rect bookRect;
    public Vector2 BookScrollPosition                   = Vector2.zero;
    public string bookText                              = "";

    //Quickbar Spells
    public Spell QuickSpell;
    public Spell QuickSpell1;
    public Spell QuickSpell2;
    public Spell QuickSpell3;
    public Spell QuickSpell4;
    public Spell QuickSpell5;
    public Spell QuickSpell6;
    public Spell QuickSpell7;
    public Spell QuickSpell8;

    //RecipeBook
	public GameObject[] Recipebook;
	public Vector2 RecipebookScrollPosition         = Vector2.zero;
	public bool Recipebook_windowOpen			    = false;
	public Rect RecipebookRect;
	
	//Spell Screen
	public GameObject[] SpellBook;
    public Vector2 SpellScrollPosition              = Vector2.zero;
	public bool Spellbook_windowOpen			    = false;
	public Rect SpellBookRect;
	
	//Sound Settings
	public float volumeSliderValue;
	
	//Skills Screen
	public Rect SkillsRect;
	public bool Skills_windowOpen					= false;
	public Vector2 SkillsScrollPosition				= Vector2.zero;
	
	//Help Window
	public Rect HelpRect;
	public bool Help_windowOpen						= false;
	public Vector2 HelpScrollPosition				= Vector2.zero;
    public string MainHelpText;

    //Journal
    public string Journal;
    public bool Journal_WindowOpen;
    public Rect JournalWindowRect;
    public Vector2 JournalScrollPosition = Vector2.zero;

    /// <summary>
    /// Starts as a prefab reference. Start overwrites it with the spawned instance, so afterwards
    /// it refers to the scene object.
    /// </summary>
    public GameObject HairObject;
    public Color HairColor;
	
	public void Start()
    {
        // Spawned at the player's position and rotation but not parented to the player, unlike the
        // quick-spell clones further down.
        HairObject          = (GameObject)Instantiate(HairObject, this.transform.position, this.transform.rotation); //Instantiate Hair

        // Fills the head slot only when nothing is equipped there, so a head item already set in
        // the Inspector is kept.
        if (Inventory_Head == null) Inventory_Head = HairObject;//Set Hair As Equiped

        // On a screen 1080 pixels high this gives 54.
        camOrthoSize        = Screen.height / 20.0f; //Start Camera Height

        controller          = (CharacterController)GetComponent(typeof(CharacterController)); //Get Character Controller

        meshRenderer            = (MeshRenderer)meshObject.GetComponent(typeof(MeshRenderer)); //Get Mesh Renderer
        // FindGameObjectWithTag returns null when no active object carries the tag, leaving
        // respawnPoint null.
        respawnPoint            = GameObject.FindGameObjectWithTag("RessurectSpot"); //Get Respawn Point

        //Define Window Layouts
        deathWindowRect         = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        deathChatRect           = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        deathAnswerRect         = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        InventoryWindowRect     = new Rect(Screen.width / 2 - 400, Screen.height / 2 - 208, 800, 416);
        LevelUpRect             = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        HelpRect                = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        SpellBookRect           = new Rect(Screen.width / 2 - 360, Screen.height / 2 - 256, 720, 512);
        RecipebookRect          = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        SkillsRect              = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        OptionsWindowRect       = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        JournalWindowRect       = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        bookRect                = new Rect(Screen.width / 2 - 240, Screen.height / 2 - 208, 480, 416);
        volumeSliderValue       = 1.0f;

        // PlayerPrefs.GetFloat returns 0 for a missing key, so a fresh game reads 0 and the next
        // line raises it to 1. The int cast truncates any fractional stored value.
        level = (int)PlayerPrefs.GetFloat("PlayerLevel");//Set Level      
        if (level < 1) level = 1; //Set level 1 if 0 or less

        // The move runs only when all three saved coordinates are non-zero, so missing keys (read
        // as 0) skip it. When it does run, SaveControls must be assigned or the coroutine call
        // throws.
        if (PlayerPrefs.GetFloat("LocationX") != 0 && PlayerPrefs.GetFloat("LocationY") != 0 && PlayerPrefs.GetFloat("LocationZ") != 0) StartCoroutine(SaveControls.MovePlayerToSaveSpot()); //Move Player To Save Spot

        //Quickbar Spells
        if (QuickSpell1)
        {
            QuickSpell1 = (Spell)Instantiate(QuickSpell1, this.transform.position, this.transform.rotation);
            QuickSpell1.transform.parent = this.transform;
        }
        if (QuickSpell2)
        {
            QuickSpell2 = (Spell)Instantiate(QuickSpell2, this.transform.position, this.transform.rotation);
            QuickSpell2.transform.parent = this.transform;
        }
        if (QuickSpell3)
        {
            QuickSpell3 = (Spell)Instantiate(QuickSpell3, this.transform.position, this.transform.rotation);
            QuickSpell3.transform.parent = this.transform;
        }

        // Runs after the cloning, so QuickSpell refers to the player's clone rather than the
        // prefab.
        if (QuickSpell1) QuickSpell = QuickSpell1;//Default Quickspell

        // Uses the clamped level. Worked values: level 1 gives 0.01 + 16 + 1 = 17.01, truncated to
        // 17. Level 2 gives 0.04 + 64 + 1 = 65.04, giving 65. Level 10 gives 1 + 1600 + 1 = 1602.
        ExperienceNextLevel = (int)(level * level * 0.01f + 16 * level * level + 1);//Experience needed to get to the next level
    }
    /// <summary>
    /// Only stores the text in NotifyActivate_ScreenMessage; this method neither draws nor clears
    /// it.
    /// </summary>
    public void Notify_ActivateButton(string text)
    {
        NotifyActivate_ScreenMessage = text;
    }
	/// <summary>
	/// Returns false and starts a status message if any non-null SpellBook entry has the same
	/// SpellName. Otherwise it appends spellToAdd, announces it and returns true. The argument and
	/// every stored entry need a Spell component, or the SpellName lookup throws. Example: with
	/// "Heal" already in the book, adding another "Heal" object returns false and the book keeps
	/// its length.
	/// </summary>
	public bool SpellAdd(GameObject spellToAdd){
		bool bSpellAlreadyKnown = false;

		foreach (GameObject sp in SpellBook) {//Skip Null Slots

            if (sp != null && sp.GetComponent<Spell>().SpellName == spellToAdd.GetComponent<Spell>().SpellName) {//Check If Spell Already Learned
                StartCoroutine(DrawStatusUpdate("Spell already known.")); //Tell Player
				return false;
			}
		}

		// The loop returns on the first match, so reaching this point means no stored spell shares
		// the name.
		if (!bSpellAlreadyKnown) {
			// The returned array is assigned back to SpellBook, with spellToAdd as its last entry.
			SpellBook = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), SpellBook, new GameObject[]{spellToAdd}); //Add Item
            StartCoroutine(CenterScreenMessage ("Learned " + spellToAdd.GetComponent<Spell>().SpellName));//Alert Player
			return true;
		}else return false;
	}
	/// <summary>
	/// Subtracts amount from every non-null stackable entry whose itemName matches, not only the
	/// first; non-stackable items with that name are left alone. A stack is destroyed only when the
	/// result is exactly 0: 5 minus 3 leaves 2, while 3 minus 3 destroys it. Destroy leaves the
	/// array slot in place, and the null checks then skip it.
	/// </summary>
	public void InventoryRemove(string itemName, int amount){//Remove Stackable Items
		
		foreach (GameObject inItem in Inventory){
			if (inItem != null) if(inItem.GetComponent<Item>().itemName == itemName && inItem.GetComponent<Item>().bStackable) {
				inItem.GetComponent<Item>().Amount = inItem.GetComponent<Item>().Amount - amount;//Reduce Stack By Amount
				if(inItem.GetComponent<Item>().Amount == 0)Destroy(inItem);//Destroy If Stack Is 0
			}
		}
	}
	/// <summary>
	/// Every item passed in must carry an Item component. The "Received" message starts for all
	/// items, gold included. Gold is added to coins and never enters Inventory; every other item is
	/// stacked onto an owned entry or appended.
	/// </summary>
	public void InventoryAdd(GameObject item){
        bool itemAdded = false;

        StartCoroutine(CenterScreenMessage("Received " + item.GetComponent<Item>().itemName));//Alert Player

        // "Lockpicks" is not "Gold", so after adding to LockPicks it also falls into the else
        // branch and is stored in Inventory.
        if (item.GetComponent<Item>().itemName == "Lockpicks") LockPicks += item.GetComponent<Item>().Amount;//Special Case For Lockpicks
        //Add Gold
        if (item.GetComponent<Item>().itemName == "Gold") coins += item.GetComponent<Item>().Amount;
		else {//Add Reagents
            // Each reagent name adds a fixed 10 to its counter. The item then still goes through
            // the inventory stacking below, so the counter and the Inventory stack both change.
            if(item.GetComponent<Item>().itemName == "Pearl")		    Reagent_Pearl               += 10;
            if(item.GetComponent<Item>().itemName == "Honey")		    Reagent_Honey               += 10;
            if(item.GetComponent<Item>().itemName == "Agrimony")		Reagent_Agrimony            += 10;
            if(item.GetComponent<Item>().itemName == "Hen Eggs")		Reagent_Eggs                += 10;
            if(item.GetComponent<Item>().itemName == "Allspice Berries")Reagent_Allspice            += 10;
            if(item.GetComponent<Item>().itemName == "Graveyard Dirt")	Reagent_Dirt                += 10;
            if(item.GetComponent<Item>().itemName == "Teeth")		    Reagent_Teeth               += 10;
            if(item.GetComponent<Item>().itemName == "Lodestone")		Reagent_Lodestone           += 10;
            if(item.GetComponent<Item>().itemName == "Valerian Root")	Reagent_ValerianRoot        += 10;

			// Only the first entry with the same name counts, because of the break. A stackable
			// match absorbs the incoming Amount (20 arrows plus 5 gives 25), and the incoming
			// object is destroyed. A non-stackable match instead appends the new item as its own
			// entry.
			foreach (GameObject it in Inventory){//Loop All Items

                if (it != null && it.GetComponent<Item>().itemName == item.GetComponent<Item>().itemName){//If Item Already Owned, Stack
					if(it.GetComponent<Item>().bStackable){
						it.GetComponent<Item>().Amount = it.GetComponent<Item>().Amount + item.GetComponent<Item>().Amount;
						Destroy(item);
					} else Inventory = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), Inventory, new GameObject[]{item});
					itemAdded =true;
					break;
				}
			}

            // Reached when no non-null entry shares the name, including when Inventory is empty or
            // holds only null slots.
            if(!itemAdded) Inventory = (GameObject[])Boo.Lang.Runtime.RuntimeServices.AddArrays(typeof(GameObject), Inventory, new GameObject[]{item}); //Add New Item
		}
	}
	/// <summary>
	/// Decrements by 1 every non-null entry named itemName, with no stackable check, no lower bound
	/// and no Destroy at zero. An entry that drops from 1 to 0 stays in the array. The Reagent_
	/// counters are not changed here.
	/// </summary>
	public void ReagentSubtract(string itemName){//Remove Reagents
        foreach (GameObject it in Inventory)//Loop Inventoryy
        {
            if (it != null && it.GetComponent<Item>().itemName == itemName) it.GetComponent<Item>().Amount -= 1;//Reduce Stack By 1
        }
    }
}
