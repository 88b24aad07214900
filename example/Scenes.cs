using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene when it loads, with the objects that its scripts need and their fields set as
/// the scene would set them. UI objects are on layer 5, the board on 8, the rail on 10.
/// </summary>
static class Scenes {

	public static void Build (string scene) {
		switch (scene) {
		case "Splash":
			var splash = Obj("Splash");
			splash.AddComponent<Animator>().events["DoSplash"] = new[] { "DoNextScene" };
			splash.AddComponent<SplashScreenLoadScene>();
			Obj("PlayGames").AddComponent<GooglePlayServicesInitializer>();
			break;
		case "SignIn":
			var signIn = Add<SignInManager>("SignInButtons");
			signIn.disableCanvasGroup = signIn.gameObject.AddComponent<CanvasGroup>();
			signIn.rememberSelectionToggle = Add<Toggle>("RememberChoice", signIn.transform);
			signIn.showCanvasGroup = Add<CanvasGroup>("Loading");
			signIn.showCanvasGroup.alpha = 0;
			break;
		case "MainMenu":
			Music();
			var modes = Add<ModeChooser>("Modes");
			modes.tutorialLockGroup = Add<CanvasGroup>("TutorialLock");
			Add<Toggle>("MuteAllAudio").gameObject.AddComponent<MuteAllAudioToggle>();
			Add<Toggle>("MuteMusic").gameObject.AddComponent<MuteMusicToggle>();
			Add<ShowAchievementsButton>("Achievements");
			Add<ShowLeaderboardsButton>("Leaderboards");
			Add<GooglePlayLink>("GooglePlayLink");
			Add<SwipeSkate2Link>("SequelLink");
			Add<MoreGamesMoreGamesButton>("MoreGames");
			Add<QuitButton>("Quit");
			break;
		case "ChooseBoard":
			var select = Obj("BoardSelect").AddComponent<BoardSelectManager>();
			select.boardCount = 6;
			select.cameraTransform = MainCamera(null, 0, 0, -2.5f);
			select.prevButton = Button("Prev", null, select, "Prev");
			select.nextButton = Button("Next", null, select, "Next");
			int[] requiredScores = { 0, 50000, 100000, 200000, 350000, 500000 };
			for (int i = 0; i < 6; i++) {
				var board = Add<BoardLockManager>("Board" + i);
				board.transform.position = new Vector3(4 * i, 0, 0);
				board.requiredScore = requiredScores[i];
				board.unlockedGO = Button("Board" + i + "Unlocked", board.transform, select, "SelectBoard", i);
				board.lockedGO = Ui("Board" + i + "Locked", board.transform);
				board.scoreRequirementText = Add<Text>("Board" + i + "Requirement", board.lockedGO.transform);
			}
			Add<SceneLoader>("Back").sceneToLoad = "MainMenu";
			break;
		case "PlayScene":
			var music = Rig();
			var timeLimit = Obj("TimeLimit").AddComponent<TimeLimitManager>();
			timeLimit.timeAlmostUpAudio = timeLimit.gameObject.AddComponent<AudioSource>();
			timeLimit.musicAudio = music;
			timeLimit.timerGO = Ui("TimerPanel");
			timeLimit.timeLimitLabel = Add<Text>("Timer", timeLimit.timerGO.transform);
			var results = Panel("Results");
			timeLimit.timesUpAnimator = results.gameObject.AddComponent<Animator>();
			timeLimit.timesUpAnimator.events["TimesUp"] = new[] { "BringIn" };
			timeLimit.highScoreText = Add<Text>("FinalScore", results.transform);
			timeLimit.highMultiplierText = Add<Text>("HighestCombo", results.transform);
			timeLimit.newBoardUnlockedGO = Label("NewBoardUnlocked", "New board unlocked!", results.transform).gameObject;
			timeLimit.newBoardUnlockedGO.SetActive(false);
			Add<SceneLoader>("ResultsBack", results.transform).sceneToLoad = "MainMenu";
			var adBreak = Add<CanvasGroup>("AdBreak");
			adBreak.alpha = 0;
			Label("AdBreakText", "Advertisement break", adBreak.transform);
			Obj("Ads").AddComponent<FreeskateAdShower>().advertisementBreakCanvasGroup = adBreak;
			var pausePanel = Panel("PausePanel");
			Label("PausedText", "Paused", pausePanel.transform);
			Add<PauseManager>("Pause").pausePanel = pausePanel;
			var countdown = Ui("ReadySetGo").AddComponent<Animator>();
			countdown.events["StartCountdown"] = new[] { "SetTimescale" };
			countdown.gameObject.AddComponent<TimescaleSetter>();
			countdown.gameObject.AddComponent<ReadySetGoTrigger>().animator = countdown;
			Obj("Kongregate").AddComponent<KongregateAPIBehaviour>();
			var back = Add<SceneLoader>("Back");
			back.sceneToLoad = "MainMenu";
			back.gameObject.SetActive(false);
			var showBack = Obj("ShowBack").AddComponent<EnableObjectDelayed>();
			showBack.objectToEnable = back.gameObject;
			showBack.delay = 1;
			break;
		case "Tutorial":
			Rig();
			string[] steps = { "Welcome", "PushStep", "TurnStep", "OllieStep", "FlipStep", "DoneStep" };
			string[] texts = { "Tap to begin.", "Swipe beside the board to push it.", "Hold the board and drag sideways to turn.", "Swipe up on the board to ollie.", "Swipe on the board in the air to flip it.", "Done! Tap to play a time trial." };
			var panels = new DismissablePanel[6];
			for (int i = 0; i < 6; i++) {
				panels[i] = Panel(steps[i]);
				Label(steps[i] + "Text", texts[i], panels[i].transform);
			}
			panels[0].showOnStart = true;
			panels[0].gameObject.AddComponent<WelcomeStep>().nextStepPanel = panels[1];
			var push = panels[1].gameObject.AddComponent<ForwardMovementStep>();
			push.nextStepPanel = panels[2];
			push.progressSlider = Progress(panels[1]);
			var turn = panels[2].gameObject.AddComponent<TurningStep>();
			turn.nextStepPanel = panels[3];
			turn.progressSlider = Progress(panels[2]);
			var ollie = panels[3].gameObject.AddComponent<OllieStep>();
			ollie.nextStepPanel = panels[4];
			ollie.progressSlider = Progress(panels[3]);
			var flip = panels[4].gameObject.AddComponent<FlipTrickStep>();
			flip.nextStepPanel = panels[5];
			flip.progressSlider = Progress(panels[4]);
			panels[5].gameObject.AddComponent<DoneStep>();
			break;
		case "MoreGamesScene":
			Add<MoreGamesBackButton>("Back");
			Add<MoreGamesGameButton>("Game1").gameContentID = "000000012345";
			Add<MoreGamesGameButton>("Game2").gameContentID = "000000067890";
			break;
		}
	}

	/// <summary>The board rig that the PlayScene and the Tutorial share: level, board, camera,
	/// trick and score UI, and the music, whose source it returns.</summary>
	static AudioSource Rig () {
		var ground = Obj("Ground", null, 0, -0.5f, 10).AddComponent<BoxCollider>();
		ground.size = new Vector3(20, 1, 60);
		var rail = Obj("Rail", null, 0, 0.04f, 12, 10);
		rail.tag = "GrindSurface";
		rail.AddComponent<BoxCollider>().size = new Vector3(0.08f, 0.08f, 4);

		var board = Obj("Skateboard", null, 0, 0, 0, 8);
		board.AddComponent<Rigidbody>();
		Box(board, 0.1f, new Vector3(0.25f, 0.03f, 0.8f));
		var grind = Obj("GrindBox", board.transform, 0, 0, 0, 8);
		grind.tag = "GrindSurface";
		Box(grind, 0.05f, new Vector3(0.05f, 0.04f, 0.5f));
		var skateboard = board.AddComponent<Skateboard>();
		skateboard.frontWheels = new[] { Wheel(board, -0.1f, 0.25f), Wheel(board, 0.1f, 0.25f) };
		skateboard.backWheels = new[] { Wheel(board, -0.1f, -0.25f), Wheel(board, 0.1f, -0.25f) };
		skateboard.boardCenter = Obj("BoardCenter", board.transform, 0, 0.1f, 0).transform;
		skateboard.centerOfMass = Obj("CenterOfMass", board.transform, 0, 0.05f, 0).transform;
		skateboard.levelMask = 1 | 1 << 10;
		skateboard.boardMask = 1 << 8;
		skateboard.skateboardMeshRenderer = board.AddComponent<MeshRenderer>();
		skateboard.boardMaterials = new Material[6];
		for (int i = 0; i < 6; i++) skateboard.boardMaterials[i] = new Material { name = "Board" + i };
		skateboard.kickAmount = 4;
		skateboard.jumpAmount = 5;
		skateboard.flipMultiplier = new Vector3(8, 8, 8);
		skateboard.trickMultiplier = 100;
		skateboard.steerBalanceForceMultiplier = 0.05f;
		skateboard.freeSpinnerFront = board.AddComponent<AudioSource>();
		skateboard.freespinnerBack = board.AddComponent<AudioSource>();
		skateboard.rolling = board.AddComponent<AudioSource>();
		skateboard.grinding = board.AddComponent<AudioSource>();
		skateboard.powerSliding = board.AddComponent<AudioSource>();
		skateboard.wheelHitSounds = skateboard.boardHitSounds = skateboard.grindHitSounds = skateboard.jumpSounds = new[] { new AudioClip() };
		board.AddComponent<SkateboardDebugInfo>();

		var egg = Obj("NyanEgg");
		var hatch = egg.AddComponent<NyanEggExplosion>();
		hatch.delay = 2;
		hatch.nyanSound = Obj("NyanSound", egg.transform);
		hatch.nyanSound.AddComponent<AudioSource>().Play();
		hatch.explosionPrefab = Obj("Explosion");
		Host.KeepOut(egg);
		Host.KeepOut(hatch.explosionPrefab);
		board.AddComponent<NyanEggSpawner>().nyanObject = egg;

		var follow = Obj("CameraRig").AddComponent<CameraSkateboardFollow>();
		follow.skateboard = skateboard;
		follow.transform.rotation = Quaternion.Euler(0, 180, 0);
		skateboard.cameraFollow = follow;
		var cam = MainCamera(follow.transform, 0, 1, -2);
		cam.localRotation = Quaternion.Euler(25, 0, 0);
		var swipeCamera = Obj("SwipeCamera").AddComponent<Camera>();
		swipeCamera.orthographic = true;
		swipeCamera.orthographicSize = 1;
		var trail = Obj("SwipeTrail");
		trail.AddComponent<TrailRenderer>().enabled = false;
		trail.AddComponent<SwipeTrailFollowMouse>();
		Host.KeepOut(trail);
		swipeCamera.gameObject.AddComponent<SwipeTrailSpawner>().swipeTrailPrefab = trail;

		var trick = Ui("Trick");
		var animator = trick.AddComponent<Animator>();
		animator.events["LandedTrick"] = new[] { "ConsolidateComboMultiplier" };
		animator.events["ResetIdle"] = animator.events["BailedTrick"] = new[] { "EnteredIdleState" };
		var trickUI = trick.AddComponent<TrickUIManager>();
		trickUI.scoreValueText = Add<Text>("TrickPoints", trick.transform);
		trickUI.comboValueText = Add<Text>("TrickCombo", trick.transform);
		var score = Add<ScoreManager>("Score");
		score.scoreLabelText = Add<Text>("ScoreLabel", score.transform);
		score.scoreValueText = Label("ScoreValue", "0", score.transform);
		return Music();
	}

	static GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0) {
		var go = new GameObject(name) { layer = layer };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject Ui (string name, Transform parent = null) => Obj(name, parent, 0, 0, 0, 5);

	static T Add<T> (string name, Transform parent = null) where T : Component => Ui(name, parent).AddComponent<T>();

	/// <summary>A button wired, as a Unity Button's OnClick, to a method of the target's object.</summary>
	static GameObject Button (string name, Transform parent, Component target, string method, object argument = null) {
		var button = Add<WiredButton>(name, parent);
		button.target = target.gameObject;
		button.method = method;
		button.argument = argument;
		return button.gameObject;
	}

	static Text Label (string name, string text, Transform parent) {
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static DismissablePanel Panel (string name) {
		var panel = Add<DismissablePanel>(name);
		panel.GetComponent<CanvasGroup>().alpha = 0;
		return panel;
	}

	static Slider Progress (DismissablePanel panel) => Add<Slider>(panel.gameObject.name + "Progress", panel.transform);

	static Transform MainCamera (Transform parent, float x, float y, float z) {
		var cam = Obj("Main Camera", parent, x, y, z);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		return cam.transform;
	}

	static AudioSource Music () {
		var music = Obj("Music");
		music.tag = "Music";
		var source = music.AddComponent<AudioSource>();
		source.Play();
		music.AddComponent<MusicManager>();
		return source;
	}

	static void Box (GameObject go, float y, Vector3 size) {
		var box = go.AddComponent<BoxCollider>();
		box.center = new Vector3(0, y, 0);
		box.size = size;
	}

	static WheelCollider Wheel (GameObject board, float x, float z) {
		var wheel = Obj("Wheel", board.transform, x, 0.03f, z, 8).AddComponent<WheelCollider>();
		wheel.radius = 0.03f;
		return wheel;
	}
}
