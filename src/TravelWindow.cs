/*
 * Shows a world map once ActionStart runs and offers three destinations. Each button saves through
 * the avatar's Controls, stores a spawn position in PlayerPrefs with LoadCustomLocation set to 1,
 * and loads that destination's scene index. The avatar leaving the trigger hides the map again.
 */
using UnityEngine;

[System.Serializable]
public class TravelWindow : ChatNodeAction 
{
	public GUISkin mySkin;
	public Rect MapRect;
	public bool bActivated;
	
	public Texture2D WorldMapTexture;
	public GameObject Player;
	public AudioClip soundFX_ShipBell;
	
	public Vector3 Karn_Spawn_Loc;
	public Vector3 Orecian_Spawn_Loc;
	
	public override void Start()
	{
		Player = GameObject.Find("AvatarContainer");
	}
	
	public override void Update()
	{ }
	
	public void OnGUI()
	{
		GUI.skin = mySkin;
		
		// The avatar is looked up again on every GUI pass, so the buttons use whichever
		// AvatarContainer exists at that moment.
		Player = GameObject.Find("AvatarContainer");
		
		if(bActivated == true)
			MapRect = GUI.Window(0,MapRect, delegate(int windowID) { DrawMap(); }, "World");
	}
	
	public void DrawMap()
	{
		GUI.DrawTexture(new Rect(16,16, 512, 512), WorldMapTexture);
		
		if(GUI.Button(new Rect(136, 274, 80, 32), "Karn"))
		{
			Player.GetComponent<Controls>().SaveControls.SaveGame();
			// The load flag tells the next scene to use these coordinates; the two Orecia buttons
			// store the same position and differ only in scene index.
			PlayerPrefs.SetFloat("CustomLocationX", 173);
			PlayerPrefs.SetFloat("CustomLocationY", 2103);
			PlayerPrefs.SetFloat("CustomLocationZ", -279);
			PlayerPrefs.SetInt("LoadCustomLocation", 1);
			Application.LoadLevel(1);
		}
		
		if(GUI.Button(new Rect(136,374, 128, 48), "Orecian Coast"))
		{
			Player.GetComponent<Controls>().SaveControls.SaveGame();
			PlayerPrefs.SetFloat("CustomLocationX", 206);
			PlayerPrefs.SetFloat("CustomLocationY", 2103);
			PlayerPrefs.SetFloat("CustomLocationZ", -613);
			
			PlayerPrefs.SetInt("LoadCustomLocation", 1);
			Application.LoadLevel(2);
		}
		
		if(GUI.Button(new Rect(256, 444, 128, 48), "East Orecia"))
		{
			Player.GetComponent<Controls>().SaveControls.SaveGame();
			PlayerPrefs.SetFloat("CustomLocationX", 206);
			PlayerPrefs.SetFloat("CustomLocationY", 2103);
			PlayerPrefs.SetFloat("CustomLocationZ", -613);
			
			PlayerPrefs.SetInt("LoadCustomLocation", 1);
			Application.LoadLevel(3);
		}
	}
	
	public override void ActionStart()
	{
		bActivated = true;
		audio.clip = soundFX_ShipBell;
		audio.Play();
		// SendMessageUpwards sends EndDialogue to the avatar and its parents, ending the
		// conversation while the map stays open.
		Player.SendMessageUpwards("EndDialogue");
	}
	
	public void OnTriggerExit(Collider other)
	{
		// Both the tag and the name must match, so other tagged colliders leaving do not close the
		// map.
		if(other.tag == "Player" && other.name == "AvatarContainer")
			bActivated = false;
	}
}
