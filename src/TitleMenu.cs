using UnityEngine;
using System.Collections;

public partial class TitleMenu : MonoBehaviour {
	
	/// <summary>
	/// The title menu. "New Game" cracks the egg, hatches the player at CharCreationSpot in a robe
	/// and opens the character window; "Continue" loads the saved game. The hover sound plays once
	/// each time the mouse comes over a button's hover rect.
	/// </summary>
	public void DrawMenu()
	{
		Vector3 mouse = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
		
		if(newGameButtonHoverRect.Contains(mouse) != bButtonHover)
		{
			bButtonHover = !bButtonHover;
			if(bButtonHover)
				PlayHoverSound();
		}
		if(continueButtonHoverRect.Contains(mouse) != bContinueButtonHover)
		{
			bContinueButtonHover = !bContinueButtonHover;
			if(bContinueButtonHover)
				PlayHoverSound();
		}
		
		if(GUI.Button(newGameButtonRect, "New Game"))
		{
			bDrawMenu = false;
			Egg.renderer.material = Material_EggCracked;
			Instantiate(FX_Spawn, CharCreationSpot.transform.position, FX_Spawn.transform.rotation);
			
			PlayerObject = (GameObject)Instantiate(PlayerPrefab, CharCreationSpot.transform.position, CharCreationSpot.transform.rotation);
			PlayerControls = (Controls)PlayerObject.GetComponent(typeof(Controls));
			PlayerControls.InventoryAdd((GameObject)Instantiate(ItemPrefab_Robe));
			
			CharacterCreation_windowOpen = true;
		}
		
		if(GUI.Button(continueButtonRect, "Continue"))
			SaveControls.LoadSaveGame();
	}
	
	public void PlayHoverSound()
	{
		buttonSoundObject.audio.clip = sound_buttonHover;
		buttonSoundObject.audio.Play();
	}
}
