/*
 * A trigger pad that teleports the player to a linked pad, or opens a lockpicking window when
 * locked. While the avatar stays in the trigger and holds Activate, OnTriggerStay runs as a
 * coroutine: it disables both pads, freezes controls, fades the light to black, moves the player
 * onto zonePad and fades back, optionally swapping music and toggling the rain effect. Update
 * re-enables a pad ResetTime seconds after lastDeactivateTime. When bLocked is set, OnGUI draws
 * DoLockPickWindow, which rolls lockpicking attempts against the Controls skill until the lock
 * opens or jams.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ZonePad : MonoBehaviour
{

//-- LOCKPICKING VARIABLES/METHODS ---------------------------
	public bool bLockPickWindow = false;
	/// <summary>
	/// Set once PickFails reaches MaxPickFails; every later attempt only shows "The lock is
	/// jammed".
	/// </summary>
	public bool bLockJammed = false;
	public bool bLocked = false;
	
	/// <summary>
	/// Counts only the failures that broke a lockpick.
	/// </summary>
	public int PickFails;
	public int MaxPickFails;
	
	/// <summary>
	/// Start forces this to true.
	/// </summary>
	public bool bWeatherToggle = true;
	/// <summary>
	/// Makes a trip always stop and clear the rain instead of toggling it.
	/// </summary>
	public bool bLeadsIndoors = false;
	public GameObject WeatherObject;
	
	
	
	/// <summary>
	/// Destination pad; it must carry a ZonePad component, which is disabled along with this one.
	/// </summary>
	public GameObject zonePad;
	public bool bActive = true;
	public bool bMusicChange = false;
	public AudioClip musicNew;
	public AudioClip musicOld;
	
	// this is to pass time so the zonepad cannot instantly reactivate after use
	public float lastDeactivateTime = 0;
	/// <summary>
	/// Cooldown in seconds that Update waits after lastDeactivateTime before setting bActive again.
	/// </summary>
	public float ResetTime = 1;	
	
	public string NewZoneName;	
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	public GameObject Sun;
	public GUISkin mySkin;
	public string containerName;
	public Material OpenedMaterial;
	public MeshRenderer MyRenderer;
						
	public Rect windowRect;
	public Rect textRect;
	public GUIStyle windowStyle;
	public GUIStyle windowStyle2;
	public string JournalUpdateText;
	
	public bool bOneTime;
	public bool bActivatedBefore = false;
	
	public Vector2 scrollPosition = new Vector2();
	
	public GameObject player;
	private GameObject itemInstance;
	
	public AudioClip soundFX_openSound;
	public AudioClip soundFX_pickup;

	
	#region BUILTIN METHODS
	// Use this for initialization
	public virtual void Start ()
	{
		player = GameObject.Find("AvatarContainer");
		
		bWeatherToggle = true;
		Sun = GameObject.Find("Sun");
		if (NewZoneName == string.Empty) NewZoneName = "Set Zone Name";
		WeatherObject = GameObject.Find("AvatarRain");
		if (!WeatherObject)
			Debug.Log("WTF");
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// Recomputed every frame as the left half of the screen with a 16-pixel margin.
		windowRect = new Rect(16, 16, (Screen.width/2)-32, Screen.height-32);
		if (!WeatherObject)
			WeatherObject = GameObject.Find("AvatarRain");
		
		// Re-enables the pad ResetTime seconds after the last use.
		if (Time.time >= (lastDeactivateTime + ResetTime))
		{
			bActive = true;
		}
	}
	
	// Coroutine for the ambient light colour
	public virtual IEnumerator LerpAmbientLightColor(Color col1, Color col2, int rate)
	{
		float t = 0;
		Color sunOldColor = ((Light)Sun.GetComponent(typeof(Light))).color;
		while( t < 1)
		{
			// With rate 2, t passes 1 after about half a second; Color.Lerp clamps t, so a final
			// overshoot lands exactly on col2.
			t += Time.deltaTime * rate;
			RenderSettings.ambientLight = Color.Lerp(col1, col2, t);
			((Light)Sun.GetComponent(typeof(Light))).color = Color.Lerp(col1, col2, t);
			yield return null;
		}
	}
	
	public virtual IEnumerator LerpMusicVolume(float newVolume)
	{

		GameObject LevelMusic = GameObject.Find("LevelMusic");
		float t = 0;
		// The louder end of the fade sets its pace, so a fade out to 0 ends too.
		float rate = Mathf.Max(newVolume, LevelMusic.audio.volume)/4;
		while( t < 1)
		{
			// Each step lerps from the current volume, so the fade slows as it nears the target.
			// Going from 0.5 to 0 gives rate 0.125, and t reaches 1 after about 8 seconds.
			t += Time.deltaTime * rate;
			LevelMusic.audio.volume = Mathf.Lerp(LevelMusic.audio.volume, newVolume, t);
			yield return null;
		}
	}	

	// GUI
	public virtual void OnGUI()
	{
		GUI.skin = mySkin;	
		// The window shows only while requested and still locked; a successful pick hides it on
		// the next call.
		if ((bLockPickWindow) && (bLocked))
		{
			windowRect = GUI.Window(0, windowRect, DoLockPickWindow, containerName);		
		}
	}


	public virtual void DoLockPickWindow(int windowID)
	{		 
		if (OpenedMaterial)
			GUI.DrawTexture(new Rect(24, 24, 128, 128), OpenedMaterial.mainTexture);
		
		GUI.Label(new Rect(160,16,256,256), "Lockpicking " + containerName);
		
		if (((Controls)player.GetComponent(typeof(Controls))).LockPicks <= 0)
			GUI.Label(new Rect(160,48,256,256), "You are out of lockpicks.");
		else
			GUI.Label(new Rect(160,48,256,256), "Lockpicks: " + ((Controls)player.GetComponent(typeof(Controls))).LockPicks);
		
		if (GUI.Button(new Rect(16, 128, 96, 32), "Attempt to pick the lock"))
		{
			
			// A pick succeeds when rand + skill/100 > 0.5. At skill 20 any roll above 0.3 wins, a
			// 70% chance; at skill 50 or more every roll wins.
			float rand = Random.value;
			float skill = ((Controls)player.GetComponent(typeof(Controls))).skill_lockpicking;
				if (bLockJammed)
				{
					StartCoroutine(((Controls)player.GetComponent(typeof(Controls))).CenterScreenMessage("The lock is jammed"));
					return;
				}
				// The else-if below hangs off this check, so it is reached only when the lock
				// isn't jammed and picks remain.
				if (((Controls)player.GetComponent(typeof(Controls))).LockPicks <= 0)
				{
					StartCoroutine(((Controls)player.GetComponent(typeof(Controls))).CenterScreenMessage("You are out of lockpicks."));
					return;
				}
		
			else if (rand + (skill/100) > 0.5f)
			{		
				// Skill rises by 0.5 / max(1, skill): at skill 20 that is 0.025, and below 1 it is
				// a flat 0.5, so gains shrink as skill grows.
				bLocked = false;	
				((Controls)player.GetComponent(typeof(Controls))).skill_lockpicking = ((Controls)player.GetComponent(typeof(Controls))).skill_lockpicking + (0.5f / Mathf.Max(1, ((Controls)player.GetComponent(typeof(Controls))).skill_lockpicking));
			}
			else
			{			
				// A failed pick breaks a lockpick only half the time, taking it from both the
				// counter and the inventory.
				if (Random.value > 0.5f)
				{
					((Controls)player.GetComponent(typeof(Controls))).LockPicks = ((Controls)player.GetComponent(typeof(Controls))).LockPicks - 1;		
					((Controls)player.GetComponent(typeof(Controls))).InventoryRemove("Lockpicks", 1);	
					
					
					PickFails = PickFails + 1;	
					
						if (PickFails == MaxPickFails)		
						{			
							bLockJammed = true;		
						}
				}				
			}			
		}	
			
		
		// Fire3 closes the window as well as the button; the game is unpaused only if the player
		// has Controls.
		if (Input.GetButton("Fire3") || GUI.Button(new Rect(16, Screen.height-80, 96, 32), "Close"))
		{
			bLockPickWindow = false;
			if ((Controls)player.GetComponent(typeof(Controls)))
			{
				((Controls)player.GetComponent(typeof(Controls))).bPausedGame = false;
				((Controls)player.GetComponent(typeof(Controls))).bOpenedContainer = false;
			}
		}		
	}
	
	public virtual IEnumerator OnTriggerStay(Collider other)
	{
		float VolChange = 0.5f;
		// During the cooldown the coroutine ends at once, which also hides the prompt below.
		if (bActive == false) 
		{
			yield break;
		}
		
		if ((other.tag == "Player") && (other.name == "AvatarContainer"))
		{
			other.SendMessage("Notify_ActivateButton", "Press 'E' to Open ");
			if (Input.GetButton("Activate"))
			{

				// A locked pad only opens the lockpicking window; no teleport starts.
				if (bLocked)
				{
					bLockPickWindow = true;
					yield break;
				}
				
				Debug.Log("zonePad");
				GameObject levelMusic = GameObject.Find("LevelMusic");
					((ZonePad)zonePad.GetComponent(typeof(ZonePad))).bActive = false;
					((ZonePad)zonePad.GetComponent(typeof(ZonePad))).lastDeactivateTime = Time.time;
					((Controls)other.GetComponent(typeof(Controls))).bFreezeControls = true;
					// Both pads share one timestamp, so landing on the destination doesn't send
					// the player straight back before ResetTime has passed.
					bActive = false;
					lastDeactivateTime = Time.time;

					
					if (bMusicChange)
						StartCoroutine(LerpMusicVolume(0));
					
					// START AUDIO CLIP
							audio.clip = OpenSound;
							audio.Play();									
							
							// DARKEN
							yield return StartCoroutine(LerpAmbientLightColor(RenderSettings.ambientLight, Color.black, 2));
							
							// The darkening above was awaited with yield return, so the message
							// and the move happen while the scene is black.
							StartCoroutine(((Controls)other.GetComponent(typeof(Controls))).CenterScreenMessage(NewZoneName));
			
							other.transform.position = zonePad.transform.position;
			
					 	// The lightening is not awaited, so the music fade and the light fade run
					 	// at the same time, and controls are released at once.
					 	if (bMusicChange)
							StartCoroutine(LerpMusicVolume(VolChange));
					
							// LIGHTEN
							StartCoroutine(LerpAmbientLightColor(RenderSettings.ambientLight, new Color(0.5f,0.5f,0.5f), 2));
							((Controls)other.GetComponent(typeof(Controls))).bFreezeControls = false;
						
							
							
					// The new clip starts at volume 0.2, and the fade started above moves the
					// volume toward VolChange from there.
					if (musicNew) 
					{
						if (bMusicChange)
						{
							levelMusic.audio.clip = musicNew;
							levelMusic.audio.Play();
							levelMusic.audio.volume = 0.2f;
						}
					}
					audio.clip = CloseSound;
					audio.Play();
					
					// bLeadsIndoors always stops the rain and ends the coroutine; otherwise, with
					// bWeatherToggle set, each trip flips the rain by whether it is playing now.
					if (WeatherObject)
					{
						if (bLeadsIndoors)
						{
							((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).Stop();
							((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).Clear();
							WeatherObject.audio.Stop();
							yield break;
						}
						if ((bWeatherToggle == true) && (((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).isPlaying == true))
						{
							((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).Stop();
							((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).Clear();
							WeatherObject.audio.Stop();
						}
						else if ((bWeatherToggle == true) && 
						(((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).isPlaying == false))
						{
							((ParticleSystem)WeatherObject.GetComponent(typeof(ParticleSystem))).Play();
							WeatherObject.audio.Play();
						}
					}
			}

		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if ((other.tag == "Player"))
		{
			// Clears the activation prompt once the player leaves.
			other.SendMessage("Notify_ActivateButton", "");
		}
	}
	
	#endregion
	#region CUSTOM METHODS
		public virtual void Main ()
		{
		
		}
	
	#endregion
}
