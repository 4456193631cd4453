/*
 * Runs an NPC conversation box with Unity's immediate-mode GUI, sharing the journal, log, portrait
 * and attack-block state of the Controls component on the same object. NewDialogue copies an NPC's
 * chat nodes and calls StartDialogue, which loads the node in element 0 into text and resets
 * typing. On each GUI pass, DoChatWindow calls TypingAutomation to reveal the line letter by
 * letter. Once typing is complete, DoAnswerWindow offers answers; choosing one replaces element 0
 * with the chosen child node and restarts the line. While chat_active is false, OnGUI calls
 * EndDialogue on every pass.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TextWindow  : MonoBehaviour {
	
	public Texture2D PlayerProfile;
	
	public Rect windowRect;
	public Rect profileRect;
	public Rect chatRect;
	public Rect answerRect ;
	public Rect answerChoicesRect;
	
	public GUIStyle windowStyle ;
	
	public String text  ;
	
	/// <summary>
	/// Element 0 is always the current node; answering replaces it, so the array holds the
	/// conversation's progress.
	/// </summary>
	public ChatNode[] npcDialogueArray ;
	public int npcDialogueArray_index;
	
	public bool chat_active ;
	
	public String npcName ;
	public Texture2D npcProfilePicture;
	public Texture2D npcProfilePicture2 ;
	Texture2D currentProfilePicture;
	
	public float lastLetterTime;
	public int typedTextIndex;	
	public String typedText ;
	public float TypingSpeed;
	
	
	public GUISkin mySkin;
	
	public int selGridInt = 0;
	/// <summary>
	/// Answer labels filled by UpdateResponseButtons; only two slots exist.
	/// </summary>
	public String[] selStrings = new String[] {" ", " "};
	
	public AudioClip dialogueSound;
	
	public bool bTypingComplete;
	
	
	public GameObject myNPC;
	public float NPC_pitch;
	public float NPC_voiceSpeed;
	
	public virtual void Start (){
		audio.clip = dialogueSound;
		
		
		
		//set chat to something
		text = "The quick brown fox jumped over the lazy dog.";
		
		UpdateResponseButtons();
		StartDialogue();
		
		
		((Controls)this.GetComponent(typeof(Controls))).Journal += text;
		
		// The portrait is read from Controls once, so later changes to PlayerPortrait are not
		// picked up.
		this.PlayerProfile = ((Controls)this.GetComponent(typeof(Controls))).PlayerPortrait;
		
	}

	
	public virtual void NewDialogue (GameObject npc) 
	{
		myNPC = npc;
		
		// Pitch and speed are kept for TypingAutomation, which voices and paces each letter with
		// them.
		NPC_pitch = ((NPC)npc.GetComponent(typeof(NPC))).voicePitch;
		NPC_voiceSpeed = ((NPC)npc.GetComponent(typeof(NPC))).voiceSpeed;
		
		// A copy: choosing an answer overwrites element 0, and the NPC's own tree must stay whole.
		npcDialogueArray = (ChatNode[])((NPC)npc.GetComponent(typeof(NPC))).textArray.Clone();
		
		chat_active = true;
		npcDialogueArray_index = 0;

		StartDialogue();
	}
	
	public virtual void SetChatPartnerName (String chatPartnerName)
	{
		
		npcName = chatPartnerName;
		
	}
	
	public virtual void SetChatPartnerProfile (Texture2D pic, Texture2D pic2) 
	{
		
		npcProfilePicture = pic;
		npcProfilePicture2 = pic2;
		
	}
	
	
	
	public virtual void EndDialogue()
	{
	
		chat_active = false;
		npcDialogueArray_index = 0;
	
		// free player from spell prevention when using NPC action
		((Controls)(this.GetComponent(typeof(Controls)))).bBlockAttack = false;
	}
	
	public virtual void StartDialogue()
	{
		
		
		
		// An empty tree leaves the previous text and typing state untouched.
		if(npcDialogueArray.Length == 0)
		{
			return;
		}
		
		text = npcDialogueArray[0].chatContent;
		
		// A finished previous line means this node follows an answer, so its text goes to the
		// journal and the on-screen log, and the console scrolls 8 units; clearing the flag
		// restarts typing.
		if(bTypingComplete)
		{
			((Controls)this.GetComponent(typeof(Controls))).Journal += "\n \n" + npcName + ": " + npcDialogueArray[0].chatContent;
			((Controls)this.GetComponent(typeof(Controls))).CenterScreenLog += "\n \n" + npcName + ": " + npcDialogueArray[0].chatContent;
			((Controls)this.GetComponent(typeof(Controls))).ConsoleScrollPosition = ((Controls)this.GetComponent(typeof(Controls))).ConsoleScrollPosition +new Vector2(0,8);
			bTypingComplete = false;
		}
		
		typedTextIndex = 0;
		typedText = String.Empty;
		
		
		// The node's action runs each time the node becomes current, not once per conversation.
		if(npcDialogueArray[0].triggerScript)
		{
			//currently these actions will not work if multiple NPC's are in a scene because
			// the action object will not be the same as the one the player spawned the textbox for.
			npcDialogueArray[0].triggerScript.ActionStart();
		}		
	}
	
	public virtual void UpdateResponseButtons()
	{
		
		if(npcDialogueArray.Length == 0)
		{
			chat_active = false;
			return;
		}
		
		//get number of answer choices
		var chatOptions =  npcDialogueArray[npcDialogueArray_index].chatResponses.Length ;  
		
		//update the button for every new answer choice
		for(var i = 0; i < chatOptions; i++)
		{
			//if the current chat node is not blank and does not empty at selector i
			if(npcDialogueArray[npcDialogueArray_index] != null && npcDialogueArray[npcDialogueArray_index].chatResponse_Player[i] != null)
				selStrings[i] = npcDialogueArray[npcDialogueArray_index].chatResponse_Player[i];
		}
		
	}
	
	
	
	public virtual void Update () {
	
		if(chat_active)
		{
		// The layout is rebuilt every frame so it follows screen size; at 1080 pixels high the
		// window starts at y 720 and is 360 tall.
		windowRect = new Rect(0,Screen.height-Screen.height/3,Screen.width,Screen.height/3);
	
		chatRect =     new Rect(16,16,
				Screen.width-(Screen.height/3-32),
				Screen.height/3-32);
	
	
		answerRect = new Rect(0,0, 
    			Screen.width,
    			Screen.height/3);
	
		answerChoicesRect = 
							new Rect(Screen.height/3+32,
						    16, 240,  16*7 );
			
			// Holding Fire1 shows the whole line at once and enables the answers.
			if(Input.GetButton("Fire1"))
			{
				//allow mouse clicks to complete dialouge immediately
				bTypingComplete = true;
				typedText = text;
			}
				
			
			  // The NPC portrait is only assigned once a line is fully shown; before the first one
			  // completes, no portrait has been set.
			  if(bTypingComplete)
			  {
			  	currentProfilePicture = npcProfilePicture;
			  }
			
		}//end chat active

	}

	 public virtual void AdvanceDialogue(int responseIndex)
	 {

		
	 }

	

	public virtual void OnGUI () {
		GUI.skin = mySkin;
		
		if(chat_active)
		{		
		
			// The two windows need distinct IDs, 0 and 1.
			windowRect = GUI.Window (0, windowRect, DoChatWindow,"");
			
			
			answerRect = GUI.Window (1, answerRect, DoAnswerWindow,"");
			
			

    
		}else
		{
			
			// Because this runs on every pass while chat is inactive, bBlockAttack is kept false.
			EndDialogue();
    	}
    	
    	
    	
	}
	
	
	 public virtual void DoChatWindow (int windowID) {

	   if(lastLetterTime < Time.time - 0.0001f && !bTypingComplete)
       {
		   	TypingAutomation(); 
   		}
   	
   		GUI.Label(chatRect,typedText,mySkin.customStyles[3]);
   		
   		
   		GUI.DrawTexture(
	   		new Rect(Screen.width-(Screen.height/3-16),
						    16, 
						    Screen.height/3-32,  
						    Screen.height/3-32)
   					,currentProfilePicture);
   					
   					
				
	   
		}
	
	/// <summary>
	/// Types the next letter of text into typedText, no sooner than TypingSpeed seconds after the
	/// last one (quicker for an NPC with a higher voiceSpeed), and voices it at the NPC's pitch.
	/// bTypingComplete is set once the whole line is typed.
	/// </summary>
	public virtual void TypingAutomation ()
	{
		// With TypingSpeed 0.05 and voiceSpeed 2, letters come at most every 0.025 s; a voiceSpeed
		// of 0 makes the wait infinite, so nothing is typed.
		if(Time.time - lastLetterTime < TypingSpeed / NPC_voiceSpeed)
			return;
		if(typedTextIndex < text.Length)
		{
			typedText += text[typedTextIndex];
			typedTextIndex++;
			lastLetterTime = Time.time;
			audio.clip = dialogueSound;
			audio.pitch = NPC_pitch;
			audio.Play();
		}
		// An empty line counts as complete on the first call.
		bTypingComplete = typedTextIndex >= text.Length;
	}
	
	public virtual void DoPlayerProfileWindow (int windowID) {

   		
	}
	
	 public virtual void DoAnswerWindow (int windowID) {
	 		
			
		GUI.DrawTexture(
	   		new Rect(16,16, 
	    			Screen.height/3-32,  
	    			Screen.height/3-32)
	    			,PlayerProfile);
	    	
	    			
	   	// Answers appear only after typing completes; hotkeys 1 to 4 act like the buttons at y 16,
	   	// 80, 128 and 196.
	   	if(bTypingComplete && npcDialogueArray[0] != null)
      		{
			      // A label is shown when chatResponse_Player has it, but the answer only moves on
			      // if chatResponses has a node at the same index; otherwise it does nothing.
			      if(npcDialogueArray[0].chatResponse_Player.Length >0) if(Input.GetButtonDown("hotkey_1") ||GUI.Button(new Rect(	Screen.height/3+32,
			      					16,  Screen.width-(Screen.height/3+64),  64 ), "1) " + npcDialogueArray[0].chatResponse_Player[0],mySkin.customStyles[3])){
			      					
			      					
			      	
			      	if(npcDialogueArray[0].chatResponses.Length >0)
			      	{npcDialogueArray[0] = npcDialogueArray[0].chatResponses[0];
			      	audio.clip = dialogueSound;
					UpdateResponseButtons();
					StartDialogue();
					}


			      }
			      
			      
			     if(npcDialogueArray[0].chatResponse_Player.Length >1) if( Input.GetButtonDown("hotkey_2") ||GUI.Button(new Rect(	Screen.height/3+32,
			      					80,  Screen.width-(Screen.height/3+64),  64 ), "2) " + npcDialogueArray[0].chatResponse_Player[1],mySkin.customStyles[3])){
			      					
			      			
			      	if(npcDialogueArray[0].chatResponses.Length >1)
			      	{npcDialogueArray[0] = npcDialogueArray[0].chatResponses[1];
					UpdateResponseButtons();
					StartDialogue();
					}
			      	
			      }
			      
		
    			
    		}
    		
							if( Input.GetButtonDown("hotkey_4") ||GUI.Button(new Rect(	Screen.height/3+32,
			      					196,  Screen.width-(Screen.height/3+64),  64 ), "4) (Skip)",mySkin.customStyles[3]))
							      	{
							      		// Skip shows the whole line, which also reveals the answer
							      		// buttons.
							      		bTypingComplete = true;
							      		typedText = text;
							      	}
			      	
		if( Input.GetButtonDown("hotkey_3") ||GUI.Button(new Rect(	Screen.height/3+32,
			      					16*8,  Screen.width-(Screen.height/3+64),  64 ), "3) (End)",mySkin.customStyles[3])){
			      					// EndDialogue also follows on later GUI passes, since
			      					// chat_active stays false.
			      					chat_active = false;
			      					EndDialogue();
			      	
			      }
			      	
	}
}
