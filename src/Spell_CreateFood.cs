/*
 * Casts a food-creation spell for the avatar: it charges mana reduced by intelligence, spawns
 * FoodPrefab beside the avatar, plays the cast effect and sound, and holds the attacking flag for
 * the reduced cast time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spell_CreateFood : Spell {
	
	
	public GameObject FoodPrefab;
	
	public GameObject playerCharacter;
	
	public void Start () {
		// CastSpell needs this; if no object named AvatarContainer exists it stays null.
		playerCharacter = GameObject.Find("AvatarContainer");
	}

	public void Update () {
	
	}
	
	public override IEnumerator CastSpell () {
		Controls playaControls = null;
		playaControls = (Controls)playerCharacter.GetComponent(typeof(Controls));
		
		StartCoroutine( playaControls.DrawStatusUpdate( "*"+SpellName+"*" ) );
		
		// Intelligence cuts the cost by that percent: ManaCost 20 at intelligence 25 costs 20 - 5
		// = 15.
		float manaCostt = ManaCost-(ManaCost*(playaControls.stat_intelligence/100f));
		if(playaControls.mana >= manaCostt){
			playaControls.mana -= manaCostt;
			
			Debug.Log("CreateFood2");
			Instantiate(FoodPrefab,playerCharacter.transform.position + new Vector3(-5,4,0),playerCharacter.transform.rotation);
			
			playaControls.bAttacking = true;
			
			// Spawn the cast FX and parent it to my character
			GameObject castFx = (GameObject)Instantiate(FX_spellCast, transform.position, transform.rotation);
			castFx.transform.parent = playerCharacter.transform;
			Destroy(castFx, 0.5f);
			
			
			playerCharacter.audio.clip = SFX_soundFXmain;
			playerCharacter.audio.Play();
			
			
			// The same percent cut applies to the wait.
			yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f)));
			playaControls.bAttacking = false;
		} else {
			StartCoroutine( playaControls.DrawStatusUpdate( "Not enough mana" ) );
		}
	}
	
	
	
	
}
