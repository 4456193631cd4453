/*
 * Part of the Controls component, holding three coroutines that share its stat, audio and renderer
 * fields. DoLevelUp converts stored experience into one level at a time, with stat gains fed in
 * one point every 0.05 seconds alongside a sound tick. DoMeleeAttack spends weapon stamina, raises
 * the matching weapon skill and a little experience, then swaps body and equipment materials for
 * the chosen direction and briefly enables that direction's hit collider. KillPlayer switches to
 * death visuals and music, fades the ambient light and leaves a gravestone. Each must be run
 * through StartCoroutine for its waits to take effect.
 */
using UnityEngine;
using System.Collections;

	public partial class Controls : MonoBehaviour
	{

		/// <summary>
		/// Raises at most one level per call, even when experience covers several thresholds. The
		/// threshold is 0.01·level² + 16·level² + 1: at level 1 that is 17.01, and at level 2 it is
		/// 65.04.
		/// </summary>
		IEnumerator DoLevelUp ()
		{
			if (experience >= (level*level*0.01f) + (16*level*level) + 1) 
			{
			
					
					// Subtracting the threshold rather than zeroing keeps any surplus: 20
					// experience at level 1 leaves 2.99 toward level 2.
					experience -= ((level*level*0.01f) + (16*level*level) + 1);
					level += 1;
					StatPoints += 5;
					// Computed after level is incremented, so it shows the next threshold; the int
					// cast truncates, so 65.04 becomes 65.
					ExperienceNextLevel = (int) ((level*level*0.01f) + (16*level*level) + 1);
					StartCoroutine(CenterScreenMessage("Level Up! " + level));
					audio.clip = soundFX_levelUp;
					audio.Play();
					// The effect is parented to the player so it follows it, nudged one unit along
					// z and then y, and removed after four seconds.
					GameObject FX_lvl = (GameObject) Instantiate (FX_levelUp, transform.position, transform.rotation);
					FX_lvl.transform.parent = transform;
					FX_lvl.transform.position = new Vector3(FX_lvl.transform.position.x, FX_lvl.transform.position.y, FX_lvl.transform.position.z + 1.0f);
					FX_lvl.transform.position = new Vector3(FX_lvl.transform.position.x, FX_lvl.transform.position.y + 1.0f, FX_lvl.transform.position.z);
					Destroy (FX_lvl, 4.0f);
					// Grants level² health one point at a time: reaching level 3 adds 9 points
					// over about 0.45 seconds, each with a ding.
					for(int i = 0; i < level*level; i++ ){
					healthMax+=1;
					health += 1;
					audio.clip = soundFX_Ding;
					audio.Play();
					yield return new WaitForSeconds(0.05f);
					}
					StartCoroutine(CenterScreenMessage("Health Up! " + healthMax));
					yield return new WaitForSeconds(1);
					// Integer division makes the count step every two levels: level 3 gives 4
					// mana, level 4 gives 5.
					for(int i = 0; i < level/2+3; i++ ){
					manaMax+=1;
					mana += 1;
					audio.clip = soundFX_Ding;
					audio.Play();
					yield return new WaitForSeconds(0.05f);
					}
					// Stamina uses the same count as mana and also raises the current value, so
					// the gain is usable at once.
					for(int i = 0; i < level/2+3; i++ ){
					stat_stamina+=1;
					stat_stamina_current += 1;
					audio.clip = soundFX_Ding;
					audio.Play();
					yield return new WaitForSeconds(0.05f);
					}
					StartCoroutine(CenterScreenMessage("Mana Up! " + manaMax));
					// The flag is set only after all timed stat loops have finished.
					speed += 0.025f;
					LevelUp_WindowOpen = true;
			}

		}
		
		
		
		
	
		
		/// <summary>
		/// Stamina must stay strictly above zero after paying: with 10 stamina and a cost of 10 the
		/// attack is refused with a message. Without a weapon no stamina is spent.
		/// </summary>
		public IEnumerator DoMeleeAttack (string direction = "left")
		{
			
			if(Inventory_Weapon)
			{
				// Exits before any stamina is spent when the item disallows attacking.
				if(!Inventory_Weapon.GetComponent<Item>().bCanAttack)yield break;
				
				if(stat_stamina_current-Inventory_Weapon.GetComponent<Item>().stat_attackCost_stamina > 0)
				{	
					stat_stamina_current -= Inventory_Weapon.GetComponent<Item>().stat_attackCost_stamina;	
					StartCoroutine(DrawStatusUpdate("You attack with "+Inventory_Weapon.GetComponent<Item>().itemName + " using "+ Inventory_Weapon.GetComponent<Item>().stat_attackCost_stamina + " stamina.")); 
				}
				else
				{
				StartCoroutine(CenterScreenMessage("Not enough stamina. You are exhausted."));
				yield break;
				}
					
			}
			
			
			// Stamina has already been deducted by this point when the attack is blocked.
			if(bBlockAttack)yield break;
			
			// Stays true until the second wait of the chosen direction ends.
			bAttacking = true;
			//soundFX
			audio.clip = soundFX_Sword;
			audio.Play();
			
			
			if(Inventory_Weapon)
			{	
				// The Skill string is matched exactly; a weapon whose Skill matches none of these
				// branches gains no skill and no experience.
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_1hswords")
				{
					// Gains shrink as the skill grows. Below 1 the full amount applies; at a skill
					// of 4, a 0.4 gain becomes 0.1.
					skill_1hswords += 0.4f/Mathf.Max(1,skill_1hswords);
					// Experience is divided by the skill after it has just been raised: from a
					// skill of 4, the skill becomes 4.1 and experience gains 0.01/4.1.
					experience += 0.01f/Mathf.Max(1,skill_1hswords);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_2hswords")
				{
					skill_2hswords += 0.4f/Mathf.Max(1,skill_2hswords);
					experience += 0.01f/Mathf.Max(1,skill_2hswords);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_1hmaces")
				{
					skill_1hmaces += 0.4f/Mathf.Max(1,skill_1hmaces);
					experience += 0.01f/Mathf.Max(1,skill_1hmaces);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_2hmaces")
				{
					skill_2hmaces += 0.4f/Mathf.Max(1,skill_2hmaces);
					experience += 0.01f/Mathf.Max(1,skill_2hmaces);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_polearms")
				{
					skill_polearms += 0.4f/Mathf.Max(1,skill_polearms);
					experience += 0.01f/Mathf.Max(1,skill_polearms);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_fencing")
				{
					skill_fencing += 0.4f/Mathf.Max(1,skill_fencing);
					experience += 0.01f/Mathf.Max(1,skill_fencing);
				}
				else
				if(Inventory_Weapon.GetComponent<Item>().Skill == "skill_axes")
				{
					skill_axes += 0.4f/Mathf.Max(1,skill_axes);
					experience += 0.01f/Mathf.Max(1,skill_axes);
				}
			}
			else
			{
				// Unarmed attacks use the same diminishing gain as weapon skills.
				skill_unarmed += 0.4f/Mathf.Max(1,skill_unarmed);
				experience += 0.01f/Mathf.Max(1,skill_unarmed);
			}

			if(direction == "right")
			{
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().index = 0;
			
			// The animation rate scales inversely with stat_attackSpeed: a value of 0.5 gives 16
			// frames per second.
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().framesPerSecond = 8/stat_attackSpeed;
			
			// Here the side material is assigned only when set, whereas the left branch assigns it
			// unconditionally.
			if(material_attack_side)meshRenderer.material = material_attack_side;
			// Comparing main textures skips reassigning a material that is already showing, which
			// would otherwise restart its animation at frame 0.
			if(Inventory_Weapon)if(WeaponAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Weapon.GetComponent<Item>().material_slash_side.mainTexture)
			{
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					WeaponAttachment.GetComponent<MeshRenderer>().material =Inventory_Weapon.GetComponent<Item>().material_slash_side;
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
			}
			
			if(Inventory_Chest)if(ClothingAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Chest.GetComponent<Item>().material_slash_side.mainTexture)
			{
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					ClothingAttachment.GetComponent<MeshRenderer>().material =Inventory_Chest.GetComponent<Item>().material_slash_side;
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
			}
			
				if(Inventory_Head)if(HeadAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Head.GetComponent<Item>().material_slash_side.mainTexture)
				{
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					HeadAttachment.GetComponent<MeshRenderer>().material =Inventory_Head.GetComponent<Item>().material_slash_side;
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
			
				// The collider is live for the first quarter of stat_attackSpeed, then off for a
				// second quarter before the attack ends; at 0.5 that is 0.125 seconds live and
				// 0.25 seconds in total.
				rightCollider.SetActive(true);
				yield return new WaitForSeconds(stat_attackSpeed/4);
				rightCollider.SetActive(false);
				yield return new WaitForSeconds(stat_attackSpeed/4);
				bAttacking = false;
			
			}
			
			if(direction == "left")
			{	
				meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().index = 0;
				meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().framesPerSecond = 8/stat_attackSpeed;
				meshRenderer.material = material_attack_side;
				//applies attachment texture remap
				if(Inventory_Weapon)if(WeaponAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Weapon.GetComponent<Item>().material_slash_side.mainTexture)
				{
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					WeaponAttachment.GetComponent<MeshRenderer>().material =Inventory_Weapon.GetComponent<Item>().material_slash_side;
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
			
				// Unlike the other directions, the left branch clears the clothing texture when no
				// chest item is equipped.
				if(Inventory_Chest){if(ClothingAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Chest.GetComponent<Item>().material_slash_side.mainTexture)
				{
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					ClothingAttachment.GetComponent<MeshRenderer>().material =Inventory_Chest.GetComponent<Item>().material_slash_side;
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}}else ClothingAttachment.GetComponent<MeshRenderer>().material.mainTexture = null;
				
				if(Inventory_Head)if(HeadAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Head.GetComponent<Item>().material_slash_side.mainTexture)
				{
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					HeadAttachment.GetComponent<MeshRenderer>().material =Inventory_Head.GetComponent<Item>().material_slash_side;
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
				leftCollider.SetActive(true);
				yield return new WaitForSeconds(stat_attackSpeed/4);
				leftCollider.SetActive(false);
				yield return new WaitForSeconds(stat_attackSpeed/4);
				bAttacking = false;
			
			}
	
			if(direction == "up")
			{
			
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().index = 0;
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().framesPerSecond = 8/stat_attackSpeed;
			// Upward attacks use the slash_back materials for every attachment.
			meshRenderer.material = material_attack_up;
				if(Inventory_Weapon)if(WeaponAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Weapon.GetComponent<Item>().material_slash_back.mainTexture)
				{
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					WeaponAttachment.GetComponent<MeshRenderer>().material =Inventory_Weapon.GetComponent<Item>().material_slash_back;
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
			
				if(Inventory_Chest)if(ClothingAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Chest.GetComponent<Item>().material_slash_back.mainTexture)
				{
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					ClothingAttachment.GetComponent<MeshRenderer>().material =Inventory_Chest.GetComponent<Item>().material_slash_back;
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
				
				if(Inventory_Head)if(HeadAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Head.GetComponent<Item>().material_slash_back.mainTexture)
				{
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					HeadAttachment.GetComponent<MeshRenderer>().material =Inventory_Head.GetComponent<Item>().material_slash_back;
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
			
			
			upCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			upCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			bAttacking = false;
			
			}
	
			if(direction == "down")
			{
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().index = 0;
			meshRenderer.gameObject.GetComponent<TextureAnimation1x2>().framesPerSecond = 8/stat_attackSpeed;
			// Downward attacks use the slash_forward materials.
			meshRenderer.material = material_attack_forward;
				if(Inventory_Weapon)if(WeaponAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Weapon.GetComponent<Item>().material_slash_forward.mainTexture)
				{
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					WeaponAttachment.GetComponent<MeshRenderer>().material =Inventory_Weapon.GetComponent<Item>().material_slash_forward;
					(WeaponAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
				
				if(Inventory_Chest)if(ClothingAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Chest.GetComponent<Item>().material_slash_forward.mainTexture)
				{
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					ClothingAttachment.GetComponent<MeshRenderer>().material =Inventory_Chest.GetComponent<Item>().material_slash_forward;
					(ClothingAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
				
				if(Inventory_Head)if(HeadAttachment.GetComponent<MeshRenderer>().material.mainTexture != Inventory_Head.GetComponent<Item>().material_slash_forward.mainTexture)
				{
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).index = 0;
					HeadAttachment.GetComponent<MeshRenderer>().material =Inventory_Head.GetComponent<Item>().material_slash_forward;
					(HeadAttachment.GetComponent<TextureAnimation1x2>()).framesPerSecond = 8/stat_attackSpeed;
				}
			
			
			downCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			downCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			bAttacking = false;
			
			}
	
		}
		
		
		
		
		
		/// <summary>
		/// Sets bDead first, then runs the music and light changes; the gravestone appears only
		/// after both light fades finish.
		/// </summary>
		public IEnumerator KillPlayer ()
		{
				meshRenderer.material = material_dead;
				bDead = true;
			
				// The current level clip is saved before the death music replaces it.
				music_oldMusic = GameObject.Find("LevelMusic").audio.clip;
				// Both volume fades are started without waiting, so they run alongside the clip
				// change and each other.
				StartCoroutine(LerpMusicVolume(0.1f));
				GameObject.Find("LevelMusic").audio.clip = music_Death;
				GameObject.Find("LevelMusic").audio.Play();
				StartCoroutine(LerpMusicVolume(0.35f));
				// Yielding on the nested coroutines makes the fade to black start only once the
				// fade to red has completed, each taking the argument 1.
				yield return StartCoroutine(LerpAmbientLightColor(RenderSettings.ambientLight,  Color.red, 1));
				yield return StartCoroutine(LerpAmbientLightColor(RenderSettings.ambientLight,  Color.black, 1));
				Instantiate(GraveStone, transform.position, transform.rotation);
				// Chat is switched off on the TextWindow component of this same object once the
				// death sequence is done.
				GetComponent<TextWindow>().chat_active = false;
	
		}

	}
