/*
 * Shows the speed of the object named GamePlane as a whole number each frame, and skips updates
 * while GameData.isStop is set. The sign comes from the angle between the plane's velocity and its
 * forward axis. Moving forward gives a negative targetPoint.y, and moving backward gives a
 * positive one, which turns the readout red. ReturnNumber builds a colored scale label from the
 * numberMesh prefab under numberParent.
 */
using UnityEngine;
using System.Collections;

public class SpeedGraduation : MonoBehaviour {

	/// <summary>
	/// 速度读数
	/// </summary>
	public tk2dTextMesh speedValueText;

	/// <summary>
	/// 数字刻度物体连接点
	/// </summary>
	public GameObject numberParent;
	/// <summary>
	/// 数字刻度物体
	/// </summary>
	public GameObject numberMesh;
	private Vector3 targetPoint;
	/// <summary>
	/// s速度到屏幕世界坐标比例
	/// </summary>
	public float gameToWorldScale = 1;
	public float showValueScale = 1;
	/// <summary>
	/// 读数变化速度
	/// </summary>
	public float changeSpeed = 100;

	/// <summary>
	/// 刻度扫描范围上边界
	/// </summary>
	public float upRage = 130;
	/// <summary>
	/// 刻度扫描范围下边界
	/// </summary>
	public float downRage = -109;
	/// <summary>
	/// 刻度扫描上沿
	/// </summary>
	public float upMax = 137;
	/// <summary>
	/// 刻度扫描下沿
	/// </summary>
	public float downMax = -109;

	/// <summary>
	/// numbr数据记录
	/// </summary>
	private ArrayList numers=new ArrayList();

	void Start () {
	
	}

	void Update () {
		if(GameData.isStop){return;}
		// Vector3.Angle returns 0 to 180 degrees, so under 90 means the velocity has a forward
		// component, and that case stores the negated magnitude.
		if(Mathf.Abs(Vector3.Angle(GameObject.Find("GamePlane").rigidbody.velocity,GameObject.Find("GamePlane").transform.forward))<90)
			targetPoint.y=-gameToWorldScale*GameObject.Find("GamePlane").rigidbody.velocity.magnitude;
		else targetPoint.y=gameToWorldScale*GameObject.Find("GamePlane").rigidbody.velocity.magnitude;

		//当速度值为负时，速度指示变为红色
		if(targetPoint.y>0) 	speedValueText.color=new Color(1,0,0,1);
		else speedValueText.color=new Color(1,1,1,1);

		// Example: a velocity magnitude of 12, gameToWorldScale 1 and showValueScale 2 give
		// targetPoint.y of -12 or 12, and 24 is shown; the int cast drops any fraction.
		speedValueText.text =((int)Mathf.Abs(targetPoint.y*showValueScale)).ToString();
		speedValueText.Commit();

	}
	private tk2dTextMesh ReturnNumber(string num,Vector3 localpoint){
		tk2dTextMesh numer=((GameObject)Instantiate(numberMesh)).GetComponent<tk2dTextMesh>();
		numer.gameObject.transform.parent=numberParent.transform;
		// num must parse as an integer; negative labels are red, and zero or positive labels are
		// green.
		if(int.Parse(num)<0){
			numer.color=new Color(1,0,0,1);
		}else{
			numer.color=new Color(0,1,0,1);
		}
		numer.text=num;
		numer.Commit();
		// The position is set after reparenting, so localpoint is taken relative to numberParent.
		numer.gameObject.transform.localPosition=localpoint;
		return numer;
	}
	
}
