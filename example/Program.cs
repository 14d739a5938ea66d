// The start: the host's part. It loads the game scene and plays it from typed commands, one a line,
// printing what the screen would show after each wait.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
	public const string commands = "Commands: axis NAME VALUE | mouse down | mouse up | connect | pause | resume | scene NAME | wait SECONDS";

	/// <summary>
	/// Reads until standard input ends, when ReadLine returns null; commands that answer with an
	/// empty string, every command but wait and unknown ones, print no line.
	/// </summary>
	public static void Main() {
		Start();
		Console.WriteLine(commands);
		for (string line; (line = Console.ReadLine()) != null; ) {
			string output = Do(line);
			if (output != "") Console.WriteLine(output);
		}
	}

	/// <summary>
	/// Register must come before LoadScene, since an unregistered name is only reported on standard
	/// error and GameScene.current is left unchanged.
	/// </summary>
	public static void Start() {
		GameScene.Register();
		SceneManager.LoadScene("Game");
	}

	/// <summary>Carries out one typed command; a wait answers with the screen.</summary>
	public static string Do(string line) {
		// RemoveEmptyEntries lets extra spaces pass, and a blank line gives no words, so
		// FirstOrDefault is null and the line is ignored.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var scene = GameScene.current;
		float number = 0;
		// The last word is read as an invariant-culture float; for example "axis Mouse X 2" gives
		// 2, and the words between give the axis name "Mouse X".
		bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (words.FirstOrDefault()) {
			case null:
				return "";
			// A guard that fails drops to default, so "wait -1" or "axis Vertical" answers with
			// the command list.
			case "axis" when words.Length > 2 && numbered:
				Input.axes[string.Join(" ", words[1..^1])] = number;
				return "";
			case "mouse" when words.Length == 2 && (words[1] == "down" || words[1] == "up"):
				// Only the left button, index 0, is driven.
				Input.mouseButtons[0] = words[1] == "down";
				return "";
			case "connect" when words.Length == 1:
				scene.detect.ConnectWifi();
				return "";
			case "pause" when words.Length == 1:
				scene.onPause.GoPause();
				return "";
			case "resume" when words.Length == 1:
				scene.onPause.unPaused();
				return "";
			case "scene" when words.Length > 1:
				// An unknown name leaves the current scene running and only logs to standard
				// error.
				scene.menu.goscene(string.Join(" ", words[1..]));
				return "";
			case "wait" when words.Length == 2 && numbered && number >= 0:
				// Engine.Play rounds the seconds to whole 0.02 s frames, so wait 1.2 plays 60
				// frames; the screen then shows the state after them.
				Engine.Play(number);
				return Screen();
			default:
				return "Unknown command: " + line.Trim() + ". " + commands;
		}
	}

	public static string Screen() {
		var scene = GameScene.current;
		var panels = new[] { scene.alert, scene.connectButton, scene.connectedPopup, scene.winPanel, scene.losePanel, scene.caughtPanel, scene.blood, scene.pausePanel };
		var lines = new List<string> {
			$"time {Time.time:F2} s | scene {SceneManager.loaded} | state {scene.manager.state}",
			$"timer {scene.timer.text} | {scene.progress.text} | bar {scene.bar.fillAmount:F2} | Wi-Fi {scene.status.text} | signal {scene.signal.overrideSprite?.name}",
			"showing: " + string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name)),
			$"player {scene.player.transform.position} heading {scene.player.transform.rotation.eulerAngles.y:F1} | camera {scene.view.transform.rotation.eulerAngles} | sky {RenderSettings.skybox.GetFloat("_Rotation"):F2}",
		};
		// A countdown is printed red only when its colour equals Color.red exactly; any other
		// colour prints as green.
		foreach (var hotspot in scene.hotspots)
			lines.Add($"{hotspot.name}: {(hotspot.active ? "up" : "down")}, {(hotspot.timeTextCounter.GetComponent<MeshRenderer>().material.color == Color.red ? "red" : "green")} {hotspot.timeTextCounter.text}, strength {hotspot.signalStrength}{(hotspot.connected ? ", connected" : "")}");
		var ghosts = new MonoBehaviour[] { scene.ghost1, scene.ghost2, scene.ghost3, scene.wanderer };
		// Only ghosts whose index is below messages.Length get a message, so the wanderer prints
		// its position alone.
		for (int i = 0; i < ghosts.Length; i++)
			lines.Add($"{ghosts[i].name} at {ghosts[i].transform.position}{(i < scene.messages.Length ? ": " + scene.messages[i].text : "")}");
		lines.Add("animations triggered: " + string.Join(", ", scene.player.GetComponent<Animator>().triggered));
		var sources = ghosts.Select(g => g.GetComponent<AudioSource>()).Prepend(scene.player.GetComponent<AudioSource>());
		// Sources still playing print as playing; one-shot clips of the player and all four ghosts
		// are counted by name, so two wails of ghost 3 give "ghost 3 wail played 2x".
		lines.Add("sounds: " + string.Join(", ", sources.Where(s => s.isPlaying).Select(s => s.clip.name + " playing")
			.Concat(sources.SelectMany(s => s.playedOnce).GroupBy(c => c.name).Select(g => g.Key + " played " + g.Count() + "x"))));
		return string.Join("\n", lines);
	}
}
