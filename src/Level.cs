using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// A level is its instantiated objects plus a name, info and background.
/// </summary>
public class Level {
	
	private List<GameObject> objects;

	public Sprite background;

	public string Name;
	public string Info;

	public Level() {
		objects = new List<GameObject>();
	}

	public Level(GameObject[] objs, Sprite background, string name, string info) : this(name,info) {
		objects.AddRange(objs);	
		this.background = background;
	}
	public Level(string name,string info) : this(){
		Name=name;
		Info=info;
	}

	public void AddObject(GameObject obj) {
		objects.Add(obj);
	}

	public void AddObjects (List<GameObject> objs){
		objects.AddRange(objs);
	} 

	/// <summary>
	/// Returns the internal list itself, so a caller's edits change this level.
	/// </summary>
	public List<GameObject> GetObjectsList(){
		return this.objects;
	}

	//This function collects the type and position of every object and returns them as a string, one object per line
	public static string Serialize(GameObject[] objects, Sprite background){

		//The final string
		string serializedString = string.Empty;

		//For every object add to string it's type and position.
		foreach (var o in objects){
			
			//Firstly, get current object's name (in build mode - its type).
			var objectType = o.name.Substring(o.name.IndexOf('#'));

			//Then, get position.
			serializedString += objectType+"$"+o.transform.position+"\n";
		}

		// One line per object: the name from '#' to its end, '$', then the position's ToString
		// text. A name without '#' throws. The background is not written.
		return serializedString;
	}

	/// <summary>
	/// Strips every occurrence of each listed char. An empty array returns s unchanged.
	/// </summary>
	static string RemoveFromString(char[] c, string s){
		
		var index = 0;
		for (int i=0; i<c.Length; i++){
			while((index = s.IndexOf(c[i])) != -1)
				s = s.Remove(index, 1);
		}

		return s;
	}

	static string RemoveFromString(char c, string s){
		
		var index = 0;
		while((index = s.IndexOf(c)) != -1)
			s = s.Remove(index, 1);

		return s;
	}

	//This function parses the level text and creates a level object, based on this string.
	public static Level Deserialize(string levelData){

		//The final level.
		Level lvl = new Level();

		//Get Building manager (to get the objects list)
		var buildManager = GameObject.FindObjectOfType<BuildingManager>();

		//foreach line do:
		foreach (var line in levelData.Split(new string[]{"\n"},System.StringSplitOptions.RemoveEmptyEntries)){
			
			//Split the line into two strings - object type and pos.
			var elements = line.Split('$');

			//Firstly, get the prefab from id
            var obj = GameObject.Instantiate(buildManager.ObjectsList[System.Convert.ToInt32(elements[0].Substring(1))]);

			//Secondly, get position. (format is '(x,y,z)', so we need to remove brackets and split on commas)

			var pos = elements[1];
			// Brackets become spaces rather than being removed, because float.Parse accepts
			// surrounding whitespace.
			pos = pos.Replace("("," ");
			pos = pos.Replace(")"," ");

			var coords = pos.Split(new char[]{','});
			
            // Needs three comma-separated parts with '.' decimals. The number after '#' indexes
            // BuildingManager.ObjectsList, so an id past its end throws.
            obj.transform.position = new Vector3(float.Parse(coords[0],CultureInfo.InvariantCulture),float.Parse(coords[1],CultureInfo.InvariantCulture),float.Parse(coords[2],CultureInfo.InvariantCulture));

			lvl.AddObject(obj);
		}

		// Blank lines are skipped. The returned level has no name, info or background.
		return lvl;
	}

}
