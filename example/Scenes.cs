// The scenes, built in code as Unity would load them: the objects the scripts look up by name,
// with every public field they read wired. Positions are world units; the cameras are pixel
// cameras, so on a menu one unit is one screen pixel.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Every scene whose name starts with Level gets the same layout; a name that matches none of
	/// these leaves the scene empty.
	/// </summary>
	public static void Build(string name) {
		if (name == "GameStart") GameStart();
		else if (name.StartsWith("Level")) Level();
		else if (name == "ending") Ending();
		else if (name == "viewer") Viewer();
	}

	/// <summary>
	/// x, y and z are local to the parent: Transform.parent keeps the world position, so
	/// localPosition is set after parenting.
	/// </summary>
	static GameObject Obj(string name, GameObject parent, float x, float y, float z = 0) {
		GameObject g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// The size is local; BoxCollider scales it by lossyScale.
	/// </summary>
	static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger) {
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
		return box;
	}

	static tk2dButton Button(string name, GameObject parent, float x, float y, Camera camera, float size = 0) {
		GameObject g = Obj(name, parent, x, y);
		// Buttons get a 100 by 40 box unless size gives a square one.
		Box(g, size > 0 ? size : 100, size > 0 ? size : 40, 1, false);
		tk2dButton button = g.AddComponent<tk2dButton>();
		button.viewCamera = camera;
		return button;
	}

	static tk2dSprite Sprite(string name, GameObject parent, float x, float y) {
		return Obj(name, parent, x, y).AddComponent<tk2dSprite>();
	}

	static tk2dTextMesh Text(string name, GameObject parent, float x, float y) {
		return Obj(name, parent, x, y).AddComponent<tk2dTextMesh>();
	}

	/// <summary>A UI object; its position is in screen pixels.</summary>
	static GameObject Rect(string name, GameObject parent, float x, float y, float size) {
		// Passing typeof(RectTransform) gives the object the RectTransform that is cast to below.
		GameObject g = new GameObject(name, typeof(RectTransform));
		if (parent) g.transform.parent = parent.transform;
		// Unlike Obj, this sets the world position, which for UI objects is in screen pixels and
		// is what RectTransform.Holds measures a touch against.
		g.transform.position = new Vector3(x, y, 0);
		((RectTransform)g.transform).sizeDelta = new Vector2(size, size);
		return g;
	}

	static void GameStart() {
		new GameObject("GameData").AddComponent<GameData>();
		// The menu camera sits at the origin, so a title button at (0, 120) is at screen pixel
		// (480, 440).
		GameObject main = Obj("MainPageCtrl", null, 0, 0);
		Camera camera = main.AddComponent<Camera>();
		SceneCtrl scenes = main.AddComponent<SceneCtrl>();

		GameObject title = Obj("GameStart", null, 0, 0);
		GameStartMenuCtrl menu = title.AddComponent<GameStartMenuCtrl>();
		menu.startButton = Button("StartButton", title, 0, 120, camera);
		menu.settingButton = Button("SettingButton", title, 0, 60, camera);
		menu.helpButton = Button("HelpButton", title, 0, 0, camera);
		menu.moregamenbutton = Button("MoreButton", title, 0, -60, camera);
		menu.exitButton = Button("ExitButton", title, 0, -120, camera);

		GameObject select = Obj("LevelSelect", null, 0, 0);
		LevelSelectCtrl levels = select.AddComponent<LevelSelectCtrl>();
		// The groups sit one screen width, 960, apart on LevelStrip; LevelSelectCtrl moves the
		// strip to minus the x of group firstpage, so group 2 at 1920 puts the strip at -1920.
		levels.page = Obj("LevelStrip", select, 0, 0);
		levels.pages = new GameObject[4];
		for (int group = 0; group < 4; group++) {
			levels.pages[group] = Obj("Group" + group, levels.page, 960 * group, 0);
			for (int i = 0; i < 5; i++) {
				// Level numbers run from 1 to 20: group 1 with i = 2 gives 8. Tiles are 120-pixel
				// squares spaced 160 apart, from x = -320 to 320.
				tk2dButton button = Button("Level" + (group * 5 + i + 1), levels.pages[group], 160 * i - 320, 0, camera, 120);
				LevelButton tile = button.gameObject.AddComponent<LevelButton>();
				tile.level = group * 5 + i + 1;
				// levelkId holds the group index, 0 to 3.
				tile.levelkId = group;
				tile.button = button;
				tile.sprite = button.gameObject.AddComponent<tk2dSprite>();
				tile.number = Sprite("Number", button.gameObject, 0, 0);
				// Three star sprites sit 30 apart and 40 below the tile centre, and they start
				// grey.
				tile.stars = new[] { -30, 0, 30 }.Select(x => Sprite("Star", button.gameObject, x, -40)).ToArray();
				foreach (tk2dSprite star in tile.stars) star.color = new Color(0.3f, 0.3f, 0.3f, 1);
				tile.suo = Sprite("Lock", button.gameObject, 0, 0);
			}
		}

		// GameSetting has no components; it only gives SceneCtrl a page of that name to slide to.
		GameObject setting = Obj("GameSetting", null, 0, 0);

		GameObject help = Obj("Help", null, 0, 0);
		GameHelp helpPages = help.AddComponent<GameHelp>();
		helpPages.title = Sprite("HelpTitle", help, 0, 260);
		helpPages.page = Obj("HelpStrip", help, 0, -20);
		// The help pages also lie 960 apart, at x = 0, 960, 1920 and 2880 on HelpStrip.
		helpPages.pages = Enumerable.Range(0, 4).Select(i => Obj("HelpPage" + (i + 1), helpPages.page, 960 * i, 0)).ToArray();
		helpPages.leftButton = Button("HelpLeft", help, -400, -20, camera);
		helpPages.rightButton = Button("HelpRight", help, 400, -20, camera);
		helpPages.backButton = Button("HelpBack", help, -400, 260, camera);
		helpPages.playButton = Button("HelpPlay", help, 400, 260, camera);

		// SceneCtrl.Start puts the page named fristPageName at the origin and parks the rest at y
		// = -1280.
		scenes.pages = new[] { title, select, setting, help };
	}

	/// <summary>
	/// Every level: the plane at height 50 heading along z, two rings ahead at z = 200 and 400, the
	/// landing spot on the ground from z = 800 to 1200, and a hill across the way at z = 1600.
	/// </summary>
	static void Level() {
		GameObject planeObject = Obj("GamePlane", null, 0, 50, 0);
		plane gamePlane = planeObject.AddComponent<plane>();
		// The Rigidbody is not kinematic, so each frame moves the plane by the velocity that
		// plane.FixedUpdate sets.
		planeObject.AddComponent<Rigidbody>();
		Material paint = new Material { name = "paint" };
		// ColorChanger gets the same Material that the body renderer holds as sharedMaterial.
		planeObject.AddComponent<ColorChanger>().paintMat = new[] { paint };
		GameObject landCube = Obj("landCube", planeObject, 0, -2, 0);
		// The landing box hangs below the body. Over the Ground, whose top is at y = 0, the 4x1x4
		// landCube overlaps once the plane's height drops below 2.5, but the 6x2x8 body only below
		// 1, so in a level descent landCube reaches the ground first.
		Box(landCube, 4, 1, 4, true);
		gamePlane.landHit = landCube.AddComponent<HitDetect>();
		GameObject body = Obj("body", planeObject, 0, 0, 0);
		Box(body, 6, 2, 8, true);
		gamePlane.bodyHit = body.AddComponent<HitDetect>();
		body.AddComponent<MeshRenderer>().sharedMaterial = paint;
		Obj("PlaneArrow", planeObject, 0, 3, 0).AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "arrow" };
		Obj("airscrew", planeObject, 0, 0, 4).AddComponent<airscrew>();
		// FlyEffect sits 4 behind the plane with a trail 5 out on each side, and the trail widths
		// taper from 0.3 to 0.
		GameObject effect = Obj("FlyEffect", planeObject, 0, 0, -4);
		gamePlane.flyEffect = effect.AddComponent<FlyEffect>();
		gamePlane.flyEffect.leftTrail = Obj("LeftTrail", effect, -5, 0).AddComponent<Trail>();
		gamePlane.flyEffect.rightTrail = Obj("RightTrail", effect, 5, 0).AddComponent<Trail>();
		gamePlane.flyEffect.leftTrail.widths = new[] { 0.3f, 0 };
		gamePlane.flyEffect.rightTrail.widths = new[] { 0.3f, 0 };
		gamePlane.flyEffect.flyparticle = effect.AddComponent<ParticleSystem>();

		// The camera starts 10 above and 30 behind the plane, at the same point as followCube.
		GameObject cameraObject = Obj("ThirdCamera", null, 0, 60, -30);
		cameraObject.AddComponent<Camera>();
		ThirdCameraCtrl view = cameraObject.AddComponent<ThirdCameraCtrl>();
		// The camera markers are children of the plane, so they move and turn with it.
		view.followCube = Obj("followCube", planeObject, 0, 10, -30);
		view.firstCube = Obj("firstCube", planeObject, 0, 1, 1);
		view.landingFollowCube = Obj("landingCube", planeObject, 0, 5, -25);
		view.lookTarget = Obj("lookTarget", planeObject, 0, 0, 0);
		gamePlane.ThirdCamera = cameraObject;
		// Every part of the plane built so far goes on layer 11, the layer that Target also gives
		// the rings and the landing spot.
		foreach (Transform part in planeObject.GetComponentsInChildren<Transform>()) part.gameObject.layer = 11;

		Obj("Light", null, -609.386f, 100, 0).AddComponent<lightCtrl>();
		// The Ground's top face is at y = 0.
		Box(Obj("Ground", null, 0, -5, 0), 4000, 10, 4000, false);
		// The Hill spans y 0 to 100 and z 1580 to 1620, so a plane that holds height 50 meets it
		// past the landing spot.
		Box(Obj("Hill", null, 0, 50, 1600), 400, 100, 40, false);

		GameObject missionObject = Obj("a_Mission", null, 0, 0);
		MissionCtrl mission = missionObject.AddComponent<MissionCtrl>();
		// The clock starts at 40; MissionCtrl keeps this as startTime, and ResetMisson returns to
		// it.
		mission.time = 40;
		mission.jin = 25;
		mission.yin = 15;
		mission.tong = 5;
		// MissionCtrl takes targets in array order, so both rings come before StopPoint, and the
		// win menu shows once StopPoint is over.
		mission.targets = new[] { Target("Ring1", missionObject, 50, 200), Target("Ring2", missionObject, 50, 400), Target("StopPoint", missionObject, 0, 1000) };

		// The FireTarget starts disabled; plane.Shot enables it when it lies within 300 units and
		// 30 degrees of the nose. From the start position the offset is (20, 0, 150), about 151
		// units and 7.6 degrees off, so a shot fired at once hits it.
		GameObject target = Obj("Target", null, 20, 50, 150);
		FireTarget fire = target.AddComponent<FireTarget>();
		fire.enabled = false;
		fire.circle = Obj("Circle", target, 0, 0);
		// The circle starts at zero scale.
		fire.circle.transform.localScale = Vector3.zero;
		fire.mission = Obj("TargetModel", target, 0, 0).AddComponent<GameMissonTarget>();
		fire.part = Obj("Explosion", target, 0, 0).AddComponent<ParticleSystem>();
		fire.here = Obj("Here", target, 0, 10);

		// The HUD camera sits at y = -5000, away from the level. A button's screen pixel is its
		// offset from this camera plus (480, 320): CtrlBar at (-350, -200) is at (130, 120), and
		// MenuButton at (420, 280) is at (900, 600).
		GameObject ui = Obj("a_FlyUICamera", null, 0, -5000, 0);
		Camera uiCamera = ui.AddComponent<Camera>();
		FlyUICtrl fly = ui.AddComponent<FlyUICtrl>();
		// The stick is a 60-pixel square.
		fly.ctrlBar = Button("CtrlBar", ui, -350, -200, uiCamera, 60);
		fly.menuButton = Button("MenuButton", ui, 420, 280, uiCamera);
		fly.menuButtonSprite = fly.menuButton.gameObject.AddComponent<tk2dSprite>();
		fly.viewButton = Button("ViewButton", ui, 420, 200, uiCamera);
		fly.planeResetButton = Button("ResetButton", ui, 420, 120, uiCamera);
		fly.shotButton = Button("ShotButton", ui, 150, -250, uiCamera);
		fly.cabin1 = Sprite("Cabin1", ui, 0, 0);
		fly.cabin2 = Sprite("Cabin2", ui, 0, -482.3f);
		fly.ragder = Obj("Radar", ui, -400, 250);
		fly.timetext = Text("TimeText", ui, 0, 280);

		GameObject stop = Obj("StopMenu", ui, 0, 0);
		fly.stopMenu = stop.AddComponent<GameStopMenu>();
		fly.stopMenu.menu = Obj("StopPanel", stop, 0, 0);
		fly.stopMenu.continueButton = Button("Continue", fly.stopMenu.menu, 0, 90, uiCamera);
		fly.stopMenu.retryButton = Button("StopRetry", fly.stopMenu.menu, 0, 30, uiCamera);
		fly.stopMenu.settingButton = Button("StopSetting", fly.stopMenu.menu, 0, -30, uiCamera);
		fly.stopMenu.levelButton = Button("StopLevels", fly.stopMenu.menu, 0, -90, uiCamera);

		GameObject win = Obj("WinMenu", ui, 0, 0);
		fly.winMenu = win.AddComponent<WinMenu>();
		fly.winMenu.menu = Obj("WinPanel", win, 0, 0);
		fly.winMenu.title = Obj("WinTitle", fly.winMenu.menu, 0, 150);
		// x / 80 + 2 names the stars WinStar1, WinStar2 and WinStar3 for x = -80, 0 and 80.
		fly.winMenu.stars = new[] { -80, 0, 80 }.Select(x => Obj("WinStar" + (x / 80 + 2), fly.winMenu.menu, x, 60)).ToArray();
		fly.winMenu.retryButton = Button("WinRetry", fly.winMenu.menu, -120, -100, uiCamera);
		fly.winMenu.levelSelectButton = Button("WinLevels", fly.winMenu.menu, 0, -100, uiCamera);
		fly.winMenu.nextLevelButton = Button("NextLevel", fly.winMenu.menu, 120, -100, uiCamera);

		GameObject over = Obj("GameOverMenu", ui, 0, 0);
		fly.gameoverMenu = over.AddComponent<GameOverMenu>();
		fly.gameoverMenu.menu = Obj("OverPanel", over, 0, 0);
		fly.gameoverMenu.tip = Sprite("OverTip", fly.gameoverMenu.menu, 0, 100);
		fly.gameoverMenu.reTryButton = Button("OverRetry", fly.gameoverMenu.menu, -80, -100, uiCamera);
		fly.gameoverMenu.levelSelectButton = Button("OverLevels", fly.gameoverMenu.menu, 80, -100, uiCamera);

		// Each graduation's value text sits on the same spot as the graduation itself.
		Obj("SpeedGraduation", ui, -420, 0).AddComponent<SpeedGraduation>().speedValueText = Text("SpeedText", ui, -420, 0);
		Obj("HightGraduation", ui, 420, 0).AddComponent<HightGraduation>().speedValueText = Text("HightText", ui, 420, 0);
		Obj("FollowCode", null, 0, 0).AddComponent<FollowCode>().targer = planeObject.transform;

		// UI objects need no camera: the Canvas, centred at (480, 320) and 960 square, covers the
		// screen, and the Joystick's 200-pixel square takes touches from x 720 to 920 and y 40 to
		// 240.
		GameObject canvas = Rect("Canvas", null, 480, 320, 960);
		canvas.AddComponent<CanvasGroup>();
		GameObject stick = Rect("Joystick", canvas, 820, 140, 200);
		TouchInput joystick = stick.AddComponent<TouchInput>();
		joystick.ControlKnobImage = Rect("Knob", stick, 820, 140, 60).AddComponent<Image>();
		// The knob and the dead zone share the stick's centre.
		joystick.DeadZoneImg = Rect("DeadZone", stick, 820, 140, 40).AddComponent<Image>();
		joystick.DeadZoneX = joystick.DeadZoneY = 0.2f;
		// Both axes use linear curves from (0, 0) to (1, 1).
		joystick.CurveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		joystick.CurveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		// plane adds the joystick's delta to the HUD stick's state on each physics step.
		gamePlane.touchInput = joystick;
	}

	/// <summary>A ring to fly through (at height 50) or, on the ground, the landing spot.</summary>
	static GameMissonTarget Target(string name, GameObject parent, float y, float z) {
		GameObject g = Obj(name, parent, 0, y, z);
		// Both kinds of target go on layer 11, like the plane's parts.
		g.layer = 11;
		GameMissonTarget target = g.AddComponent<GameMissonTarget>();
		// A positive height makes a ring: a 40 by 40 trigger 4 deep, named FlyPoint and drawn with
		// a ring material. At height 0 it is the landing spot, a flat 60 by 2 trigger 400 long;
		// StopPoint at z = 1000 covers z 800 to 1200.
		if (y > 0) {
			Box(g, 40, 40, 4, true);
			target.targetName = "FlyPoint";
			g.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = "ring" };
		} else {
			Box(g, 60, 2, 400, true);
		}
		return target;
	}

	static void Ending() {
		GameObject background = Obj("BlackBg", null, 0, 0);
		Camera camera = background.AddComponent<Camera>();
		// MainButton sits 200 below the camera, at screen pixel (480, 120).
		background.AddComponent<blackbgctrl>().mainbutton = Button("MainButton", background, 0, -200, camera);
	}

	static void Viewer() {
		GameObject model = Obj("Model", null, 0, 0);
		Animation animation = model.AddComponent<Animation>();
		// There are two clips for AnimStepper: fly, of length 1, and land, of length 2.
		animation.AddClip("fly", 1);
		animation.AddClip("land", 2);
		model.AddComponent<AnimStepper>().target = model;
		// The viewer camera starts 2 up and 10 back from the model.
		GameObject viewCamera = Obj("ViewerCamera", null, 0, 2, -10);
		viewCamera.AddComponent<Camera>();
		viewCamera.AddComponent<MouseFreeFly>();
	}
}
