using UnityEngine;

/// <summary>
/// Marks a hit target: every frame it stops the circle pulse, hides the mission object and shows
/// the marker only while the mission is current; the explosion plays once, while the object is
/// still shown.
/// </summary>
public class FireTarget : MonoBehaviour {
	public GameObject circle;
	public GameMissonTarget mission;
	public ParticleSystem part;
	public GameObject here;
	// Use this for initialization
	void Start () {
		iTween.Init(circle);
	}
	
	// Update is called once per frame
	void Update () {
		// Zero scale means the pulse is off; the scale is set to 1 after starting so this branch
		// fires once.
		if(circle.transform.localScale.x == 0){
			iTween.ScaleTo(circle.gameObject, iTween.Hash("time", 0.5F, "looptype", iTween.LoopType.pingPong,"x",1.2F,"y",1.2F, "easetype", iTween.EaseType.linear));
			circle.transform.localScale = new Vector3(1f,1f,1f);	
		}
		// GameObject.Find runs every frame; a missing "GamePlane" throws here.
		gameObject.transform.LookAt(GameObject.Find("GamePlane").transform);
		if(circle.transform.localScale.x != 0){
			iTween.Stop(circle.gameObject);
			circle.transform.localScale = new Vector3(0f,0f,0f);	
		}
		if(mission.gameObject.transform.localScale.x != 0){
			SoundEffect.PlayEffect("ps_Explo",1f,1f,0);
			part.Play();
		}
		mission.gameObject.transform.localScale = new Vector3(0f,0f,0f);
		if(mission.isNow){
			here.transform.LookAt(GameObject.Find("GamePlane").transform);
			here.transform.localScale = new Vector3(1f,1f,1f);
		}else{
			here.transform.localScale = new Vector3(0f,0f,0f);	
			Debug.Log("fuck");
		}
	}
}
