// The host: the one program that starts the game on the engine stand-in. It does the engine's part and
// no more: it builds the two scenes (Scenes.cs), runs frames at 30 a second, reads the player's input
// from standard input, a command a line, and prints a status line after each command.
//   tap NAME · fire · escape · touch X Y · drag DX DY · release · bomb · wait N · quit
// The save file is the option --save PATH, else the environment variable GAME_SAVE, else save.prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	const int FramesAfterCommand = 4;
	// The intro waits half a second before it listens; the host lets it run that long before reading input.
	const int FramesAtStart = 20;

	static Touch? s_Finger;

	static int Main(string[] args)
	{
		int i = Array.IndexOf(args, "--save");
		PlayerPrefs.path = i >= 0 && i + 1 < args.Length ? args[i + 1] : Environment.GetEnvironmentVariable("GAME_SAVE") ?? "save.prefs";
		// The same input plays the same game.
		UnityEngine.Random.InitState(1);
		StandIn.RegisterScene("intro", Scenes.BuildIntro);
		StandIn.RegisterScene("danmaku", Scenes.BuildGame);
		StandIn.LoadScene("intro");
		Frames(FramesAtStart);
		Console.WriteLine(Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] cmd = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (cmd.Length == 0 || cmd[0].StartsWith("#")) continue;
			if (cmd[0] == "quit") break;
			if (!Run(cmd)) Console.WriteLine("unknown command: " + line.Trim());
			Console.WriteLine(Status());
		}
		// The player leaves the game and the phone closes it.
		StandIn.SendApplicationMessage("OnApplicationPause", true);
		StandIn.SendApplicationMessage("OnApplicationQuit", null);
		Console.WriteLine("quit");
		return 0;
	}

	static bool Run(string[] cmd)
	{
		switch (cmd[0]) {
		case "wait":
			Frames(int.Parse(cmd[1]));
			return true;
		case "fire":
			Frame(null, new Vector3(1, 1, 0), true, false, false);
			Frame(null, new Vector3(1, 1, 0), false, true, false);
			break;
		case "escape":
			Frame(null, Input.mousePosition, false, false, true);
			break;
		case "tap":
			GameObject button = FindButton(cmd[1]);
			if (button == null) {
				Console.WriteLine("no button " + cmd[1]);
				return true;
			}
			Vector3 at = global::Main.uICamera.WorldToScreenPoint(button.transform.position);
			Frame(Tap(9, at, TouchPhase.Began), at, true, false, false);
			Frame(Tap(9, at, TouchPhase.Ended), at, false, true, false);
			break;
		case "touch":
			s_Finger = new Touch { fingerId = 0, position = new Vector2(Num(cmd[1]), Num(cmd[2])), phase = TouchPhase.Began };
			Frame(null, Input.mousePosition, false, false, false);
			break;
		case "drag":
			if (s_Finger == null) return true;
			Touch moved = s_Finger.Value;
			// A finger stays on the screen.
			moved.position = new Vector2(Mathf.Max(0, Mathf.Min(Screen.width - 1, moved.position.x + Num(cmd[1]))),
				Mathf.Max(0, Mathf.Min(Screen.height - 1, moved.position.y + Num(cmd[2]))));
			moved.phase = TouchPhase.Moved;
			s_Finger = moved;
			Frame(null, Input.mousePosition, false, false, false);
			break;
		case "release":
			if (s_Finger == null) return true;
			Touch up = s_Finger.Value;
			up.phase = TouchPhase.Ended;
			s_Finger = up;
			Frame(null, Input.mousePosition, false, false, false);
			s_Finger = null;
			break;
		case "bomb":
			SpriteEvent bomb = GameObject.Find("/GUIGroup2/Face/bombBTN").GetComponent<SpriteEvent>();
			bomb.transformRect();
			Vector2 c = bomb.touchFrame.center;
			Frame(Tap(8, c, TouchPhase.Began), Input.mousePosition, false, false, false);
			Frame(Tap(8, c, TouchPhase.Ended), Input.mousePosition, false, false, false);
			break;
		default:
			return false;
		}
		Frames(FramesAfterCommand);
		return true;
	}

	static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static Touch[] Tap(int finger, Vector2 at, TouchPhase phase) { return new[] { new Touch { fingerId = finger, position = at, phase = phase } }; }

	static void Frames(int n) { for (int i = 0; i < n; i++) Frame(null, Input.mousePosition, false, false, false); }

	// One frame with the held finger (if any) beside the given touches.
	static void Frame(Touch[] touches, Vector3 mouse, bool down, bool up, bool escape)
	{
		var all = new List<Touch>();
		if (s_Finger != null) all.Add(s_Finger.Value);
		if (touches != null) all.AddRange(touches);
		StandIn.SetInput(all.ToArray(), mouse, down, up, escape);
		StandIn.Step();
		if (s_Finger != null && s_Finger.Value.phase != TouchPhase.Ended) {
			Touch held = s_Finger.Value;
			held.phase = TouchPhase.Stationary;
			s_Finger = held;
		}
	}

	// The active button of that name, as a finger finds it on screen.
	static GameObject FindButton(string name)
	{
		GameObject ui = GameObject.Find("/GUIGroup2");
		if (ui == null) return null;
		return ui.GetComponentsInChildren<Collider>().Select(c => c.gameObject).FirstOrDefault(g => g.name == name);
	}

	// What a player sees: the visible panels and dialog, then the numbers.
	static string Status()
	{
		GameObject ui = GameObject.Find("/GUIGroup2");
		if (ui == null) return "intro" + (GameObject.Find("/MoveGUIGroup/FadeOut").activeInHierarchy ? " fading" : " playing");
		var panels = new List<string>();
		foreach (Transform t in ui.transform)
			if (t.gameObject.activeInHierarchy && t.name != "Dialog" && !t.name.StartsWith("Fade")) panels.Add(t.name);
		string dialog = GameObject.Find("/GUIGroup2/Dialog").activeInHierarchy ? global::Main.GetDialogMode().ToString() : "-";
		global::Main.TYPE type = Data.GetSelectType();
		string s = string.Format("panels={0} dialog={1} stage={2} continues={3} bombs={4} coins={5} honey={6} type={7} L{8}",
			string.Join(",", panels), dialog, Data.GetStageNumber() + 1, Data.GetContinueCount(), Data.GetBombCount(),
			Data.GetRetryTicketCount(), Data.GetHoneyCount(), type, (int)Data.GetTypeLevel(type) + 1);
		if (panels.Contains("Config"))
			s += string.Format(" bgm={0} se={1} vib={2} sleep={3} music-muted={4} se-muted={5}", Data.GetBgmEnable(), Data.GetSEEnable(),
				Data.GetVibrateEnable(), Data.GetScreenLockEnable(), MusicMuted(), SoundManager.muteSE);
		if (panels.Contains("Help"))
			s += " page=" + ((int)MainField("m_HelpPageIndex") + 1);
		if (panels.Contains("Score"))
			s += string.Format(" total-score={0} total-honey={1} total-down={2} total-bombs={3} total-deaths={4}", Data.GetTotalScore(),
				Data.GetTotalHoney(), Data.GetTotalShotDown(), Data.GetTotalBomb(), Data.GetTotalDead());
		if (panels.Contains("Shop")) s += " present=" + Data.IsDailyPresent();
		if (panels.Contains("Result"))
			s += " result=" + string.Join(",", new[] { "ScoreFont", "HoneyFont", "ShotDownFont", "BombFont", "DeadFont" }
				.Select(f => ui.transform.Find("Result/" + f + "/CountFont").GetComponent<exSpriteFont>().text));
		if (panels.Contains("Face"))
			s += string.Format(" score={0} got={1} down={2} enemies={3} boss={4} ship={5:F0},{6:F0}{8}{7}", global::Main.score, global::Main.honey,
				global::Main.killEnemys, global::Main.enemyCount, global::Main.bossHealthCountNow, Player.gPosition.x, Player.gPosition.y, (bool)MainField("gamePauseFlag") ? " paused" : "", Forts());
		return s;
	}

	// The woken forts of the map, standing or shot down.
	static string Forts()
	{
		if (global::Main.stageMap == null) return "";
		return " forts=" + string.Join(",", global::Main.stageMap.GetComponentsInChildren<FortScript>().Where(f => f.status || f.hitpoint <= 0)
			.Select(f => f.GetType().Name + (f.status ? ":up" : ":down")));
	}

	// What the game shows but keeps to itself: the help page, whether play is paused.
	static object MainField(string name) { return typeof(global::Main).GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null); }

	// Whether the music that plays is muted, as the sound manager set it.
	static string MusicMuted()
	{
		AudioSource playing = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(a => a.isPlaying && a.name.StartsWith("BGM"));
		return playing == null ? "none" : playing.mute.ToString();
	}
}
