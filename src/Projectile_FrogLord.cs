/*
 * A projectile that turns toward the Player-tagged object every frame and moves ProjectileSpeed
 * units per frame along that line. It applies Damage to the avatar on each trigger entry and
 * destroys itself once lifeTime seconds have passed since Start.
 */
using UnityEngine;

[System.Serializable]
public class Projectile_FrogLord : MonoBehaviour
{
	public Vector3 moveDirection = new Vector3();
	public float startTime = 0.0f;
	public float lifeTime = 0.0f; // maximum lifetime in seconds
	public GameObject Player;
	public float Damage = 0.0f;
	public float ProjectileSpeed = 0.1f;
	public Vector3 ProjectilePath;
	public int rotationAmount = 0;
	public Quaternion originalRotation;
	public bool RotatingRight = false;

	public virtual void Start()
	{
		// Recording startTime here sets the origin for the lifetime check in Update.
		startTime = Time.time;
		ProjectilePath = transform.forward;
		Player = GameObject.FindGameObjectWithTag("Player");
		originalRotation = transform.rotation;
	}

	public virtual void Update()
	{
		Vector3 projectileRotation = transform.rotation.eulerAngles;
		if(RotatingRight)
		{
			projectileRotation.y = projectileRotation.y + (rotationAmount * Time.deltaTime);
			if(projectileRotation.y > 360)
				projectileRotation.y = projectileRotation.y - 360;
			else if(projectileRotation.y < 360)
				projectileRotation.y = projectileRotation.y + 360;
		}
		else
		{
			projectileRotation.y = projectileRotation.y - (rotationAmount * Time.deltaTime);
			if(projectileRotation.y > 360)
				projectileRotation.y = projectileRotation.y + 360;
			else if(projectileRotation.y < 360)
				projectileRotation.y = projectileRotation.y - 360;
		}

		this.transform.eulerAngles = projectileRotation;

		transform.LookAt(Player.transform);
		// The local forward axis after LookAt points at the player, so the projectile homes in.
		// Its speed is per frame, not per second.
		transform.Translate(Vector3.forward * ProjectileSpeed);
		//Destroy the projectile after life time expiration
		if (startTime <= Time.time - lifeTime)
		{
			GameObject.Destroy(gameObject);
		}
	}

	public virtual void SetTarget(GameObject target)
	{
	
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			if(other.name == "AvatarContainer")
			{
				// Damage is sent as a float, and the projectile is not destroyed here, so it can
				// hit again after leaving and re-entering.
				other.SendMessageUpwards("ApplyDamage", Damage);

			}
		}
	}

	

}
