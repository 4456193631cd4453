/*
 * Makes an enemy fire while the player is within its EnemyAI EyesightDistance. Each volley spawns
 * projectile and projectile2, if set, two units above the enemy. It also shows a half-second
 * ability effect and plays the attack sound on its AudioSource.
 */
using System;
using UnityEngine;

[Serializable]
public class Blob : MonoBehaviour
{
	public GameObject projectile;
	public GameObject projectile2;
	public GameObject abilityEffect;
	public float ProjectileTick;
	public float LastProjectileTime;
	public GameObject Player;
	public AudioClip soundFX_Attack;
	public Blob()
	{
	}

	public virtual void Start()
	{
		Player = GameObject.Find("AvatarContainer");
	}

	public virtual void Update()
	{
		// Skips the frame when the player is out of range or fewer than ProjectileTick seconds
		// have passed. With a tick of 2 and a last shot at 10, the next volley comes after 12.
		if (!(Vector3.Distance(transform.position, Player.transform.position) <= ((EnemyAI)GetComponent(typeof(EnemyAI))).EyesightDistance) || Time.time <= LastProjectileTime + ProjectileTick)
		{
			return;
		}
		if (projectile)
		{
			UnityEngine.Object.Instantiate(projectile, transform.position + new Vector3(0, 2, 0), transform.rotation);
			if (abilityEffect)
			{
				GameObject effect = (GameObject)UnityEngine.Object.Instantiate(abilityEffect, transform.position, transform.rotation);
				UnityEngine.Object.Destroy(effect, 0.5f);
			}
			LastProjectileTime = Time.time;
			if (soundFX_Attack)
			{
				audio.clip = soundFX_Attack;
				audio.Play();
			}
		}
		if (projectile2)
		{
			UnityEngine.Object.Instantiate(projectile2, transform.position + new Vector3(0, 2, 0), transform.rotation);
			if (abilityEffect)
			{
				GameObject effect = (GameObject)UnityEngine.Object.Instantiate(abilityEffect, transform.position, transform.rotation);
				UnityEngine.Object.Destroy(effect, 0.5f);
			}
			// Both projectiles share one timer, so when both are set they fire in the same frame.
			LastProjectileTime = Time.time;
			if (soundFX_Attack)
			{
				audio.clip = soundFX_Attack;
				audio.Play();
			}
		}
	}
}
