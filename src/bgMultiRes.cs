using UnityEngine;

public class bgMultiRes : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// 0.5625 is 9/16, which forces a portrait 9:16 view whatever the screen shape.
		Camera.main.aspect = 0.5625f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
