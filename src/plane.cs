using UnityEngine;

/// <summary>
/// The player's plane. It flies where its nose points, steered by the HUD stick and the touch
/// joystick; touching the ground with the landCube lands it, and a hit on the body destroys it.
/// </summary>
public class plane : MonoBehaviour {
	/// <summary>
	/// 状态: flight, landing, destroying, destroy
	/// </summary>
	public string state = "flight";
	/// <summary>
	/// 当前速度
	/// </summary>
	public float flySpeed = 60;
	/// <summary>
	/// 最大速度
	/// </summary>
	public float flySpeedMax = 100;
	/// <summary>
	/// 每秒加速、减速量
	/// </summary>
	public float speedChange = 20;
	/// <summary>
	/// 每秒俯仰、翻滚角度
	/// </summary>
	public float turnSpeed = 45;
	/// <summary>
	/// 摄像机
	/// </summary>
	public GameObject ThirdCamera;
	/// <summary>
	/// 着陆检测
	/// </summary>
	public HitDetect landHit;
	/// <summary>
	/// 机身碰撞检测
	/// </summary>
	public HitDetect bodyHit;
	public FlyEffect flyEffect;
	/// <summary>
	/// 触屏操纵杆，可为空
	/// </summary>
	public TouchInput touchInput;
	FlyUICtrl flyUI;
	float destroyTime;
	
	void Start () {
		flyUI = GameObject.Find("a_FlyUICamera").GetComponent<FlyUICtrl>();
	}
	
	void FixedUpdate () {
		if(GameData.isStop || state == "destroy"){
			return;
		}
		if(state == "destroying"){
			// The wreck burns for two seconds before the plane counts as destroyed.
			destroyTime += Time.fixedDeltaTime;
			if(destroyTime >= 2){
				state = "destroy";
			}
			return;
		}
		if(bodyHit.ishit){
			state = "destroying";
			destroyTime = 0;
			flySpeed = 0;
			rigidbody.velocity = new Vector3(0,0,0);
			flyEffect.stopEffect();
			SoundEffect.PlayEffect("ps_Explo",1,1,0);
			return;
		}
		state = landHit.ishit ? "landing" : "flight";
		// y pitches the nose up, x rolls to the right.
		Vector2 ctrl = flyUI.barState;
		if(touchInput){
			ctrl += touchInput.delta;
		}
		transform.Rotate(-ctrl.y*turnSpeed*Time.fixedDeltaTime, 0, -ctrl.x*turnSpeed*Time.fixedDeltaTime);
		if(state == "landing"){
			// On the ground the nose can't point below the horizon, and the plane rolls to a stop.
			if(transform.forward.y < 0){
				Vector3 angles = transform.eulerAngles;
				angles.x = 0;
				transform.eulerAngles = angles;
			}
			flySpeed = Mathf.MoveTowards(flySpeed, 0, speedChange*Time.fixedDeltaTime);
		}else{
			flySpeed = Mathf.MoveTowards(flySpeed, flySpeedMax, speedChange*Time.fixedDeltaTime);
		}
		rigidbody.velocity = transform.forward*flySpeed;
	}
	public void Stop(){
		rigidbody.isKinematic = true;
		flyEffect.stopEffect();
	}
	public void Run(){
		rigidbody.isKinematic = false;
		flyEffect.ShowEffect();
	}
	/// <summary>
	/// Fires ahead: every FireTarget within 30 degrees of the nose and 300 units is hit.
	/// </summary>
	public void Shot(){
		foreach(FireTarget target in FindObjectsOfType<FireTarget>()){
			Vector3 d = target.transform.position - transform.position;
			if(d.magnitude < 300 && Vector3.Angle(transform.forward, d) < 30){
				target.enabled = true;
			}
		}
	}
}
