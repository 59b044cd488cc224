using UnityEngine;

public class AutoRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about Z at 150 degrees per second, independent of frame rate.
		transform.Rotate(new Vector3(0, 0, 1)*Time.deltaTime*150);
	}
}
