// The engine's part for the level-editor scene and no more: it builds the scene's objects as the scene
// would hold them, then plays a short session of input frames through the engine stand-in's frame loop.
// The screen is 800x600 pixels and the camera shows 8x6 world units, so a pixel is a hundredth of a unit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main()
	{
		EngineHost.ScreenSize(800, 600);
		SceneManager.LoadScene("LevelEditor");

		var camera = Make("Main Camera", "MainCamera", 4, 3, typeof(Camera), typeof(CameraMovementArea));
		camera.GetComponent<Camera>().orthographicSize = 3;
		camera.GetComponent<CameraMovementArea>().points = new float[] { -10, 20, -10, 20 };
		var zoom = camera.AddComponent<CameraZoom>();
		zoom.cameraCurrentZoom = 3;
		zoom.cameraZoomMin = 2;
		zoom.cameraZoomMax = 6;
		zoom.ZoomSpeed = 5;
		Make("GameManager", "Untagged", 0, 0, typeof(GameManager));

		var box = EngineHost.Prefab(new GameObject("#0"));
		box.tag = "Removable";
		box.AddComponent<SpriteRenderer>();
		box.AddComponent<BoxCollider2D>();
		box.AddComponent<Rigidbody2D>().simulated = false;

		var cancelButton = Make("Cancel", "Untagged", 7, 5, typeof(SpriteRenderer), typeof(BoxCollider2D));
		var building = Make("BuildingManager", "Untagged", 0, 0, typeof(BuildingManager)).GetComponent<BuildingManager>();
		building.CancelBtn = cancelButton.GetComponent<SpriteRenderer>();
		building.CancelBtnHighlight = new Color(1, 0.5f, 0, 1);
		building.ObjectsList = new[] { box };

		var item = Make("BoxItem", "InventoryItem", 1, 5, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(SelectObjBtn));
		item.GetComponent<SelectObjBtn>().LinkedObj = box;
		Make("StartButton", "Untagged", 7, 1, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(StartBtn));
		var player = Make("#1", "Player", 1, 1, typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(Player));
		player.AddComponent<Rigidbody2D>().simulated = false;
		Make("#2", "Exit", 6, 3, typeof(BoxCollider2D), typeof(Exit));
		Make("Star", "Untagged", 4, 4, typeof(BoxCollider2D), typeof(Animator), typeof(AudioSource), typeof(StarPickup), typeof(StarRotation));
		Frame();

		Console.WriteLine("> click the inventory item");
		MouseAt(1, 5);
		EngineHost.Press();
		Frame();
		EngineHost.Release();
		Frame();
		Console.WriteLine("selected: " + building.SelectedObject.name + ", item colour " + Show(item.GetComponent<SpriteRenderer>().color));

		Console.WriteLine("> drag a copy from (3, 2) to (3.5, 2.5) and let go");
		Drag(3, 2, 3.5f, 2.5f, building);
		foreach (var placed in GameObject.FindGameObjectsWithTag("Removable"))
			Console.WriteLine("placed: " + placed.name + " at " + placed.transform.position + ", alpha " + placed.GetComponent<SpriteRenderer>().color.a);

		Console.WriteLine("> drag a copy from (2, 3) onto the Cancel area at (7, 5) and let go");
		Drag(2, 3, 7, 5, building);
		Console.WriteLine("copies left: " + GameObject.FindGameObjectsWithTag("Removable").Length);

		Console.WriteLine("> press Start");
		MouseAt(7, 1);
		EngineHost.Press();
		Frame();
		EngineHost.Release();
		Frame();
		Console.WriteLine("build mode ended: " + !building.enabled + "; player simulated: " + player.GetComponent<Rigidbody2D>().simulated);
	}

	static void Drag(float fromX, float fromY, float toX, float toY, BuildingManager building)
	{
		MouseAt(fromX, fromY);
		EngineHost.Press();
		Frame();
		MouseAt(toX, toY);
		Frame();
		Frame();
		var held = GameObject.FindGameObjectsWithTag("Removable").Last();
		Console.WriteLine("holding " + held.name + " at " + held.transform.position + ", colour " + Show(held.GetComponent<SpriteRenderer>().color) + ", Cancel button " + Show(building.CancelBtn.color));
		EngineHost.Release();
		Frame();
	}

	static GameObject Make(string name, string tag, float x, float y, params Type[] components)
	{
		var g = new GameObject(name, components);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	static string Show(Color c) { return string.Format("({0}, {1}, {2}, {3})", c.r, c.g, c.b, c.a); }

	static void MouseAt(float x, float y) { EngineHost.MouseAt(x * 100, y * 100); }

	static void Frame() { EngineHost.Frame(1 / 60f); }
}
