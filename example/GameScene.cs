// The host's part: the game scene built in code from the game's classes, wired as the Unity scene is.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Holds every object and component of one built scene so that the host and the tests can drive and
/// read them; current is the last scene whose build finished.
/// </summary>
public class GameScene {
	public static GameScene current;

	public readonly GameObject player, alert, connectButton, connectedPopup, winPanel, losePanel, caughtPanel, blood, pausePanel;
	public readonly playercontroller controller;
	public readonly detectWifi detect;
	public readonly CameraController view;
	public readonly WiFi[] hotspots;
	public readonly Wifi1 ghost1;
	public readonly Wifi2 ghost2;
	public readonly Wifi3 ghost3;
	public readonly EnemyMoves wanderer;
	public readonly Text[] messages;
	public readonly GameManager manager;
	public readonly OnPause onPause;
	public readonly menugame menu;
	public readonly Text timer, progress, status;
	public readonly Image bar, signal;

	/// <summary>
	/// SceneManager keeps this lambda and runs it on each LoadScene("Game"), after Engine.Clear, so
	/// every load makes a fresh GameScene and replaces current.
	/// </summary>
	public static void Register() => SceneManager.Register("Game", () => current = new GameScene());

	GameScene() {
		// Program.Screen reads this material's _Rotation float, which gives 0 until something sets
		// it.
		RenderSettings.skybox = new Material { name = "night sky" };
		// Screen lists a panel only while activeSelf is true, so every panel starts hidden and is
		// handed to the game classes below to show.
		alert = Make("alert", active: false);
		connectButton = Make("connect button", active: false);
		connectedPopup = Make("connected popup", active: false);
		winPanel = Make("win", active: false);
		losePanel = Make("lose", active: false);
		caughtPanel = Make("caught", active: false);
		blood = Make("blood", active: false);
		pausePanel = Make("pause", active: false);
		timer = Add<Text>("timer");
		progress = Add<Text>("progress");
		status = Add<Text>("status");
		bar = Add<Image>("download bar");
		// signal has to exist before the hotspots are built, because Hotspot hands it to each of
		// them.
		signal = Add<Image>("signal");

		// The player must be made before any Ghost call, which points each ghost's target at
		// player.transform.
		player = Make("player");
		player.tag = "Player";
		player.AddComponent<CharacterController>();
		player.AddComponent<Animator>();
		player.AddComponent<AudioSource>().clip = new AudioClip { name = "footsteps" };
		manager = Add<GameManager>("game");
		controller = player.AddComponent<playercontroller>();
		controller.manager = manager;
		controller.death = new AudioClip { name = "death" };
		view = Add<CameraController>("camera");

		// Only hotspot 1, 8 units ahead of the start, begins switched on; hotspots 2 and 3 sit at
		// x -12 and 12, z 20.
		hotspots = new[] { Hotspot("hotspot 1", 0, 8, true), Hotspot("hotspot 2", -12, 20, false), Hotspot("hotspot 3", 12, 20, false) };
		detect = player.AddComponent<detectWifi>();
		detect.wifi = hotspots.Select(h => h.transform).ToArray();
		detect.waifu = hotspots;
		detect.alert = alert;
		detect.buttonsetting = connectButton;
		detect.connected = connectedPopup;
		detect.status = status;

		ghost1 = Ghost<Wifi1>("ghost 1", -12, 27);
		ghost2 = Ghost<Wifi2>("ghost 2", 12, 27);
		ghost3 = Ghost<Wifi3>("ghost 3", 0, -20);
		// Each assignment sets a ghost's pesan and keeps the same Text in messages, in ghost
		// order; Screen pairs messages[i] with ghost i, so the wanderer, fourth, shows no message.
		messages = new[] { ghost1.pesan = Add<Text>("ghost 1 message"), ghost2.pesan = Add<Text>("ghost 2 message"), ghost3.pesan = Add<Text>("ghost 3 message") };
		wanderer = Ghost<EnemyMoves>("wandering ghost", 0, 30);
		wanderer.minPoconSadar = 10;
		wanderer.maxPocongSadar = 20;

		manager.timeLimit = 120;
		manager.downloadGoal = 100;
		manager.downloadBar = bar;
		manager.timeCounterText = timer;
		manager.downloadProgress = progress;
		manager.player = player;
		manager.winpanel = winPanel;
		manager.gameoverpanel = losePanel;
		var over = manager.gameObject.AddComponent<GameOver>();
		over.enemy = new[] { ghost1.transform, ghost2.transform, ghost3.transform };
		over.player = player.transform;
		over.playernya = controller;
		over.deteksi = detect;
		over.darah = blood;
		over.W1 = ghost1;
		over.W2 = ghost2;
		over.W3 = ghost3;
		over.kalah = caughtPanel;
		onPause = manager.gameObject.AddComponent<OnPause>();
		onPause.GM = manager;
		onPause.W1 = ghost1;
		onPause.W2 = ghost2;
		onPause.W3 = ghost3;
		onPause.player = controller;
		onPause.pausepanel = pausePanel;
		menu = manager.gameObject.AddComponent<menugame>();
		manager.gameObject.AddComponent<rotasiLangit>();
	}

	/// <summary>
	/// Builds one hotspot at (x, 0, z), with its countdown text and four signal icons on separate
	/// objects at the same spot; the countdown gets a MeshRenderer because Screen and the tests
	/// read its material colour.
	/// </summary>
	WiFi Hotspot(string name, float x, float z, bool active) {
		var hotspot = Add<WiFi>(name, x, z);
		var reach = hotspot.gameObject.AddComponent<Collider>();
		// It must be a trigger: Engine sends OnTriggerEnter and OnTriggerStay only to scripts on
		// an object with a trigger collider, so the player reaches the hotspot under 3 units away,
		// for example 2 units from z 6 to z 8.
		reach.isTrigger = true;
		reach.radius = 2.5f; // with the player's 0.5, it reaches 3 units
		hotspot.timeTextCounter = Add<TextMesh>(name + " countdown", x, z);
		hotspot.timeTextCounter.gameObject.AddComponent<MeshRenderer>();
		hotspot.wifiIcons = Enumerable.Range(1, 4).Select(i => Add<MeshRenderer>(name + " icon " + i, x, z).gameObject).ToArray();
		hotspot.sinyalnya = signal;
		hotspot.active = active;
		hotspot.baseDownloadSpeed = 10;
		hotspot.minTimeToLife = 60;
		hotspot.maxTimeToLife = 90;
		hotspot.minResetTime = 10;
		hotspot.maxResetTime = 20;
		hotspot.minSignalTime = 5;
		hotspot.maxSignalTime = 10;
		return hotspot;
	}

	/// <summary>
	/// T must declare a public awal field and a private instance target field, or GetField returns
	/// null and SetValue throws; the home object stands at the ghost's own spawn point.
	/// </summary>
	T Ghost<T>(string name, float x, float z) where T : MonoBehaviour, new() {
		var ghost = Add<T>(name, x, z);
		ghost.gameObject.AddComponent<NavMeshAgent>();
		ghost.gameObject.AddComponent<Animator>();
		ghost.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = name + " wail" };
		// The home point (awal), and the private [SerializeField] target, set as the scene would.
		typeof(T).GetField("awal").SetValue(ghost, Make(name + " home", x, z).transform);
		typeof(T).GetField("target", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ghost, player.transform);
		return ghost;
	}

	/// <summary>
	/// Every object lies at y 0; the GameObject constructor adds it to Engine.objects, so it
	/// belongs to the scene being loaded and is dropped by the next Engine.Clear.
	/// </summary>
	static GameObject Make(string name, float x = 0, float z = 0, bool active = true) {
		var made = new GameObject(name);
		made.transform.position = new Vector3(x, 0, z);
		made.SetActive(active);
		return made;
	}

	/// <summary>
	/// Each call makes a new object under that name and returns the one component added to it.
	/// </summary>
	static T Add<T>(string name, float x = 0, float z = 0) where T : Component, new() => Make(name, x, z).AddComponent<T>();
}
