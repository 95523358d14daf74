using System;
using System.IO;
using System.Runtime.CompilerServices;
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

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
		Engine.Reset();
	}
}
