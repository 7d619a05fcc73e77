using UnityEngine;

/// <summary>
/// Level mission: the targets are taken in order against the clock; the last one won ends the
/// level, as do running out of time and a destroyed plane.
/// </summary>
public class MissionCtrl : MonoBehaviour {
	/// <summary>
	/// 剩余时间
	/// </summary>
	public float time = 60;
	/// <summary>
	/// 金、银、铜星所需的剩余时间
	/// </summary>
	public float jin = 40;
	public float yin = 30;
	public float tong = 20;
	/// <summary>
	/// 任务目标，按顺序完成
	/// </summary>
	public GameMissonTarget[] targets;
	/// <summary>
	/// 当前目标
	/// </summary>
	int current;
	float startTime;
	plane gamePlane;
	FlyUICtrl flyUI;
	Vector3 planePosition;
	Quaternion planeRotation;
	float planeSpeed;
	Vector3 planeVelocity;
	
	void Start () {
		GameData.isStop = false;
		startTime = time;
		gamePlane = GameObject.Find("GamePlane").GetComponent<plane>();
		flyUI = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>();
		planePosition = gamePlane.transform.position;
		planeRotation = gamePlane.transform.rotation;
		planeSpeed = gamePlane.flySpeed;
		planeVelocity = gamePlane.rigidbody.velocity;
		current = 0;
		targets[0].isNow = true;
	}
	
	void Update () {
		if(GameData.isStop){
			return;
		}
		if(current < targets.Length && targets[current].isOver){
			targets[current].isNow = false;
			current++;
			if(current < targets.Length){
				targets[current].isNow = true;
			}else{
				flyUI.winMenu.Show();
			}
		}else if(time <= 0){
			flyUI.gameoverMenu.Show(1);
		}else if(gamePlane.state == "destroy"){
			flyUI.gameoverMenu.Show(2);
		}
	}
	/// <summary>
	/// Puts the clock, the targets and the plane back as they were at the start.
	/// </summary>
	public void ResetMisson(){
		time = startTime;
		foreach(GameMissonTarget target in targets){
			target.Reset();
		}
		GameMissonTarget.pitch = 1;
		gamePlane.transform.position = planePosition;
		gamePlane.transform.rotation = planeRotation;
		gamePlane.flySpeed = planeSpeed;
		gamePlane.rigidbody.velocity = planeVelocity;
		gamePlane.state = "flight";
		gamePlane.Run();
		current = 0;
		targets[0].isNow = true;
	}
}
