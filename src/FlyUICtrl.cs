/*
 * Runs the in-flight touch interface: tk2d buttons pause, switch view, level the plane and shoot,
 * and each unpaused frame it moves the virtual stick, turns the radar and counts down the mission
 * clock. The static GameData.isStop gates the per-frame work. OnBarDown and OnBarUp toggle
 * isBarCtrling, which BarCtrlDeal reads to turn the stick's offset from rest into barState, -1, 0
 * or 1 per axis.
 */
using UnityEngine;
public class FlyUICtrl : MonoBehaviour {
	public Vector2 barState = new Vector2(0,0);
	public tk2dSprite menuButtonSprite;
	public GameStopMenu stopMenu;
	public WinMenu winMenu;
	public GameOverMenu gameoverMenu;
	public tk2dButton viewButton;
	public tk2dButton menuButton;
	public tk2dButton planeResetButton;
	public tk2dButton ctrlBar;
	public tk2dButton shotButton;//攻击按钮
	
	public tk2dSprite cabin1;//左边机舱
	public tk2dSprite cabin2;//右边机舱
	public GameObject ragder;//雷达
	
	public plane gamePlane;//游戏中的飞机
	public bool isBarCtrling;//是否控制摇杆中
	/// <summary>
	/// Stick's world y (and x below) as captured in Start; every dead zone and clamp in BarCtrlDeal
	/// is measured from these.
	/// </summary>
	private float barZero;//摇杆偏移量
	private float barXZero;//摇杆偏移量
	public bool istest =false;
	public tk2dTextMesh timetext;
	
	void Start () {
		Debug.Log(transform.name);
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		barZero = ctrlBar.gameObject.transform.position.y;
		barXZero = ctrlBar.gameObject.transform.position.x;
		ctrlBar.ButtonDownEvent+= this.OnBarDown;
		ctrlBar.ButtonUpEvent+= this.OnBarUp;
		// Destroy takes effect after this frame, so the subscriptions below still run in test
		// mode.
		if(istest){
			Destroy(gameObject);	
		}
		viewButton.ButtonPressedEvent += this.OnViewChange;
		menuButton.ButtonPressedEvent += this.OnMenu;
		planeResetButton.ButtonPressedEvent += this.OnResetPlane;
		shotButton.ButtonPressedEvent += this.OnShot;
	}
	
	/// <summary>
	/// Toggles pause; GameStopMenu's continue button also calls it, with a null button that is
	/// never read. The sprite is t_play while paused and t_stop while running.
	/// </summary>
	public void OnMenu(tk2dButton evt){
		if(!GameData.isStop){
			GameData.isStop = true;
			gamePlane.Stop();
			stopMenu.Show();
			menuButtonSprite.SetSprite("t_play");
		}else{
			GameData.isStop = false;
			gamePlane.Run();
			stopMenu.Hide();
			menuButtonSprite.SetSprite("t_stop");
		}
	}
	private void OnResetPlane(tk2dButton evt){
		if(GameData.isStop || gamePlane.state == "destroy" || gamePlane.state == "destroying"){
			return;	
		}
		iTween.RotateTo(gamePlane.gameObject, iTween.Hash("Z",0, "time",0.5, "easeType", iTween.EaseType.linear));
	}
	private void OnViewChange(tk2dButton evt){
		if(GameData.isStop || gamePlane.state == "destroy" || gamePlane.state == "destroying"){
			return;	
		}
		ChangeView();
	}
	// Update is called once per frame
	void Update () {
		if(!GameData.isStop){
			BarCtrlDeal();
			RaDarUpDate();
			TimeCtrl();
		}
	}
	private void OnShot(tk2dButton evt){
		gamePlane.Shot();
	}
	
	
	/// <summary>
	/// MissionCtrl.time, looked up by name, loses each frame's time and is shown truncated, e.g.
	/// 12.9 left shows "Time:12s". It freezes during pause because only Update's unpaused branch
	/// calls this.
	/// </summary>
	private void TimeCtrl(){
		GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time -= Time.deltaTime;
		timetext.text = "Time:"+(int)GameObject.Find("a_Mission").GetComponent<MissionCtrl>().time+"s";
		timetext.Commit();
	}
	
	
	/// <summary>
	/// ThirdCameraCtrl.isfrist picks the direction: cabin2 slides to local y 0 when switching to
	/// first person, or to -482.3 when switching back, over one second.
	/// </summary>
	public void ChangeView(){
		if(!gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().isfrist){
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeFirst();
			iTween.MoveTo(cabin2.gameObject, iTween.Hash("y",0,"time",1,"islocal",true));
		}else{
			gamePlane.ThirdCamera.GetComponent<ThirdCameraCtrl>().ChangeThird();
			iTween.MoveTo(cabin2.gameObject, iTween.Hash("y",-482.3f,"time",1,"islocal",true));
		}
	}
	
	private void RaDarUpDate(){
		Vector3 v = new Vector3(0f,0f,0f);
		// Radar z follows the plane's world y rotation, e.g. heading 90 degrees gives radar z 90;
		// key A also toggles the view, without the state checks OnViewChange makes.
		v.z = gamePlane.gameObject.transform.eulerAngles.y;
		ragder.gameObject.transform.rotation = Quaternion.Euler(v);
		if(Input.GetKeyDown(KeyCode.A)){
			ChangeView();
		}
	}
	
	private void BarCtrlDeal(){
		if(isBarCtrling){//摇杆情绪控制
			// Dead zone is 20 units vertically and 19 horizontally; with barZero 100, y 125 gives
			// barState.y 1 and y 110 gives 0.
			if(ctrlBar.gameObject.transform.position.y > barZero+20){//上方  
				barState.y = 1;
			}else if(ctrlBar.gameObject.transform.position.y < barZero-20){//下方
				barState.y =  -1;
			}else{
				barState.y = 0;
			}
			if(ctrlBar.gameObject.transform.position.x > barXZero+19){
				barState.x = 1;
			}else if(ctrlBar.gameObject.transform.position.x < barXZero-19){
				barState.x =  -1;
			}else{
				barState.x = 0;
			}
			if(ctrlBar.finID != -1){
				for(var i = 0; i < Input.touchCount; i++){
					var touch = Input.GetTouch(i);
					if(touch.fingerId == ctrlBar.finID){
						if(touch.phase ==  TouchPhase.Ended || touch.phase == TouchPhase.Canceled){
							break;
						}
						// The stick jumps to the matching finger's world point, keeping z, then is
						// clamped to 40 units vertically and 20 horizontally from rest, so barZero
						// 100 and a finger at y 170 ends at 140.
						Vector3 newPosition = ctrlBar.gameObject.transform.position;
						newPosition.y =  ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).y;
						newPosition.x =  ctrlBar.viewCamera.ScreenToWorldPoint(touch.position).x;
						ctrlBar.gameObject.transform.position = newPosition;
						if(ctrlBar.gameObject.transform.position.y > barZero+40){
							Vector3 v = ctrlBar.gameObject.transform.position;
							v.y = barZero+40;
							ctrlBar.gameObject.transform.position = v;
						}
						if(ctrlBar.gameObject.transform.position.y < barZero-40){
							Vector3 v = ctrlBar.gameObject.transform.position;
							v.y = barZero-40;
							ctrlBar.gameObject.transform.position = v;
						}
						if(ctrlBar.gameObject.transform.position.x > barXZero+20){
							Vector3 v = ctrlBar.gameObject.transform.position;
							v.x = barXZero+20;
							ctrlBar.gameObject.transform.position = v;
						}
						if(ctrlBar.gameObject.transform.position.x < barXZero-20){
							Vector3 v = ctrlBar.gameObject.transform.position;
							v.x = barXZero-20;
							ctrlBar.gameObject.transform.position = v;
						}
					}
				}
			}
		}else{
			// Released: direction clears at once and the stick eases back at 200 units per second
			// on each axis, stepping x only in frames where y is still off rest.
			barState.x = 0;
			barState.y = 0;
			Vector3 v = ctrlBar.gameObject.transform.position;
			if(v.y != barZero){
				if(v.y > barZero){
					v.y -= Time.deltaTime*200;
				}
				if(v.y < barZero){
					v.y += Time.deltaTime*200;
				}
				if(v.x > barXZero){
					v.x -= Time.deltaTime*200;
				}
				if(v.x < barXZero){
					v.x += Time.deltaTime*200;
				}
				ctrlBar.gameObject.transform.position = v;
			}
		}
	}
	private void OnBarDown(tk2dButton evt){
		Vector3 v = ctrlBar.gameObject.transform.position;
		v.y = barZero;
		ctrlBar.gameObject.transform.position = v;
		isBarCtrling = true;
	}
	private void OnBarUp(tk2dButton evt){
		isBarCtrling = false;
	}
}
