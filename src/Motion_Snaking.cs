/*
 * Moves the object back and forth along its local x axis at speed units per second. cur acts as a
 * timer running between 0 and max seconds, and bmovement holds the current direction.
 */
using UnityEngine;

[System.Serializable]
public class Motion_Snaking : MonoBehaviour
{
	public int speed = 0;
	public float max = 0;
	public float cur = 0;
	public bool bmovement = false;

	public virtual void Start()
	{
	
	}

	public virtual void Update()
	{
		// At either end the direction flips: cur at or below 0 sets movement positive, and cur at
		// or above max sets it negative; between the ends the stored direction carries on. With
		// max 2, each leg lasts about 2 seconds.
		if(cur <= 0)
		{
			Vector3 pos = transform.localPosition;
			pos.x += (Time.deltaTime * speed);
			transform.localPosition = pos;
			bmovement = true;
			cur += Time.deltaTime;
		}
		else if(cur >= max)
		{
			Vector3 pos = transform.localPosition;
			pos.x -= (Time.deltaTime * speed);
			transform.localPosition = pos;
			bmovement = false;
			cur -= Time.deltaTime;
		}
		else if(bmovement)
		{
			Vector3 pos = transform.localPosition;
			pos.x += (Time.deltaTime * speed);
			transform.localPosition = pos;
			cur += Time.deltaTime;
		}
		else
		{
			Vector3 pos = transform.localPosition;
			pos.x -= (Time.deltaTime * speed);
			transform.localPosition = pos;
			cur -= Time.deltaTime;
		}
	}

	public Motion_Snaking()
	{
	}
}
