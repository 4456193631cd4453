/*
 * Builds rings of NodePrefab instances that orbit this object and are replaced periodically.
 * SpawnRings places NumNodes nodes at a RingRadius z offset, 0.2 seconds apart, so each one is
 * carried around the circle before the next appears. Update spins the live nodes about this
 * object's up axis at RingSpeed degrees per second. Every RingTimer seconds it can launch the
 * current ring at the player, then spawns a new one.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class BossSequence_ExplodingRing : MonoBehaviour
{
	public GameObject Player;
	public int NumNodes;
	public GameObject NodePrefab;
	public GameObject[] Ring;
	public float RingRadius;
	public float RingSpeed;
	public float RingTimer;
	public int RotationDirection;
	public float LastSpawnTime;
	public bool bShootNodes;
	public BossSequence_ExplodingRing()
	{
		RotationDirection = 1;
	}

	public virtual void Start()
	{
		StartCoroutine(SpawnRings());
		Player = GameObject.Find("AvatarContainer");
	}

	public virtual IEnumerator SpawnRings()
	{
		LastSpawnTime = Time.time;
		// The array is assigned before the first yield, so Update never sees Ring as null, even on
		// the first frame.
		Ring = new GameObject[NumNodes];
		int i = 0;
		while (i < NumNodes)
		{
			Ring[i] = (GameObject)UnityEngine.Object.Instantiate(NodePrefab, transform.position + new Vector3(0f, 0f, RingRadius), transform.rotation);
			yield return new WaitForSeconds(0.2f);
			i++;
		}
	}

	public virtual void Update()
	{
		GameObject[] ring = Ring;
		int i = 0;
		int count = ring.Length;
		while (i < count)
		{
			GameObject node = ring[i];
			if (node)
			{
				node.transform.RotateAround(transform.position, transform.up, Time.deltaTime * RingSpeed);
			}
			i++;
		}
		// True once RingTimer seconds have passed. SpawnRings resets LastSpawnTime synchronously,
		// so this fires once per period.
		if (!(LastSpawnTime > Time.time - RingTimer))
		{
			if (bShootNodes)
			{
				StartCoroutine(ShootNodes());
			}
			StartCoroutine(SpawnRings());
		}
	}

	public virtual IEnumerator ShootNodes()
	{
		// Keeps the array it started with, so the launched nodes are the old ring, which no longer
		// orbits once Ring is replaced.
		GameObject[] ring = Ring;
		int i = 0;
		int count = ring.Length;
		while (i < count)
		{
			GameObject node = ring[i];
			if (node)
			{
				((Projectile_blob)node.GetComponent(typeof(Projectile_blob))).ProjectileSpeed = 50;
				node.transform.LookAt(Player.transform.position);
				node.rigidbody.velocity = node.transform.forward * ((Projectile_blob)node.GetComponent(typeof(Projectile_blob))).ProjectileSpeed;
				// The delay follows only live nodes, so destroyed ones are skipped without
				// waiting.
				yield return new WaitForSeconds(0.35f);
			}
			i++;
		}
	}
}
