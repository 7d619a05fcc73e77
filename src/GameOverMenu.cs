/*
 * Shows the game-over panel: Show pauses the game, stops the plane, plays the lose sound, picks a
 * tip sprite for reasons 1 to 3 and pops the menu in with a bounce. isShow ignores repeat calls
 * until Retry hides the panel.
 */
using UnityEngine;

public class GameOverMenu : MonoBehaviour {
	public GameObject menu;
	public tk2dButton levelSelectButton;
	public tk2dButton reTryButton;
	public tk2dSprite tip;
	bool isShow;
	
	// Use this for initialization
	void Start () {
		transform.localScale = new Vector3(0,0,0);
		reTryButton.ButtonPressedEvent += this.OnRetry;
		levelSelectButton.ButtonPressedEvent += this.OnLevelSelect;
	}
	
	private void OnLevelSelect(tk2dButton evt){
		SceneCtrl.LoadPage("LevelSelect");
	}
	private void OnRetry(tk2dButton evt){
		GameData.isStop = false;
		LoadingCtrl.ChangeScene("Level"+GameData.nowLevel);
		transform.localScale = new Vector3(0,0,0);
		isShow = false;
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void Show(int i){
		if(isShow){
			return;
		}
		// Spawns the housead prefab from Resources each time the panel opens.
		Instantiate(Resources.Load("housead")); 
		SoundEffect.PlayEffect("ps_Lose",1,1,0);
		GameData.isStop = true;
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();
		// Any i other than 1, 2 or 3 keeps the previous tip sprite.
		if(i == 1){
			tip.SetSprite("t_go1");
		}
		if(i == 2){
			tip.SetSprite("t_go2");
		}
		if(i == 3){
			tip.SetSprite("t_go3");
		}
		transform.localScale = new Vector3(1,1,1);
		menu.transform.localScale = new Vector3(0,0,0);
		iTween.ScaleTo(menu, iTween.Hash("scale",new Vector3(1,1,1),"time",0.5,"easeType", iTween.EaseType.easeOutBack));
		isShow = true;
	}
}
