// Stand-in for the Unity engine, not the engine: application paths, resources, JSON, scenes and WWW requests.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text.Json;
using UnityEngine.Networking;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application
	{
		internal static string persistent;

		// The game's Assets folder, copied beside the built program.
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Assets"); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		public static string persistentDataPath
		{
			get { return Directory.CreateDirectory(persistent ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), identifier)).FullName; }
		}

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static string identifier { get { return "com.example.puzzle"; } }

		// No browser here: the address is logged and kept.
		public static string openedURL { get; internal set; }

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
			openedURL = url;
		}
	}

	public static class Resources
	{
		// The file Assets/Resources/path.* as a T named after it, or null.
		public static T Load<T>(string path) where T : Object
		{
			var full = Path.Combine(Application.dataPath, "Resources", path);
			var folder = Path.GetDirectoryName(full);
			if (!Directory.Exists(folder) || !Directory.EnumerateFiles(folder, Path.GetFileName(full) + ".*").Any()) return null;
			var o = Activator.CreateInstance<T>();
			o.name = Path.GetFileName(full);
			return o;
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
	}

	// A real HTTP request, made when it is created; a coroutine that yields it goes on in the next frame.
	public class WWW
	{
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			try
			{
				using (var client = new HttpClient())
				using (var response = client.Send(new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = form == null ? null : form.content }))
				{
					text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				text = "";
				error = e.Message;
			}
		}
	}
}

namespace UnityEngine.Networking
{
	public class WWWForm
	{
		internal readonly MultipartFormDataContent content = new MultipartFormDataContent();

		public void AddField(string fieldName, string value) { content.Add(new StringContent(value), fieldName); }

		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			var part = new ByteArrayContent(contents);
			part.Headers.ContentType = new MediaTypeHeaderValue(mimeType);
			content.Add(part, fieldName, fileName);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		static string active = "";

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		// The host builds a scene's objects itself; loading one ends every object not kept by DontDestroyOnLoad.
		public static void LoadScene(string sceneName)
		{
			active = sceneName;
			foreach (var g in GameObject.all.Where(g => g.InScene && !g.transform.root.gameObject.kept).ToList())
				Object.Destroy(g);
		}
	}
}
