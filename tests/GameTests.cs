/*
 * Drives the whole game through Program's text commands and checks the objects, PlayerPrefs and
 * console lines that come out. Launch resets every static value the game shares between tests,
 * such as the held finger, PlayerPrefs, GameData flags, the first pages and the quit flag. It
 * points Console at a fresh StringWriter before Program.Start, so start-up output is captured too.
 * Play then feeds a script to Program.Run one line at a time, and Find and Get look objects up by
 * name. Said and Count search the captured sound, scene, url and quit lines. Parallel runs are
 * switched off because the world and the console are static.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game as the start does: the example's scenes and commands, the stand-in's
/// frames, the game's scripts. The world is static, so each begins afresh.
/// </summary>
public class GameTests {
	/// <summary>
	/// Everything printed since the last Launch; Said and Count search it, so a count covers the
	/// whole test after that call.
	/// </summary>
	StringWriter output;

	void Launch(string level = null) {
		Input.EndTouch();
		PlayerPrefs.all.Clear();
		GameData.isStop = false;
		GameData.nowLevel = 1;
		SceneCtrl.fristPageName = "GameStart";
		LevelSelectCtrl.firstpage = 0;
		GameMissonTarget.pitch = 1;
		Engine.quit = false;
		output = new StringWriter();
		Console.SetOut(output);
		// Runs after every reset so the scenes start from those values; a level is then loaded by
		// command, the same way play loads it.
		Program.Start();
		if (level != null) Play("load " + level);
	}

	static void Play(string commands) {
		// Trim drops trailing spaces or a carriage return so each line reaches Run as a bare
		// command, run strictly in order.
		foreach (string line in commands.Split('\n')) Program.Run(line.Trim());
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	static plane Plane { get { return Get<plane>("GamePlane"); } }
	static Vector3 Euler(string name) { return Find(name).transform.eulerAngles; }
	/// <summary>
	/// eulerAngles come back in 0 to 360, so a roll of 338 becomes -22 and fits a range such as -25
	/// to -20.
	/// </summary>
	static float Signed(float angle) { return angle > 180 ? angle - 360 : angle; }
	bool Said(string text) { return output.ToString().Contains(text); }
	/// <summary>
	/// Splitting on the text gives one more piece than it has matches, e.g. "x[a]y[a]z" splits into
	/// 3 pieces, which counts 2.
	/// </summary>
	int Count(string text) { return output.ToString().Split(text).Length - 1; }

	/// <summary>From the level's start: past both rings, then down onto the landing spot.</summary>
	const string Dive = "press CtrlBar\ndrag 0 -60\nwait 0.5\nlift\nwait 8";
	/// <summary>
	/// Dive starts 4.6 s into a level, the same moment the ring test reaches with 2.6 + 0.1 + 1 +
	/// 0.9.
	/// </summary>
	const string WinFlight = "wait 4.6\n" + Dive;

	[Fact]
	public void TitleMenuSlidesPagesOpensTheStoreAndQuits() {
		// Each button starts from a fresh title screen, and positions are compared as ToString
		// text, which rounds to two decimals and hides float noise.
		Launch();
		Play("tap StartButton\nwait 0.6");
		Assert.Equal(Vector3.zero.ToString(), Find("LevelSelect").transform.position.ToString());
		Assert.Equal(SceneCtrl.up.ToString(), Find("GameStart").transform.position.ToString());
		Launch();
		Play("tap SettingButton\nwait 0.6");
		Assert.Equal(0, Find("GameSetting").transform.position.x);
		Launch();
		// Set to a later page first, so the check below proves that opening help goes back to page
		// 0.
		Get<GameHelp>("Help").current = 2;
		Play("tap HelpButton\nwait 0.6");
		Assert.Equal(0, Find("Help").transform.position.y);
		Assert.Equal(0, Get<GameHelp>("Help").current);
		Launch();
		Play("tap MoreButton\ntap ExitButton\nwait 1");
		Assert.True(Said("[url] https://play.google.com/store/apps/developer?id=ZalriRio"));
		Assert.True(Said("[quit]") && Engine.quit);
	}

	[Fact]
	public void HelpPagesByButtonsAndSwipesThenLeaves() {
		Launch();
		GameHelp help = Get<GameHelp>("Help");
		// Three presses reach page 3, the last, where the right button is hidden by a zero scale.
		Play("tap HelpButton\nwait 0.6\ntap HelpRight\nwait 1.1\ntap HelpRight\nwait 1.1\ntap HelpRight\nwait 1.1");
		Assert.Equal(3, help.current);
		Assert.Equal("t_gamerules", help.title.spriteName);
		Assert.Equal(0, help.rightButton.transform.localScale.x);
		Play("touch 480 400\ndrag 500 0\nlift\nwait 1.1");
		Assert.Equal(2, help.current);
		Assert.Equal("t_howtoplaybig", help.title.spriteName);
		Assert.Equal(-1920, help.page.transform.localPosition.x, 1);
		// A 300-pixel swipe leaves the page unchanged, while the 500-pixel swipe above turned it
		// back.
		Play("touch 480 400\ndrag 300 0\nlift\nwait 1.1");
		Assert.Equal(2, help.current);
		Play("tap HelpLeft\nwait 1.1");
		Assert.Equal(1, help.current);
		Play("tap HelpBack\nwait 0.6");
		Assert.Equal(0, Find("GameStart").transform.position.y);
		Play("tap HelpButton\nwait 0.6\ntap HelpPlay\nwait 0.6");
		Assert.Equal(0, Find("LevelSelect").transform.position.y);
	}

	[Fact]
	public void LevelTilesUnlockShowStarsAndLoad() {
		Launch();
		// Progress is written after Launch, so GameStart is loaded again below for the tiles to
		// read it.
		PlayerPrefs.SetInt("level2", 1);
		PlayerPrefs.SetInt("level6", 1);
		PlayerPrefs.SetInt("levelstars1", 2);
		PlayerPrefs.SetInt("allstars", 9);
		Play("load GameStart\ntap StartButton\nwait 0.6");
		LevelButton first = Get<LevelButton>("Level1");
		Assert.Equal(Color.white, first.stars[1].color);
		Assert.NotEqual(Color.white, first.stars[2].color);
		Assert.Equal(0, first.suo.transform.localScale.x);
		Assert.Equal(0, Get<LevelButton>("Level6").number.transform.localScale.x);
		Assert.Equal(0, Get<LevelButton>("Level3").number.transform.localScale.x);
		// Tapping the locked Level3 loads nothing, and Level2 sinks to z -3 only while pressed.
		// Its scene appears only after a further wait, because LoadLevel takes effect on the next
		// frame.
		Play("tap Level3\nwait 0.1\npress Level2");
		Assert.False(Said("[scene] Level3"));
		Assert.Equal(-3, Find("Level2").transform.position.z);
		Play("lift");
		Assert.Equal(0, Find("Level2").transform.position.z);
		Play("wait 0.1");
		Assert.True(Said("[scene] Level2"));
		Assert.Equal(2, GameData.nowLevel);
		// Page group 2 makes the level strip open at -1920.
		LevelSelectCtrl.firstpage = 2;
		Play("load GameStart");
		Assert.Equal(-1920, Find("LevelStrip").transform.localPosition.x);
	}

	[Fact]
	public void PlaneSpeedsUpAndBothSticksSteerIt() {
		Launch("Level1");
		Vector3 rest = Find("CtrlBar").transform.position;
		Play("wait 2.5");
		// After 2.5 s the plane has reached 100, and both the speed and height texts show it once
		// committed.
		Assert.Equal(100, Plane.flySpeed);
		Assert.Equal("100", Get<tk2dTextMesh>("SpeedText").shownText);
		Assert.Equal("50", Get<tk2dTextMesh>("HightText").shownText);
		Assert.NotEqual(0, Euler("airscrew").z);
		// Pulling the bar up 60 gives bar state 1 and a nose-up pitch of about -20 to -25. The
		// plane has climbed above 60 half a second after release.
		Play("press CtrlBar\ndrag 0 60\nwait 0.5");
		Assert.Equal(1, Get<FlyUICtrl>("a_FlyUICamera").barState.y);
		Assert.InRange(Signed(Euler("GamePlane").x), -25, -20);
		Play("lift\nwait 0.5");
		Assert.Equal(rest.ToString(), Find("CtrlBar").transform.position.ToString());
		Assert.True(Plane.transform.position.y > 60);
		// The joystick works the same way for roll, and on release its delta is 0 and the knob
		// returns to x 820.
		Play("press Joystick\ndrag 60 0\nwait 0.5");
		Assert.Equal(1, Plane.touchInput.delta.x);
		Assert.InRange(Signed(Euler("GamePlane").z), -25, -20);
		Play("lift\nwait 0.5");
		Assert.Equal(0, Plane.touchInput.delta.x);
		Assert.Equal(820, Find("Knob").transform.position.x);
		// Turning the plane to heading 90 turns the radar to 90 within one decimal.
		Plane.transform.eulerAngles = new Vector3(0, 90, 0);
		Play("wait 0.1");
		Assert.Equal(90, Euler("Radar").z, 1);
	}

	[Fact]
	public void ViewSwitchesBetweenFirstAndThirdPerson() {
		Launch("Level1");
		ThirdCameraCtrl view = Get<ThirdCameraCtrl>("ThirdCamera");
		float light = Find("Light").transform.localPosition.x;
		Play("wait 0.5");
		Assert.Equal(light, Find("Light").transform.localPosition.x);
		// First person moves the camera onto firstCube, shows the arrow, lifts Cabin2 to 0 and
		// shifts the light. Key A switches back to the follow view.
		Play("tap ViewButton\nwait 1.1");
		Assert.True(view.isfrist && Find("PlaneArrow").renderer.enabled);
		Assert.Equal(0, Find("Cabin2").transform.localPosition.y);
		Assert.Equal(Find("firstCube").transform.position.ToString(), view.transform.position.ToString());
		Assert.NotEqual(light, Find("Light").transform.localPosition.x);
		Play("key A\nwait 1.1");
		Assert.False(view.isfrist || Find("PlaneArrow").renderer.enabled);
		Assert.Equal(-482.3f, Find("Cabin2").transform.localPosition.y, 2);
		Assert.InRange(Vector3.Distance(view.transform.position, Find("followCube").transform.position), 0, 1);
	}

	[Fact]
	public void ResetLevelsTheRollUnlessPaused() {
		Launch("Level1");
		Play("press Joystick\ndrag 60 0\nwait 0.5\nlift\ntap ResetButton\nwait 0.6");
		Assert.Equal(0, Signed(Euler("GamePlane").z), 1);
		// While paused, Reset leaves the roll where the joystick put it.
		Play("press Joystick\ndrag 60 0\nwait 0.5\nlift\ntap MenuButton\ntap ResetButton\nwait 0.6");
		Assert.InRange(Signed(Euler("GamePlane").z), -30, -20);
	}

	[Fact]
	public void PauseFreezesAndItsButtonsRetryOrLeave() {
		Launch("Level1");
		MissionCtrl mission = Get<MissionCtrl>("a_Mission");
		Play("wait 1\ntap MenuButton");
		// Time and position are sampled once paused; after Continue the timer counts down again
		// and the plane moves on in z.
		float time = mission.time;
		Vector3 at = Plane.transform.position;
		Play("wait 1");
		Assert.True(GameData.isStop);
		Assert.Equal(time, mission.time);
		Assert.Equal(at.ToString(), Plane.transform.position.ToString());
		Assert.Equal(1, Find("StopMenu").transform.localScale.x);
		Assert.Equal("t_play", Get<tk2dSprite>("MenuButton").spriteName);
		Play("tap Continue\nwait 1");
		Assert.False(GameData.isStop);
		Assert.True(mission.time < time && Plane.transform.position.z > at.z);
		Assert.Equal(0, Find("StopMenu").transform.localScale.x);
		// Retry puts the timer back to 40 and the plane back at (0, 50, 0).
		Play("tap MenuButton\nwait 0.6\ntap StopRetry");
		Assert.Equal(40, mission.time);
		Assert.Equal(new Vector3(0, 50, 0).ToString(), Plane.transform.position.ToString());
		Play("tap StopSetting\nwait 0.1");
		Assert.Equal(0, Find("GameSetting").transform.position.x);
		// The level is loaded again so the pause menu's level button is reached from a fresh
		// start.
		Play("load Level1\ntap MenuButton\nwait 0.6\ntap StopLevels\nwait 0.1");
		Assert.Equal(0, Find("LevelSelect").transform.position.y);
	}

	[Fact]
	public void MissionRingsInOrderThenLandingWins() {
		Launch("Level1");
		GameObject ring = Find("Ring1");
		// By 2.6 s the plane has passed Ring1, which turns red and spins while Ring2 becomes the
		// current grey ring. Ring1 has shrunk to zero scale a second later.
		Play("wait 2.6");
		Assert.True(ring.GetComponent<GameMissonTarget>().isOver);
		Assert.True(Find("Ring2").GetComponent<GameMissonTarget>().isNow);
		Assert.Equal(Color.red, ring.renderer.material.color);
		Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1), Find("Ring2").renderer.material.color);
		float spin = ring.transform.eulerAngles.y;
		Play("wait 0.1");
		Assert.NotEqual(spin, ring.transform.eulerAngles.y);
		Play("wait 1");
		Assert.Equal(0, ring.transform.localScale.x);
		// The first ring rings the bell at pitch 1.1 and the second at 1.2.
		Assert.True(Said("[sound] ps_Bell 1 1.1"));
		Play("wait 0.9\n" + Dive);
		Assert.True(Said("[sound] ps_Bell 1 1.2"));
		Assert.Equal("landing", Plane.state);
		Assert.Equal(1, Find("WinMenu").transform.localScale.x);
		Assert.Equal(3, PlayerPrefs.GetInt("levelstars1"));
	}

	[Fact]
	public void TimeOutAndCrashEndTheGame() {
		Launch("Level1");
		// Climbing hard and then waiting 40 s runs out the 40 s timer, which gives tip t_go1. With
		// no input at all the plane crashes by 16.5 s, and 2 s later it is destroyed and the tip
		// is t_go2.
		Play("press CtrlBar\ndrag 0 60\nwait 1\nlift\nwait 40");
		Assert.Equal("t_go1", Get<tk2dSprite>("OverTip").spriteName);
		Assert.True(Said("[sound] ps_Lose"));
		Launch("Level1");
		Play("wait 16.5");
		Assert.Equal("destroying", Plane.state);
		Assert.False(Plane.flyEffect.flyparticle.isPlaying);
		Assert.True(Said("[sound] ps_Explo"));
		Play("wait 2");
		Assert.Equal("destroy", Plane.state);
		Assert.Equal("t_go2", Get<tk2dSprite>("OverTip").spriteName);
	}

	[Theory]
	[InlineData(30, 0, 3)]
	[InlineData(20, 0, 2)]
	[InlineData(10, 0, 1)]
	[InlineData(2, 0, 0)]
	[InlineData(2, 3, 3)]
	public void WinStarsFromTheTimeLeftAndTheBestIsKept(float time, int best, int stars) {
		Launch("Level1");
		PlayerPrefs.SetInt("levelstars1", best);
		PlayerPrefs.SetInt("levelstars2", 4);
		Get<MissionCtrl>("a_Mission").time = time;
		Get<WinMenu>("WinMenu").Show();
		Assert.Equal(stars, PlayerPrefs.GetInt("levelstars1"));
		Assert.Equal(stars + 4, PlayerPrefs.GetInt("allstars"));
		Assert.Equal(1, PlayerPrefs.GetInt("level2"));
	}

	[Theory]
	[InlineData(5, 10, 1)]
	[InlineData(10, 25, 2)]
	[InlineData(15, 40, 3)]
	public void NextLevelStopsAtTheStarGates(int level, int stars, int group) {
		Launch("Level1");
		GameData.nowLevel = level;
		PlayerPrefs.SetInt("levelstars1", stars - 3);
		Get<WinMenu>("WinMenu").Show();
		Play("wait 0.6\ntap NextLevel\nwait 0.1");
		Assert.Equal(group, LevelSelectCtrl.firstpage);
		Assert.Equal(0, Find("LevelSelect").transform.position.y);
	}

	[Fact]
	public void WinPanelRetriesAfterItsAnimationAndMovesOn() {
		Launch("Level1");
		// Waiting 5.5 instead of 8 catches the win panel while it is still animating. WinRetry is
		// ignored until 2 s more have passed.
		Play(WinFlight.Replace("wait 8", "wait 5.5"));
		Assert.True(GameData.isStop);
		Play("tap WinRetry");
		Assert.True(GameData.isStop);
		Play("wait 2\ntap WinRetry");
		Assert.False(GameData.isStop);
		Assert.Equal(0, Find("WinMenu").transform.localScale.x);
		Assert.Equal(40, Get<MissionCtrl>("a_Mission").time, 0);
		Play(WinFlight + "\ntap NextLevel\nwait 0.1");
		// Two bells at 1.1, one from each flight since Launch, and Level2 loaded once by
		// NextLevel.
		Assert.Equal(2, Count("[sound] ps_Bell 1 1.1"));
		Assert.Equal(1, Count("[scene] Level2"));
		Assert.Equal(2, GameData.nowLevel);
		Play(WinFlight + "\ntap WinLevels\nwait 0.1");
		Assert.Equal(0, Find("LevelSelect").transform.position.y);
	}

	[Fact]
	public void AllTwentyLevelsLeadToTheEnding() {
		Launch();
		Play("tap StartButton\nwait 0.6\ntap Level1");
		// Each win earns 3 stars, so twenty wins store 60, and NextLevel after level 20 loads the
		// ending. Each flight's opening waits let the previous load happen.
		for (int level = 1; level <= 20; level++) {
			Play(WinFlight + "\ntap NextLevel");
		}
		Play("wait 0.1");
		Assert.True(Said("[scene] ending"));
		Assert.Equal(60, PlayerPrefs.GetInt("allstars"));
	}

	[Fact]
	public void GameOverPanelRetriesOrLeaves() {
		Launch("Level1");
		Get<GameOverMenu>("GameOverMenu").Show(3);
		Assert.Equal("t_go3", Get<tk2dSprite>("OverTip").spriteName);
		// Two Level1 loads appear, one from Launch and one from the retry.
		Play("wait 0.6\ntap OverRetry\nwait 0.1");
		Assert.Equal(2, Count("[scene] Level1"));
		Assert.Equal(0, Find("GameOverMenu").transform.localScale.x);
		// A zero timer runs out at once, bringing the game-over panel back so its level button can
		// be tapped.
		Get<MissionCtrl>("a_Mission").time = 0;
		Play("wait 0.6\ntap OverLevels\nwait 0.1");
		Assert.Equal(0, Find("LevelSelect").transform.position.y);
	}

	[Fact]
	public void ShotHitsOnlyATargetAhead() {
		Launch("Level1");
		// Fired after 2 s, the shot misses and the target component stays disabled. Fired at once,
		// it hits: the model shrinks to zero, the explosion plays and one explosion sound is
		// heard.
		Play("wait 2\ntap ShotButton");
		Assert.False(Get<FireTarget>("Target").enabled);
		Launch("Level1");
		Play("tap ShotButton\nwait 0.1");
		Assert.True(Get<FireTarget>("Target").enabled);
		Assert.Equal(0, Find("TargetModel").transform.localScale.x);
		Assert.True(Get<ParticleSystem>("Explosion").isPlaying);
		Play("wait 0.5");
		Assert.Equal(1, Count("[sound] ps_Explo"));
	}

	[Fact]
	public void SettingsAndProgressAreStored() {
		// Launch is not called here, so the prefs and the output are reset by hand.
		PlayerPrefs.all.Clear();
		PlayerPrefs.SetString("GameSound", "False");
		PlayerPrefs.SetInt("level1", 0);
		// The stored "False" turns sound off, music stays on by default, and level 1 comes back
		// unlocked even though it is stored as 0.
		GameData.LoadData();
		Assert.False(GameData.isSoundOn);
		Assert.True(GameData.isMusicOn);
		Assert.Equal(1, PlayerPrefs.GetInt("level1"));
		output = new StringWriter();
		Console.SetOut(output);
		SoundEffect.PlayEffect("ps_Star", 1, 1, 0);
		Assert.Equal("", output.ToString());
		// Only levelstars20 is summed, giving 3, so stars past level 20 are left out of allstars.
		PlayerPrefs.SetInt("levelstars20", 3);
		PlayerPrefs.SetInt("levelstars21", 3);
		GameData.SaveData();
		Assert.Equal("False", PlayerPrefs.GetString("GameSound", ""));
		Assert.Equal(3, PlayerPrefs.GetInt("allstars"));
		GameData.isSoundOn = true;
		SoundEffect.PlayEffect("ps_Star", 1, 1, 0);
		Assert.True(Said("[sound] ps_Star"));
	}

	[Fact]
	public void EndingReturnsToTheTitle() {
		Launch("ending");
		// Set to LevelSelect after the ending loads, yet MainButton still brings GameStart to the
		// front.
		SceneCtrl.fristPageName = "LevelSelect";
		Play("tap MainButton\nwait 0.1");
		Assert.Equal(0, Find("GameStart").transform.position.y);
	}

	[Fact]
	public void PaintGoesOnlyOnListedMaterialsOwnCopies() {
		Launch("Level1");
		ColorChanger paint = Get<ColorChanger>("GamePlane");
		Renderer body = Find("body").renderer;
		// The body renders its own copy of the listed material, painted wantedColor, while the
		// listed material and the unlisted arrow material stay white.
		Assert.NotSame(paint.paintMat[0], body.sharedMaterial);
		Assert.Equal(paint.wantedColor, body.sharedMaterial.color);
		Assert.Equal(Color.white, paint.paintMat[0].color);
		Assert.Equal(Color.white, Find("PlaneArrow").renderer.sharedMaterial.color);
		paint.randomcolor = false;
		paint.wantedColor = new Color(0, 0, 1, 1);
		paint.Change();
		Assert.Equal(paint.wantedColor, body.sharedMaterial.color);
	}

	[Fact]
	public void ViewerStepsPosesAndFliesTheCamera() {
		Launch("viewer");
		Animation clips = Get<Animation>("Model");
		// Each tap steps the viewer: after four taps the fly clip is on at half way, and after
		// four more the land clip holds at its start with full weight.
		Play("touch 1 1\nlift\ntouch 1 1\nlift\ntouch 1 1\nlift\ntouch 1 1\nlift");
		Assert.True(clips["fly"].enabled);
		Assert.Equal(0.5f, clips["fly"].normalizedTime, 3);
		Play("touch 1 1\nlift\ntouch 1 1\nlift\ntouch 1 1\nlift\ntouch 1 1\nlift");
		Assert.False(clips["fly"].enabled);
		Assert.Equal(1, clips["land"].weight);
		Assert.Equal(0, clips["land"].normalizedTime);
		Play("axis Horizontal 1\nwait 1");
		// One second at axis 1 moves the camera to x 5. With LeftShift held it reaches 56, 51
		// units in one second.
		Assert.Equal(5, Find("ViewerCamera").transform.position.x, 2);
		Play("hold LeftShift\nwait 1");
		Assert.Equal(56, Find("ViewerCamera").transform.position.x, 1);
		// Key and axis are released because Input is static and would carry into later tests.
		Play("release LeftShift\naxis Horizontal 0");
	}
}
