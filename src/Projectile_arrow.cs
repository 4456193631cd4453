/*
 * A player arrow that lives for lifeTime seconds and is held at the avatar's height every frame.
 * On hits, it deals damage based on the avatar's bow power and spawns status effects parented to
 * the target. It can also spawn a short-lived effect and destroy itself.
 */
using UnityEngine;

[System.Serializable]
public class Projectile_arrow : MonoBehaviour
{
	public Vector3 moveDirection = new Vector3();
	public float startTime = 0.0f;
	public float lifeTime = 0.0f; // maximum lifetime in seconds

	public GameObject destroyEffect;
	public GameObject player;

	public bool bDestroyOnHit = false; // should the arrow be destroyed on hit?
	public float DestroyTime = 0.0f;

	public int Damage = 0;


	public GameObject[] StatusEffects;

	public virtual void Start()
	{
		startTime = Time.time;
		// Update and OnTriggerEnter both read this object's position and Controls, so it must be
		// found here.
		player = GameObject.Find("AvatarContainer");
	}

	public virtual void Update()
	{
		if(startTime <= Time.time - lifeTime)
		{
			Object.Destroy(this.gameObject);
		}

		// Snapping y to the avatar's height keeps the arrow in the avatar's horizontal plane.
		if(transform.position.y != player.transform.position.y)
		{
			Vector3 arrowPosition = transform.position;
			arrowPosition.y = player.transform.position.y;
			transform.position = arrowPosition;
		}
	}

	// Arrow becomes a child of any enemy it hits.
	public virtual void OnTriggerEnter(Collider other)
	{
	
		if (other.tag == "Enemy")
		{
			if((EnemyAI)(other.GetComponent(typeof(EnemyAI))))
			{
				// Damage against an EnemyAI target is the arrow's own Damage plus stat_bowPower,
				// cast to int; for example, Damage 3 with bow power 2.5 gives 5.
				other.SendMessageUpwards("ApplyDamage", (int)(Damage + ((Controls)(player.GetComponent(typeof(Controls)))).stat_bowPower));
				transform.parent = other.transform;
			}

			// Enemies get every status effect here. One with EnemyAI that is also Damageable is
			// passed by below, as the hit above reaches every ApplyDamage.
			int i = 0;
			while (i < StatusEffects.Length)
			{
				GameObject statusEffect = ((GameObject)GameObject.Instantiate(StatusEffects[i], other.transform.position, other.transform.rotation));
				statusEffect.transform.parent = other.transform;
				i++;
			}
		}
		// The player, player projectiles, pickups and coins are passed through; anything else can
		// spawn the effect, take a Damageable hit and end the arrow.
		if(other.tag != "Player" && other.tag != "PlayerProjectile" && other.tag != "Pickup" && other.tag != "Coin")
		{
			if (destroyEffect)
			{
				GameObject go = ((GameObject)GameObject.Instantiate(destroyEffect, transform.position, transform.rotation));
				GameObject.Destroy(go, 0.5f);
			}
			
			// Damageable objects that are not EnemyAI enemies take only stat_bowPower, without the
			// arrow's Damage, and the arrow's velocity is zeroed.
			if((Damageable)(other.GetComponent(typeof(Damageable))) && !(other.tag == "Enemy" && (EnemyAI)(other.GetComponent(typeof(EnemyAI)))))
			{
				other.SendMessage("ApplyDamage", (int)((Controls)(player.GetComponent(typeof(Controls)))).stat_bowPower);
				rigidbody.velocity = Vector3.zero;
				
				int i = 0;
				while (i < StatusEffects.Length)
				{
					GameObject statusEffect = ((GameObject)GameObject.Instantiate(StatusEffects[i], other.transform.position, other.transform.rotation));
					statusEffect.transform.parent = other.transform;
					i++;
				}
			}

			if(bDestroyOnHit)
			{
				// Only solid colliders destroy the arrow, so other trigger volumes do not stop it.
				if(!other.collider.isTrigger)
				{
					GameObject.Destroy(gameObject);
				}
			}
		}

	}



	public virtual void SetMoveDirection(Vector3 direction)
	{
	
	}
}
