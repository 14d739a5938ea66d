// One short test a job of shared/JOBS.md, then the rules that the jobs rest on, each played through
// the example's scene with its typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests {
	readonly GameScene scene;

	/// <summary>
	/// xUnit makes a new instance for each test, so this resets the static Input state and reloads
	/// the scene, whose build clears Engine objects and routines; Engine.frame is not reset, so
	/// Time.time carries on from test to test.
	/// </summary>
	public JobTests() {
		Input.axes.Clear();
		Input.mouseButtons[0] = false;
		Program.Start();
		scene = GameScene.current;
	}

	/// <summary>
	/// The text Program.Do answers with is dropped; the tests read scene state directly.
	/// </summary>
	static void Do(params string[] lines) {
		foreach (var line in lines) Program.Do(line);
	}

	Vector3 player => scene.player.transform.position;
	AudioSource footsteps => scene.player.GetComponent<AudioSource>();

	/// <summary>Walks to hotspot 1 (2 units short of it) and clicks connect.</summary>
	void Connect() => Do("axis Vertical 1", "wait 1.2", "axis Vertical 0", "connect", "wait 0.5");

	/// <summary>
	/// An angle's distance from 0 either way round, so 350 gives 10 and 10 gives 10.
	/// </summary>
	static float Tilt(float angle) => Math.Min(angle, 360 - angle);

	[Fact]
	public void WalkAndTurn() {
		// One second at Vertical 1 is expected to move the player 5 units, so walking speed is 5
		// units a second; half a second at Horizontal 1 turns 30 degrees.
		Do("axis Vertical 1", "wait 1");
		Assert.Equal(5, player.z, 2);
		Assert.Equal(0, player.y);
		Assert.True(footsteps.isPlaying);
		Assert.Equal(5, scene.player.GetComponent<Animator>().GetFloat("moveSpeed"), 2);
		Do("axis Vertical 0", "axis Horizontal 1", "wait 0.5");
		Assert.False(footsteps.isPlaying);
		Assert.Equal(30, scene.player.transform.rotation.eulerAngles.y, 1);
		Assert.Equal(5, player.z, 2);
		// Outside GAMEPLAY the player is expected to stay at z 5 although Vertical is 1.
		scene.manager.state = GameState.GAMEWIN;
		Do("axis Vertical 1", "wait 0.5");
		Assert.Equal(5, player.z, 2);
	}

	[Fact]
	public void LookAround() {
		// Mouse X 2 for half a second is expected to turn the camera 75 degrees and Mouse Y 1 to
		// tilt it past 300; once the button is released the yaw eases back to 0 within 5 s.
		Do("mouse down", "axis Mouse X 2", "wait 0.5");
		Assert.Equal(75, scene.view.transform.rotation.eulerAngles.y, 1);
		Do("axis Mouse Y 1", "wait 0.5");
		var angles = scene.view.transform.rotation.eulerAngles;
		Assert.True(angles.x > 300 && Tilt(angles.y) > 80, angles.ToString());
		Assert.Equal(0, Tilt(angles.z), 2);
		Do("mouse up", "wait 0.1");
		Assert.True(Tilt(scene.view.transform.rotation.eulerAngles.y) < Tilt(angles.y));
		Do("wait 5");
		Assert.Equal(0, Tilt(scene.view.transform.rotation.eulerAngles.y), 1);
	}

	[Fact]
	public void TurningSky() {
		scene.manager.GetComponent<rotasiLangit>().speedROtation = 2;
		Do("wait 1");
		// Expects _Rotation to equal Time.time times speedROtation.
		Assert.Equal(Time.time * 2, RenderSettings.skybox.GetFloat("_Rotation"), 3);
	}

	[Fact]
	public void HotspotsLiveAndDie() {
		var hotspot = scene.hotspots[0];
		hotspot.minSignalTime = hotspot.maxSignalTime = 0.5f;
		// The first wait lets Start run before both timers are overwritten with 2 s each.
		Do("wait 0.1");
		hotspot.currentActiveTime = 2;
		hotspot.currentDeadTime = 2;
		Do("wait 0.5");
		var color = hotspot.timeTextCounter.GetComponent<MeshRenderer>().material.color;
		// After 0.5 s of a 2 s life the countdown is expected to read 00:01, in green.
		Assert.Equal(("00:01", Color.green), (hotspot.timeTextCounter.text, color));
		// 0.6 s have been played since the reload, so 18 degrees means 30 degrees a second.
		Assert.Equal(18, hotspot.transform.rotation.eulerAngles.y, 1);
		// One more icon than the signal strength is expected to show, at most all 4.
		Assert.Equal(Math.Min(hotspot.signalStrength + 1, 4), hotspot.wifiIcons.Count(i => i.activeSelf));
		Do("wait 1.5");
		color = hotspot.timeTextCounter.GetComponent<MeshRenderer>().material.color;
		// 1.5 s later the life has run out: the hotspot is down and its 2 s dead time counts in
		// red.
		Assert.Equal((false, "00:01", Color.red), (hotspot.active, hotspot.timeTextCounter.text, color));
		Do("wait 2");
		Assert.True(hotspot.active);
		Assert.Equal(Color.green, hotspot.wifiIcons[0].GetComponent<MeshRenderer>().material.color);
		Connect();
		Do("wait 0.5");
		Assert.Same(hotspot.sinyal[hotspot.signalStrength], scene.signal.overrideSprite);
	}

	[Fact]
	public void FindAndConnect() {
		// 1.2 s at 5 units a second stops the player at z 6, 2 units from hotspot 1 at z 8 and
		// inside its 3-unit reach.
		Do("axis Vertical 1", "wait 1.2", "axis Vertical 0", "wait 0.1");
		Assert.True(scene.alert.activeSelf && scene.connectButton.activeSelf);
		Do("connect", "wait 0.2");
		// The popup is expected to appear after 0.2 s but by 0.4 s from the click, and to be gone
		// 1.2 s later.
		Assert.False(scene.connectedPopup.activeSelf);
		Do("wait 0.2");
		Assert.True(scene.connectedPopup.activeSelf && scene.hotspots[0].connected);
		Assert.Equal("Connected", scene.status.text);
		Do("wait 1.2");
		Assert.False(scene.connectedPopup.activeSelf);
		// Ending the hotspot's life while connected is expected to disconnect and hide the alert
		// and the button.
		scene.hotspots[0].currentActiveTime = 0;
		Do("wait 0.1");
		Assert.Equal("Disconnected", scene.status.text);
		Assert.False(scene.hotspots[0].connected || scene.alert.activeSelf || scene.connectButton.activeSelf);
	}

	[Fact]
	public void DownloadAndWin() {
		scene.hotspots[0].minSignalTime = scene.hotspots[0].maxSignalTime = 100;
		Do("wait 0.1");
		scene.hotspots[0].signalStrength = 4;
		Connect();
		float before = scene.manager.downloadCounter;
		Do("wait 1");
		// One second connected at strength 4 is expected to add about 8 bytes, with the bar
		// showing the counter over the goal of 100.
		Assert.Equal(8, scene.manager.downloadCounter - before, 1);
		Assert.Equal(scene.manager.downloadCounter.ToString("F2") + " b of 100.00 b downloaded", scene.progress.text);
		Assert.Equal(scene.manager.downloadCounter / 100, scene.bar.fillAmount, 3);
		// A goal 1 byte above the counter lets the next frames pass it and win.
		scene.manager.downloadGoal = scene.manager.downloadCounter + 1;
		Do("wait 0.2");
		Assert.Equal(GameState.GAMEWIN, scene.manager.state);
		Assert.Equal(new[] { "win" }, scene.player.GetComponent<Animator>().triggered);
		// The win panel is expected after more than 2.7 s but by 3.3 s from the goal being set.
		Do("wait 2.5");
		Assert.False(scene.winPanel.activeSelf);
		Do("wait 0.6");
		Assert.True(scene.winPanel.activeSelf);
	}

	[Fact]
	public void TimeLimit() {
		// With a 2 s limit the timer reads 00:01 at 0.5 s, and the game is lost by 2.1 s.
		scene.manager.timeLimit = 2;
		Do("wait 0.5");
		Assert.Equal("00:01", scene.timer.text);
		Assert.False(scene.losePanel.activeSelf);
		Do("wait 1.6");
		Assert.Equal(GameState.GAMEOVER, scene.manager.state);
		Assert.Equal(new[] { "death" }, scene.player.GetComponent<Animator>().triggered);
		Assert.True(scene.losePanel.activeSelf);
	}

	[Fact]
	public void GhostsHunt() {
		var ghost = scene.ghost3;
		// 2.8 s backward puts the player at z -14, 6 units from ghost 3's home at z -20; time 100
		// is expected to start the hunt.
		Do("axis Vertical -1", "wait 2.8", "axis Vertical 0");
		ghost.time = 100;
		Do("wait 1.2");
		Assert.Equal("satan follow you", scene.messages[2].text);
		Assert.True(ghost.transform.position.z > -18);
		Assert.Single(ghost.GetComponent<AudioSource>().playedOnce);
		// 2.5 s forward takes the player to z -1.5; the ghost is expected to give up, walk back to
		// -20 within 4 s and fall asleep there.
		Do("axis Vertical 1", "wait 2.5");
		Assert.Equal("you safe bruh", scene.messages[2].text);
		Assert.True(ghost.time > 50, "the wake timer resets only near home");
		Do("axis Vertical 0", "wait 4");
		Assert.Equal(-20, ghost.transform.position.z, 2);
		Assert.True(ghost.time < ghost.timepocongsadar, "asleep again at home");
	}

	[Fact]
	public void WanderingGhostHuntsWithinTenUnits() {
		// 4.3 s forward puts the player at z 21.5, 8.5 units from the wanderer at z 30.
		Do("axis Vertical 1", "wait 4.3", "axis Vertical 0");
		scene.wanderer.time = 100;
		Do("wait 1");
		Assert.True(scene.wanderer.transform.position.z < 29, "chases once the player is within 10");
	}

	[Fact]
	public void Caught() {
		// 4 s backward reaches z -20, ghost 3's home, where the player is expected to be caught.
		Do("axis Vertical -1", "wait 4");
		var caughtAt = player;
		Assert.Equal(GameState.GAMEOVER, scene.manager.state);
		Assert.Equal(new[] { "death" }, scene.player.GetComponent<Animator>().triggered);
		Assert.False(footsteps.isPlaying);
		Assert.Equal("death", footsteps.playedOnce.Single().name);
		Assert.True(scene.ghost1.backtoasal && scene.ghost2.backtoasal && scene.ghost3.backtoasal);
		Assert.True(scene.blood.activeSelf);
		Assert.Equal("Disconnected", scene.status.text);
		Assert.False(scene.caughtPanel.activeSelf);
		// The caught panel shows only after more than 0 s but by 4 s from the catch, and the
		// player stays put although Vertical is still -1.
		Do("wait 4");
		Assert.True(scene.caughtPanel.activeSelf);
		Assert.Equal(caughtAt, player);
	}

	[Fact]
	public void Pause() {
		// Half a second of walking gives z 2.5; the pause is expected to freeze the player, the
		// ghost timers and the countdown until resume.
		Do("axis Vertical 1", "wait 0.5", "pause", "wait 1");
		Assert.True(scene.pausePanel.activeSelf);
		Assert.Equal(2.5f, player.z, 2);
		var before = (scene.ghost1.time, scene.timer.text, player);
		Do("wait 1");
		Assert.Equal(before, (scene.ghost1.time, scene.timer.text, player));
		Do("resume", "wait 0.5");
		Assert.False(scene.pausePanel.activeSelf);
		Assert.Equal(5, player.z, 2);
		Assert.True(scene.ghost1.time > before.time);
	}

	[Fact]
	public void ChangeScene() {
		Do("axis Vertical 1", "wait 1", "axis Vertical 0");
		var error = new StringWriter();
		// Standard error is captured to read the SceneManager message, then pointed back at the
		// console.
		Console.SetError(error);
		Do("scene Nowhere");
		Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
		Assert.Same(scene, GameScene.current);
		Assert.Contains("'Nowhere' could not be loaded", error.ToString());
		Do("scene Game", "wait 0.1");
		Assert.NotSame(scene, GameScene.current);
		// The fresh scene starts its player at the origin.
		Assert.Equal(Vector3.zero, GameScene.current.player.transform.position);
	}

	[Fact]
	public void WinNeedsTheDownloadToPassTheGoal() {
		Do("wait 0.1");
		// A counter equal to the goal is expected not to win; 0.01 more does.
		scene.manager.downloadCounter = scene.manager.downloadGoal;
		Do("wait 0.1");
		Assert.Equal(GameState.GAMEPLAY, scene.manager.state);
		scene.manager.downloadCounter += 0.01f;
		Do("wait 0.1");
		Assert.Equal(GameState.GAMEWIN, scene.manager.state);
	}

	[Fact]
	public void OnlyTheFirstHotspotInRangeConnects() {
		// Hotspot 2 is moved next to hotspot 1 and switched on; only hotspot 1 is expected to end
		// up connected.
		scene.hotspots[1].transform.position = new Vector3(0, 0, 9);
		scene.hotspots[1].active = true;
		Connect();
		Assert.Equal(new[] { true, false, false }, scene.hotspots.Select(h => h.connected));
	}

	[Fact]
	public void AnotherClickConnectsNothingUntilThePlayerLeaves() {
		Connect();
		Do("wait 1.5");
		Do("connect", "wait 0.5");
		Assert.False(scene.connectedPopup.activeSelf);
		// Backing off for 1 s takes the player to z 1, 7 units from hotspot 1 and out of reach;
		// walking back re-enters, so a new click connects.
		Do("axis Vertical -1", "wait 1", "axis Vertical 1", "wait 1", "axis Vertical 0", "connect", "wait 0.5");
		Assert.True(scene.connectedPopup.activeSelf);
	}

	[Fact]
	public void GhostWailsAtMostEveryFiveSecondsAndCatchesOnlyInGameplay() {
		// In GAMEWIN the woken ghost is expected to reach the player and wail once in 4.5 s, a
		// second time only after 5 s, and never show blood.
		Do("axis Vertical -1", "wait 2.8", "axis Vertical 0");
		scene.ghost3.time = 100;
		scene.manager.state = GameState.GAMEWIN;
		Do("wait 4.5");
		Assert.Single(scene.ghost3.GetComponent<AudioSource>().playedOnce);
		Assert.True(Vector3.Distance(player, scene.ghost3.transform.position) < 1);
		Do("wait 1");
		Assert.Equal(2, scene.ghost3.GetComponent<AudioSource>().playedOnce.Count);
		Assert.False(scene.blood.activeSelf);
	}
}
