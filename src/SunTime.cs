using System;
using UnityEngine;



/// <summary>
/// Holds calendar fields only; nothing here advances them.
/// </summary>
[Serializable]
public class SunTime  : MonoBehaviour {
	
	public int Years;
	public int Months ;
	public int Days;
	
	public int Hours;		
	public int Minutes ;
	
	
	public virtual void Start ()
	{
		
	}
	
	// Update is called once per frame
	public virtual void Update () {	
	
	}
}
