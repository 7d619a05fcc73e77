using UnityEngine;

/// <summary>
/// Title scene pages: one is on show at the origin, the others wait off screen, and a change
/// slides the old page out and the new one in.
/// </summary>
public class SceneCtrl : MonoBehaviour {
	/// <summary>
	/// 进入场景时显示的页面
	/// </summary>
	public static string fristPageName = "GameStart";
	/// <summary>
	/// 页面移动方向，各为一屏
	/// </summary>
	public static Vector3 up = new Vector3(0,640,0);
	public static Vector3 down = new Vector3(0,-640,0);
	public static Vector3 right = new Vector3(960,0,0);
	/// <summary>
	/// 所有页面
	/// </summary>
	public GameObject[] pages;
	/// <summary>
	/// 当前页面
	/// </summary>
	static GameObject nowPage;
	
	void Start () {
		foreach(GameObject page in pages){
			// Parked pages never sit at y = 0, where GameHelp reads swipes.
			if(page.name == fristPageName){
				page.transform.position = new Vector3(0,0,0);
				nowPage = page;
			}else{
				page.transform.position = down*2;
			}
		}
	}
	/// <summary>
	/// The page on show leaves by direction and the new one comes in from the opposite side.
	/// </summary>
	public static void StartChangePage(string page, Vector3 direction, iTween.EaseType ease, float time){
		GameObject newPage = GameObject.Find(page);
		iTween.MoveTo(nowPage, iTween.Hash("position",direction,"time",time,"easetype",ease));
		newPage.transform.position = -direction;
		iTween.MoveTo(newPage, iTween.Hash("position",new Vector3(0,0,0),"time",time,"easetype",ease));
		nowPage = newPage;
	}
	public static void LoadPage(string page){
		fristPageName = page;
		LoadingCtrl.ChangeScene("GameStart");
	}
}
