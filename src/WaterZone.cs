/*
 * Kills whatever falls into this trigger: the player avatar runs Controls.Die with a "drowned"
 * message, and an enemy runs EnemyAI.Die.
 */
using UnityEngine;

[System.Serializable]
public class WaterZone : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
	
	}
	
	public virtual void OnTriggerEnter(Collider other)
	{
		if ((other.tag == "Player") && (other.name == "AvatarContainer"))
		{
			StartCoroutine(((Controls)other.GetComponent(typeof(Controls))).Die());
			StartCoroutine(((Controls)other.GetComponent(typeof(Controls))).CenterScreenMessage("You have drowned."));
		}
		
		if (other.tag == "Enemy")
		{
			// Enemy-tagged colliders without an EnemyAI component are left alone.
			if ((EnemyAI)other.GetComponent(typeof(EnemyAI)))
			{
				StartCoroutine(((EnemyAI)other.GetComponent(typeof(EnemyAI))).Die());
			}
		}
	}

	public virtual void Main ()
	{
	
	}
}
