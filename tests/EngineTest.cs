using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, a 100x100 screen and its own persistent data folder.
/// </summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string Folder = Directory.CreateTempSubdirectory().FullName;

	protected EngineTest()
	{
		EngineHost.Reset();
		EngineHost.PersistentDataPath = Folder;
		EngineHost.ScreenSize(100, 100);
	}

	public void Dispose()
	{
		EngineHost.Reset();
		Directory.Delete(Folder, true);
	}

	protected static GameObject Make(string name, float x, float y, params Type[] components)
	{
		var g = new GameObject(name, components);
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	// A main camera on which a screen pixel is one world unit at the same coordinates.
	protected static Camera MainCamera()
	{
		var g = Make("Main Camera", 50, 50, typeof(Camera));
		g.tag = "MainCamera";
		var camera = g.GetComponent<Camera>();
		camera.orthographicSize = 50;
		return camera;
	}

	protected static void Frames(int count, float seconds = 0.1f)
	{
		for (int i = 0; i < count; i++)
			EngineHost.Frame(seconds);
	}

	protected static void Click(float x, float y)
	{
		EngineHost.MouseAt(x, y);
		EngineHost.Press();
		EngineHost.Release();
		EngineHost.Frame(0.02f);
	}

	// A canvas and a MessageBox whose frame template holds a "MsgText" text and a button with a label.
	protected static GameObject MessageBoxes()
	{
		new GameObject("Canvas", typeof(Canvas));
		var frame = EngineHost.Prefab(new GameObject("Frame", typeof(RectTransform)));
		new GameObject("MsgText", typeof(Text)).transform.parent = frame.transform;
		var button = new GameObject("Button", typeof(Button));
		button.transform.parent = frame.transform;
		new GameObject("Label", typeof(Text)).transform.parent = button.transform;
		new GameObject("MessageBox", typeof(MessageBox)).GetComponent<MessageBox>().frame = frame;
		return frame;
	}

	// The messages of the boxes on the screen.
	protected static string[] Messages()
	{
		return GameObject.FindObjectsOfType<Text>().Where(t => t.name == "MsgText").Select(t => t.text).ToArray();
	}

	// What the scripts log while the action runs.
	protected static string Log(Action action)
	{
		var log = new StringWriter();
		var output = Console.Out;
		var error = Console.Error;
		Console.SetOut(log);
		Console.SetError(log);
		try { action(); }
		finally
		{
			Console.SetOut(output);
			Console.SetError(error);
		}
		return log.ToString();
	}
}
