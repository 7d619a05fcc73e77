/*
 * Wires the title screen's buttons: start, help and settings slide to their pages through
 * SceneCtrl from different directions, while the other two quit the app or open a store page in
 * the browser.
 */
using UnityEngine;

public class GameStartMenuCtrl : MonoBehaviour {
	public tk2dButton startButton;
	public tk2dButton settingButton;
	public tk2dButton helpButton;
	public tk2dButton exitButton;
	public tk2dButton moregamenbutton;
	// Use this for initialization
	void Start () {
		startButton.ButtonPressedEvent += this.OnStart;
		settingButton.ButtonPressedEvent += this.OnSetting;
		helpButton.ButtonPressedEvent += this.OnHelp;
		moregamenbutton.ButtonPressedEvent += this.OnMore;
		exitButton.ButtonPressedEvent += this.OnExit;
	}
	
	private void OnExit(tk2dButton evt){
		Application.Quit();
	}
	private void OnMore(tk2dButton evt){
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ZalriRio");
	}
	private void OnHelp(tk2dButton evt){
		SceneCtrl.StartChangePage("Help",SceneCtrl.down, iTween.EaseType.linear, 0.5f);
		// Reset runs right after the transition starts, so help always opens on its first page.
		GameObject.Find("Help").GetComponent<GameHelp>().Reset();
	}
	private void OnSetting(tk2dButton evt){
		SceneCtrl.StartChangePage("GameSetting", SceneCtrl.right, iTween.EaseType.linear, 0.5f);
	}
	// Update is called once per frame
	void Update () {
	
	}
	private void OnStart(tk2dButton evt){
		SceneCtrl.StartChangePage("LevelSelect",SceneCtrl.up, iTween.EaseType.linear, 0.5f);
	}
}
