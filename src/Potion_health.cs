/*
 * Restores health and mana on the player avatar when it enters the trigger, capping each at its
 * maximum. It then plays a sound on the avatar and destroys the parent object of this trigger.
 */
using UnityEngine;

[System.Serializable]
public class Potion_health : MonoBehaviour
{
	public int healthAmount = 0;
	public int manaAmount = 0;
	public AudioClip pickupSound;

	public virtual void Start()
	{
		
	}

	public virtual void Update()
	{
		
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			if(other.name == "AvatarContainer")
			{
				// If adding the amount would pass the maximum, the value is set to the maximum
				// instead. With healthMax 100 and healthAmount 25, health 90 becomes 100, while
				// health 60 becomes 85.
				if(((Controls)(other.GetComponent(typeof(Controls)))).health <= ((Controls)(other.GetComponent(typeof(Controls)))).healthMax - healthAmount)
				{
					((Controls)(other.GetComponent(typeof(Controls)))).health = ((Controls)(other.GetComponent(typeof(Controls)))).health + healthAmount;
				}
				else
				{
					((Controls)(other.GetComponent(typeof(Controls)))).health = ((Controls)(other.GetComponent(typeof(Controls)))).healthMax;
				}

				if(((Controls)(other.GetComponent(typeof(Controls)))).mana <= ((Controls)(other.GetComponent(typeof(Controls)))).manaMax - manaAmount)
				{
					((Controls)(other.GetComponent(typeof(Controls)))).mana = ((Controls)(other.GetComponent(typeof(Controls)))).mana + manaAmount;
				}
				else
				{
					((Controls)(other.GetComponent(typeof(Controls)))).mana = ((Controls)(other.GetComponent(typeof(Controls)))).manaMax;
				}
				other.audio.clip = pickupSound;
				other.audio.Play();
				// The parent is destroyed, so this component is expected to sit on a child of the
				// potion object.
				Object.Destroy(transform.parent.gameObject);
			}
		}



	}
}
