using UnityEngine;

public class blackbgctrl : MonoBehaviour {
	public tk2dButton mainbutton;
	// Use this for initialization
	void Start () {
		mainbutton.ButtonPressedEvent+=OnMain;
	}
	void OnMain(tk2dButton evt){
		// Sets the page name before the scene change begins.
		SceneCtrl.fristPageName="GameStart";
		LoadingCtrl.ChangeScene("GameStart");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
