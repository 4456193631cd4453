/*
 * Drives a talking character. Every 2 seconds it steps to the next overhead chat bubble message,
 * which is drawn above the character when the avatar is near and in front of the camera. While the
 * player is in the trigger and holds Activate, it sends its name and itself to the player for
 * dialogue. It also passes profile pictures to the player's TextWindow, hides the exclamation mark
 * mesh and sets bBlockAttack. Leaving the trigger ends the dialogue, can rewind the conversation,
 * closes an active Vendor, and clears bBlockAttack and the prompt.
 */
using UnityEngine;

[System.Serializable]
public class NPC : MonoBehaviour
{
	public ChatNode[] textArray;
	public string myName;
	public Texture2D myProfilePicture;
	public Texture2D myProfilePicture2;
	public bool bActivatedBefore = false; // if true, no more <!>
	public GameObject ExclamationMark;
	public bool bResetConvoOnWalkAway = false;

	public float voicePitch = 1;
	public float voiceSpeed = 1;

	// Chat Bubble
	public string[] OverHeadMessages = new string[]{"Greetings"};
	public Camera cam;
	public GameObject Player;
	public GUISkin mySkin;
	public float LastChatBubbleTime = 0.0f;
	public int ChatRate = 0;
	public int ChatBubbleIndex = 0;
	public float ChatBubbleDistance = 16;

	public virtual void Start()
	{
		// Both lookups go by object name, so the camera and avatar must exist in the scene under
		// exactly these names.
		cam = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		Player = GameObject.Find("AvatarContainer");
		// Only the first entry is refilled when empty; later empty entries are shown as they are.
		if(string.IsNullOrEmpty(OverHeadMessages[0]))
		{
			OverHeadMessages[0] = "Greetings";
		}
	}

	public virtual void Update()
	{
		ChatBubble();
	}

	public virtual void ChatBubble()
	{
		if(Time.time > LastChatBubbleTime + 2)
		{
			// The index wraps after the last message: with three messages it runs 0, 1, 2, 0, one
			// step every 2 seconds.
			if(ChatBubbleIndex == OverHeadMessages.Length-1)
			{
				ChatBubbleIndex = 0;
			}
			else
			{
				ChatBubbleIndex += 1;
			}
			LastChatBubbleTime = Time.time;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		if(cam)
		{
			// A positive z means the character is in front of the camera; a character behind it
			// would otherwise still be projected onto the screen.
			if(Vector3.Distance(transform.position, Player.transform.position) < ChatBubbleDistance && cam.WorldToScreenPoint(transform.position).z > 0)
			{
				// The box is 128 by 160 pixels, centred horizontally on the character and raised
				// 192 pixels. The y value is flipped because screen points count from the bottom
				// and GUI rectangles from the top. Custom style 4 of mySkin must exist.
				GUI.Box(new Rect(cam.WorldToScreenPoint(transform.position).x - 64, Screen.height - cam.WorldToScreenPoint(transform.position).y - 192, 128, 160), OverHeadMessages[ChatBubbleIndex], mySkin.customStyles[4]);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{


		if(other.gameObject.tag == "Player")
		{
			// Activate must already be held at the moment of entering; OnTriggerStay repeats the
			// same steps for a press made while standing inside.
			if(Input.GetButton("Activate"))
			{
				other.gameObject.SendMessageUpwards("SetChatPartnerName", myName);
				other.gameObject.SendMessageUpwards("NewDialogue", this.gameObject);


				if((TextWindow)(other.gameObject.GetComponent(typeof(TextWindow))))
				{
					((TextWindow)(other.gameObject.GetComponent(typeof(TextWindow)))).SetChatPartnerProfile(myProfilePicture, myProfilePicture2);
				}
				
				bActivatedBefore = true;
				if(ExclamationMark)
				{
					((MeshFilter)(ExclamationMark.GetComponent(typeof(MeshFilter)))).mesh = null;
				}


				if((Controls)(other.GetComponent(typeof(Controls))))
				{
					((Controls)(other.GetComponent(typeof(Controls)))).bBlockAttack = true;
				}
			}
		}
	}

	public virtual void OnTriggerStay(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{


			if(Input.GetButton("Activate"))
			{
				// Here the name and dialogue messages are sent only when the collider has a
				// TextWindow, unlike OnTriggerEnter, which sends them regardless.
				if((TextWindow)(other.GetComponent(typeof(TextWindow))))
				{
					other.gameObject.SendMessageUpwards("SetChatPartnerName", myName);
					other.gameObject.SendMessageUpwards("NewDialogue", this.gameObject);
					((TextWindow)(other.gameObject.GetComponent(typeof(TextWindow)))).SetChatPartnerProfile(myProfilePicture, myProfilePicture2);
				}

				bActivatedBefore = true;
				if(ExclamationMark)
				{
					((MeshFilter)(ExclamationMark.GetComponent(typeof(MeshFilter)))).mesh = null;
				}

				if((Controls)(other.GetComponent(typeof(Controls))))
				{
					((Controls)(other.GetComponent(typeof(Controls)))).bBlockAttack = true;
				}

			}

			// The prompt is resent every physics step while the player stays inside, and
			// OnTriggerExit clears it with an empty string.
			other.SendMessage("Notify_ActivateButton", "Press 'E' to TALK to " + myName);

		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			if((TextWindow)(other.GetComponent(typeof(TextWindow))))
			{
				other.gameObject.SendMessageUpwards("EndDialogue");

				// Setting the index to 0 makes the next conversation start again from the first
				// node.
				if(bResetConvoOnWalkAway)
				{
					// reset convo index
					if((TextWindow)(other.gameObject.GetComponent(typeof(TextWindow))))
					{
						((TextWindow)(other.gameObject.GetComponent(typeof(TextWindow)))).npcDialogueArray_index = 0;
					}
				}
			}
		}

		// An open vendor window is toggled shut when the player leaves the trigger.
		if(other.gameObject.tag == "Player" && (Vendor)(this.GetComponent(typeof(Vendor))))
		{
			if(((Vendor)(this.GetComponent(typeof(Vendor)))).bActivated)
			{
				this.SendMessage("ToggleActivate");
			}
		}


		if(other.tag == "Player")
		{
			// Clearing bBlockAttack undoes the block set while talking, so the player can attack
			// again once away.
			if((Controls)(other.GetComponent(typeof(Controls))))
			{
				((Controls)(other.GetComponent(typeof(Controls)))).bBlockAttack = false;
			}

			other.SendMessage("Notify_ActivateButton", string.Empty);
		}


	}

	public NPC()
	{
		// Sets the same defaults as the field initializers.
		voicePitch = 1;
		voiceSpeed = 1;
		OverHeadMessages = new string[]{"Greetings"};
	}
}
