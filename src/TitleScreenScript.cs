/*
 * Drives the title camera: Update ties its orthographic size to screen height, and
 * BackgroundCameraFlash turns its background white, then fades it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleScreenScript : MonoBehaviour {
	public Camera MyCam;
	public void Start()
	{
		
	}
	
	public IEnumerator BackgroundCameraFlash()
	{
		MyCam.backgroundColor = Color.white;
		while(MyCam.backgroundColor.r <= 128 || MyCam.backgroundColor.g <= 128 || MyCam.backgroundColor.b <= 128)
		{
			Color flashColor = MyCam.backgroundColor;
			flashColor.r = flashColor.r - Time.deltaTime * 2;
			flashColor.g = flashColor.g - Time.deltaTime * 2;
			flashColor.b = flashColor.b - Time.deltaTime * 2;
			MyCam.backgroundColor = flashColor;
			
			// Channels start at 1 and lose twice the frame time each step, so red reaches zero
			// after about half a second and ends the loop.
			if(MyCam.backgroundColor.r <= 0) break;
			
			yield return null;
		}
	}
	
	public void Update()
	{
		MyCam.orthographicSize = Screen.height / 40.0f;
	}
}
