using UnityEngine;
using System.Collections;

public class EngineSound : MonoBehaviour {

	public AudioClip engineRunningSound;
	// Use this for initialization
	void Start () {
		// Score is reset here when the driving scene starts.
		GameInfo.score = 0;
		StartCoroutine(EngineRunningMethod());
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		
	}
	
	IEnumerator EngineRunningMethod(){
		while(true)
		{
			audio.PlayOneShot(engineRunningSound);
			// Replays the clip every 7.5 seconds, overlapping if the clip runs longer.
			yield return new WaitForSeconds(7.5f);
		}
	}
}
