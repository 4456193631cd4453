/*
 * Runs the title screen's GUI: on every GUI pass OnGUI applies the skin, calls DrawMenu while
 * bDrawMenu is set, and shows the character creation window while CharacterCreation_windowOpen is
 * set. The window reads and writes the name, six stats, portrait, hair type and hair colour
 * directly on the Controls object held in PlayerControls. Start Game saves through that object's
 * SaveControls, starts the camera flash on TitleScreenScript, plays the roar, waits two seconds,
 * stores a starting location in PlayerPrefs and loads scene 1. Update places the new game and
 * continue button rectangles from the current screen size each frame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class TitleMenu : MonoBehaviour {
	public GUISkin Skin;
	public SaveController SaveControls;
	
	public AudioClip sound_buttonHover;
	public GameObject buttonSoundObject;
	
	public Rect newGameButtonRect;
	public Rect newGameButtonHoverRect;
	
	public Rect continueButtonHoverRect;
	public Rect continueButtonRect;
	public bool bButtonHover;
	public bool bContinueButtonHover;
	
	public GameObject Egg;
	public Material Material_EggCracked;
	public AudioClip soundFX_roar;
	
	public int stat_strength = 1;
	public int stat_dexterity = 1;
	public int stat_intelligence = 1;
	public int stat_spirituality = 1;
	public int stat_charisma = 1;
	public int stat_wisdom = 1;
	
	public GameObject PlayerPrefab;
	public GameObject PlayerObject;
	public Controls PlayerControls;
	
	//Character Creation Stuff.
	public bool CharacterCreation_windowOpen = false;
	public GameObject CharCreationSpot;
	public Rect CharCreationRect;
	public string CharCreation_PlayerName = "PlayerName";
	
	public bool bDrawMenu = true;
	public Texture2D ScribesDesk;
	public Texture2D Profile;
	public Texture2D[] ProfileChoices;
	public GameObject Hair;
	public GameObject[] HairChoices;
	public Color HairColor;
	public float RedSliderValue = 0.2f;
	public float GreenSliderValue = 0.2f;
	public float BlueSliderValue = 0.2f;
	
	public GameObject ItemPrefab_Robe;
	
	public GameObject FX_Spawn;
	/// <summary>
	/// ProfileChoices must hold at least one texture, because the first one becomes the default
	/// portrait; the window opens at the top-left corner, 600 by 480.
	/// </summary>
	public void Start()
	{
		CharCreationRect = new Rect(0,0,600, 480);
		RedSliderValue = 0.2f;
		GreenSliderValue = 0.2f;
		BlueSliderValue = 0.2f;
		Profile = ProfileChoices[0];
	}
	
	public void OnGUI()
	{
		GUI.skin = Skin;
		
		if(bDrawMenu == true)
			DrawMenu();
		
		// GUI.Window returns the rectangle after any drag, so storing it back keeps the window
		// where the player left it; ID 1 tells it apart from the travel map's window 0.
		if(CharacterCreation_windowOpen == true) 
			CharCreationRect = GUI.Window(1, CharCreationRect, CharacterWindow, "Character Creation");
	}
	
	public void CharacterWindow (int windowID)
	{
		// StartCoroutine runs the coroutine at once up to its first yield, so all its GUI calls
		// happen inside this window callback; a fresh coroutine starts on every GUI pass.
		StartCoroutine(DrawCharacterWindow());
	}
	
	public IEnumerator DrawCharacterWindow()
	{
		GUI.Label(new Rect(32, 16, 512, 32), "Character Name: ");
		CharCreation_PlayerName = GUI.TextField(new Rect(160, 16, 128, 32), CharCreation_PlayerName, 25);
		
		// Every stat line below works through PlayerControls, which must be set before the window
		// opens.
		GUI.Label(new Rect(32, 48, 512, 32), "You have " + PlayerControls.StatPoints + " points to distribute: ");
		
		GUI.Box(new Rect(64, 80, 128, 32), PlayerControls.stat_strength + " Strength");
		
		GUI.Box(new Rect(228, 80, 128, 32), PlayerControls.healthMax + " Health");
		
		// GUI.Button sits left of the check so the button is always drawn; a minus returns a point
		// only while the stat stays at 1 or more, and a plus spends one only while points remain,
		// so each stat plus free points keeps the same total.
		if(GUI.Button(new Rect(32, 80, 32, 32), "-") && PlayerControls.stat_strength > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_strength -= 1;
		}
		if(GUI.Button(new Rect(196, 80, 32, 32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_strength +=1;
		}
		
		// ==========================================
		
		GUI.Box(new Rect(64, 112, 128, 32), PlayerControls.stat_dexterity + " Dexterity");
		
		GUI.Box(new Rect(228, 112,128,32), PlayerControls.stat_stamina + " Stamina");
		
		if(GUI.Button(new Rect(32,112,32,32), "-") && PlayerControls.stat_dexterity > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_dexterity -= 1;
		}
		if(GUI.Button(new Rect(196, 112, 32,32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_dexterity += 1;
		}
		
		// ==========================================
		
		GUI.Box (new Rect(64, 144, 128, 32), PlayerControls.stat_intelligence + " Intelligence");
		
		GUI.Box (new Rect (228, 144, 128, 32), PlayerControls.manaMax + " Mana");
		
		if(GUI.Button(new Rect(32, 144, 32, 32), "-") && PlayerControls.stat_intelligence > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_intelligence -= 1;
		}
		if(GUI.Button(new Rect(196, 144, 32, 32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_intelligence +=1;
		}
		
		// ==========================================
		
		GUI.Box(new Rect(64, 176, 128, 32), PlayerControls.stat_spirituality + " Spirituality");
		if(GUI.Button (new Rect (32, 176, 32,32), "-") && PlayerControls.stat_spirituality > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_spirituality -= 1;
		}
		if(GUI.Button (new Rect (196, 176, 32, 32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_spirituality +=1;
		}
		
		// ==========================================
		
		GUI.Box(new Rect(64, 208, 128,32), PlayerControls.stat_charisma + " Charisma");
		
		if(GUI.Button(new Rect(32, 208, 32, 32), "-") && PlayerControls.stat_charisma > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_charisma -= 1;
		}
		if(GUI.Button(new Rect(196, 208, 32, 32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_charisma +=1;
		}
		
		// ==========================================
		
		GUI.Box (new Rect(64, 240, 128, 32), PlayerControls.stat_wisdom + " Wisdom");
		
		if(GUI.Button(new Rect(32, 240, 32, 32), "-") && PlayerControls.stat_wisdom > 1)
		{
			PlayerControls.StatPoints += 1;
			PlayerControls.stat_wisdom -= 1;
		}
		if(GUI.Button(new Rect(196, 240, 32, 32), "+") && PlayerControls.StatPoints != 0)
		{
			PlayerControls.StatPoints -= 1;
			PlayerControls.stat_wisdom +=1;
		}
		
		for(int i = 0; i < ProfileChoices.Length; i++)
		{
			// Portrait buttons stack in one column, 64 pixels apiece: choice 2 sits at y = 32 + 2
			// × 64 = 160.
			if(GUI.Button(new Rect(512, 32 + (64* i), 64, 64), ProfileChoices[i]))
				Profile = ProfileChoices[i];
		}
		
		for(int j = 0; j < HairChoices.Length; j++)
		{
			// Each hair choice needs an Item component for its label; picking one sets both the
			// hair object and the head slot on the player.
			if(GUI.Button(new Rect(320, 320+(32*j),64, 32), HairChoices[j].GetComponent<Item>().itemName))
			{
				Hair = HairChoices[j];
				PlayerControls.HairObject = Hair;
				PlayerControls.Inventory_Head = Hair;
			}
		}
		
		GUI.DrawTexture(new Rect(256, 112, 256, 256), ScribesDesk);
		
		GUI.Label(new Rect(32,292, 128, 32), "Hair Color:" );
		GUI.Label(new Rect(320,292,128,32), "Hair Type:" );
		
		
		GUI.Label(new Rect(32, 320, 64, 32), "Red");
		GUI.Label(new Rect(32, 352, 64, 32), "Green");
		GUI.Label(new Rect(32, 385, 64, 32), "Blue");
		
		// Each slider runs from 0.2 to 1.0, so no channel can go below 0.2.
		RedSliderValue = GUI.HorizontalSlider(new Rect(96, 320, 128, 32), RedSliderValue, 0.2f, 1.0f);
		HairColor.r = RedSliderValue;
		
		GreenSliderValue = GUI.HorizontalSlider(new Rect(96, 352, 128, 32), GreenSliderValue, 0.2f, 1.0f);
		HairColor.g = GreenSliderValue;
		
		BlueSliderValue = GUI.HorizontalSlider(new Rect(96, 385, 128, 32), BlueSliderValue, 0.2f, 1.0f);
		HairColor.b = BlueSliderValue;
		HairColor.a = 255;
	
		// Colour and name are copied onto the player on every pass, not only when the game starts.
		PlayerControls.HairColor = HairColor;
		PlayerControls.playerName = CharCreation_PlayerName;
		
		DrawHairQuad(new Rect(240,320,64,64), HairColor);
		GUI.Label(new Rect(240, 320,64,64), "Hair Color");
		
		GUI.Label(new Rect(376, 16, 256, 128), "Character Portrait: ");
		
		// The portrait is drawn and handed to the player only when one is set.
		if(Profile)
		{
			GUI.DrawTexture(new Rect(376, 48, 128, 128), Profile);
			PlayerControls.PlayerPortrait = Profile;
		}
		
		// The button uses the skin's first custom style, so Skin needs at least one; it sits 64
		// pixels above the window's bottom edge.
		if (GUI.Button(new Rect(32, CharCreationRect.height - 64, 128, 32),"Start Game", GUI.skin.customStyles[0]))
		{
			//Close the window
			CharacterCreation_windowOpen = false;
			
			// Saving happens before the wait, with the name, stats and looks already copied onto
			// the player.
			PlayerControls.SaveControls.SaveGame();
			
			// The flash runs on the TitleScreenScript on this same GameObject, and the roar needs
			// an AudioSource here.
			StartCoroutine(GetComponent<TitleScreenScript>().BackgroundCameraFlash());
			audio.clip = soundFX_roar;
			audio.Play();
			
			yield return new WaitForSeconds(2.0f);
			
			//Loading Game!
			PlayerPrefs.SetFloat("LocationX", 0);
				PlayerPrefs.SetFloat("LocationY", 0);
				PlayerPrefs.SetFloat("LocationZ", 0);
			PlayerPrefs.SetFloat("Zone",1);
			// Position is stored as zero on each axis and Zone as 1 before scene 1 loads.
			Application.LoadLevel(1);
		} 
		else
		GUI.DragWindow();
		
		yield return null;
	}
	
	public void DrawHairQuad(Rect position, Color color)
	{
		// A new 1x1 texture is made on every call to show one solid colour, and destroyed once drawn.
		Texture2D texture = new Texture2D(1,1);
		texture.SetPixel(0,0,color);
		texture.Apply();
		GUI.DrawTexture(position, texture);
		Destroy(texture);
	}
	
	public void Update()
	{
		// Both buttons are centred horizontally below the middle of the screen: on 800 by 600 the
		// new game button starts at 352, 464 and is 96 by 48.
		newGameButtonRect = new Rect(Screen.width /2-48, Screen.height /2+164, 96,48);
		continueButtonRect = new Rect(Screen.width /2-40, Screen.height /2+212,80,48);
	}//End Update()
}//End Class
