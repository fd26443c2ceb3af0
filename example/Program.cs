// The host example: does the engine's part for the scripts in src/. It builds the scene in code as a Unity scene
// would hold it, runs the frames and turns typed lines into Unity's input and contact events.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Build and MakePlayer set these fields. copy stays null until connect, and close destroys it
	/// without clearing it, so the code tests copy with its bool conversion.
	/// </summary>
	public static GameObject mainCamera, sound, background, player, copy, score, shark, wall;
	public static NetworkController network;
	/// <summary>
	/// Printed at start and again whenever Run returns false for an unknown or empty command.
	/// </summary>
	const string commands = "commands: click X Y | keys H V | wait N | start | touch Food|Egg|Enemy | shark wall|player | connect | close | spawn NAME | quit";

	/// <summary>
	/// Reads commands until input ends or a line is quit. A bad line, such as click with no
	/// coordinates or a word where a number belongs, throws inside Run. The exception's type and
	/// message are printed and the loop goes on.
	/// </summary>
	public static void Main () {
		Build ();
		Console.WriteLine (commands);
		string line;
		while ((line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				if (Run (line)) {
					Console.WriteLine (Status ());
				} else {
					Console.WriteLine (commands);
				}
			} catch (Exception e) {
				Console.WriteLine (e.GetType ().Name + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// Every object gets its components first, and only then does each one get Start, so any Start
	/// can already find the others. AddComponent has already run Awake.
	/// </summary>
	public static void Build () {
		mainCamera = new GameObject ("Main Camera");
		mainCamera.AddComponent<Camera> ();
		UIController ui = mainCamera.AddComponent<UIController> ();
		sound = new GameObject ("Sound");
		// The sound button is a 60 by 60 box around (760, 560) with a Collider. A click within 30
		// units of that point, such as 750 550 in the tests, falls inside it for the stub raycast.
		sound.transform.position = new Vector3 (760, 560, 0);
		sound.transform.localScale = new Vector3 (60, 60, 1);
		sound.AddComponent<Collider> ();
		ui.volumeSpriteRenderer = sound.AddComponent<SpriteRenderer> ();
		ui.volumeOn = new Sprite { name = "volumeOn" };
		ui.volumeOff = new Sprite { name = "volumeOff" };
		background = new GameObject ("Background");
		background.AddComponent<AudioSource> ();
		ui.bgScroll = background.AddComponent<BgScroll> ();
		ui.foodGauge = new GameObject ("FoodGauge");
		ui.foodGaugeTran = ui.foodGauge.transform;
		ui.foodGauge.SetActive (false);
		player = MakePlayer (true);
		score = new GameObject ("Score");
		score.AddComponent<Text> ();
		score.AddComponent<ScoreBord> ();
		network = new GameObject ("NetworkController").AddComponent<NetworkController> ();
		network.onlineStartButton = new GameObject ("OnlineStartButton");
		network.onlineStartButton.SetActive (false);
		network.connectingButton = new GameObject ("ConnectingButton");
		// Tagged Enemy and given viewID 2, apart from the player's 1, so the Photon stub's lookups
		// by viewID never pair it with the player.
		shark = new GameObject ("WhiteShark") { tag = "Enemy" };
		shark.transform.position = new Vector3 (0, 10, 0);
		shark.AddComponent<PhotonView> ().viewID = 2;
		shark.AddComponent<Collider> ();
		shark.AddComponent<WhiteShark> ();
		wall = new GameObject ("Wall") { tag = "Wall" };
		// The loop runs over a snapshot, because Start may create objects and change the list
		// under it. Objects created there get no Start from this loop.
		foreach (GameObject g in GameObject.all.ToArray ()) {
			g.SendMessage ("Start");
		}
	}

	// The player as this client holds it, or (isMine false) the copy that another client sees.
	static GameObject MakePlayer (bool isMine) {
		GameObject p = new GameObject ("Player") { tag = "Player" };
		// This is the player's first and only child, which Fish reads at index 0. The player and
		// its copy share viewID 1, so the Photon stub's Serialize pairs them.
		GameObject fishPoint = new GameObject ("AttachFishPoint");
		fishPoint.transform.parent = p.transform;
		fishPoint.AddComponent<AttachFishPoint> ();
		p.AddComponent<CharacterController> ();
		PhotonView view = p.AddComponent<PhotonView> ();
		view.viewID = 1;
		view.isMine = isMine;
		PlayerController controller = p.AddComponent<PlayerController> ();
		controller.Velocity = 0.1f;
		controller.motionRate = new Vector3 (0.1f, 0.1f, 0);
		p.AddComponent<FishSerealizer> ();
		return p;
	}

	/// <summary>
	/// Each frame runs in a fixed order: Update on active objects, the serialize step while in a
	/// room, then the clock moves, timed destroys fall due, and the click is cleared so it counts
	/// for one frame only.
	/// </summary>
	public static void Frame () {
		foreach (GameObject g in GameObject.all.ToArray ()) {
			// The check skips objects that an earlier Update in this frame destroyed, which the
			// snapshot still holds.
			if (g && g.activeSelf) g.SendMessage ("Update");
		}
		if (PhotonNetwork.inRoom) PhotonNetwork.Serialize ();
		Time.time += Time.deltaTime;
		foreach (GameObject g in GameObject.all.ToArray ()) {
			// The comparison uses the clock after it has moved, so Destroy(o, t) called during an
			// Update takes effect on the first frame whose end reaches that time.
			if (g.destroyAt <= Time.time) UnityEngine.Object.Destroy (g);
		}
		Input.mouseDown = false;
	}

	// Runs one command and its frame(s); false for an unknown command.
	public static bool Run (string line) {
		// Empty entries are dropped, so extra spaces do no harm and a blank line reaches the
		// default case.
		string[] a = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		// Each known command runs one frame after its effect, except wait, which runs N frames;
		// wait 0 or a negative N runs none.
		int frames = 1;
		switch (a.Length > 0 ? a[0] : "") {
		case "click":
			// Screen coordinates on the stub's 800 by 600 screen, so 400 300 is the centre.
			Input.mousePosition = new Vector3 (float.Parse (a[1]), float.Parse (a[2]), 0);
			Input.mouseDown = true;
			break;
		case "keys":
			Input.axes["Horizontal"] = float.Parse (a[1]);
			Input.axes["Vertical"] = float.Parse (a[2]);
			break;
		case "wait":
			frames = int.Parse (a[1]);
			break;
		case "start":
			mainCamera.GetComponent<UIController> ().ShowUI (true);
			break;
		case "touch":
			// Any word works here: the new object is named and tagged after it and placed on the
			// player before the hit is sent.
			GameObject thing = new GameObject (a[1]) { tag = a[1] };
			thing.transform.position = player.transform.position;
			player.SendMessage ("OnControllerColliderHit", new ControllerColliderHit { gameObject = thing });
			break;
		case "shark":
			if (a[1] == "wall") {
				shark.SendMessage ("OnCollisionEnter", new Collision { gameObject = wall });
			} else {
				shark.SendMessage ("OnTriggerEnter", player.GetComponent<CharacterController> ());
			}
			break;
		case "connect":
			network.StartConnection ();
			// The copy is made after Build's Start pass, so it gets its own Start here.
			copy = MakePlayer (false);
			copy.SendMessage ("Start");
			break;
		case "close":
			network.CloseConnection ();
			if (copy) UnityEngine.Object.Destroy (copy);
			break;
		case "spawn":
			GameObject spawned = Utility.CreateObject (a[1], player.transform.position, Quaternion.identity);
			PhotonView spawnedView = spawned.GetComponent<PhotonView> ();
			Console.WriteLine ("spawned " + spawned.name + (spawnedView ? " networked, viewID " + spawnedView.viewID : " offline"));
			break;
		default:
			return false;
		}
		for (int i = 0; i < frames; i++) Frame ();
		return true;
	}

	public static int Fish (GameObject p) {
		return p.transform.GetChild (0).GetComponent<AttachFishPoint> ().count;
	}

	/// <summary>
	/// Builds one status line. The score's newline is escaped to keep the line whole, the shark
	/// shows as gone once destroyed, and the copy's fish count is added only while the copy exists.
	/// </summary>
	public static string Status () {
		Transform t = player.transform;
		UIController ui = mainCamera.GetComponent<UIController> ();
		string s = string.Format ("player ({0:F2}, {1:F2}) facing {2:F0} | Food {3} | fish {4} | gauge {5:F2} | score \"{6}\" | sound {7}, music {8} | online button {9}, mode {10} | shark {11}",
			t.position.x, t.position.y, t.eulerAngles.y, player.GetComponent<PlayerController> ().Food,
			Fish (player), ui.foodGaugeTran.localScale.x,
			score.GetComponent<Text> ().text.Replace ("\n", "\\n"), SoundManager.isSound ? "on" : "off",
			background.GetComponent<AudioSource> ().mute ? "muted" : "playing", network.onlineStartButton.activeSelf ? "shown" : "hidden",
			NetworkController.isOnlineMode ? "on" : "off",
			shark ? string.Format ("({0:F2}, {1:F2}) facing {2:F0}", shark.transform.position.x, shark.transform.position.y, shark.transform.localEulerAngles.y) : "gone");
		return copy ? s + " | copy fish " + Fish (copy) : s;
	}
}
