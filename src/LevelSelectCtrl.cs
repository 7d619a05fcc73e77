using UnityEngine;

/// <summary>
/// Level select page: a strip of level groups, opened on group firstpage.
/// </summary>
public class LevelSelectCtrl : MonoBehaviour {
	/// <summary>
	/// 首先显示的关卡组
	/// </summary>
	public static int firstpage = 0;
	/// <summary>
	/// 所有关卡组
	/// </summary>
	public GameObject page;
	public GameObject[] pages;
	
	void Start () {
		// Centres the group as GameHelp centres its pages.
		page.transform.localPosition = new Vector3(-pages[firstpage].transform.localPosition.x, page.transform.localPosition.y, page.transform.localPosition.z);
	}
}
