/*
 * Holds game-wide static settings and unlock rules, and moves the music and sound switches between
 * these statics and PlayerPrefs. Awake loads them and marks level 1 unlocked; SaveData writes them
 * back and recomputes the star total.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
	/// <summary>
	/// 是否开启音乐
	/// </summary>
	public static bool isMusicOn = true;
	public static bool isSoundOn = true;
	/// <summary>
	/// 是否处于游戏暂停状态
	/// </summary>
	public static bool isStop = false;
	
	
	/// <summary>
	/// Stars needed to unlock each level group, indexed by LevelButton.levelkId; e.g. group 2 needs
	/// allstars of at least 25.
	/// </summary>
	public static int[] levelkstar = {0,10,25,40};
	public static int nowLevel = 1;
	
	// Use this for initialization
	void Awake () {
		LoadData();
	}
	
	void Start () {
		
	}
	void Update () {
	
	}
	public static void LoadData(){
		PlayerPrefs.SetInt("level"+1,1);
		
		// Flags are stored as bool text, so only "True" reads as on, and missing keys default to
		// on.
		string m = PlayerPrefs.GetString("GameMusic", "True");
		string s = PlayerPrefs.GetString("GameSound", "True");
		if(m ==  "True"){
			isMusicOn = true;
		}else{
			isMusicOn = false;	
		}
		if(s ==  "True"){
			isSoundOn = true;
		}else{
			isSoundOn = false;	
		}
	}
	public static void SaveData(){
		Debug.Log(isMusicOn.ToString());
		PlayerPrefs.SetString("GameMusic", isMusicOn.ToString());
		PlayerPrefs.SetString("GameSound", isSoundOn.ToString());
		
		int i = 0;
		for(int c = 1; c<21; c++)
			i += PlayerPrefs.GetInt("levelstars"+c,0);
		
		PlayerPrefs.SetInt("allstars",i);
	}
}
