using UnityEngine;

/*
Unity UV animation for a non uniform t2d file. eg 1024x512 file with 
four frames of tiles animation which is 256x256
This code is based on the uv animation in the unity documentation for 
the shuriken particle system.
With uniform t2d files don't forget to check Wrap Mode of your texture
 to repeat in Import Settings in Inspector
*/

[System.Serializable]
public class TextureAnimation1x2 : MonoBehaviour {
	// 1 x 2 animation		<-- Texture size = 128x64?
	public int uvAnimationTileX = 2; //Here you can place the number of columns of your sheet. 
	public int uvAnimationTileY = 1; //Here you can place the number of rows of your sheet.
	public double framesPerSecond = 5;
	public int index = 0;
	public bool bLooping = true;
	public bool bPlayOnce = false;
	public void Start () {
	}
	
	/// <summary>
	/// Does nothing once bLooping is false, so the last frame shown stays on screen.
	/// </summary>
	public void Update () {	
		if(!bLooping) { return; }
		
		// Frame number grows with elapsed time since startup, so frames stay in step with the
		// clock rather than the frame rate. At 5 fps, 1.3 seconds gives frame 6.
		index = (int)(Time.time * framesPerSecond);
		// loop when index  reaches number of frames in the animation sequence
		index = index % (uvAnimationTileX * uvAnimationTileY);
		// size of every tile
		Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
		
		// split into horizontal and vertical index
		int uIndex = index % uvAnimationTileX;
		// Frames are read left to right, then row by row. With 2 columns, frame 3 is column 1, row
		// 1.
		int vIndex = index / uvAnimationTileX;
		
		// build offset
		// v coordinate is the bottom of the image in opengl so need to invert.
		Vector2 offset = new Vector2(uIndex * size.x, (1.0f - size.y) - vIndex * size.y);
		
		//Latch bLooping to false if we're on the last frame //Future frame is Index 0
		if(bPlayOnce == true && uIndex == uvAnimationTileX -1 && vIndex == uvAnimationTileY - 1)
			bLooping = false;
		
		// Offset and scale are set every frame because the offset changes with the frame and both
		// share the material.
		renderer.material.SetTextureOffset("_MainTex", offset);
		renderer.material.SetTextureScale("_MainTex", size);

	}
	
	//Only works with 1x2 animation textures. Animation frames 1 and 2 should
	// be rendered next to each other.
	public void PlayOnce (int frames)
	{
		int uIndex = index %uvAnimationTileX;
		int vIndex = index /uvAnimationTileX;
		
		// Only runs when the column is past half of frames. With frames = 2, that means column 2
		// or higher. Time does not move within one call, so it shows the clock's frame once.
		if(uIndex > (frames/2))
		{
			index = (int)(Time.time * framesPerSecond);
			index = index % (uvAnimationTileX * uvAnimationTileY);
			uIndex = index %uvAnimationTileX;
			vIndex = index /uvAnimationTileX;
			
			Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
			Vector2 offset = new Vector2(uIndex * size.x, ((1.0f - size.y) - vIndex * size.y));
			renderer.material.SetTextureOffset("_MainTex", offset);
			renderer.material.SetTextureScale("_MainTex", size);
		}
	}
}
