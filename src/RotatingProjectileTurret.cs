/*
 * Turret that fires Projectile every Projectile_tick seconds while the player is within 148 units.
 * It first turns its y angle a little, so each shot leaves along a new heading.
 */
using System;
using UnityEngine;

[Serializable]
public class RotatingProjectileTurret : MonoBehaviour
{
	public GameObject Projectile;
	public float Projectile_speed;
	public float Projectile_tick;
	public float lastProjectileTime;
	public Quaternion Projectile_rotation;
	public float rotationAmount;
	public GameObject Player;
	public RotatingProjectileTurret()
	{
		rotationAmount = 360;
	}

	public virtual void Start()
	{
		Projectile_rotation = transform.rotation;
		Player = GameObject.Find("AvatarContainer");
	}

	public virtual void Update()
	{
		if (!(lastProjectileTime > Time.time - Projectile_tick) && !(Vector3.Distance(transform.position, Player.transform.position) >= 148))
		{
			Vector3 angles = transform.rotation.eulerAngles;
			// The turn happens only on firing frames. At 360 and a deltaTime of 0.016 that is
			// about 5.8 degrees per shot, not per second.
			angles.y = angles.y + rotationAmount * Time.deltaTime;
			if (!(angles.y <= 360))
			{
				angles.y = angles.y - 360;
			}
			else if (!(angles.y >= 360))
			{
				angles.y = angles.y + 360;
			}
			transform.eulerAngles = angles;
			UnityEngine.Object.Instantiate(Projectile, transform.position, transform.rotation);
			lastProjectileTime = Time.time;
		}
	}
}
