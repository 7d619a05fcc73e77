/*
 * Represents one mission target of a kind chosen by targetName: a "FlyPoint" that landCube must
 * pass through, or a "StopPoint" where the plane must land slowly. isNow marks the active target
 * and isOver its completion; Start records the transform, and the colour for FlyPoint, so Reset
 * can restore them.
 */
using UnityEngine;

public class GameMissonTarget : MonoBehaviour {
	/// <summary>
	/// 类型
	/// </summary>
	public string targetName = "StopPoint";
	public bool isOver;
	/// <summary>
	/// 是否为当前目标
	/// </summary>
	public bool isNow;
	/// <summary>
	/// 旧角度
	/// </summary>
	Vector3 oldRotation;
	/// <summary>
	/// 旧点
	/// </summary>
	Vector3 oldPosition;
	/// <summary>
	/// 旧缩放
	/// </summary>
	Vector3 oldScale;
	/// <summary>
	/// 旧颜色
	/// </summary>
	Color oldColor;
	/// <summary>
	/// Shared by all targets: each FlyPoint hit raises it by 0.1, so successive bells climb 1.1,
	/// 1.2, 1.3.
	/// </summary>
	public static float pitch = 1;
	// Use this for initialization
	void Start () {
		oldPosition = transform.position;	
		oldRotation = transform.rotation.eulerAngles;
		oldScale = transform.localScale;
		if(targetName == "FlyPoint"){
			oldColor = renderer.material.color;
			renderer.material.color = new Color(0.5f, 0.5f, 0.5f,1);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(targetName == "FlyPoint" && isNow){
			// Only turns to face the plane while it is farther than 30 units away.
			if(Vector3.Distance(GameObject.Find("GamePlane").transform.position,transform.position)>30){
				gameObject.transform.LookAt(GameObject.Find("GamePlane").transform);
			}
		}
	}
	public void Reset(){
		if(targetName == "FlyPoint"){
			iTween.Stop(gameObject);
			transform.position = oldPosition;
			transform.rotation = Quaternion.Euler(oldRotation);
			transform.localScale = oldScale;
			renderer.material.color = oldColor;
			isOver = false;
			isNow = false;
		}
		if(targetName == "StopPoint"){
			transform.position = oldPosition;
			transform.rotation = Quaternion.Euler(oldRotation);
			transform.localScale=oldScale;	
			isNow = false;
			isOver = false;
		}
	}
	void OnTriggerEnter(Collider other) {
      	// An active, unfinished FlyPoint turns red, spins, then after one second shrinks to zero.
      	if(isNow && targetName == "FlyPoint" && !isOver){
			if(other.gameObject.name == "landCube"){
				Debug.Log("haha");
				gameObject.renderer.material.color = new Color(1,0,0,1);
				iTween.RotateTo(gameObject, iTween.Hash("y",3600,"time",1));
				iTween.ScaleTo(gameObject, iTween.Hash("x",0,"y",0,"time",0,"delay",1));
				pitch+= 0.1f;
				SoundEffect.PlayEffect("ps_Bell",1,pitch,0);
				isOver = true;
			}
		}
		
   	}
	void OnTriggerStay(Collider other){
		if(isNow && targetName == "StopPoint"){
			// Completes while landCube stays inside during "landing" and the plane's speed is
			// under 50.
			if(other.gameObject.name == "landCube" && GameObject.Find("GamePlane").GetComponent<plane>().state == "landing"){
				Debug.Log(GameObject.Find("GamePlane").rigidbody.velocity.magnitude);
				if(GameObject.Find("GamePlane").rigidbody.velocity.magnitude<50){
					isOver = true;
				}
			}
		}
	}
}
