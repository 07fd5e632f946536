// The engine host's part: runs the frames, turns typed commands into input, and shows the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>
	/// Each frame moves game time on by a thirtieth of a second; with realTime, frame also sleeps
	/// 33 ms to roughly keep that pace.
	/// </summary>
	public const float FrameTime = 1f / 30;
	public Scene scene = new Scene();
	public bool realTime;
	/// <summary>
	/// How many bullets and log lines screen has printed already, so each call adds only the new
	/// ones.
	/// </summary>
	int bulletsShown, logShown;

	public Host(bool realTime) { this.realTime = realTime; }

	public void frame()
	{
		Engine.Frame(FrameTime);
		if (realTime) Thread.Sleep(33);
	}

	public void wait(float seconds)
	{
		// wait 1 runs about 30 frames; it stops early once Quit has been called.
		for (float t = 0; t < seconds && !Application.quitRequested; t += FrameTime) frame();
	}

	void mouse(float x, float y, bool held)
	{
		Input.mousePosition = new Vector3(x, y);
		Input.mouseHeld = held;
		frame();
	}

	// the middle of a board cell, counted from 1 at the bottom left
	static float cell(string n) { return 40 + (int.Parse(n) - 0.5f) * GameStatus.chessSize; }

	static float number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public string run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (w.Length > 0 ? w[0] : "")
			{
				case "click": mouse(number(w[1]), number(w[2]), true); mouse(number(w[1]), number(w[2]), false); break;
				case "drag":
					// The mouse is held at the start cell, then held at the end cell, then
					// released there, which takes three frames. Cell 1 maps to 40 + 0.5 ×
					// chessSize.
					mouse(cell(w[1]), cell(w[2]), true);
					mouse(cell(w[3]), cell(w[4]), true);
					mouse(cell(w[3]), cell(w[4]), false);
					break;
				// An unknown key name makes Enum.Parse throw ArgumentException, which the catch
				// below answers as a bad command.
				case "key": Input.keysReleased.Add(Enum.Parse<KeyCode>(w[1])); frame(); break;
				// Without a second word the method gets no arguments; a count mismatch throws
				// TargetParameterCountException.
				case "button": button(w[1], w.Length > 2 ? new object[] { int.Parse(w[2]) } : null); frame(); break;
				case "wait": wait(number(w[1])); break;
				case "quit": Application.Quit(); break;
				// An empty line or an unknown word gives this help and runs no frame.
				default: return "commands: click X Y | drag C1 R1 C2 R2 | key NAME | button NAME [ARG] | wait SECONDS | quit";
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is TargetParameterCountException)
		{
			// Exceptions other than these pass on to the caller.
			return "bad command: " + line;
		}
		return screen();
	}

	void button(string name, object[] args)
	{
		// btnManager is searched first, so a method found on both managers runs only there.
		foreach (MonoBehaviour target in new MonoBehaviour[] { scene.btnManager, scene.lanManager })
		{
			MethodInfo m = target.GetType().GetMethod(name);
			if (m == null) continue;
			// An exception inside the called method is only logged; the command still succeeds.
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
			return;
		}
		throw new ArgumentException(name);
	}

	public string screen()
	{
		StringBuilder sb = new StringBuilder();
		sceneState state = GameStatus.currentSceneState;
		sb.AppendLine("[" + state + "] board size " + GameStatus.userSetBoardSize + ", hero " + AvatarBank.faceId);
		bool matchOn = state == sceneState.localPVP || state == sceneState.localPVE || state == sceneState.localCVC || state == sceneState.lanGame
			|| state == sceneState.finalConclusion || state == sceneState.robotFinalFeelingWords || state == sceneState.playerRunAway;
		if (matchOn && GameStatus.mainMatrix != null)
		{
			int n = GameStatus.currentBoardSize;
			// Row n prints first so that row 1 ends at the bottom, matching the cell numbers.
			for (int y = n; y >= 1; y--)
			{
				sb.Append(y + " |");
				for (int x = 1; x <= n; x++) sb.Append(GameStatus.mainMatrix.matrix[x - 1, y - 1] > 0 ? " o" : " .");
				sb.AppendLine();
			}
			sb.Append("   ");
			for (int x = 1; x <= n; x++) sb.Append(" " + x);
			sb.AppendLine();
			sb.AppendLine(GameStatus.hasDecidedTheWinner ? "winner: player " + GameStatus.winner : "turn: player " + (GameStatus.isPlayer1Turn ? 1 : 2));
		}
		// During a match the robot line shows unless the match is PVP; outside a match it shows
		// only in lostConnection.
		if (matchOn ? GameStatus.CurrentMatchType != GameMatchType.PVP : state == sceneState.lostConnection)
			sb.AppendLine("robot (" + GameStatus.currentAIEmotion + "): " + GameStatus.aiWords.Replace("\n", ""));
		foreach (GameObject go in Engine.Objects)
		{
			Canvas ca = go.GetComponent<Canvas>();
			if (ca == null || !ca.enabled) continue;
			List<string> parts = new List<string>();
			foreach (GameObject child in Engine.Objects)
			{
				// Only direct children of this canvas count, and those whose local x is more than
				// 640 to either side are skipped.
				if (child.transform.parent != go.transform || Math.Abs(child.GetComponent<RectTransform>().localPosition.x) > 640) continue;
				Text t = child.GetComponent<Text>();
				// A child without Text shows as [name] if its name ends in button; empty texts are
				// skipped.
				if (t == null && child.name.EndsWith("button")) parts.Add("[" + child.name + "]");
				else if (t != null && t.text != "") parts.Add(t.text.Replace("\n", ""));
			}
			sb.AppendLine("canvas " + go.name + ": " + string.Join(" | ", parts));
		}
		for (; bulletsShown < GameStatus.textBulletList.Count; bulletsShown++) sb.AppendLine("bullet: " + GameStatus.textBulletList[bulletsShown].text);
		for (; logShown < Engine.log.Count; logShown++) sb.AppendLine("log: " + Engine.log[logShown]);
		return sb.ToString();
	}
}
