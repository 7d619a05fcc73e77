/*
 * Runs the help screen as a row of pages under one parent, page, that slides horizontally. The
 * arrow buttons step current and tween page to the negated local x of that page, so it sits at the
 * parent's origin. A mouse drag moves page directly, and on release ActiveNeastPage picks the page
 * nearest world x 0 and tweens to it.
 */
using UnityEngine;

public class GameHelp : MonoBehaviour {
	/// <summary>
	/// 标题
	/// </summary>
	public tk2dSprite title;
	/// <summary>
	/// 所有说明页
	/// </summary>
	public GameObject page;
	public GameObject[] pages;
	
	/// <summary>
	/// 当前页
	/// </summary>
	public int current;
	/// <summary>
	/// 停止滑动 后将时间归0
	/// </summary>
	float delayTime;
	/// <summary>
	/// 是否正在滑动
	/// </summary>
	public bool isMoving;
	/// <summary>
	/// 是否能够正常滑动
	/// </summary>
	bool isTouch;
	/// <summary>
	/// 点击位置
	/// </summary>
	Vector3 oldPosition;
	float oldx;
	public Camera camre;
	/// <summary>
	/// 前往上一页的按钮
	/// </summary>
	public tk2dButton leftButton;
	/// <summary>
	/// 前往下一页的按钮
	/// </summary>
	public tk2dButton rightButton;
	/// <summary>
	/// 返回上级界面的按钮
	/// </summary>
	public tk2dButton backButton;
	/// <summary>
	/// 直接开始游戏按钮 
	/// </summary>
	public tk2dButton playButton;
	
	void Start () {
		leftButton.ButtonPressedEvent += this.OnLeft;
		rightButton.ButtonPressedEvent += this.OnRight;
		backButton.ButtonPressedEvent += this.OnBack;
		playButton.ButtonPressedEvent += this.OnPlay;
		camre = GameObject.Find("MainPageCtrl").camera;
	}
	private void OnPlay(tk2dButton evt){
		SceneCtrl.StartChangePage("LevelSelect",SceneCtrl.down, iTween.EaseType.linear, 0.5f);
	}
	private void OnBack(tk2dButton evt){
		SceneCtrl.StartChangePage("GameStart",SceneCtrl.up, iTween.EaseType.linear,0.5f);
	}
	/// <summary>
	/// Called as the help screen opens from the start menu: cancels any page tween and returns to
	/// the first page.
	/// </summary>
	public void Reset(){
		iTween.StopByName(page, "movepage");
		page.transform.localPosition = new Vector3(0,-20,0);
		current = 0;
	}
	void Update () {
		if(current == 3){
			title.SetSprite("t_gamerules");
		}else{
			title.SetSprite("t_howtoplaybig");
		}
		if(current == 0){
			// Arrows are hidden by zero scale; with four pages, index 0 hides left and index 3
			// hides right.
			leftButton.gameObject.transform.localScale = new Vector3(0,0,0);
		}else{
			leftButton.gameObject.transform.localScale = new Vector3(1,1,1);
		}
		if(current == pages.Length-1){
			rightButton.gameObject.transform.localScale = new Vector3(0,0,0);
		}else{
			rightButton.gameObject.transform.localScale = new Vector3(1,1,1);	
		}
		// Since -20 is itself not 0, this pins page's local y at -20 every frame, whatever tweens
		// or drags do.
		if(page.transform.localPosition.y != 0){
			page.transform.localPosition = new Vector3(page.transform.localPosition.x,-20, page.transform.localPosition.z);
		}
		// Drags are only read while the screen itself sits at world y 0.
		if(transform.position.y == 0){
			TouchDeal();
		}
	}
	private void OnRight(tk2dButton evt){
		if(current < pages.Length-1){
			current ++;
			iTween.MoveTo(page, iTween.Hash("time",1,"name","movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	private void OnLeft(tk2dButton evt){
		if(current > 0){
			current --;
			iTween.MoveTo(page, iTween.Hash("time",1,"name","movepage","x",-pages[current].transform.localPosition.x));
		}
	}
	private void ActiveNeastPage(){
		GameObject a = null;
		int i = 0;
		// The nearest page is the one with the smallest absolute world x; on a tie the earlier
		// page is kept.
		foreach(GameObject g in pages){
			if(i == 0){
				a = g;
				current = 0;
			}else if(Mathf.Abs(a.transform.position.x) > Mathf.Abs(g.transform.position.x)){
				a = g;
				current = i;
			}
			i++;
		}
		if(a != null){
			delayTime = 0.5f;
			iTween.MoveTo(page, iTween.Hash("time",1,"name","movepage","islocal",true,"x",-a.transform.localPosition.x));
		}
	}
	/// <summary>
	/// A press records the parent's position and the pointer's world x, and cancels any running
	/// tween so the drag starts from where the page is.
	/// </summary>
	private void TouchDeal(){
		if(Input.GetMouseButtonDown(0)){
			isTouch = true;
			oldPosition = page.transform.position;
			oldx = (camre.ScreenToWorldPoint(Input.mousePosition)).x;
			iTween.StopByName(page, "movepage");
		}
		if(isTouch){
			// Drags under 10 world units count as taps, so button presses do not move the pages.
			float x= -oldx + (camre.ScreenToWorldPoint(Input.mousePosition)).x;
			if(Mathf.Abs(x) > 10){
				isMoving = true;
			}
			if(isMoving){
				// Page follows the pointer's x offset from the press; pressed at x 50 with page at
				// 0, the pointer at 20 puts page at -30.
				page.transform.position = new Vector3(oldPosition.x -oldx + (camre.ScreenToWorldPoint(Input.mousePosition)).x, oldPosition.y, oldPosition.z);
			}
		}
		
		// Every release snaps to the nearest page, taps included.
		if(Input.GetMouseButtonUp(0)){
			isTouch = false;
			isMoving = false;
			delayTime = 0.2f;
			ActiveNeastPage();
		}
		Debug.Log(current);
	}
}
