/*
 * Turns the object each frame by rotateSpeed degrees per second, orbiting Orbit_Center about its
 * own up axis if set, otherwise spinning about its local forward axis.
 */
using UnityEngine;

[System.Serializable]
public class RotateObject : MonoBehaviour {
	public float rotateSpeed  = 1f;
	
	public Transform Orbit_Center;
	public float Orbit_Radius;
	
	public virtual void Start (){
	}
	
	public virtual void Update (){
		
		if (Orbit_Center){
			transform.RotateAround(Orbit_Center.position, transform.up, Time.deltaTime * rotateSpeed);
		}else{
			transform.Rotate(Vector3.forward, Time.deltaTime * rotateSpeed);			
		}
	}

	public virtual void Main (){
	}
}
