/*
 * Tests for uploading, downloading and playing community levels against a server run in-process
 * from the LevelServer assembly. The static constructor starts that server once for the class and
 * routes HTTP through it, so the game's WWW requests and Get both land there. The server answers
 * from the shared data folder, so tests put levels there directly and read uploads back with Get.
 * A level is text with one line per object, written as a name, a $ and a position.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Runs against the level-server stand-in, started once on a free loopback port; the game's own
/// addresses reach it through the process's HTTP proxy setting.
/// </summary>
public class CommunityLevelTests : EngineTest
{
	static readonly string data = Directory.CreateTempSubdirectory().FullName;

	static CommunityLevelTests()
	{
		// Binding port 0 lets the system choose a free port, which is read and then released for
		// the server to take.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		var args = new[] { "--urls", address, "--Data", data };
		var server = Assembly.Load("LevelServer").EntryPoint;
		new Thread(() => server.Invoke(null, new object[] { args })) { IsBackground = true }.Start();
		HttpClient.DefaultProxy = new WebProxy(address);
		// Polls up to 100 times, 100 ms apart, until the list request succeeds or fails with 404;
		// either result shows the server is answering.
		for (int i = 0; i < 100 && Get("LevelsList.txt").error is string e && !e.StartsWith("404"); i++)
			Thread.Sleep(100);
	}

	static WWW Get(string name) { return new WWW("http://levels.example/Scripts/Levels/" + name); }

	static GameObject Tagged(string name, string tag, float x, float y)
	{
		var g = Make(name, x, y);
		g.tag = tag;
		return g;
	}

	// A building manager whose ObjectsList holds prefabs #0 and #1, and a level saver.
	static LevelSaver LevelScene()
	{
		var prefabs = new[] { EngineHost.Prefab(new GameObject("#0")), EngineHost.Prefab(new GameObject("#1")) };
		Make("BuildingManager", 0, 0, typeof(BuildingManager)).GetComponent<BuildingManager>().ObjectsList = prefabs;
		return Make("LevelSaver", 0, 0, typeof(LevelSaver)).GetComponent<LevelSaver>();
	}

	[Fact]
	public void UploadSendsTheLevelOnlyWithPlayerExitAndFilledFields()
	{
		MessageBoxes();
		Make("Background", 0, 0, typeof(SpriteRenderer));
		Make("LevelSaver", 0, 0, typeof(LevelSaver));
		Tagged("#0", "Removable", 1.5f, 2);
		Tagged("#1", "Player", 0, 0);
		var exit = Tagged("#2", "Exit", 8, 1);
		Tagged("#3", "UsesGravity", 3, 3);
		Tagged("#4", "Metallic", 4, -1);
		var panel = Make("UploadPanel", 0, 0);
		var upload = Make("Upload", 0, 0, typeof(Button), typeof(UploadBtn));
		upload.transform.parent = panel.transform;
		new GameObject("Label", typeof(Text)).transform.parent = upload.transform;
		var author = Make("Author", 0, 0, typeof(InputField)).GetComponent<InputField>();
		var levelName = Make("Name", 0, 0, typeof(InputField)).GetComponent<InputField>();
		upload.GetComponent<UploadBtn>().authorField = author;
		upload.GetComponent<UploadBtn>().lvlNameField = levelName;
		Frames(1);
		author.text = "Ann";
		// A name made only of spaces counts as unfilled.
		levelName.text = "  ";
		upload.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("You have to fill level name & author fields in order to publish your level!", Messages().Last());
		levelName.text = "Uploaded1";
		// Without an active exit the level is refused, and a frame later the server still has no
		// Uploaded1.
		exit.SetActive(false);
		upload.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("You have to add a player and an exit in order to publish your level!", Messages().Last());
		Frames(1);
		Assert.NotNull(Get("Uploaded1").error);

		exit.SetActive(true);
		panel.SetActive(true);
		upload.GetComponent<Button>().onClick.Invoke();
		Frames(1);
		// Each tagged object becomes one name$position line, while the untagged Background is left
		// out. On success the button's label changes to Uploaded.
		Assert.Equal("#0$(1.5, 2, 0)\n#1$(0, 0, 0)\n#2$(8, 1, 0)\n#3$(3, 3, 0)\n#4$(4, -1, 0)\n", Get("Uploaded1").text);
		Assert.Equal("Uploaded", upload.GetComponentInChildren<Text>().text);
	}

	[Fact]
	public void DownloadBuildsTheLevelFromObjectsList()
	{
		var saver = LevelScene();
		File.WriteAllText(Path.Combine(data, "Castle"), "#1$(3, 4, 0)\n#0$(1.5, -2, 1)\n");
		// A missing level logs a 404 error and spawns nothing.
		Assert.Contains("Error: 404", Log(() =>
		{
			saver.Download("NoSuchLevel");
			Frames(1);
		}));
		Assert.DoesNotContain(GameObject.FindObjectsOfType<Transform>(), t => t.name.EndsWith("(Clone)"));

		// On a device whose language writes "1,5", the file's "1.5" still reads as 1.5.
		var culture = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		culture.NumberFormat.NumberDecimalSeparator = ",";
		// With . as the group separator, a culture-dependent parse would read "1.5" as 15, so the
		// test separates that from invariant parsing.
		culture.NumberFormat.NumberGroupSeparator = ".";
		var before = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = culture;
		try
		{
			saver.Download("Castle");
			Frames(1);
		}
		finally { CultureInfo.CurrentCulture = before; }
		Assert.Equal(new Vector3(3, 4, 0), GameObject.Find("#1(Clone)").transform.position);
		Assert.Equal(new Vector3(1.5f, -2, 1), GameObject.Find("#0(Clone)").transform.position);
	}

	[Fact]
	public void CommunityLevelsArePlayedInTurnFromTheList()
	{
		var saver = LevelScene();
		File.WriteAllText(Path.Combine(data, "LevelsList.txt"), "First\nSecond\n");
		File.WriteAllText(Path.Combine(data, "First"), "#0$(1, 1, 0)\n");
		saver.InitializeLevelsList();
		// The list arrives over one frame. It is unfinished right after the call and finished
		// after one frame, and the trailing newline adds no empty name.
		Assert.False(saver.ListDownloadFinished);
		Frames(1);
		Assert.True(saver.ListDownloadFinished);
		Assert.Equal(new[] { "First", "Second" }, saver.GetLevelsList());

		SceneManager.LoadScene("CommunityLevel");
		saver = LevelScene();
		ZPlayerPrefs.SetInt("CurrentCommunityLevelIndex", 0);
		var loader = Make("Loader", 0, 0, typeof(LevelSelector), typeof(LoadLevelAtStart)).GetComponent<LoadLevelAtStart>();
		loader.LvlSelector = loader.GetComponent<LevelSelector>();
		// Two frames fetch and build First, the level at index 0.
		Frames(2);
		Assert.True(GameObject.Find("#0(Clone)"));
		// LoadNext stores index 1 and reloads CommunityLevel, which destroys the old scene's
		// saver. Called again after the last name, it moves to the CommunityLevels scene.
		loader.LoadNext();
		Assert.Equal(1, ZPlayerPrefs.GetInt("CurrentCommunityLevelIndex"));
		Assert.Equal("CommunityLevel", SceneManager.GetActiveScene().name);
		Assert.False(saver);
		loader.LoadNext();
		Assert.Equal("CommunityLevels", SceneManager.GetActiveScene().name);
	}
}
