/*
 * Animates a Projector by cycling its material's texture through frames at fps frames per second,
 * wrapping to the first frame after the last.
 */
using UnityEngine;

public class WaterEffect : MonoBehaviour {

	public Texture2D[] frames;
	public float fps = 30.0f;

	private int frameIndex;

	Projector projector;

	// Use this for initialization
	void Start () {
		projector = GetComponent<Projector>();
		NextFrame();
		InvokeRepeating("NextFrame", 1 / fps, 1 / fps);
	}

	void NextFrame() {
		projector.material.mainTexture = frames[frameIndex];
		frameIndex = (frameIndex + 1) % frames.Length;
	}
}
