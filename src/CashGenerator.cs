/*
 * Once the object tagged Player passes z 220, starts one endless coroutine that every 5 seconds
 * spawns the money prefab 80 units ahead of this object, at x 194, 200 or 206.
 */
using UnityEngine;
using System.Collections;

public class CashGenerator : MonoBehaviour {

	public GameObject money;
	bool coroutineStarted = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(GameObject.FindWithTag("Player").transform.position.z > 220 && !coroutineStarted)
		{
			StartCoroutine(GenerateCoins());
			// Set at once so that later frames do not start a second spawner.
			coroutineStarted = true;
		}
	}
	
	IEnumerator GenerateCoins(){
		while(true)
		{
			int positionZ = 80;
			int rm = Random.Range(0,150);
			int position;
			
			if(rm>0 && rm<50)
				position = 194;
			else if(rm>=50 && rm<100)
				position = 200;
			else
				position = 206;
			
			Instantiate(money, new Vector3(position, transform.position.y + 2.3f, transform.position.z + positionZ), money.transform.rotation);
			yield return new WaitForSeconds(5);
		}
	}
}
