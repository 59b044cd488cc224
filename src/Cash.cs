using UnityEngine;

public class Cash : MonoBehaviour {
	public AudioClip moneyTakeSound;
	// Use this for initialization
	void Start () {
		// Uncollected pickups disappear after 7 seconds.
		Destroy(this.gameObject, 7);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
			audio.PlayOneShot(moneyTakeSound);
			GameInfo.cash+=50;
			// Moved away at once so it cannot trigger again while the pickup sound plays, then
			// destroyed one second later.
			transform.position = new Vector3(0,0,0);
			Destroy(this.gameObject, 1);
        }
    }
}
