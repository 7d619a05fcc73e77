/*
 * Moves the camera between a chase view and a first view, and keeps it aimed at lookTarget through
 * the plane's states. ChangeFirst parents the camera under lookTarget and tweens it to firstCube's
 * local position. ChangeThird parents it to lookTarget's parent, stops that tween and puts the
 * camera 20 units above followCube. In FixedUpdate, the state string on GamePlane's plane
 * component picks the lerp target. The PlaneArrow renderer is shown only in first view.
 */
using UnityEngine;

public class ThirdCameraCtrl : MonoBehaviour {
	/// <summary>
	/// 跟随目标
	/// </summary>
	public GameObject followCube;
	/// <summary>
	/// 第一视角目标
	/// </summary>
	public GameObject firstCube;
	/// <summary>
	/// lightCtrl reads this every frame; true means the first view is active.
	/// </summary>
	public bool isfrist=false;
	/// <summary>
	/// 着陆机位
	/// </summary>
	public GameObject landingFollowCube;
	/// <summary>
	/// 观察目标
	/// </summary>
	public GameObject lookTarget;
	/// <summary>
	/// 摄像机追踪速度
	/// </summary>
	public float follwSpeed = 10;
	void Start () {
		if(isfrist){
			GameObject.Find("PlaneArrow").renderer.enabled=true;
		}else{
			GameObject.Find("PlaneArrow").renderer.enabled=false;
		}
	}
	
	void Update () {
	
	}
	public void ChangeFirst(){
		isfrist=true;
		GameObject.Find("PlaneArrow").renderer.enabled=true;
		transform.parent=lookTarget.transform;
		// Zeroing local rotation right after reparenting lines the camera up with lookTarget
		// before the move starts.
		transform.localRotation=Quaternion.Euler(0,0,0);
		iTween.MoveTo(this.gameObject,iTween.Hash("position",firstCube.transform.localPosition,"time",1,"islocal",true,"looktarget",firstCube,"name","changefirst"));
	}
	public void ChangeThird(){
		GameObject.Find("PlaneArrow").renderer.enabled=false;
		transform.parent=lookTarget.transform.parent;
		isfrist=false;
		// Stops the changefirst move, so it cannot keep pulling the camera after the switch.
		iTween.Stop(this.gameObject);
		Vector3 targetPosition=followCube.transform.position;
		targetPosition.y+=20;
		transform.position=targetPosition;
	}
	void FixedUpdate () {
		if(GameData.isStop){return;}
		if(!isfrist){
			if(GameObject.Find("GamePlane").GetComponent<plane>().state=="flight"){
				// Each step closes a fixed fraction of the gap; with a 0.02 s step and follwSpeed
				// 10, that is 20% per step.
				transform.position = Vector3.Lerp (transform.position ,followCube.transform.position, Time.fixedDeltaTime * follwSpeed);
				camera.transform.LookAt( lookTarget.transform );				
			}
			if(GameObject.Find("GamePlane").GetComponent<plane>().state=="landing"){
				transform.position = Vector3.Lerp (transform.position , landingFollowCube.transform.position, Time.deltaTime * follwSpeed);
				camera.transform.LookAt( lookTarget.transform );	
			}
		}
		// This check is outside the isfrist test, so the destroying and destroy states steer the
		// camera from either view.
		if(GameObject.Find("GamePlane").GetComponent<plane>().state=="destroying"){
			//镜头朝向飞机
			transform.position = Vector3.Lerp (transform.position ,followCube.transform.position, Time.deltaTime * 2);
			camera.transform.LookAt( lookTarget.transform );
		}
		if(GameObject.Find("GamePlane").GetComponent<plane>().state=="destroy"){
			camera.transform.LookAt( lookTarget.transform );
		}

	}
}
