/*
 * Loads key-value translations from a JSON file in streaming assets into a dictionary that
 * persists across scenes. The first instance to wake becomes the static instance and starts
 * loading, and later copies destroy themselves. Unknown keys return a fixed fallback string, and
 * GetIsReady reports when loading has finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;
using System;
using UnityEngine.UI;
using System.IO;

/// <summary>
/// Shape JsonUtility expects: a top-level object holding an items array of key and value pairs.
/// </summary>
[System.Serializable]
public class LocalizationData{
	public LocalizationItem[] items;
}

[System.Serializable]
public class LocalizationItem{
	public string key;
	public string value;
}

public class LocalizationManager : MonoBehaviour {

	public static LocalizationManager instance;

	private Dictionary<string,string> localizedText;

	public string FontName = "JazzCreateBubble";

	private bool isReady;

	private string missingTextString = "Localized text not found";

	void Awake(){

		if(instance == null){
			instance = this;
			Debug.Log("INITIALIZING TRANSLATOR");
			StartCoroutine(LoadLocalizedText("localizedText.json"));
		} 
		
		else if(instance != this){
			Destroy(gameObject);
		}

		DontDestroyOnLoad(gameObject);

	}
	
	public IEnumerator LoadLocalizedText(string fileName){
		
		localizedText = new Dictionary<string, string>();
		string filePath = Path.Combine(Application.streamingAssetsPath,fileName);

		string dataAsJson = string.Empty;

		// On Android, streaming assets sit inside the APK, so they are read through a jar:file URL
		// with WWW rather than with File.
		if(Application.platform == RuntimePlatform.Android){
				filePath = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
				WWW www = new WWW(filePath);
				yield return www;

				// On a read error the coroutine stops, leaving the dictionary empty and isReady
				// false.
				if(!string.IsNullOrEmpty(www.error)){ Debug.LogError("Can't read"); yield break; }
				
				dataAsJson = www.text;
		}else{
			dataAsJson = File.ReadAllText(filePath);
		}

		

		LocalizationData loadedData = JsonUtility.FromJson<LocalizationData>(dataAsJson);

		for(int i=0;i<loadedData.items.Length;i++){
			// Dictionary.Add throws on a repeated key, which ends loading before isReady is set.
			localizedText.Add(loadedData.items[i].key,loadedData.items[i].value);
		}

		Debug.Log("Data loaded, dictionary contains: "+localizedText.Count+" entries");
		
		isReady = true;
	}

	public string GetLocalizedValue(string key){

		string result = missingTextString;
		if(localizedText.ContainsKey(key)){
			result = localizedText[key];
		}
		return result;
	}

	public bool GetIsReady(){
		return isReady;
	}

}
