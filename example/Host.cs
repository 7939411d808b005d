// The host's part, as Unity would play it (a stand-in for the engine's scenes and input): it builds
// the objects of SP_00, SP_01 and SP_02 with the values their scripts read, loads SP_00, and turns
// each typed command into what the player or the physics engine would deliver.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host {
	public static void Main() {
		Boot();
		string line;
		while ((line = Console.ReadLine()) != null) Command(line);
	}

	public static void Boot() {
		// (320, 480) is the centre of the stub camera's 640 by 960 pixels: (320 / 640 * 2 - 1, 480
		// / 960 * 2 - 1) = (0, 0), so ScreenPointToRay starts its ray at the camera's own x and y.
		Input.mousePosition = new Vector3(320, 480, 0);
		// The array order fixes the level indices, SP_00 = 0, SP_01 = 1 and SP_02 = 2; Engine.Boot
		// loads index 0, which runs BuildMenu.
		Engine.Boot(new (string, Action)[] { ("SP_00", BuildMenu), ("SP_01", BuildGame), ("SP_02", BuildScore) });
	}

	public static void Command(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		// Main and Start run here for active behaviours that have not started, so a message sent
		// below finds them started, even right after Boot when no frame has run yet.
		Engine.StartPending();
		// Only active objects can be targets; the first one in Engine.objects with that name wins,
		// and a one-word command leaves target null.
		GameObject target = word.Length < 2 ? null : Engine.objects.FirstOrDefault(o => o.name == word[1] && o.activeInHierarchy);
		Collider targetCollider = target == null ? null : target.GetComponent<Collider>();
		if (word[0] == "wait") {
			// Seconds become frames at Engine.step each: wait 1 runs 50 frames at 0.02, while wait
			// 0.01 gives 0.5, which Math.Round takes to 0, so no frame runs.
			for (int i = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--) Engine.Frame();
		} else if (word[0] == "key") {
			// held stays until unkey; down is cleared at the end of the next frame, so GetKeyDown
			// sees the key for that one frame.
			Input.held.Add(word[1]);
			Input.down.Add(word[1]);
		} else if (word[0] == "unkey") {
			Input.held.Remove(word[1]);
		} else if (word[0] == "click" && word[1] == "ad") {
			ADBannerView.Tap();
		} else if (word[0] == "show") {
			Show();
		} else if (target == null) {
			Console.WriteLine("no active object named " + (word.Length < 2 ? "" : word[1]));
		} else if (word[0] == "click") {
			target.SendMessage("OnClick");
		} else if (word[0] == "press" || word[0] == "release") {
			target.SendMessage("OnPress", word[0] == "press");
		} else if (word[0] == "send") {
			target.SendMessage(word[2]);
		} else if (targetCollider != null && !targetCollider.enabled) {
			Console.WriteLine(word[1] + "'s collider is off");
		} else if (word[0] == "hit") {
			GameObject ball = CurrentBall();
			// A hit goes to the ball, not the target: the ball's OnCollisionEnter gets the target
			// as the other object and one contact built by Contact.
			ball.SendMessage("OnCollisionEnter", new Collision { gameObject = target, contacts = new[] { Contact(ball, target) } });
		} else if (word[0] == "enter") {
			target.SendMessage("OnTriggerEnter", CurrentBall().GetComponent<Collider>());
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}

	static GameObject CurrentBall() {
		// The ball is whatever the Game component on the first active object tagged Game holds in
		// its ball field when the command runs.
		return ((Game)GameObject.FindWithTag("Game").GetComponent(typeof(Game))).ball;
	}

	/// <summary>The normal runs from the closest point of the target's box to the ball.</summary>
	static ContactPoint Contact(GameObject ball, GameObject target) {
		Vector3 b = ball.transform.position, c = target.transform.position, half = target.GetComponent<BoxCollider>().size / 2;
		// Example: a box centred at (0, 0) of size (1, 0.2) has half (0.5, 0.1); a ball at (1,
		// 0.05) clamps to the point (0.5, 0.05), so the normal is (1, 0, 0).
		Vector3 point = new Vector3(Mathf.Clamp(b.x, c.x - half.x, c.x + half.x), Mathf.Clamp(b.y, c.y - half.y, c.y + half.y), b.z);
		Vector3 normal = (b - point).normalized;
		// With the ball's centre inside the box the point equals the ball and normalized gives
		// zero, so the normal falls back to the direction from the box centre.
		return new ContactPoint { point = point, normal = normal.magnitude > 0 ? normal : (b - c).normalized };
	}

	static void Show() {
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy)) {
			UILabel label = o.GetComponent<UILabel>();
			UISprite sprite = o.GetComponent<UISprite>();
			Console.WriteLine("  " + o.name + " " + o.transform.position + (label == null ? "" : " \"" + label.text + "\"")
				+ (sprite == null ? "" : " sprite " + sprite.spriteName + (sprite.enabled ? "" : " (off)")));
		}
	}

	static T Make<T>(string name, float x = 0, float y = 0, string tag = "Untagged") where T : Component {
		GameObject go = new GameObject(name) { tag = tag };
		go.transform.position = new Vector3(x, y, 0);
		return go.AddComponent<T>();
	}

	static GameObject Box(string name, float x, float y, float width, float height, string tag = "Untagged") {
		BoxCollider box = Make<BoxCollider>(name, x, y, tag);
		box.size = new Vector3(width, height, 1);
		return box.gameObject;
	}

	static AudioClip[] Clips(string name, int count) {
		return Enumerable.Range(1, count).Select(i => new AudioClip(name + i, 0.5f)).ToArray();
	}

	static void BuildCommon() {
		// Camera.main looks for the MainCamera tag; z -10 puts the camera behind the objects at z
		// 0, which its rays along +z reach.
		Camera cam = Make<Camera>("MainCamera", 0, 0, "MainCamera");
		cam.transform.position = new Vector3(0, 0, -10);
		cam.gameObject.AddComponent<FixedScreenWidth>();
		Make<UISprite>("WhiteFlash").gameObject.AddComponent<WhiteFlash>();
	}

	static T Button<T>(string name, float y) where T : Component {
		GameObject button = Box(name, 0, y, 1.5f, 0.5f);
		button.AddComponent<UIButton>();
		button.AddComponent<UISprite>().spriteName = name;
		return button.AddComponent<T>();
	}

	static void BuildMenu() {
		BuildCommon();
		Button<ButtonStart>("StartButton", 0).banerAd = Make<iAd>("Ad", 0, 4);
		Make<Menu>("Menu");
		Make<SocialManager>("Social", 0, 0, "social");
	}

	static void BuildGame() {
		BuildCommon();
		Game game = Make<Game>("Game", 0, 0, "Game");
		// Camera.main is read during the build, not in a constructor, so the stub's constructing
		// check does not throw; it finds the camera BuildCommon made just above.
		game.cam = Camera.main;
		game.panel = new GameObject("Panel").transform;
		game.scoreText = Make<UILabel>("Score", -1.5f, 4.5f);
		game.multiDisplay = Make<UILabel>("Multiplier", 1.5f, 4.5f);
		game.sun = Make<UISprite>("Sun", 0, 3.5f);
		game.sun.spriteName = Game.SP_Sun;
		game.ballStartPos = new Vector3(-1.2f, 1, 0);
		game.initialSPeeed = new Vector3(1, 1, 0);
		game.speedVariation = 1.5f;
		game.maxBallSpeed = 4;
		game.ballColors = new[] { Color.white, new Color(0, 1, 0), new Color(1, 0.75f, 0), Color.red };
		game.spinColors = new[] { new Color(0, 0.5f, 1), Color.yellow };
		game.batSound = Clips("Bat", 5);
		game.greenGoal = Clips("GreenGoal", 1);
		game.amberGoal = Clips("AmberGoal", 3);
		game.redGoal = Clips("RedGoal", 2);
		game.fireGoal = Clips("FireGoal", 3);

		GameObject ball = Make<Ball>("Ball", 0, 0, "Ball").gameObject;
		ball.AddComponent<UISprite>().spriteName = "SP_Ball";
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 1);
		ball.AddComponent<AudioSource>();
		// Prefab takes the ball out of Engine.objects before the load's Awake pass, so this
		// template gets no Awake, Start or Update; only clones made by Instantiate are awakened.
		game.ballPrefab = Engine.Prefab(ball);
		game.spinPrefab = Engine.Prefab(Make<UISprite>("Spin").gameObject);
		game.firePrefab = Engine.Prefab(Make<ParticleSystem>("Fire").gameObject);

		GameObject bat = Box("Bat", 0, -3, 1, 0.2f, "Bat");
		bat.AddComponent<Rigidbody>().isKinematic = true;
		bat.AddComponent<Bat>();
		game.pipeLeft = Box("LeftPipe", -1.7f, 2.5f, 0.6f, 1, "Pipe");
		game.pipeLeft.AddComponent<TriggerLeftPipe>();
		game.pipeLeft.AddComponent<ColliderEnable>();
		game.pipeRight = Box("RightPipe", 1.7f, 2.5f, 0.6f, 1, "Pipe");
		GameObject goal = Box("Goal", 1.7f, 3.2f, 0.6f, 0.4f);
		goal.AddComponent<AudioSource>();
		goal.AddComponent<TriggerGoal>();
		GameObject field = Box("RightField", 1.7f, -1, 0.6f, 3);
		field.AddComponent<AudioSource>();
		field.AddComponent<TriggerGoalRightField>().goalclip = new AudioClip("RightFieldGoal", 0.5f);
		GameObject water = Box("Water", 0, -4.5f, 4, 1);
		water.AddComponent<TriggerWater>();
		game.boxColliderAdjustZ = new[] {
			Box("WallLeft", -2.1f, 0, 0.2f, 10, "Wall"), Box("WallRight", 2.1f, 0, 0.2f, 10, "Wall"),
			Box("Roof", 0, 5, 4.4f, 0.2f, "Wall"), game.pipeLeft, game.pipeRight, bat, water };

		foreach (int dir in new[] { -1, 1 }) {
			DirButton button = Make<DirButton>(dir < 0 ? "LeftButton" : "RightButton");
			button.dir = dir;
			button.butSprite = button.gameObject.AddComponent<UISprite>();
		}
	}

	static void BuildScore() {
		BuildCommon();
		ScoreManager manager = Make<ScoreManager>("ScoreManager");
		manager.gameObject.AddComponent<AudioSource>();
		// Every public AudioClip field of ScoreManager gets a 0.5 second clip named after the
		// field, so a new clip field is filled without touching this builder.
		foreach (var field in typeof(ScoreManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(manager, new AudioClip(field.Name, 0.5f));
		manager.scoreCurrent = Make<UILabel>("CurrentScore", 0, 3);
		manager.scoreHigh = Make<UILabel>("HighScore", 0, 2);
		manager.scoreRank = Make<UILabel>("Rank", 0, 1);
		manager.trophy = Make<UISprite>("Trophy", 0, -1);
		manager.Robot = Make<UISprite>("Robot");
		// Nothing here sets startMarker, so the robot starts at whatever value ScoreManager gives
		// that field at construction.
		manager.Robot.transform.localPosition = manager.startMarker;
		manager.newHighScoreImage = Make<UISprite>("NewHighScore", 0, 2.5f).gameObject;
		manager.newHighScoreImage.SetActive(false);
		iAd ad = Make<iAd>("Ad", 0, 4);
		Button<ButtonRestart>("RestartButton", -2).banerAd = ad;
		Button<ScoreButton>("ScoreButton", -3);
	}
}
