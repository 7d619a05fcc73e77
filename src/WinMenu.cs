/*
 * Runs the level-complete popup. Show freezes play and compares MissionCtrl.time with its jin, yin
 * and tong thresholds to award 0 to 3 stars. It saves the higher star count and unlocks the next
 * level in PlayerPrefs, then plays a timed iTween sequence. Zero-length MoveTo tweens serve as
 * timers whose oncomplete calls Play1 to Play4 for sounds. Retry only acts after Play4 sets
 * isShowOver.
 */
using UnityEngine;

public class WinMenu : MonoBehaviour {
	/// <summary>
	/// 星级对象组
	/// </summary>
	public GameObject[] stars;

    public GameObject menu;

	/// <summary>
	/// 下一关按钮
	/// </summary>
	public tk2dButton nextLevelButton;

	/// <summary>
	/// 重玩按钮
	/// </summary>
    public tk2dButton retryButton;

	/// <summary>
	/// 选择关卡按钮
	/// </summary>
    public tk2dButton levelSelectButton;

	/// <summary>
	/// 标题
	/// </summary>
    public GameObject title;

	/// <summary>
	///关卡星级
	/// </summary>
    private int winlevel;

	private bool isShow;

	private bool isShowOver;
	/// <summary>
	/// Hiding by zero scale keeps the object active, so the button handlers below are still wired.
	/// </summary>
	void Start () {
		hide();
		retryButton.ButtonPressedEvent += OnRetry;
		levelSelectButton.ButtonPressedEvent+= OnLevelSelect;
		nextLevelButton.ButtonPressedEvent+= OnNextLevel;

	}

	void OnNextLevel(tk2dButton evt){
		// Level 20 leads to the ending scene; the nowLevel<20 check further down then leaves the
		// level unchanged.
		if(GameData.nowLevel+1==21){
			LoadingCtrl.ChangeScene("ending");
		}
		// Entering level 6 needs more saved stars than levelkstar[1]. Otherwise the level
		// selection page opens at page 1 and no level loads; levels 11 and 16 follow the same
		// pattern.
		if(GameData.nowLevel+1==6&&PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[1]){
			
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage=1;
			return;
		}
		if(GameData.nowLevel+1==11&&PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[2]){
			
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage=2;
			return;
		}
		if(GameData.nowLevel+1==16&&PlayerPrefs.GetInt("allstars",0)<=GameData.levelkstar[3]){
			
			SceneCtrl.LoadPage("LevelSelect");
			LevelSelectCtrl.firstpage=3;
			return;
		}
		if(GameData.nowLevel<20){
			GameData.nowLevel++;
		    LoadingCtrl.ChangeScene("Level"+GameData.nowLevel);
		}
	}
	void OnLevelSelect(tk2dButton evt){
		SceneCtrl.LoadPage("LevelSelect");
	}
	void OnRetry(tk2dButton evt){
		// Ignored until Play4 has set isShowOver, so retry cannot cut into the reveal animation.
		if(isShowOver){
			GameData.isStop=false;
			GameObject.Find("a_Mission").GetComponent<MissionCtrl>().ResetMisson();
			transform.localScale=new Vector3(0,0,0);
			// Clearing isShow lets a later Show run again.
			isShow=false;
			isShowOver=false;
		}
	}
	
	void Update () {
	
	}
	/// <summary>
	/// 关闭界面
	/// </summary>
	public void hide(){
		transform.localScale=new Vector3(0,0,0);
	}
	/// <summary>
	/// 显示界面
	/// </summary>
	public void Show(){
		// The isShow guard keeps repeated calls from building the popup twice.
		if(isShow){return;}
		Instantiate(Resources.Load("housead"));
		GameData.isStop=true;
		GameObject.Find("GamePlane").GetComponent<plane>().Stop();
		MissionCtrl missonStatus=GameObject.Find("a_Mission").GetComponent<MissionCtrl>();
		// A higher time earns more stars; for example, time 50 with jin 60 and yin 40 gives 2
		// stars.
		if(missonStatus.time>=missonStatus.jin)winlevel=3;
		else if(missonStatus.time>=missonStatus.yin)winlevel=2;
		else if(missonStatus.time>=missonStatus.tong)winlevel=1;
		else winlevel=0;
		// Saved stars only rise, so a worse replay keeps the earlier count.
		if(PlayerPrefs.GetInt("levelstars"+GameData.nowLevel,0)<winlevel){
			PlayerPrefs.SetInt("levelstars"+GameData.nowLevel,winlevel);
		}
		if(GameData.nowLevel<20){
			PlayerPrefs.SetInt("level"+(GameData.nowLevel+1),1);
		}
		GameData.SaveData();
		transform.localScale=new Vector3(1,1,1);
		menu.transform.localScale=new Vector3(0,0,0);
		// Stars start at zero height so the delayed ScaleTo tweens can grow them.
		stars[0].transform.localScale=new Vector3(1,0,1);
		stars[1].transform.localScale=new Vector3(1,0,1);
		stars[2].transform.localScale=new Vector3(1,0,1);
		title.transform.localScale=new Vector3(0,0,0);
		iTween.ScaleTo(menu,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5,"easeType",iTween.EaseType.easeOutBack));
		if(winlevel>0){
			iTween.ScaleTo(stars[0],iTween.Hash("delay",0.5,"scale",new Vector3(1,1,1),"time",0.3,"easeType",iTween.EaseType.easeOutBack));
			// A zero-time MoveTo with a delay acts as a timer; its oncomplete calls Play1 by name
			// on this GameObject at 0.5 s.
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",0.5,"time",0,"oncomplete","Play1"));
		}
		if(winlevel>1){
			iTween.ScaleTo(stars[1],iTween.Hash("delay",1,"scale",new Vector3(1,1,1),"time",0.3,"easeType",iTween.EaseType.easeOutBack));
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",1,"time",0,"oncomplete","Play2"));
		}
		if(winlevel>2){
			iTween.ScaleTo(stars[2],iTween.Hash("delay",1.5,"scale",new Vector3(1,1,1),"time",0.3,"easeType",iTween.EaseType.easeOutBack));
			iTween.MoveTo(this.gameObject,iTween.Hash("delay",1.5,"time",0,"oncomplete","Play3"));
		}
		// The title snaps to 4x scale at 1.8 s, shrinks to normal over 0.2 s, and the menu shakes
		// from 1.9 s.
		iTween.ScaleTo(title,iTween.Hash("scale",new Vector3(4,4,4),"delay",1.8,"time",0));
		iTween.ScaleTo(title,iTween.Hash("scale",new Vector3(1,1,1),"delay",1.85,"time",0.2));
		iTween.ShakePosition(menu,iTween.Hash("x",10,"y",10,"delay",1.9,"time",0.8));
		iTween.MoveTo(this.gameObject,iTween.Hash("delay",1.9,"time",0,"oncomplete","Play4"));
		isShow=true;

	}
	void Play1(){
		SoundEffect.PlayEffect("ps_Star",1,1,0);
	}
	void Play2(){
		SoundEffect.PlayEffect("ps_Star",1,1.2f,0);
	}
	void Play3(){
		SoundEffect.PlayEffect("ps_Star",1,1.6f,0);
	}
	void Play4(){

		SoundEffect.PlayEffect("ps_HitWindow",1,1,0);
		isShowOver=true;
	}
}
