/*
 * Draws the player controller's menu windows with Unity's immediate-mode GUI: options, journal,
 * book reading, help, skills and recipe book. It also forwards kill events to quests and runs a
 * short sprint coroutine. The windows keep their state only in shared fields: scroll positions,
 * open flags, bPausedGame and the audio source's clip. All windows except Read place their Close
 * button from the height of their own rect field. Closing a window clears its open flag and, only
 * if that flag was set, clears bPausedGame. IncreaseKills loads scene index 3 once all three boss
 * flags are true.
 */
using UnityEngine;
using System.Collections;

public partial class Controls : MonoBehaviour
{
	public virtual void  OptionsWindow (){
		
		// The slider sits in a 64x256 area; with 1.0 as the top value and 0.0 as the bottom,
		// dragging up raises volumeSliderValue, and this method only stores the value.
		GUILayout.BeginArea( new Rect(16, 16, 64, 256));
		volumeSliderValue = GUILayout.VerticalSlider(volumeSliderValue, 1.0f, 0.0f);
		GUILayout.EndArea();
		
		GUI.Label(new Rect(32, 256, 128, 64), "Volume");
		// The Close button sits 48 px above the window's bottom edge. When the window was open,
		// the negative clip plays inside the check and is then set and played again after the flag
		// is cleared, so the sound also plays if the flag was already false.
		if (GUI.Button(new Rect(16, OptionsWindowRect.height - 48, 96, 32), "Close")){
			if (Options_WindowOpen){
				audio.clip = soundFX_Menu_Negative;
				audio.Play();
				bPausedGame = false;
			}
			Options_WindowOpen = false;
			audio.clip = soundFX_Menu_Negative;
			audio.Play();
		}
		// The 32x32 icon at x 196 lines up with the first zoom button's row at y 32.
		GUI.DrawTexture( new Rect(32 + 164, 16+16, 32, 32),Icon_Options);
		
		// In orthographic mode the two zoom buttons set camOrthoSize to the max or min limit.
		// Otherwise they set a fixed field of view of 20 or 10 degrees.
		if (GUI.Button(new Rect(80+16, 16+16, 128, 32), "1x Zoom View")) {
			if (cam.isOrthoGraphic){
				camOrthoSize = camOrthoSizeMax;
			}
			else{
				cam.fieldOfView = 20;
			}
		}
		
		// A smaller 16x16 copy of the same icon marks the second zoom row, 32 px lower.
		GUI.DrawTexture( new Rect(32 + 164, 16+16+32, 16, 16),Icon_Options);
		if (GUI.Button(new Rect(80+16, 16+16+32, 128, 32), "2x Zoom View")) {
			if (cam.isOrthoGraphic){
				camOrthoSize = camOrthoSizeMin;
			}
			else{
				cam.fieldOfView = 10;
			}
		}
		

	}
	
	
	public virtual void  JournalWindow (){
		
		// The viewport is 448 wide and 324 high (380 - 56). The content rect is 384 wide and
		// 999999 high, so vertical scrolling is effectively unbounded and there is no horizontal
		// scrollbar.
		JournalScrollPosition = GUI.BeginScrollView( new Rect(16, 16, 448, 380 - 56),JournalScrollPosition, new Rect(16, 16, 384,999999) );
		
		// The journal text is read from the first Controls component on this GameObject found by
		// GetComponent, not necessarily through this instance's own field. The 896-wide label is
		// clipped to the scroll view.
		GUI.Label(new Rect(16, 16, 896, 999999), ((Controls) GetComponent(typeof(Controls))).Journal);
		
		GUI.EndScrollView();
		
		// Same close sequence as the options window: unpause and sound only if the journal flag
		// was set, then clear the flag and play the clip again.
		if (GUI.Button(new Rect(16, JournalWindowRect.height - 48, 96, 32), "Close")){
			if (Journal_WindowOpen){
				audio.clip = soundFX_Menu_Negative;
				audio.Play();
				bPausedGame = false;
			}
			Journal_WindowOpen = false;
			audio.clip =soundFX_Menu_Negative;
			audio.Play();
		}
	}
	
	//#########
	//##Read
	//#########
	public virtual void  Read (){
		// Centres the 256x256 background horizontally; on a 1024-wide screen its left edge is at
		// 512 - 128 = 384. It spans y 32 to 288.
		GUI.DrawTexture( new Rect(Screen.width / 2 - 128, 32, 256, 256), HUDTex_bookbackground);
		// The text viewport starts at y 320, below the background image, and its height
		// Screen.height - 384 leaves 64 px at the bottom for the Close button strip.
		BookScrollPosition = GUI.BeginScrollView( new Rect(32, 320, Screen.width - 64, Screen.height - 384),BookScrollPosition, new Rect(16, 16, Screen.width - 32, 999999) );
		// The label is 64 px narrower than the scroll content and uses hudStyle rather than the
		// skin's label style.
		GUI.Label(new Rect(16, 16, Screen.width - 32 - 64, 800000), bookText, hudStyle);
		GUI.EndScrollView();
		if (GUI.Button( new Rect(16, Screen.height - 32, 128, 16), "Close")) {
			// Unlike the other windows, Read changes state only when bReading is set, and it plays
			// no sound otherwise.
			if (bReading) {
				audio.clip = soundFX_Menu_Negative;
				audio.Play();
				bPausedGame = false;
				bReading = false;
			}
		}
	}
	
	
	//#########
	//##IncreaseKills
	//#########
	public virtual void  IncreaseKills ( string type  ){
		int i, len;
		// Each quest GameObject receives IncreaseKills with the same type string, so every script
		// on it that has that method counts the kill.
		for (i = 0, len = Quests.Length; i < len; i++) {
			Quests[i].SendMessage("IncreaseKills", type);
		}
		
		// The boss checks are exact, case-sensitive string matches. Once set, these flags are
		// never cleared here.
		if (type == "FAFNIR"){
			Boss1Dead = true;
		}
		
		if (type == "NIDHOGGR"){
			Boss2Dead = true;
		}
		
		if (type == "JORMUNGAND"){
			Boss3Dead = true;
		}
		
		// Reaching this needs all three boss types reported at some point, in any order. The third
		// kill loads build index 3.
		if (Boss1Dead && Boss2Dead && Boss3Dead){
			Application.LoadLevel(3);
		}
		
	}
	//#########
	//##SprintBurst
	//#########
	public virtual IEnumerator  SprintBurst (){
		// Must be started with StartCoroutine to get the one-second delay. Overlapping bursts
		// stack: two started together raise speed by 4 and each later removes 2. The first one to
		// finish clears bAttacking even while the other is still running.
		speed += 2;
		bAttacking = true;
		yield return new WaitForSeconds(1);
		speed -= 2;
		bAttacking = false;
	}
	//#########
	//##drawHelp
	//#########
	public virtual void  drawHelp (){
		// The content height is 9999, so scrolling stops there even though the label itself is
		// declared much taller.
		HelpScrollPosition = GUI.BeginScrollView( new Rect(16, 16, 448, 380 - 56), HelpScrollPosition, new Rect(16, 16, 384, 9999) );
		// This changes the shared skin's box style, so every later box drawn with this skin wraps
		// too, including the recipe book's boxes.
		GUI.skin.box.wordWrap = true;
		GUI.Label(new Rect(32, 32, 384, 999999999999999), MainHelpText);
		GUI.EndScrollView();
		if (GUI.Button(new Rect(16, HelpRect.height - 48, 96, 32), "Close")){
			if (Help_windowOpen){
				audio.clip = soundFX_Menu_Negative;
				audio.Play();
				bPausedGame = false;
			}
			Help_windowOpen = false;
			audio.clip = soundFX_Menu_Negative;
			audio.Play();
		}
	}
	
	//#########
	//##drawSkills
	//#########
	public virtual void  drawSkills (){
		// Rows are 32 px apart from y 16, so row n sits at 16 + 32n. For example, Eating is row 27
		// at 880 and Blacksmith is row 30 at 976, well inside the 9999-high content.
		SkillsScrollPosition = GUI.BeginScrollView( new Rect( 16, 16, 448, 380 - 56), SkillsScrollPosition, new Rect( 16, 16, 384, 9999) );
		GUI.skin.box.wordWrap = true;
		// Every label uses customStyles[3], so the active skin must define at least four custom
		// styles.
		GUI.Label(new Rect(16, 16, Screen.width - 64, 999999999999999), "Acrobatics: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32, Screen.width - 64, 999999999999999), "Alchemy: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32, Screen.width - 64, 999999999999999), "Archery: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32, Screen.width - 64, 999999999999999), "Athletics: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32, Screen.width - 64, 999999999999999), "Bartering: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32, Screen.width - 64, 999999999999999), "Lockpicking: ", GUI.skin.customStyles[3]);
		
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "One-handed Swords: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Two-handed Swords: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "One-handed Maces: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Two-handed Maces: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Polearms: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Fencing: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Axes: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Unarmed: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Healing Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Destruction Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Summoning Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Alteration Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Enchanting Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Illusion Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Teleportation Magik: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Geomancy: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Chronomancy: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Harvesting: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Mining: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Lumberjacking: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Sleeping: ", GUI.skin.customStyles[3]);
		GUI.Label(new Rect(16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Eating: ", GUI.skin.customStyles[3]);
		// The three crafting skills get a 32 px "+" button at x 32, and their names move right to
		// x 64. Each button sets Recipebook_windowOpen without closing this window or touching
		// bPausedGame.
		if (GUI.Button(new Rect(16+16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, 32, 32), "+", GUI.skin.customStyles[3])){
			Recipebook_windowOpen = true;
		}
			GUI.Label(new Rect(16+16+32, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Handycraft: ", GUI.skin.customStyles[3]);
		if (GUI.Button(new Rect(16+16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, 32, 32), "+", GUI.skin.customStyles[3])){
			Recipebook_windowOpen = true;
		}
		GUI.Label(new Rect(16+16+32, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Culinary: ", GUI.skin.customStyles[3]);
		if (GUI.Button(new Rect(16+16, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, 32, 32), "+", GUI.skin.customStyles[3])){
			Recipebook_windowOpen = true;
		}
		GUI.Label(new Rect(16+16+32, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), "Blacksmith: ", GUI.skin.customStyles[3]);
		
		
		
		
		
		
		
		
		// Values sit in a column at x 320 on the same row offsets as the names. Mathf.RoundToInt
		// rounds halves to the even integer, so 2.5 shows 2 and 3.5 shows 4.
		GUI.Label(new Rect(320, 16, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_acrobatics), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_alchemy), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_archery), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_athletics), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_bartering), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_lockpicking), GUI.skin.customStyles[3]);

		GUI.Label(new Rect(320, 16+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_1hswords), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_2hswords), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_1hmaces), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_2hmaces), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_polearms), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_fencing), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_axes), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_unarmed), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_healingMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_destructionMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_summoningMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_alterationMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_enchantingMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_illusionMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_teleportationMagic), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_geomancy), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_chronomancy), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_Harvesting), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_Mining), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_Lumberjacking), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_Sleeping), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_Eating), GUI.skin.customStyles[3]);
		
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_handyCraft), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_culinary), GUI.skin.customStyles[3]);
		GUI.Label(new Rect(320, 16+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32+32, Screen.width - 64, 999999999999999), ": " + Mathf.RoundToInt(skill_blacksmith), GUI.skin.customStyles[3]);
		GUI.EndScrollView();
		// Same close sequence as the other windows, keyed on Skills_windowOpen.
		if (GUI.Button(new Rect(16, SkillsRect.height - 48, 96, 32), "Close")){
			if (Skills_windowOpen){
				audio.clip = soundFX_Menu_Negative;
				audio.Play();
				bPausedGame = false;
			}
			Skills_windowOpen = false;
			audio.clip = soundFX_Menu_Negative;
			audio.Play();
		}	


	}
	//#########
	//##drawRecipeBook
	//#########
	public virtual void  drawRecipeBook (){
		// i counts every array slot, null ones included, so slot k (from 0) always draws at y = k
		// * 80 + 16. For example, the third slot draws at 176, and a null slot leaves an empty 80
		// px gap.
		int i = 1;
		// The content height is Length * 80 + 16, for example 416 for five slots, so it is sized
		// to the array rather than to the number of non-null recipes.
		RecipebookScrollPosition = GUI.BeginScrollView( new Rect( 16, 16, 448, 380 - 56), RecipebookScrollPosition, new Rect( 16, 16, 384, Recipebook.Length * 80 + 16) );
		GUI.skin.box.wordWrap = true;
		int j;
		string items;
		foreach (GameObject recipe in Recipebook) {
			if (recipe != null) {
				// The icon comes from the Item component on the recipe's CraftedItem, so each
				// recipe needs a Recipe component with a crafted item that has an Item component.
				GUI.DrawTexture( new Rect(16, ((i - 1) * 80) + 16, 64, 64), ((recipe.GetComponent(typeof(Recipe)) as Recipe).CraftedItem.GetComponent(typeof(Item)) as Item).Icon);
				// Clicking the recipe name calls Craft on that recipe directly; this window does
				// no checks before the call.
				if (GUI.Button(new Rect(80, ((i - 1) * 80) + 16, 96, 64), (recipe.GetComponent(typeof(Recipe)) as Recipe).RecipeName)){
					(recipe.GetComponent(typeof(Recipe)) as Recipe).Craft();
				}
				// items starts as null, and string += treats null as empty, so each recipe's list
				// begins fresh. Two ingredients give something like "A(x2), B(x4), ", with a
				// trailing comma.
				items = null;
				j = 0;
				// j indexes IngredientsAmount in step with Ingredients, so that array must be at
				// least as long as Ingredients.
				foreach (GameObject ingredient in (recipe.GetComponent(typeof(Recipe)) as Recipe).Ingredients) {
					items += (ingredient.GetComponent(typeof(Item)) as Item).itemName + "(x" + (recipe.GetComponent(typeof(Recipe)) as Recipe).IngredientsAmount[j] + ")" + ", ";
					j++;
				}
				// Prefixing "" turns a null list, from a recipe with no ingredients, into an empty
				// box.
				GUI.Box(new Rect(176, ((i - 1) * 80) + 16, 128, 64), "" + items);
				// The second box, at x 304, shows the recipe's associated skill and its required
				// level.
				GUI.Box(new Rect(176 + 128, ((i - 1) * 80) + 16, 128, 64), "" + (recipe.GetComponent(typeof(Recipe)) as Recipe).AssociatedSkill + " req:" + (recipe.GetComponent(typeof(Recipe)) as Recipe).AssociatedSkill_req);
			}
			// i advances even for null slots, which keeps every recipe at a fixed row position.
			i++;
		}
		GUI.EndScrollView();
		// Unlike the other Close buttons, this one plays no sound. It clears bPausedGame only if
		// the recipe book flag was set.
		if (GUI.Button(new Rect(16, RecipebookRect.height - 48, 96, 32), "Close")){
			if (Recipebook_windowOpen){
				bPausedGame = false;
			}
			Recipebook_windowOpen = false;
		}	
	}
}
