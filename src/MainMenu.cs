using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GUIStyle startButton, labelStyle;
	// Use this for initialization
	void Start () {
		GameInfo.LoadInformation();
	}
	
	// Update is called once per frame
	void Update () {
		// GetKey, not GetKeyDown, so holding Escape fires every frame.
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}
	
	void OnGUI(){
		GUI.Label(ScaledRect.Get(200, 10, 400, 60), "За Рулем Бакинец", labelStyle);
		if(GUI.Button(ScaledRect.Get(250, 190, 300, 100), string.Empty, startButton))
        {
			Application.LoadLevel("selectcar");
        }
	}
}
