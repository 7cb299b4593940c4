/*
 * Moves community levels to and from a web server using coroutines. Save gathers tagged scene
 * objects, turns them into text with Level.Serialize and posts the text as a form. Download
 * fetches a named level and rebuilds it with Level.Deserialize. InitializeLevelsList fetches the
 * newline-separated list of level names and appends them to LevelsList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class LevelSaver : MonoBehaviour {

	/// <summary>
	/// Poll this after InitializeLevelsList. It becomes true once the request ends, whether it
	/// succeeded or failed.
	/// </summary>
	public bool ListDownloadFinished;

	public List<string> LevelsList = new List<string>();

	public void InitializeLevelsList(){
		ListDownloadFinished = false;
		StartCoroutine(DownloadLevelsList());
	}

	public List<string> GetLevelsList(){
		return LevelsList;
	}

	public void Save(string name, string author){
		StartCoroutine(UploadLevel(name,author));
	}

	//Download the level from the server
	public void Download(){
		StartCoroutine(DownloadLevel("CommunityLevel"));
	}

	public void Download(string levelName){
		StartCoroutine(DownloadLevel(levelName));
	}

	IEnumerator UploadLevel(string name, string author){

		//Get needed objects
		List<GameObject> objs = new List<GameObject>();
		// Objects are gathered by tag, so only objects tagged Removable, Player, Exit, UsesGravity
		// or Metallic are saved.
		objs.AddRange(GameObject.FindGameObjectsWithTag("Removable"));
        objs.Add(GameObject.FindWithTag("Player"));
        objs.Add(GameObject.FindWithTag("Exit"));
        objs.AddRange(GameObject.FindGameObjectsWithTag("UsesGravity"));
        objs.AddRange(GameObject.FindGameObjectsWithTag("Metallic"));

		//Now add all data to string with serializeing it
		string content = Level.Serialize(objs.ToArray(),GameObject.Find("Background").GetComponent<SpriteRenderer>().sprite);

		//Then create new form to upload data via php server
		WWWForm form = new WWWForm();
		form.AddField("action","level upload");
		form.AddField("file","file");
		form.AddField("author",author);

		//Encode text
		byte[] levelData = Encoding.UTF8.GetBytes(content);
		
		// The level text goes as a file part whose file name is the level name passed to Save.
		form.AddBinaryData("file",levelData,name,"text/json");

		Debug.Log("SERIALIZING: "+content);

		WWW w = new WWW("http://levels.example/Scripts/LevelUploader.php",form);

		yield return w;

		if(w.error==null){
			Debug.Log("LEVEL UPLOADED");
		}else{
			Debug.LogError("Error "+w.error);
		}
	}

	IEnumerator DownloadLevel(string name){

		WWW w = new WWW("http://levels.example/Scripts/Levels/"+name);
		yield return w;
		
		if(w.error==null){
			// Deserialize instantiates the downloaded objects into the current scene while it
			// parses.
			Level level = Level.Deserialize(w.text);
		}else{
			Debug.LogError("Error: "+w.error);
		}
	}

	IEnumerator DownloadLevelsList(){
		WWW w = new WWW("http://levels.example/Scripts/Levels/LevelsList.txt");
		yield return w;
		
		if(w.error==null){
           // Names are appended rather than replaced, so calling InitializeLevelsList twice lists
           // each name twice.
           LevelsList.AddRange(w.text.Split(new string[]{"\n"},System.StringSplitOptions.RemoveEmptyEntries));
           // The raw text is stored so LoadLevelAtStart can pick a level name by its index later.
           ZPlayerPrefs.SetString("LevelsNames",w.text);
		}else{
			Debug.LogError("Error: "+w.error);
		}

        ListDownloadFinished = true;

	}
}
