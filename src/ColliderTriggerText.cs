using UnityEngine;

[System.Serializable]
public class ColliderTriggerText : MonoBehaviour
{
	public Rect windowRect;					// Pop-up Window for Speach
	public Rect textRect;					// Rectangle to display text
	public GUIStyle windowStyle, windowStyle2;
	public string text;						// Text to display
	public string typedText;
	public int typedTextIndex;
	public string title;					// Title of Dialog Box
	public bool bActive;					// Active?
	public string JournalUpdateText;		// Text To Display on Update
	public bool bOneTime;					// Can display only once
	public bool bActivatedBefore;			// Has it already been activated
	public Vector2 scrollPosition;			// Used for scrolling the window
	public float lastLetterTime;
	public float TypingSpeed;				// Speed text is typed out
	public GUISkin mySkin;
	public GameObject player;

	// Initialize
	// ----------
	public void Start() 
	{
		windowRect = new Rect((Screen.width/2 - 256), 
			(Screen.height/2 - 256),
			512,
			512
		);

		textRect = new Rect(32, 
			32,
			480,
			416
		);
		TypingAutomation();
	}

	public void Update() 
	{
	}
	
	public void TypingAutomation() 
	{
		// This stops once every character of text has been copied. Start calls it only once, so
		// typedText ends up holding just the first character.
		if(text.Length == typedTextIndex)
			return;
		// This indexes text directly, so an empty text returns early on the check above, and a
		// null text would throw there.
		typedText += text[typedTextIndex];
		typedTextIndex++;
		lastLetterTime = Time.time;
		audio.Play();
	}

	public void OnGUI()
	{
		if(bActive)	// Enable if colliding
		{
			GUI.skin = mySkin;
			windowRect = GUI.Window(0, windowRect, DoTextWindow, title);
			(player.GetComponent(typeof(Controls)) as Controls).bBlockAttack = true;
		}
	}

	public void OnTriggerEnter(Collider other) 
	{	// Detect player collisions
		if(other.tag == "Player" && other.name == "AvatarContainer")
		{	// Detected
			if(bOneTime && bActivatedBefore)
				return;
			bActive = true;
			bActivatedBefore = true;
			player = other.gameObject;
			// Attack blocking is set through SendMessage here, but the direct bBlockAttack field
			// is used elsewhere in this script.
			other.SendMessage("SetBlockAttack",true);
			(other.GetComponent(typeof(Controls)) as Controls).bFreezeControls = true;
		}
	}
	
	/// <summary>
	/// Leaving the zone only unblocks attacks. The window stays open and controls stay frozen until
	/// Okay is pressed.
	/// </summary>
	public void OnTriggerExit(Collider other) 
	{	// On exit
		if(other.tag == "Player" && other.name == "AvatarContainer")
			(other.GetComponent(typeof(Controls)) as Controls).bBlockAttack = false;
	}

	public void DoTextWindow(int windowID) 
	{
		GUILayout.BeginArea(new Rect(32, 32, 480, 416));
		scrollPosition = GUILayout.BeginScrollView(scrollPosition, GUILayout.Width(448), GUILayout.Height(480));
		GUI.skin.box.wordWrap = true;
		// This style index requires mySkin to define at least four custom styles.
		GUILayout.Box(text, GUI.skin.customStyles[3]);
		GUILayout.EndScrollView();
		GUILayout.EndArea();

		// window controls - close
		if(GUI.Button(new Rect(16, 464, 96, 32), "Okay"))
		{
			// Only Okay clears bFreezeControls, so player movement depends on this button being
			// pressed.
			bActive = false;
			(player.GetComponent(typeof(Controls)) as Controls).bFreezeControls = false;
		}
	}
}
