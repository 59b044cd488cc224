// A small replacement for SmoothFollow2, the camera script that CarController sets up but this project
// does not hold: after each Update it puts its camera distance behind and height above the player's car.
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {

	public float distance = 10;
	public float height = 5;

	void LateUpdate () {
		GameObject target = GameObject.FindWithTag("Player");
		if(target != null)
			transform.position = target.transform.position + target.transform.rotation * new Vector3(0, height, -distance);
	}
}
