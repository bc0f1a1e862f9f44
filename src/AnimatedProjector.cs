/*
 * Cycles the projector material's _ShadowTex through frames at fps frames per second, and wraps
 * back to the first frame after the last.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour {
	public float fps = 30.0f;
	public Texture2D[] frames;
 
	private int frameIndex;
	private Projector projector;
 
	void Start()
	{
		projector = GetComponent<Projector>();
		NextFrame();
		InvokeRepeating("NextFrame", 1/fps, 1/fps);
	}
 
	void NextFrame()
	{
		projector.material.SetTexture("_ShadowTex", frames[frameIndex]);
		frameIndex = (frameIndex + 1) % frames.Length;
	}
}
