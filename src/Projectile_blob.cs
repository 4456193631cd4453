/*
 * An enemy projectile that aims at the Player-tagged object once at Start, then flies straight
 * with a rigidbody velocity of ProjectileSpeed. It is destroyed after lifeTime seconds or on
 * impact. Hitting the avatar applies Damage and attaches status effects, and touching anything not
 * tagged Enemy spawns impactExplosion and destroys the blob.
 */
using UnityEngine;

[System.Serializable]
public class Projectile_blob : MonoBehaviour
{
	public Vector3 moveDirection = new Vector3();
	public float startTime = 0.0f;
	public float lifeTime = 0.0f; // maximum lifetime in seconds
	public GameObject Player;
	public GameObject impactExplosion;
	public int Damage = 0;
	public float ProjectileSpeed = 0.1f;
	public bool bSpinning = false;
	public float SpinSpeed = 0.0f;

	public GameObject[] StatusEffects;


	public virtual void Start()
	{
		Player = GameObject.FindGameObjectWithTag("Player");
		transform.LookAt(Player.transform.position);

		// Velocity is set only once, so the blob does not follow the player after launch.
		rigidbody.velocity = transform.forward * ProjectileSpeed;
		startTime = Time.time;
	}


	public virtual void Update()
	{
		//Destroy the projectile after life time expiration
		if (startTime <= Time.time - lifeTime)
		{
			GameObject.Destroy(gameObject);
		}
	}

	public virtual void SetTarget(GameObject target)
	{
	
	}

	/// <summary>
	/// Spawns the explosion for 1 second but leaves the blob itself in place.
	/// </summary>
	public virtual void Detonate()
	{
		GameObject go = (GameObject)GameObject.Instantiate(impactExplosion, transform.position, transform.rotation);
		GameObject.Destroy(go, 1);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(other.name == "AvatarContainer")
			{
				// Damage is converted to float before it is sent.
				other.SendMessageUpwards("ApplyDamage", (float)Damage);
				
				int i = 0;
				while (i < StatusEffects.Length)
				{
					GameObject statusEffect = ((GameObject)GameObject.Instantiate(StatusEffects[i], other.transform.position, other.transform.rotation));
					statusEffect.transform.parent = other.transform;
					i++;
				}
				GameObject.Destroy(gameObject);
			}
		}
		// The avatar is not tagged Enemy, so hitting it also reaches this branch and spawns the
		// explosion.
		if(other.gameObject.tag != "Enemy")
		{
			if(impactExplosion)
			{
				GameObject go = (GameObject)GameObject.Instantiate(impactExplosion, transform.position, other.transform.rotation);
				GameObject.Destroy(go, 2);
			}
			GameObject.Destroy(gameObject);
		}
	}

	public virtual void OnCollisionEnter(Collision other)
	{
		// Collisions with non-enemies spawn the explosion for 2 seconds, as trigger hits do, while
		// Enemy-tagged objects leave the blob intact.
		GameObject go = null;

		if(other.gameObject.tag != "Enemy")
		{
			if(impactExplosion)
			{
				go = (GameObject)GameObject.Instantiate(impactExplosion, transform.position, transform.rotation);
			}
			GameObject.Destroy(go, 2);
			GameObject.Destroy(gameObject);
		}
	}

}
