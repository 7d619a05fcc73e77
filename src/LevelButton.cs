/*
 * One level-select button. Start reads PlayerPrefs to decide if the level is playable: the level's
 * flag must be 1 and saved allstars must reach its group's threshold in GameData.levelkstar.
 * Unlocked buttons hide the lock and light earned stars; locked ones hide the number and stars.
 * While held, the sprite is tinted and moved 3 units along z.
 */
using UnityEngine;


public class LevelButton : MonoBehaviour {
	/// <summary>
	/// 关卡等级
	/// </summary>
	public int level;
	/// <summary>
	///  按钮
	/// </summary>
	public tk2dButton button;
	/// <summary>
	/// 图片
	/// </summary>
	public tk2dSprite sprite;
	/// <summary>
	/// 数字
	/// </summary>
	public tk2dSprite number;
	/// <summary>
	/// 星星
	/// </summary>
	public tk2dSprite[] stars;
	bool Down;
	public tk2dSprite suo;
	/// <summary>
	/// 是否解锁
	/// </summary>
	bool isunlock;
	/// <summary>
	/// 第几组
	/// </summary>
	public int levelkId;
	// Use this for initialization
	void Start () {
		// E.g. levelkId 1 needs allstars of at least 10 as well as the level flag 1.
		if(PlayerPrefs.GetInt("level"+level,0) == 1 && PlayerPrefs.GetInt("allstars")>= GameData.levelkstar[levelkId]){//检查是否解锁
			suo.gameObject.transform.localScale = new Vector3(0,0,0);
			// Stars light by turning white; counts outside 1 to 3 leave all three as they were.
			switch(PlayerPrefs.GetInt("levelstars"+level,0)){
			case 1:
				stars[0].color = new Color(1,1,1,1);
				break;
			case 2:
				stars[0].color = new Color(1,1,1,1);
				stars[1].color = new Color(1,1,1,1);
				break;
			case 3:
				stars[0].color = new Color(1,1,1,1);
				stars[1].color = new Color(1,1,1,1);
				stars[2].color = new Color(1,1,1,1);
				break;	
			}
			isunlock = true;
		}else{
			number.gameObject.transform.localScale = new Vector3(0,0,0);
			stars[0].gameObject.transform.localScale = new Vector3(0,0,0);
			stars[1].gameObject.transform.localScale = new Vector3(0,0,0);
			stars[2].gameObject.transform.localScale = new Vector3(0,0,0);
		}
		button.ButtonPressedEvent += this.OnLevel;
		button.ButtonDownEvent += this.OnDown;
		button.ButtonUpEvent += this.OnUp;
	}
	
	private void OnLevel(tk2dButton evt){//关卡按钮发生点击
		// Locked buttons ignore presses; an unlocked one stores its level in GameData.nowLevel,
		// which GameOverMenu's retry also uses to load "Level" plus that number.
		if(isunlock){//判断是否解锁
			GameData.nowLevel = level;
			LoadingCtrl.ChangeScene("Level"+GameData.nowLevel);
		}
	}
	private void OnDown(tk2dButton evt){
		sprite.color = new Color(0.75f,0.75f,1,1);
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z - 3);
		Down = true;
	}
	private void OnUp(tk2dButton evt){
		sprite.color = new Color(1,1,1,1);
		transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 3);
		Down = false;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
