using UnityEngine;

public class WaterMove : MonoBehaviour {

	private Transform th;
	private float time_;

	// Use this for initialization
	void Start () {
		time_ = 0f;
		th = GetComponent<Transform> ();
	}
	
	// Update is called once per frame
	void Update () {
		// This is a 20-second cycle: 10 seconds moving +x, then 10 seconds back. The step is 0.01
		// per frame, so the distance depends on frame rate.
		if (time_ >= 20f) {
			time_ = 0f;
		}
		time_ += Time.deltaTime;
		if (time_ < 10f) {
			th.position = th.position + new Vector3(0.01f,0.0f,0.0f);
		} 
		else if(time_ >= 10f && time_ <= 20f) {
			th.position = th.position - new Vector3(0.01f,0.0f,0.0f);
		}
	}
}
