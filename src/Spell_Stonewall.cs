using UnityEngine;
using System.Collections;


[System.Serializable]
public class Spell_Stonewall  : Spell {

	
	public GameObject stoneWallObject;

	
	/// <summary>
	/// Both the mana cost and the post-cast lockout below are reduced by stat_intelligence/100, so
	/// a higher intelligence makes the spell cheaper and faster to recover from.
	/// </summary>
	public override IEnumerator  CastSpell (){
		
		var playa = GameObject.FindGameObjectWithTag("Player");
		
		//grab reference to the players character script
		Controls playaControls = (Controls)playa.GetComponent(typeof(Controls));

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
			// Quit before anything spawns. A failed cast costs no mana and never sets bAttacking.
			yield break;
		}
		

		//clone spell game object and activate it
		GameObject wallClone = null;
		
		// position it in front of the player
		if(playaControls.lastMoveKey == "right")
		{		
			// The wall goes on the side of the last move key, 8 units out and offset 2 on the
			// other axis. Left/right walls are turned 90 degrees so they run across the movement
			// direction.
			wallClone = (GameObject)Instantiate(stoneWallObject,playa.transform.position+new Vector3(-8,0,-2),transform.rotation);

			wallClone.transform.localEulerAngles = new Vector3(0,90,0);
		}
		
		if(playaControls.lastMoveKey == "left")
		{		
			wallClone = (GameObject)Instantiate(stoneWallObject,playa.transform.position+new Vector3(8,0,-2),transform.rotation);

			wallClone.transform.localEulerAngles = new Vector3(0,90,0);
		}
		
		if(playaControls.lastMoveKey == "up")
		{		
			wallClone = (GameObject)Instantiate(stoneWallObject,playa.transform.position+new Vector3(-2,0,-8),transform.rotation);
		}
		
		if(playaControls.lastMoveKey == "down")
		{		
			wallClone = (GameObject)Instantiate(stoneWallObject,playa.transform.position +new Vector3(-2,0,8),transform.rotation);
		}


		// The wall lasts 15 seconds whatever the cast speed.
		Destroy(wallClone,15);

		//prevent the player from attacking normally while in spellcasting animation
		playaControls.bAttacking = true;

		// spell cast effect
		var castFx = (GameObject)Instantiate(FX_spellCast,playa.transform.position,transform.rotation);
		// Parenting makes the cast effect follow the player for its half-second life.
		castFx.transform.parent = playa.transform;
		Destroy(castFx,0.5f);

		// pause player before he can attack again
		yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f)));
		
		// let player attack normally after wait
		playaControls.bAttacking = false;
		
	}
}
