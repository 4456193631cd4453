/*
 * Combat, pickups, damage, death and resurrection for the player object, written as a partial
 * class that uses fields declared elsewhere. Attack spends stamina, raises the weapon's skill,
 * switches body and equipment materials to a directional slash animation and briefly turns on one
 * directional hit collider, with bAttacking set for the duration of the swing. ApplyDamage reduces
 * incoming damage by armor, then either subtracts health with visual and audio feedback or hands
 * off to Die. Die sets bDead, swaps the level music and fades the ambient light. DeathAnswerWindow
 * is the GUI that charges a level-scaled fee to undo that state.
 */
using UnityEngine;
using System.Collections;

public partial class Controls : MonoBehaviour
{
	/// <summary>
	/// Runs as a coroutine. Only "right", "left", "up" and "down" reach a branch that clears
	/// bAttacking, so any other string leaves bAttacking set after the skill gain.
	/// </summary>
	public IEnumerator Attack(string direction)
	{
		// With no weapon equipped the attack costs no stamina and trains skill_unarmed instead.
		if (Inventory_Weapon)
		{
			if (!(Inventory_Weapon.GetComponent(typeof(Item)) as Item).bCanAttack)
				yield break;

			// The attack is refused when it would leave stamina at zero or below. For example,
			// with 10 current stamina and a cost of 10 the result is 0, so it is refused; a cost
			// of 9 is allowed and leaves 1.
			if ((stat_stamina_current - (Inventory_Weapon.GetComponent(typeof(Item)) as Item).stat_attackCost_stamina) <= 0)
			{
				StartCoroutine(CenterScreenMessage("Not enough stamina. You are exhausted."));
				yield break;
			}
			else
			{
				// Stamina is paid here, before the bBlockAttack check below, so a blocked weapon
				// attack has already spent it.
				stat_stamina_current = stat_stamina_current - (Inventory_Weapon.GetComponent(typeof(Item)) as Item).stat_attackCost_stamina;
				StartCoroutine(DrawStatusUpdate("You attack with " + (Inventory_Weapon.GetComponent(typeof(Item)) as Item).itemName + " using " + (Inventory_Weapon.GetComponent(typeof(Item)) as Item).stat_attackCost_stamina + " stamina."));
			}	
		}

		if (bBlockAttack)
			yield break;

		// Set before any yield so other code can see a swing in progress for the whole sequence.
		bAttacking = true;

		audio.clip = soundFX_Sword;
		audio.Play();

		if (Inventory_Weapon)
		{
			// The gain shrinks as skill grows. The skill is updated first, so experience is
			// divided by the new value. At skill 0 the skill becomes 0.4 and experience gains
			// 0.01, because Max(1, 0.4) is 1. At skill 4 the skill becomes 4.1 and experience
			// gains 0.01/4.1. Skill strings not listed here give no gain.
			if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_1hswords")     { skill_1hswords += (.4f / Mathf.Max(1 ,skill_1hswords)); experience += (.01f / Mathf.Max(1 ,skill_1hswords)); }     
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_2hswords")     { skill_2hswords += (.4f / Mathf.Max(1 ,skill_2hswords)); 	experience += (.01f / Mathf.Max(1 ,skill_2hswords)); }	
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_1hmaces")     { skill_1hmaces += (.4f / Mathf.Max(1 ,skill_1hmaces)); 		experience += (.01f / Mathf.Max(1 ,skill_1hmaces)); }     
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_2hmaces")     { skill_2hmaces += (.4f / Mathf.Max(1 ,skill_2hmaces)); 		experience += (.01f / Mathf.Max(1 ,skill_2hmaces)); }     
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_polearms")     { skill_polearms += (.4f / Mathf.Max(1 ,skill_polearms)); 	experience += (.01f / Mathf.Max(1 ,skill_polearms)); }    
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_fencing")     { skill_fencing += (.4f / Mathf.Max(1 ,skill_fencing)); 		experience += (.01f / Mathf.Max(1 ,skill_fencing)); }     
			else if ((Inventory_Weapon.GetComponent(typeof(Item)) as Item).Skill == "skill_axes")     { skill_axes += (.4f / Mathf.Max(1 ,skill_axes)); 				experience += (.01f / Mathf.Max(1 ,skill_axes)); }     
		}
		else { skill_unarmed += (.4f / Mathf.Max(1 ,skill_unarmed)); 	experience += (.01f / Mathf.Max(1 ,skill_unarmed)); }     

		// The body animation restarts at frame 0 and runs at 8/stat_attackSpeed frames per second:
		// 8 fps at speed 1, 4 fps at speed 2.
		if (direction == "right")
		{	

			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
				
			// In this branch the body keeps its current material when material_attack_side is
			// unassigned.
			if (material_attack_side) meshRenderer.material = material_attack_side;
			// An attachment is reset and re-timed only when its texture differs from the slash
			// material. A repeat swing in the same direction therefore keeps the attachment's
			// current animation frame.
			if (Inventory_Weapon && (WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
			{
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_side;
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Chest && (ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
			{
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_side;
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Head && (HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
			{
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_side;
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}

			// The hit collider is live for a quarter of stat_attackSpeed, followed by an equal
			// cooldown. At speed 1 it is active 0.25 s and the swing ends after 0.5 s.
			rightCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			rightCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			// Clearing the flag only after the cooldown keeps bAttacking true for the full
			// half-cycle.
			bAttacking = false;
		}

		if (direction == "left")
		{	
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;

			meshRenderer.material = material_attack_side;
			if (Inventory_Weapon && (WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
			{
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_side;
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			// Only the left swing handles a missing chest item. It blanks the clothing texture
			// instead of leaving the previous one showing.
			if (Inventory_Chest)
			{
				if ((ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
				{
					(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
					(ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_side;
					(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
				}
			}
			else (ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture = null;
			if (Inventory_Head && (HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_side.mainTexture)
			{
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_side;
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			leftCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			leftCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			bAttacking = false;
		}

		if (direction == "up")
		{
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;

			// An upward swing pairs the body's up material with each item's back-facing slash
			// material.
			meshRenderer.material = material_attack_up;
			if (Inventory_Weapon && (WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_back.mainTexture)
			{
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_back;
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Chest && (ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_back.mainTexture)
			{
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_back;
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Head && (HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_back.mainTexture)
			{
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_back;
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			upCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			upCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			bAttacking = false;
		}


		if (direction == "down")
		{
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
			(meshRenderer.gameObject.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;

			// A downward swing uses the forward-facing materials for the body and for every item.
			meshRenderer.material = material_attack_forward;
			if (Inventory_Weapon && (WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_forward.mainTexture)
			{
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(WeaponAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Weapon.GetComponent(typeof(Item)) as Item).material_slash_forward;
				(WeaponAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Chest && (ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_forward.mainTexture)
			{
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(ClothingAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Chest.GetComponent(typeof(Item)) as Item).material_slash_forward;
				(ClothingAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			if (Inventory_Head && (HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material.mainTexture != (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_forward.mainTexture)
			{
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).index = 0;
				(HeadAttachment.GetComponent(typeof(MeshRenderer)) as MeshRenderer).material = (Inventory_Head.GetComponent(typeof(Item)) as Item).material_slash_forward;
				(HeadAttachment.GetComponent(typeof(TextureAnimation1x2)) as TextureAnimation1x2).framesPerSecond = 8 / stat_attackSpeed;
			}
			downCollider.SetActive(true);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			downCollider.SetActive(false);
			yield return new WaitForSeconds(stat_attackSpeed/4);
			bAttacking = false;
		}
	}


	
	/// <summary>
	/// Coin pickups by tag are worth 1, 10 or 100 coins. Each one destroys the pickup and plays the
	/// pickup sound. Only the 10 and 100 coins also show a message.
	/// </summary>
	public void OnTriggerEnter(Collider other) 
	{
		if (other.tag == "Coin")
		{
			coins ++;
			Destroy(other.gameObject);
			audio.clip = soundFX_pickupSound;
			audio.Play();
		}
		if (other.tag == "CoinTen")
		{
			coins += 10;
			Destroy(other.gameObject);
			audio.clip = soundFX_pickupSound;
			audio.Play();
			StartCoroutine(CenterScreenMessage("10 Gold"));
		}
		if (other.tag == "CoinHundo")
		{
			coins += 100;
			Destroy(other.gameObject);
			audio.clip = soundFX_pickupSound;
			audio.Play();
			StartCoroutine(CenterScreenMessage("100 Gold"));
		}
	}
	/// <summary>
	/// Leaving a trigger has no effect.
	/// </summary>
	public void OnTriggerExit(Collider other) 
	{
	}
	/// <summary>
	/// Stat names are matched exactly, and an unknown name changes nothing. Note that "spirit"
	/// updates stat_spirituality.
	/// </summary>
	public void ChangeStats(string stat, float amt)
	{
		if (stat == "attackPower") stat_attackPower += amt;
		// Apart from attackPower, every stat is integer and the sum is cast, which truncates
		// toward zero. For example, 10 + 0.7 gives 10, and 10 - 0.5 gives 9.
		if (stat == "strength") stat_strength = (int)(stat_strength + amt);
		if (stat == "stamina") stat_stamina = (int)(stat_stamina + amt);
		if (stat == "intelligence") stat_intelligence = (int)(stat_intelligence + amt);
		if (stat == "dexterity") stat_dexterity = (int)(stat_dexterity + amt);
		if (stat == "spirit") stat_spirituality = (int)(stat_spirituality + amt);
		if (stat == "charisma") stat_charisma = (int)(stat_charisma + amt);
		if (stat == "wisdom") stat_wisdom = (int)(stat_wisdom + amt);
	}
	/// <summary>
	/// Healing is capped at healthMax. LastHealAmount records the amount actually applied, and the
	/// timestamp drives the heal text display.
	/// </summary>
	public void HealDamage(float amt)
	{
		// For example, with health 90, max 100 and amt 25, the heal is capped. LastHealAmount
		// becomes 10 and health becomes 100.
		if ((health + amt) > healthMax)
		{
			LastHealAmount = healthMax - health;
			health = healthMax;
			LastHealTextDisplayTime = Time.time;
		}
		else
		{
			health += amt;
			LastHealAmount = amt;
			LastHealTextDisplayTime = Time.time;
		}
	}
	/// <summary>
	/// There is no yield in this body, so it is an ordinary method. Everything runs at once when it
	/// is called. The value returned is either null or Die's enumerator, not yet started, and Die's
	/// body only runs if the caller runs that enumerator as a coroutine.
	/// </summary>
	public IEnumerator ApplyDamage(float damage)
	{

		// Once dead, further damage is ignored.
		if (bDead)
			return null;

		float dmg = damage;
		float armor = armorAmount;
		// Armor removes armor/1000 of the damage. With 50 damage and 200 armor the reduction is
		// 10, leaving 40. Armor of 1000 blocks everything. The Max keeps negative armor from
		// adding damage.
		dmg -= Mathf.Max(dmg*(armor/1000),0);

		// A lethal hit leaves health unchanged and hands off to Die instead of subtracting.
		if (health - dmg <= 0)
		{
			return Die ();
		}
		health -= dmg;
		// The damage value and time are truncated to ints for later display.
		lastDamage = (int)dmg;
		lastDamageTime = (int)Time.time;
		// The hit effect is parented to the player so it follows movement, and it is destroyed
		// after half a second.
		GameObject clone = (GameObject) Instantiate (FX_damageRecieved, transform.position, transform.rotation);
		clone.transform.parent = transform;

		Vector3 clonePosition = clone.transform.position;
		// The effect is offset 4 units on z, with random jitter of 0 to 2 on x and 0 to 4 on y.
		clonePosition.z += 4;
		clonePosition.x += Random.value*2;
		clonePosition.y += Random.value*4;
		clone.transform.position = clonePosition;
		Quaternion cloneRotation = clone.transform.rotation;
		// The jitter is added to the raw quaternion y component, so it is not an angle in degrees.
		cloneRotation.y += Random.value*4;
		clone.transform.rotation = cloneRotation;

		audio.clip = soundFX_Damage;
		audio.Play();


		// A red channel above 1 tints the sprite strongly red during the flash.
		var color= new Color(4,1,1);
		StartCoroutine (ColorFlash(color));
		Destroy (clone, .5f);
		return null;
	}
	/// <summary>
	/// The material's color is captured once at the start, then alternated with the tint for three
	/// on/off cycles before it is restored.
	/// </summary>
	public IEnumerator ColorFlash(Color clr)
	{
		var oldColor = meshRenderer.material.color;

		var flashes = 0;
		while (flashes < 3)
		{
		meshRenderer.material.color = clr;
		// Each half of a flash lasts eight times the current frame time, about 0.13 s at 60 fps.
		yield return new WaitForSeconds(Time.deltaTime*8);
		meshRenderer.material.color = oldColor;		
		yield return new WaitForSeconds(Time.deltaTime*8);
		flashes ++;
		}
	}	
	/// <summary>
	/// The death sequence is visual and audio. It returns no value, and input blocking relies on
	/// the bDead flag it sets.
	/// </summary>
	public IEnumerator Die()
	{	
			meshRenderer.material = material_dead;
			bDead = true;
			// The current level clip is saved so that resurrection in DeathAnswerWindow can
			// restore it.
			music_oldMusic = GameObject.Find("LevelMusic").audio.clip;
			// The two volume fades are started without waiting, so they run in the same frames on
			// the same audio source.
			StartCoroutine (LerpMusicVolume (.1f));
			GameObject.Find("LevelMusic").audio.clip = music_Death;
			GameObject.Find("LevelMusic").audio.Play();
			StartCoroutine (LerpMusicVolume (.35f));
			// Each yield on StartCoroutine waits for that fade to finish. The light goes red over
			// about 1 s, then black over about 1 s, and only then does the gravestone appear.
			yield return StartCoroutine (LerpAmbientLightColor(RenderSettings.ambientLight, Color.red, 1));
			yield return StartCoroutine (LerpAmbientLightColor(RenderSettings.ambientLight, Color.black, 1));
			
			// The gravestone is placed where the player died, and chat is switched off on the
			// TextWindow.
			Instantiate(GraveStone, transform.position, transform.rotation);
			(GetComponent(typeof(TextWindow)) as TextWindow).chat_active = false;
	}
	/// <summary>
	/// rate scales the speed, so 1 gives about one second. Color.Lerp clamps t, so the last frame
	/// lands exactly on col2. A rate of 0 or less never finishes.
	/// </summary>
	public IEnumerator LerpAmbientLightColor(Color col1, Color col2, int rate)
    {
        var t = 0f;
        // col1 is fixed when the call is made, so the fade starts from that color even if the
        // light changes in the meantime.
        while(t<1f) { t+=Time.deltaTime*rate; RenderSettings.ambientLight = Color.Lerp (col1, col2, t); yield return null; }
    }
	/// <summary>
	/// The music object is looked up by name on every call.
	/// </summary>
	public IEnumerator LerpMusicVolume (float newVolume)
	{
		var LevelMusic = GameObject.Find("LevelMusic");
		var t = 0f;
		var rate = 1f;
		// The fade blends from the volume read on each frame, not from a fixed start, with t
		// growing to 0.5 over about half a second. The gap to newVolume therefore shrinks faster
		// each frame, and the loop ends very close to the target.
		while(t<0.5f) {  t+=Time.deltaTime*rate; LevelMusic.audio.volume = Mathf.Lerp(LevelMusic.audio.volume, newVolume, t); yield return null; }
	}
	/// <summary>
	/// These window callbacks ignore windowID and only forward to their draw routines.
	/// </summary>
	public void LevelUpWindow( int windowID)   { drawLevelUp(); }
	public void InventoryWindow( int windowID)   { drawInventory(); }
	public void HelpWindow( int windowID)   { drawHelp(); }
	public void SkillsWindow( int windowID)   { drawSkills(); }
	public void SpellBookWindow( int windowID)   { drawSpellBook(); }
	public void RecipebookWindow( int windowID)   { drawRecipeBook(); }
	/// <summary>
	/// The death window draws nothing itself.
	/// </summary>
	public void DeathWindow( int windowID) {	}
	/// <summary>
	/// The resurrection fee is 20 per level; at level 5 it is 100 gold. A player with exactly the
	/// fee can resurrect and is left with 0 coins.
	/// </summary>
	public void DeathAnswerWindow (int windowID)
	{
		// Strict less-than means coins equal to the fee count as affordable.
		if (coins < (20 * level))
		{
			if (GUI.Button (new Rect(0,16,Screen.width/3,32), "You cannot afford the Necromancer's fee for ressurection and muss release your soul to the abyss."))
				{
				StartCoroutine(CenterScreenMessage("You cannot afford the Necromancer's fee for ressurection and muss release your soul to the abyss."));
				// Scene 0 is loaded straight after the message coroutine starts.
				Application.LoadLevel(0);
				}
		} else
		{
			if (GUI.Button (new Rect(16,16,192,32), "Ressurect for " + (20 * level) + " gold."))
			{
				// Resurrection reverses the death state: it charges the fee, returns the light to
				// a dim gray, clears bDead, refills health, mana and stamina, moves the player to
				// the respawn point and re-enables the renderer and attachments.
				coins -= (20 * level);
				StartCoroutine (LerpAmbientLightColor(RenderSettings.ambientLight, new Color(.25f,.25f,.25f), 1));
				bDead = false;
				health = healthMax;
				// respawnPoint must be assigned, because its transform is read here.
				transform.position = respawnPoint.transform.position;
				mana = manaMax;
				stat_stamina_current = stat_stamina;
				audio.clip = soundFX_Ressurect;
				audio.Play();
				meshRenderer.enabled = true;
				HeadAttachment.SetActive(true);
				ClothingAttachment.SetActive(true);
				WeaponAttachment.SetActive(true);

			// This restores the clip that Die saved in music_oldMusic. The volume is not changed
			// here.
			GameObject.Find("LevelMusic").audio.clip = music_oldMusic;
			GameObject.Find("LevelMusic").audio.Play();
				StartCoroutine(CenterScreenMessage("The costs of ressurection are increased based on your prestige and ability."));
				
			}
		}
		
		// The load button appears in both the affordable and unaffordable cases.
		if (GUI.Button (new Rect(16,48,192,32), "Load Game"))
			SaveControls.LoadSaveGame();
		
	}
}
