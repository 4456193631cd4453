/*
 * Holds the designer-set data for one spell and applies it to the object tagged Player through the
 * CastSpell coroutine. The coroutine reads and writes the player's Controls component throughout:
 * it works out a mana cost scaled by intelligence, refuses a buff that is already active, checks
 * mana, consumes reagents, raises the matching magic skill, then applies the heal, cure, teleport
 * and buff effects in that order. It ends by spawning the cast effect and holding bAttacking true
 * for the cast time. Mana is taken before any reagent is checked, so a cast that stops on a
 * missing reagent has already spent its mana, and reagents checked earlier in the order stay
 * consumed.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Spell : MonoBehaviour
{
	public Texture2D Icon = null;

	public string SpellName = "";

	public string SpellDescription = "";

	public string Tier = "";

	public float Damage = 0f;

	/// <summary>
	/// Base duration in seconds; intelligence shortens it differently on success and on failure
	/// (see the waits in CastSpell).
	/// </summary>
	public float CastSpeed = 0f;

	public float ManaCost = 0f;

	public float HealAmount = 0f;

	public GameObject FX_spellCast = null;

	public GameObject FX_spellEffect = null;

	public AudioClip SFX_soundFXmain;

	public bool PlayerSpell = false;

	public bool bHealSpell = false;

	public bool bCureSpell = false;

	public bool bAttackAbility = false;

	public bool bExplosiveSpell = false;

	public GameObject ExplosionObject = null;

	public bool bSpraySpell = false;

	public bool bTeleport = false;

	public GameObject Projectile = null;

	/// <summary>
	/// Each reagent flag set here requires one unit of that reagent per cast.
	/// </summary>
	public int GoldValue = 0;

	public bool bReagent_Pearl = false;

	public bool bReagent_Honey = false;

	public bool bReagent_Agrimony = false;

	public bool bReagent_Eggs = false;

	public bool bReagent_Allspice = false;

	public bool bReagent_Dirt = false;

	public bool bReagent_Teeth = false;

	public bool bReagent_Lodestone = false;

	public bool bReagent_ValerianRoot = false;

	public GameObject StatusEffect_buff = null;

	public bool bBuff = false;

	/// <summary>
	/// Compared against nine exact skill names in CastSpell; any other value raises no skill.
	/// </summary>
	public string MagicType = "";

	public virtual IEnumerator CastSpell()
	{
		GameObject playa = null;
		// The scene must contain an object tagged Player that carries a Controls component.
		playa = GameObject.FindGameObjectWithTag("Player");
		Controls playaControls = null;
		playaControls = (Controls)playa.GetComponent(typeof(Controls));
		// Intelligence scales the cost down by percent; with ManaCost 20 and intelligence 25 the
		// cast costs 20 - 20*0.25 = 15.
		float manaCostt = ManaCost - ManaCost * (playaControls.stat_intelligence / 100f);
		if (bBuff)
		{
			// StatusEffect_buff is a GameObject, so this gathers every GameObject in the scene.
			// The loop then keeps only direct children of the Player whose StatusEffect has the
			// same statusName as the buff prefab.
			UnityEngine.Object[] activeBuffClones = UnityEngine.Object.FindSceneObjectsOfType(StatusEffect_buff.GetType());
			if (activeBuffClones != null)
			{
				int index = 0;
				while (index < activeBuffClones.Length)
				{
					GameObject sceneObject = (GameObject)activeBuffClones[index];
					// Only an object whose immediate parent is tagged Player counts; a matching
					// effect nested deeper is not seen as active.
					if (sceneObject.transform.parent && sceneObject.transform.parent.tag == "Player" && (StatusEffect)sceneObject.GetComponent(typeof(StatusEffect)) && ((StatusEffect)sceneObject.GetComponent(typeof(StatusEffect))).statusName == ((StatusEffect)StatusEffect_buff.GetComponent(typeof(StatusEffect))).statusName)
					{
						StartCoroutine_Auto(playaControls.CenterScreenMessage("Effect already active"));
						yield break;
					}
					index++;
				}
			}
		}
		// A player with exactly the cost in mana can still cast; with cost 15 and mana 14.9 the
		// cast is refused.
		if (!(playaControls.mana >= manaCostt))
		{
			StartCoroutine_Auto(playaControls.DrawStatusUpdate("Not enough mana"));
			playaControls.bAttacking = true;
			// The failure pause scales with intelligence by percent; CastSpeed 2 and intelligence
			// 25 give 2 - 2*0.25 = 1.5 seconds with bAttacking held true.
			yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
			playaControls.bAttacking = false;
			yield break;
		}
		playaControls.mana = playaControls.mana - manaCostt;
		// Reagents are checked in a fixed order, Pearl first and Valerian Root last. Each one
		// found decrements the Controls counter and removes one of the named inventory item; the
		// first one missing ends the cast.
		if (bReagent_Pearl)
		{
			if (playaControls.Reagent_Pearl > 0)
			{
				playaControls.Reagent_Pearl--;
				playaControls.InventoryRemove("Pearl", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Pearls"));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Honey)
		{
			if (playaControls.Reagent_Honey > 0)
			{
				playaControls.Reagent_Honey--;
				playaControls.InventoryRemove("Honey", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Honey."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Agrimony)
		{
			if (playaControls.Reagent_Agrimony > 0)
			{
				playaControls.Reagent_Agrimony--;
				playaControls.InventoryRemove("Agrimony", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Agrimony."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Eggs)
		{
			if (playaControls.Reagent_Eggs > 0)
			{
				playaControls.Reagent_Eggs--;
				playaControls.InventoryRemove("Hen Eggs", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Eggs."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Allspice)
		{
			if (playaControls.Reagent_Allspice > 0)
			{
				playaControls.Reagent_Allspice--;
				playaControls.InventoryRemove("Allspice Berries", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Allspice."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Dirt)
		{
			if (playaControls.Reagent_Dirt > 0)
			{
				playaControls.Reagent_Dirt--;
				playaControls.InventoryRemove("Graveyard Dirt", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Dirt."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Teeth)
		{
			if (playaControls.Reagent_Teeth > 0)
			{
				playaControls.Reagent_Teeth--;
				playaControls.InventoryRemove("Teeth", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Teeth."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_Lodestone)
		{
			if (playaControls.Reagent_Lodestone > 0)
			{
				playaControls.Reagent_Lodestone--;
				playaControls.InventoryRemove("Lodestone", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Lodestone."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (bReagent_ValerianRoot)
		{
			if (playaControls.Reagent_ValerianRoot > 0)
			{
				playaControls.Reagent_ValerianRoot--;
				playaControls.InventoryRemove("Valerian Root", 1);
			}
			else
			{
				StartCoroutine_Auto(playaControls.CenterScreenMessage("Not enough Valerian Root."));
				playaControls.bAttacking = true;
				yield return new WaitForSeconds(CastSpeed - CastSpeed * (playaControls.stat_intelligence / 100f));
				playaControls.bAttacking = false;
				yield break;
			}
		}
		if (MagicType == "healingMagic")
		{
			// The gain shrinks as the skill grows: skill 0.5 gains 0.4/1 = 0.4, skill 4 gains
			// 0.4/4 = 0.1.
			playaControls.skill_healingMagic = playaControls.skill_healingMagic + 0.4f / Mathf.Max(1f, playaControls.skill_healingMagic);
		}
		if (MagicType == "destructionMagic")
		{
			playaControls.skill_destructionMagic = playaControls.skill_destructionMagic + 0.4f / Mathf.Max(1f, playaControls.skill_destructionMagic);
		}
		if (MagicType == "summoningMagic")
		{
			playaControls.skill_summoningMagic = playaControls.skill_summoningMagic + 0.4f / Mathf.Max(1f, playaControls.skill_summoningMagic);
		}
		if (MagicType == "alterationMagic")
		{
			playaControls.skill_alterationMagic = playaControls.skill_alterationMagic + 0.4f / Mathf.Max(1f, playaControls.skill_alterationMagic);
		}
		if (MagicType == "enchantingMagic")
		{
			playaControls.skill_enchantingMagic = playaControls.skill_enchantingMagic + 0.4f / Mathf.Max(1f, playaControls.skill_enchantingMagic);
		}
		if (MagicType == "illusionMagic")
		{
			playaControls.skill_illusionMagic = playaControls.skill_illusionMagic + 0.4f / Mathf.Max(1f, playaControls.skill_illusionMagic);
		}
		if (MagicType == "teleportationMagic")
		{
			playaControls.skill_teleportationMagic = playaControls.skill_teleportationMagic + 0.4f / Mathf.Max(1f, playaControls.skill_teleportationMagic);
		}
		if (MagicType == "geomancy")
		{
			playaControls.skill_geomancy = playaControls.skill_geomancy + 0.4f / Mathf.Max(1f, playaControls.skill_geomancy);
		}
		if (MagicType == "chronomancy")
		{
			playaControls.skill_chronomancy = playaControls.skill_chronomancy + 0.4f / Mathf.Max(1f, playaControls.skill_chronomancy);
		}
		if (bHealSpell)
		{
			// UnityEngine.Random.value lies in 0..1, so the middle factor ranges from HealAmount/2
			// to 1.5*HealAmount. For example, level 2, HealAmount 10, random 0.5 and intelligence
			// 20 give 2*(5+5)*20/10 = 40.
			float amt = playaControls.level * (HealAmount * UnityEngine.Random.value + HealAmount / 2f) * playaControls.stat_intelligence / 10f;
			// Health is raised only when it is below healthMax and is capped there; the heal text
			// values are recorded only in this case.
			if (!(playaControls.health >= playaControls.healthMax))
			{
				if (!(playaControls.health + amt > playaControls.healthMax))
				{
					playaControls.health = playaControls.health + amt;
				}
				else
				{
					playaControls.health = playaControls.healthMax;
				}
				if (!(playaControls.stat_stamina_current + amt > playaControls.stat_stamina))
				{
					playaControls.stat_stamina_current = playaControls.stat_stamina_current + amt;
				}
				else
				{
					playaControls.stat_stamina_current = playaControls.stat_stamina;
				}
				playaControls.LastHealAmount = amt;
				playaControls.LastHealTextDisplayTime = Time.time;
			}
			// This check runs whether or not health was healed, so a cast at full health still
			// restores stamina up to stat_stamina.
			if (!(playaControls.stat_stamina_current >= playaControls.stat_stamina))
			{
				if (!(playaControls.stat_stamina_current + amt > playaControls.stat_stamina))
				{
					playaControls.stat_stamina_current = playaControls.stat_stamina_current + amt;
				}
				else
				{
					playaControls.stat_stamina_current = playaControls.stat_stamina;
				}
			}
			// Parented to the player so it follows them, then destroyed after 1.5 seconds.
			GameObject healFx = (GameObject)UnityEngine.Object.Instantiate(FX_spellEffect, playa.transform.position, playa.transform.rotation);
			healFx.transform.parent = playa.transform;
			UnityEngine.Object.Destroy(healFx, 1.5f);
		}
		if (bCureSpell)
		{
			// Harmful effects are parented to the player when they hit; each one is ended through
			// its own Expire, which undoes its slow and stat changes.
			UnityEngine.Object[] effects = UnityEngine.Object.FindSceneObjectsOfType(typeof(StatusEffect));
			int i = 0;
			while (i < effects.Length)
			{
				// Only effects whose direct parent is the player and that are flagged harmful are
				// ended; beneficial buffs survive a cure.
				if (((StatusEffect)effects[i]).transform.parent == playa.transform && ((StatusEffect)effects[i]).bHarmfulEffect)
				{
					((StatusEffect)effects[i]).Expire();
				}
				i++;
			}
		}
		if (bTeleport)
		{
			// The player is pushed 20 units along the axis of the last move key: right gives -20
			// on x, left +20, up -20 on z, down +20. CharacterController.Move stops at colliders,
			// so the full distance is not guaranteed. Any other lastMoveKey value leaves the
			// player in place.
			if (playaControls.lastMoveKey == "right")
			{
				((CharacterController)playa.GetComponent(typeof(CharacterController))).Move(new Vector3(-20f, 0f, 0f));
			}
			if (playaControls.lastMoveKey == "left")
			{
				((CharacterController)playa.GetComponent(typeof(CharacterController))).Move(new Vector3(20f, 0f, 0f));
			}
			if (playaControls.lastMoveKey == "up")
			{
				((CharacterController)playa.GetComponent(typeof(CharacterController))).Move(new Vector3(0f, 0f, -20f));
			}
			if (playaControls.lastMoveKey == "down")
			{
				((CharacterController)playa.GetComponent(typeof(CharacterController))).Move(new Vector3(0f, 0f, 20f));
			}
		}
		if (bBuff)
		{
			// The buff spawns at this spell object's position, not the player's, before it is
			// parented to the player.
			GameObject buffInstance = (GameObject)UnityEngine.Object.Instantiate(StatusEffect_buff, transform.position, transform.rotation);
			buffInstance.transform.parent = playa.transform;
			((StatusEffect)buffInstance.GetComponent(typeof(StatusEffect))).bPlayerOwned = true;
			((StatusEffect)buffInstance.GetComponent(typeof(StatusEffect))).SpellCreatedFrom = gameObject;
			// A new array one element longer is built on each buff cast; slots of ended buffs are
			// not reused.
			playaControls.ActiveSpellBuffs = (GameObject[])RuntimeServices.AddArrays(typeof(GameObject), playaControls.ActiveSpellBuffs, new GameObject[1] { buffInstance });
		}
		// bAttacking stays true for the whole cast wait below and is cleared when it finishes.
		playaControls.bAttacking = true;
		GameObject castFx = (GameObject)UnityEngine.Object.Instantiate(FX_spellCast, playa.transform.position, transform.rotation);
		castFx.transform.parent = playa.transform;
		UnityEngine.Object.Destroy(castFx, 0.5f);
		// Intelligence counts double here compared with the failure pause, and the wait never
		// drops below 0.25 seconds. CastSpeed 2 with intelligence 25 waits 2 - 2*0.5 = 1 second;
		// with intelligence 50 or more it waits 0.25.
		yield return new WaitForSeconds(Mathf.Max(0.25f, CastSpeed - CastSpeed * (playaControls.stat_intelligence / 50f)));
		playaControls.bAttacking = false;
	}

	public virtual void Main()
	{
	}
}
