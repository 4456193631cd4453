using UnityEngine;
using System.Collections;
using System;


[System.Serializable]
public class Spell_Summon  : Spell {

	
	public GameObject SummonPrefab;
	public GameObject playerCharacter;
	public bool bRandomColor;

	/// <summary>
	/// CastSpell relies on this lookup of the object named "AvatarContainer" for the caster, its
	/// Controls and its audio source.
	/// </summary>
	public void Start()
	{
	 playerCharacter = GameObject.Find("AvatarContainer");
	}


	public void Update () {
	}


	public override IEnumerator  CastSpell (){
		
		
		//grab reference to the players character script
		Controls playaControls = (Controls)playerCharacter.GetComponent(typeof(Controls));

		StartCoroutine(playaControls.DrawStatusUpdate("*"+SpellName+"*"));
		
		//calculate mana required to cast spell
		float manaCostt = ManaCost - (ManaCost*(playaControls.stat_intelligence/100f));
		
		
		//do we have enough mana to cast this spell
		if(playaControls.mana >= manaCostt) 
		{
			//he has enough mana to cast... 
			//reduce his total mana count by mana required to cast spell
			playaControls.mana = playaControls.mana - manaCostt;
		
		}else //tell player he does'nt have enough mana to cast
		{
			StartCoroutine(playaControls.DrawStatusUpdate("Not enough mana"));
			// Returning here means no summon, no mana spent and no attack lock.
			yield break;
		}
		
		
		//spawn spell object
		GameObject summ = (GameObject)Instantiate(SummonPrefab,playerCharacter.transform.position +new Vector3(-5,4,0),playerCharacter.transform.rotation);

		// Tinting needs an EnemyAI component with myRenderer on the summoned prefab.
		if(bRandomColor)
		{
			// Alpha is fixed at 1 so only the hue varies and the summon stays opaque.
			Color newColor = new Color(UnityEngine.Random.value,UnityEngine.Random.value,UnityEngine.Random.value,1);
			var script = (EnemyAI)summ.GetComponent(typeof(EnemyAI));
			
			script.myRenderer.material.color = newColor;
		
		}

		//prevent the player from attacking normally while in spellcasting animation
		playaControls.bAttacking = true;

		// spell cast effect
		var castFx = (GameObject)Instantiate(FX_spellCast,playerCharacter.transform.position,playerCharacter.transform.rotation);
		castFx.transform.parent = playerCharacter.transform;
		Destroy(castFx,0.5f);
		
		//make a spell cast sound
		playerCharacter.audio.clip = SFX_soundFXmain;
		// The sound plays on the player's own audio source and replaces whatever clip it held.
		playerCharacter.audio.Play();

		// pause player before he can attack again
		yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f)));
		
		// let player attack normally after wait
		playaControls.bAttacking = false;
		
	}
}
