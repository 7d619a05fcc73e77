/*
 * Shows the plane's height each frame: world y times -gameToWorldScale goes into targetPoint.y,
 * and the text shows its absolute value times showValueScale, truncated. The text turns red when
 * targetPoint.y is positive, which for a positive scale means the plane is below y 0.
 */
using UnityEngine;
using System.Collections;

public class HightGraduation : MonoBehaviour {
	public tk2dTextMesh speedValueText;//速度值
	public GameObject numberParent;//数字父类
	public GameObject numberMesh;//数字
	public float gameToWorldScale = 1;//细节尺寸
	public float showValueScale = 1;//数据和实际高度比
	public float changeSpeed = 100;//变化速度
	public float upRage = 130;//最上端
	public float downRage = -109;//最下端
	public float upMax = 137;//最上端最大值
	public float downMax = -109;//最下端
	ArrayList numers = new ArrayList();
	/// <summary>
	/// 目标点
	/// </summary>
	Vector3 targetPoint;
	// Use this for initialization
	void Start () {
	
	}
	// Update is called once per frame
	void Update () {
		targetPoint.y = -gameToWorldScale * GameObject.Find("GamePlane").transform.position.y;
		if(targetPoint.y > 0){
			speedValueText.color = new Color(1,0,0,1);
		}else{
			speedValueText.color = new Color(1,1,1,1);
		}
		// E.g. y 12.7 with both scales 1 gives targetPoint.y -12.7 and the white text "12".
		speedValueText.text = ((int)Mathf.Abs(targetPoint.y * showValueScale)).ToString();
		speedValueText.Commit();
	}
	private  tk2dTextMesh ReturnNumber(string num,Vector3 localpoint){
		tk2dTextMesh a = ((GameObject)Instantiate(numberMesh)).GetComponent<tk2dTextMesh>();
		a.gameObject.transform.parent = numberParent.transform;
		if(int.Parse(num)<0){
			a.color = new Color(1,0,0,1);	
		}else{
			a.color = new Color(0,1,0,1);	
		}
		a.text = num;
		a.Commit();
		a.gameObject.transform.localPosition = localpoint;
		return a;
	}
}
