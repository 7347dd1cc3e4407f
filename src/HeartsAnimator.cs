/*
 * Animates a flipbook by swapping the renderer's main texture to the next entry of frames once
 * more than 1/frameRate seconds have built up, wrapping to the first frame.
 */
using UnityEngine;

public class HeartsAnimator : MonoBehaviour {

	public Texture2D[] frames;
	public int currentFrame = 0;
	public float frameRate = 1f;
	public float frameTicker = 0f;
	public float tickPerFrame;

	private Renderer thisRenderer;

	// Use this for initialization
	void Start () {

		tickPerFrame = 1/frameRate;
		thisRenderer = gameObject.renderer;

	}
	
	void Update () {

		TickFrame();

	}

	void TickFrame () {
		frameTicker += Time.deltaTime;
		
		if(frameTicker > tickPerFrame)
		{
			NextFrame();
			// Resetting to zero instead of subtracting the interval drops the overshoot, so frames
			// run slightly slower than frameRate.
			frameTicker = 0f;
		}

	}

	void NextFrame ()
	{
		currentFrame += 1;
		
		if(currentFrame >= frames.Length)
		{
			currentFrame = 0;
		}
		
		thisRenderer.material.mainTexture = frames[currentFrame];
	}
}
