/*
 * Pause panel, hidden by zero scale. FlyUICtrl.OnMenu shows it when pausing and hides it when
 * resuming, and continue goes back through that same OnMenu, so the pause flag, plane and button
 * sprite stay in step.
 */
using UnityEngine;

public class GameStopMenu : MonoBehaviour {
	public tk2dButton continueButton;
	public tk2dButton retryButton;
	public tk2dButton settingButton;
	public tk2dButton levelButton;
	
	public GameObject menu;
	// Use this for initialization
	void Start () {
		Hide();
		continueButton.ButtonPressedEvent += this.OnContinue;
		retryButton.ButtonPressedEvent += this.OnRetry;
		settingButton.ButtonPressedEvent += this.OnSetting;	
		levelButton.ButtonPressedEvent += this.OnLevelSelect;
	}
	private void OnLevelSelect(tk2dButton evt){
		SceneCtrl.LoadPage("LevelSelect");
	}
	private void OnSetting(tk2dButton evt){
		SceneCtrl.LoadPage("GameSetting");
	}
	private void OnRetry(tk2dButton evt){
		// Retry asks MissionCtrl to reset the mission rather than loading a scene.
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
	}
	private void OnContinue(tk2dButton evt){
		GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>().OnMenu(null);
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void Hide(){
		transform.localScale = new Vector3(0,0,0);
	}
	public void Show(){
		transform.localScale = new Vector3(1,1,1);
		// The menu starts 400 units above and bounces down to local y 0.
		menu.transform.localPosition = new Vector3(0,400,menu.transform.localPosition.z);
		iTween.MoveTo(menu, iTween.Hash("y",0,"time",0.5,"islocal",true,"easeType", iTween.EaseType.easeOutBack));
	}
}
