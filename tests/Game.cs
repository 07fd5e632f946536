// Test helper: a new run of the program (the engine, the game's static state and the scene, as at a start).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	public static string prefs;
	static Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	// the game's static state as the program first had it; arrays and lists are copied
	static Game()
	{
		// Only these types are reset; static fields of any other type carry over from test to
		// test.
		foreach (Type t in new[] { typeof(GameStatus), typeof(AvatarBank), typeof(AIBank), typeof(AIPack), typeof(SentenceBank), typeof(MyMathf) })
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsLiteral) initial[f] = copy(f.GetValue(null));
	}

	static object copy(object value)
	{
		// The copies are shallow: elements are shared, so changes made inside them outlive a
		// reset.
		if (value is Array a) return a.Clone();
		// The list type needs a constructor that takes a collection, or this throws.
		if (value is IList list) return Activator.CreateInstance(value.GetType(), list);
		return value;
	}

	public static Host start(bool samePrefs = false, string dataPath = null)
	{
		Engine.Reset();
		// Copied again, so a test never changes the snapshot itself.
		foreach (KeyValuePair<FieldInfo, object> f in initial) f.Key.SetValue(null, copy(f.Value));
		// samePrefs reuses the last file, so this start sees what the previous run saved.
		if (!samePrefs) prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs.json");
		PlayerPrefs.Path = prefs;
		Application.dataPath = dataPath ?? AppContext.BaseDirectory.TrimEnd('/');
		Host host = new Host(false);
		// About three frames, so the Start methods have run before the first command.
		host.wait(0.1f);
		return host;
	}

	// frames until the state is reached, at most the given game seconds
	public static void waitFor(Host host, sceneState state, float seconds = 120)
	{
		for (float t = 0; t < seconds && GameStatus.currentSceneState != state; t += Host.FrameTime) host.frame();
		Assert.Equal(state, GameStatus.currentSceneState);
	}

	// a board of the given cells, 1-based (column, row), for the robot to think about
	public static void board(params int[] cells)
	{
		for (int x = 1; x <= GameStatus.currentBoardSize; x++)
			for (int y = 1; y <= GameStatus.currentBoardSize; y++) GameStatus.mainMatrix.matrix[x - 1, y - 1] = 0;
		// Cells come in (column, row) pairs; an odd count throws IndexOutOfRangeException.
		for (int i = 0; i < cells.Length; i += 2) GameStatus.mainMatrix.matrix[cells[i] - 1, cells[i + 1] - 1] = 1;
		// Rebuilds the groups, which would otherwise still describe the old cells.
		GameStatus.mainMatrix.regenerateChildMatrixTotal();
	}

	public static int pieces()
	{
		int n = 0;
		foreach (int c in GameStatus.mainMatrix.matrix) if (c > 0) n++;
		return n;
	}
}
