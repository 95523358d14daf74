using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Lanbenex;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test runs on the one stand-in engine, with its saves in a fresh folder of its own.
public abstract class GameTest : IDisposable
{
	public static readonly string DataDir = NewDataDir();

	[ModuleInitializer]
	internal static void Init()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Environment.SetEnvironmentVariable("GAME_TIME_URL", null);
	}

	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Engine.Reset();
	}

	// A save of its own. GameController reads its saves once a run: in the shared folder, as the tests expect.
	protected static string NewSave()
	{
		RuntimeHelpers.RunClassConstructor(typeof(GameController).TypeHandle);
		string dir = NewDataDir();
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
		return dir;
	}

	// A restart on the same save: a copy of its folder is read from disk, not from memory.
	protected static void CopySave()
	{
		string restarted = NewDataDir();
		foreach (string file in Directory.GetFiles(Environment.GetEnvironmentVariable("GAME_DATA_DIR"))) File.Copy(file, Path.Combine(restarted, Path.GetFileName(file)));
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", restarted);
	}

	// The start as the host does it: Initialize loads the scene "UI", whose content is the UI prefab.
	protected static void Boot()
	{
		Engine.SceneLoader = Scenes.Load;
		new GameObject("Initialize").AddComponent<Initialize>();
		Engine.Run(1f);
	}

	protected static GameObject Find(string path) { return UIController.Instance.transform.Find(path).gameObject; }
	protected static string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
	// What a label shows: null while it is hidden.
	protected static string Shown(string path) { return Find(path).activeInHierarchy ? Text(path) : null; }
	protected static MonoState<UIController> Screen { get { return UIController.Instance.StateMachine.currentState; } }

	protected static void Tap(string path, float seconds = 1f, int times = 1)
	{
		for (int i = 0; i < times; i++)
		{
			UICamera.Tap(Find(path));
			Engine.Run(seconds);
		}
	}

	// The open message's buttons, pressed as their onClick does.
	protected static void AlertOK()
	{
		UIMessage.Instance.OnAlertOKButtonClicked();
		Engine.Run(1f);
	}

	protected static void Answer(bool ok = true)
	{
		if (ok) UIMessage.Instance.OnConform(); else UIMessage.Instance.OnCancel();
		Engine.Run(1f);
	}

	protected static string Log(Action action)
	{
		TextWriter stdout = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { action(); } finally { Console.SetOut(stdout); }
		return log.ToString();
	}

	protected static int Stock(string id) { return ItemsDataBase.Instance.GetItem(id).ItemsStock; }

	protected static List<GameMapModel> AllMaps()
	{
		GameMapDataBase db = GameMapDataBase.Instance;
		return db.chapterMaps.Values.Concat(db.infinityChapterMaps.Values).SelectMany(l => l).ToList();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Engine.Reset();
	}
}
