/*
 * Moves the player car forward each frame, steers and changes its speed from arrow keys or
 * on-screen touch areas, keeps it inside a road strip, and jumps it back near the start once it
 * passes a far z. A trigger from an object tagged "TrafficCar" sets gameOver. That stops forward
 * motion and swaps the arrow buttons for a game-over panel with a return button. Escape or that
 * button stores a higher score as GameInfo.bestScore, saves GameInfo and loads the "selectcar"
 * scene.
 */
using UnityEngine;

public class CarController : MonoBehaviour {

	public GUIStyle arrowRightButton, arrowLeftButton, arrowUpButton, arrowDownButton;
	public GUIStyle scoreStyle, gameOverStyle, buttonReturn;
	bool gameOver = false;
	/// <summary>
	/// Forward speed in units per second. The keys keep it within 10 to 80; the touch areas raise
	/// it only below 55 and lower it only above 15.
	/// </summary>
	float driveSpeed = 10;
	
	// Use this for initialization
	void Start () {
		if(GameInfo.currentCar == CARS.CAR6WOLFEYE)
		{
			Camera.main.GetComponent<SmoothFollow2>().distance = 0.03f;
			Camera.main.GetComponent<SmoothFollow2>().height = 0.022f;
		}
		else if(GameInfo.currentCar == CARS.CAR7STEELFURY)
		{
			Camera.main.GetComponent<SmoothFollow2>().distance = 0.03f;
			Camera.main.GetComponent<SmoothFollow2>().height = 0.022f;
		}
		else
		{
			Camera.main.GetComponent<SmoothFollow2>().distance = 3;
			Camera.main.GetComponent<SmoothFollow2>().height = 2.2f;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameOver)
			transform.Translate(Vector3.forward*driveSpeed*Time.deltaTime);
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(GameInfo.score>GameInfo.bestScore)
				GameInfo.bestScore = GameInfo.score;
			GameInfo.SaveInformation();
			Application.LoadLevel("selectcar");
		}
		if(Input.GetKey(KeyCode.RightArrow))
			transform.Rotate(new Vector3(0, 1)*Time.deltaTime*40);
		if(Input.GetKey(KeyCode.LeftArrow))
			transform.Rotate(new Vector3(0, -1)*Time.deltaTime*40);
		if(Input.GetKey(KeyCode.UpArrow))
		{
			// Speed steps by 1 per frame, not per second, so at 60 fps going from 10 to 80 takes
			// 70 frames.
			if(driveSpeed < 80)
				driveSpeed++;
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
			if(driveSpeed > 10)
				driveSpeed--;
		}
		if(transform.position.y > 1)
			transform.position = new Vector3(transform.position.x, 1, transform.position.z);
		// Each x limit keeps the car between 191 and 209 and resets its rotation to identity, so
		// it faces straight along +z again.
		if(transform.position.x > 209)
		{
			transform.position = new Vector3(209, transform.position.y, transform.position.z);
			transform.rotation = Quaternion.identity;
		}
		if(transform.position.x < 191)
		{
			transform.position = new Vector3(191, transform.position.y, transform.position.z);
			transform.rotation = Quaternion.identity;
		}
		// Past z 3300 the car returns to z 30 with x and y kept. The camera is placed at the car's
		// x and y at z 0.8 instead of being left far behind.
		if(transform.position.z > 3300)
		{
			transform.position = new Vector3(transform.position.x, transform.position.y, 30);
			Camera.main.transform.position = new Vector3(transform.position.x, transform.position.y, 0.8f);
		}
	}
	
	void OnGUI(){
		GUI.Label(ScaledRect.Get(7, 0, 400, 40), "Xal:", scoreStyle);
		GUI.Label(ScaledRect.Get(7, 30, 400, 40), GameInfo.score.ToString(), scoreStyle);
		GUI.Label(ScaledRect.Get(7, 70, 400, 40), "AZN:", scoreStyle);
		GUI.Label(ScaledRect.Get(7, 100, 400, 40), GameInfo.cash.ToString(), scoreStyle);
		if(!gameOver)
		{
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.6f);
			GUI.Button(ScaledRect.Get(160, 320, 160, 160), string.Empty, arrowRightButton);
			GUI.Button(ScaledRect.Get(0, 320, 160, 160), string.Empty, arrowLeftButton);
			GUI.Button(ScaledRect.Get(640, 160, 160, 160), string.Empty, arrowUpButton);
			GUI.Button(ScaledRect.Get(640, 320, 160, 160), string.Empty, arrowDownButton);
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, 1f);	
			Rect rightArrowRect = ScaledRect.Get(160, 320, 160, 160);
			Rect leftArrowRect = ScaledRect.Get(0, 320, 160, 160);
			Rect upArrowRect = ScaledRect.Get(640, 160, 160, 160);
			Rect downArrowRect = ScaledRect.Get(640, 320, 160, 160);
			// The button results are ignored. Each held touch inside a rect acts on every OnGUI
			// call, and Unity can make several of those per frame.
			foreach(Touch touch in Input.touches)
			{
				Vector2 pos = touch.position;
				// Touch y counts up from the bottom, while GUI rects count down from the top. On a
				// 480-high screen a touch at y 100 becomes 380, which is in the bottom arrow row.
				pos.y = Screen.height - pos.y;
				if(rightArrowRect.Contains(pos))
					transform.Rotate(new Vector3(0, 1)*Time.deltaTime*8.5f);
				if(leftArrowRect.Contains(pos))
					transform.Rotate(new Vector3(0, -1)*Time.deltaTime*8.5f);
				if(upArrowRect.Contains(pos))
				{
					if(driveSpeed < 55)
						driveSpeed+=0.5f;
				}
				if(downArrowRect.Contains(pos))
				{
					if(driveSpeed > 15)
						driveSpeed-=0.5f;
				}
			}
		}
		else
		{
			GUI.Box(ScaledRect.Get(0, 0, 800, 480), string.Empty, gameOverStyle);
			if(GUI.Button(ScaledRect.Get(250, 190, 300, 100), string.Empty, buttonReturn))
            {
				if(GameInfo.score>GameInfo.bestScore)
					GameInfo.bestScore = GameInfo.score;
				GameInfo.SaveInformation();
				Application.LoadLevel("selectcar");
            }
		}
	}
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "TrafficCar")
		{
			gameOver = true;
		}
	}
}
