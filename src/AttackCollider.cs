/*
 * Deals damage when this collider touches or overlaps something. Collision and trigger entry each
 * call DamageEvent once, and OnTriggerStay repeats it every TickRate seconds when bTickDamage is
 * set. Player-owned colliders scale their damage by the Controls stats of the "AvatarContainer"
 * object found in Start. Other colliders hurt only the Player tag, with the flat Damage value.
 * Hits can also spawn status-effect prefabs parented to the target, a short destroy effect, and
 * removal of this object.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackCollider : MonoBehaviour
{
	public GameObject player;
	public int DamageType;
	public int Damage;
	public int SpellDamage;
	public bool bSpellAttackCollider;
	public GameObject destroyEffect;
	public bool PlayerOwned;
	public bool bTickDamage;
	public float TickRate;
	public float Tick_lastTick;
	public GameObject[] StatusEffects;
	public bool bDestroyOnImpact;
	public AttackCollider()
	{
		PlayerOwned = true;
	}

	public virtual void Start()
	{
		player = GameObject.Find("AvatarContainer");
	}

	public virtual void Update()
	{
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		DamageEvent(collision.collider);
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// Fires once Time.time exceeds Tick_lastTick + TickRate. With TickRate 0.5 and a last tick
		// at 2.0, the next damage comes on a stay after 2.5.
		if (bTickDamage && !(Tick_lastTick >= Time.time - TickRate))
		{
			DamageEvent(other);
			Tick_lastTick = Time.time;
		}
	}

	public virtual void DamageEvent(Collider other)
	{
		if (PlayerOwned)
		{
			// These targets return at once, so they get no destroy effect and don't trigger
			// bDestroyOnImpact either.
			if (other.tag == "Player" || other.tag == "PlayerProjectile")
			{
				return;
			}
			if (other.tag == "Enemy")
			{
				if (bSpellAttackCollider)
				{
					if ((EnemyAI)other.GetComponent(typeof(EnemyAI)))
					{
						// Spell damage is a random fraction of SpellDamage × intelligence × the
						// level factor. With SpellDamage 10, intelligence 5, a factor of 1 and
						// Random.value 0.5, it sends 25.
						other.SendMessageUpwards("ApplyDamage", (int)(UnityEngine.Random.value * SpellDamage * ((Controls)player.GetComponent(typeof(Controls))).stat_intelligence * (1 + ((Controls)player.GetComponent(typeof(Controls))).level / 8)));
					}
					if ((Rigidbody)other.GetComponent(typeof(Rigidbody)))
					{
						((Rigidbody)other.GetComponent(typeof(Rigidbody))).rigidbody.AddExplosionForce(10f * ((Controls)player.GetComponent(typeof(Controls))).stat_intelligence, transform.position, 50, 0, ForceMode.Force);
					}
				}
				else if ((EnemyAI)other.GetComponent(typeof(EnemyAI)))
				{
					// Melee damage is attackPower plus twice strength, cast to int. Attack power
					// 10 and strength 3 send 16.
					other.SendMessageUpwards("ApplyDamage", (int)(((Controls)player.GetComponent(typeof(Controls))).stat_attackPower + ((Controls)player.GetComponent(typeof(Controls))).stat_strength * 2));
					if ((Rigidbody)other.GetComponent(typeof(Rigidbody)))
					{
						((Rigidbody)other.GetComponent(typeof(Rigidbody))).rigidbody.AddExplosionForce(10f * ((Controls)player.GetComponent(typeof(Controls))).stat_attackPower, transform.position, 10f, 0, ForceMode.Force);
					}
				}
				// Status effects go to every Enemy-tagged target, with or without EnemyAI. An
				// empty array spawns nothing.
				GameObject[] statusEffects = StatusEffects;
				int i = 0;
				int count = statusEffects.Length;
				while (i < count)
				{
					GameObject effect = (GameObject)UnityEngine.Object.Instantiate(statusEffects[i], other.transform.position, other.transform.rotation);
					effect.transform.parent = other.transform;
					i++;
				}
			}
			// Damageable objects are handled apart from enemies; an enemy with EnemyAI that also
			// has Damageable already took the hit above, which reaches every ApplyDamage.
			if (other.tag != "Player" && other.tag != "PlayerProjectile" && (Damageable)other.GetComponent(typeof(Damageable)) && !(other.tag == "Enemy" && (EnemyAI)other.GetComponent(typeof(EnemyAI))))
			{
				// Plain damageables take attackPower alone. SendMessage reaches only this object,
				// not its parents.
				other.SendMessage("ApplyDamage", (int)((Controls)player.GetComponent(typeof(Controls))).stat_attackPower);
				GameObject[] statusEffects = StatusEffects;
				int i = 0;
				int count = statusEffects.Length;
				while (i < count)
				{
					GameObject effect = (GameObject)UnityEngine.Object.Instantiate(statusEffects[i], other.transform.position, other.transform.rotation);
					effect.transform.parent = other.transform;
					i++;
				}
			}
		}
		else if (other.tag == "Player")
		{
			// Enemy-owned colliders damage only the Player tag and pass Damage as a float.
			other.SendMessage("ApplyDamage", (float)Damage);
		}
		// Also runs for contacts that dealt no damage, such as scenery.
		if (destroyEffect)
		{
			GameObject effect = (GameObject)UnityEngine.Object.Instantiate(destroyEffect, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(effect, 0.5f);
		}
		// For enemy colliders, any contact at all reaches this point.
		if (bDestroyOnImpact)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		DamageEvent(other);
	}
}
