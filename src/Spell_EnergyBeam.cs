/*
 * Fires a spread of projectile bolts toward the point under the mouse cursor. CastSpell finds the
 * avatar and its Controls, deducts intelligence-reduced mana, then takes one unit of each reagent
 * the spell's flags require. It casts a ray from the main camera through the cursor against layer
 * 9, spawns mirrored pairs of side bolts plus one centre bolt aimed at the hit point, raises
 * destruction skill and plays the cast effect. Every path, success or failure, holds bAttacking
 * true for the intelligence-reduced cast time before clearing it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Spell_EnergyBeam : Spell {
	
	
	
	/// <summary>
	/// Each bolt's velocity is its direction times this value; side directions are longer than one
	/// unit, so side bolts move slightly faster.
	/// </summary>
	public int projectileSpeed;
	public int projectileAmount=1;
	public float ProjectileLifetime=1;
	
	// Shooting
	private GameObject bolt;
	/// <summary>
	/// Like bolt, these fields keep their values from one cast to the next.
	/// </summary>
	private GameObject cam; 
	private Ray ray;
	private RaycastHit hit;
	
	/// <summary>
	/// Bit 9 only (value 512); it is set to the same value again before the raycast.
	/// </summary>
	private int layerMask = 1 << 9;
	
	
	public void Start () {
		
	}

	public void Update () {
	
	}
	
	
	public void OnTriggerEnter(Collider other){
		
	}
	
	public override IEnumerator CastSpell () {
			// Get local player
			GameObject playa = null;
			playa = GameObject.Find("AvatarContainer");
			Controls playaControls = null;
			playaControls = (Controls)playa.GetComponent(typeof(Controls));
			
			
			
			// Get and pay the total mana cost of this spell
			float manaCostt = ManaCost-(ManaCost*(playaControls.stat_intelligence/100f));
			// Mana is taken before reagents are checked, so a missing reagent ends the cast
			// without returning the mana or any reagent already taken above.
			if(playaControls.mana >= manaCostt){
				playaControls.mana -= manaCostt;
				
				
				// Pay reagents
				if(bReagent_Pearl){
			  	// The counter and the inventory entry are kept in step: one unit leaves each.
			  	if(playaControls.Reagent_Pearl > 0){
			  		playaControls.Reagent_Pearl -= 1;
			  		playaControls.InventoryRemove("Pearl",1);
				  } else {
				  	// The failure still occupies the caster for the reduced cast time before the
				  	// coroutine ends.
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Pearls" ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Honey){
			  	if(playaControls.Reagent_Honey > 0){
			  		playaControls.Reagent_Honey -= 1;
			  		playaControls.InventoryRemove("Honey",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Honey." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Agrimony){
			  	if(playaControls.Reagent_Agrimony > 0){
			  		playaControls.Reagent_Agrimony -= 1;
			  		playaControls.InventoryRemove("Agrimony",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Agrimony." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Eggs){
			  	if(playaControls.Reagent_Eggs > 0){
			  		playaControls.Reagent_Eggs -= 1;
			  		playaControls.InventoryRemove("Hen Eggs",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Eggs." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Allspice){
			  	if(playaControls.Reagent_Allspice > 0){
			  		playaControls.Reagent_Allspice -= 1;
			  		playaControls.InventoryRemove("Allspice Berries",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Allspice." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Dirt){
			  	if(playaControls.Reagent_Dirt > 0){
			  		playaControls.Reagent_Dirt -= 1;
			  		playaControls.InventoryRemove("Graveyard Dirt",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Dirt." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Teeth){
			  	if(playaControls.Reagent_Teeth > 0){
			  		playaControls.Reagent_Teeth -= 1;
			  		playaControls.InventoryRemove("Teeth",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Teeth." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_Lodestone){
			  	if(playaControls.Reagent_Lodestone > 0){
			  		playaControls.Reagent_Lodestone -= 1;
			  		playaControls.InventoryRemove("Lodestone",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Lodestone." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
			  
			  // Pay reagents
				if(bReagent_ValerianRoot){
			  	if(playaControls.Reagent_ValerianRoot > 0){
			  		playaControls.Reagent_ValerianRoot -= 1;
			  		playaControls.InventoryRemove("Valerian Root",1);
				  } else {
				  	StartCoroutine( playaControls.CenterScreenMessage( "Not enough Valerian Root." ) );
						playaControls.bAttacking = true;
						yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
						playaControls.bAttacking = false;
						yield break;
				  }
			  }
				
				StartCoroutine( playaControls.DrawStatusUpdate( "*"+SpellName+"*" ) );
				
				// Determine ray trajectory
				cam = GameObject.Find ("Main Camera");
				// Without a Camera component the ray from the previous cast is reused.
				if (cam.camera)
					ray = cam.camera.ScreenPointToRay(new Vector3(Input.mousePosition.x, Input.mousePosition.y,cam.transform.position.z));
				
				// Shoot bow and arrow stuff
				layerMask = (1 << 9);
				// Searches with no distance limit; only colliders in layer 9 are considered.
				Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, layerMask);
				
				GameObject twinBolt = null;
				Quaternion rot;
				var i=0;
				// Pair count is projectileAmount/2 - 1 with integer division: 1 gives no pairs
				// (centre bolt only), 6 gives 3 - 1 = 2 pairs (i = 0, 1), five bolts in all.
				while(i<projectileAmount/2 -1){
					bolt = (GameObject)Instantiate(Projectile, playa.transform.position, playa.transform.rotation);
					bolt.transform.LookAt(hit.point);
					rot = bolt.transform.rotation;
					// Zeroes the x and z components of the quaternion LookAt produced, before
					// forward is read for the velocity.
					rot.x = 0;
					bolt.transform.rotation = rot;
					rot = bolt.transform.rotation;
					rot.z = 0;
					bolt.transform.rotation = rot;
					// The sideways part grows by a quarter of right per step: at i = 1 this bolt
					// moves along forward - 0.25*right and its twin along forward + 0.25*right; at
					// i = 0 both match the centre bolt.
					bolt.rigidbody.velocity = (bolt.transform.forward + ((-i)*bolt.transform.right/4))*projectileSpeed;
					twinBolt = (GameObject)Instantiate(Projectile, playa.transform.position, playa.transform.rotation);
					twinBolt.transform.LookAt(hit.point);
					rot = twinBolt.transform.rotation;
					rot.x = 0;
					twinBolt.transform.rotation = rot;
					rot = twinBolt.transform.rotation;
					rot.z = 0;
					twinBolt.transform.rotation = rot;
					twinBolt.rigidbody.velocity = (twinBolt.transform.forward + (i*twinBolt.transform.right/4))*projectileSpeed;
					Destroy(bolt, ProjectileLifetime);
					Destroy(twinBolt, ProjectileLifetime);
					i +=1;
				}
				GameObject centreBolt;
				// The centre bolt is spawned on every successful cast whatever projectileAmount
				// is, and flies straight along its flattened forward.
				centreBolt = (GameObject)(Instantiate(Projectile, playa.transform.position, playa.transform.rotation));
				centreBolt.transform.LookAt(hit.point);
				rot = centreBolt.transform.rotation;
				rot.x = 0;
				centreBolt.transform.rotation = rot;
				rot = centreBolt.transform.rotation;
				rot.z = 0;
				centreBolt.transform.rotation = rot;
			    centreBolt.rigidbody.velocity = centreBolt.transform.forward* projectileSpeed;
				
				// Gain shrinks as skill rises: skill 10 adds 0.4/10 = 0.04, while any skill at or
				// below 1 adds the full 0.4.
				playaControls.skill_destructionMagic += 0.4f/Mathf.Max(1,playaControls.skill_destructionMagic);
			    Destroy(centreBolt, ProjectileLifetime);
				
				playaControls.bAttacking = true;
				// Spawn the cast FX and parent it to my character
				GameObject castFx = (GameObject)Instantiate(FX_spellCast, playa.transform.position, transform.rotation);
				castFx.transform.parent = playa.transform; 
				// The cast effect follows the avatar and is removed after a quarter second.
				Destroy(castFx, 0.25f);
				// Floored at 0.125 s: CastSpeed 1 at intelligence 90 gives 0.1, so the wait
				// becomes 0.125.
				yield return new WaitForSeconds(Mathf.Max(0.125f,CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f)))); 
				playaControls.bAttacking = false;
				
				
				
				
			} else {
				// Unlike the reagent failures, this message goes to the status line rather than
				// the centre of the screen.
				StartCoroutine( playaControls.DrawStatusUpdate( "Not enough mana" ) );
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed-(CastSpeed*(playaControls.stat_intelligence/100f))); 
				playaControls.bAttacking = false;
				yield break;
			}
		}
	
	
}
