using System;
using UnityEngine;

/// <summary>
/// Deals damage on contact, or once per TickRate while inside a trigger when bTickDamage is set.
/// </summary>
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

	/// <summary>
	/// A single contact can reach DamageEvent through both the collision and the trigger entry
	/// points.
	/// </summary>
	public virtual void OnCollisionEnter(Collision collider)
	{
		DamageEvent(collider.collider);
	}

	public virtual void OnTriggerStay(Collider other)
	{
		// Allows at most one hit per TickRate seconds, shared across every collider inside the
		// trigger.
		if (bTickDamage && !(Tick_lastTick >= Time.time - TickRate))
		{
			DamageEvent(other);
			Tick_lastTick = Time.time;
		}
	}

	/// <summary>
	/// Player-owned attacks skip the player and player projectiles; other attacks damage only the
	/// Player tag.
	/// </summary>
	public virtual void DamageEvent(Collider other)
	{
		if (PlayerOwned)
		{
			if (((Component)other).tag == "Player" || ((Component)other).tag == "PlayerProjectile")
			{
				return;
			}
			if (((Component)other).tag == "Enemy")
			{
				if (bSpellAttackCollider)
				{
					// Spell damage is random × SpellDamage × intelligence × (1 + level/8). With
					// spell 10, intelligence 5, level 16 and random 0.5, that gives 0.5·10·5·3 =
					// 75.
					if ((bool)(EnemyAI)((Component)other).GetComponent(typeof(EnemyAI)))
					{
						((Component)other).SendMessageUpwards("ApplyDamage", (object)(int)(UnityEngine.Random.value * SpellDamage * ((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_intelligence * (1 + ((Controls)((Controls)player.GetComponent(typeof(Controls)))).level / 8)));
					}
					if ((bool)(Rigidbody)((Component)other).GetComponent(typeof(Rigidbody)))
					{
						((Component)(Rigidbody)((Component)other).GetComponent(typeof(Rigidbody))).rigidbody.AddExplosionForce(10f * ((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_intelligence, transform.position, 50, 0, ForceMode.Force);
					}
				}
				else if ((bool)(EnemyAI)((Component)other).GetComponent(typeof(EnemyAI)))
				{
					((Component)other).SendMessageUpwards("ApplyDamage", (object)(int)(((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_attackPower + ((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_strength * 2));
					if ((bool)(Rigidbody)((Component)other).GetComponent(typeof(Rigidbody)))
					{
						((Component)(Rigidbody)((Component)other).GetComponent(typeof(Rigidbody))).rigidbody.AddExplosionForce(10f * ((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_attackPower, transform.position, 10f, 0, ForceMode.Force);
					}
				}
				// Status effects are parented to the target so they move with it and are destroyed
				// with it.
				GameObject[] statusEffects = StatusEffects;
				int i = 0;
				int count = statusEffects.Length;
				while (i < count)
				{
					GameObject effect = (GameObject)UnityEngine.Object.Instantiate(statusEffects[i], ((Component)other).transform.position, ((Component)other).transform.rotation);
					effect.transform.parent = ((Component)other).transform;
					i++;
				}
			}
			// Damageable objects are handled apart from enemies; an enemy with EnemyAI that also
			// has Damageable already took the hit above, which reaches every ApplyDamage.
			if (((Component)other).tag != "Player" && ((Component)other).tag != "PlayerProjectile" && (bool)(Damageable)((Component)other).GetComponent(typeof(Damageable)) && !(((Component)other).tag == "Enemy" && (bool)(EnemyAI)((Component)other).GetComponent(typeof(EnemyAI))))
			{
				((Component)other).SendMessage("ApplyDamage", (object)(int)((Controls)((Controls)player.GetComponent(typeof(Controls)))).stat_attackPower);
				GameObject[] statusEffects2 = StatusEffects;
				int j = 0;
				int count2 = statusEffects2.Length;
				while (j < count2)
				{
					GameObject effect2 = (GameObject)UnityEngine.Object.Instantiate(statusEffects2[j], ((Component)other).transform.position, ((Component)other).transform.rotation);
					effect2.transform.parent = ((Component)other).transform;
					j++;
				}
			}
		}
		else if (((Component)other).tag == "Player")
		{
			((Component)other).SendMessage("ApplyDamage", (object)(float)Damage);
		}
		if ((bool)destroyEffect)
		{
			GameObject obj = (GameObject)UnityEngine.Object.Instantiate(destroyEffect, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(obj, 0.5f);
		}
		// Runs after the damage and the effect spawn, so the effect still uses this object's
		// position.
		if (bDestroyOnImpact)
		{
			UnityEngine.Object.Destroy(((Component)this).gameObject);
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		DamageEvent(other);
	}
}
