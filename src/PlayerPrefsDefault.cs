/*
 * Prepares the prefs store on load. It writes a salt file once, initializes the store with that
 * salt and forces normal game mode. It also writes first-run defaults when Skin0 is missing. Awake
 * then reads the reached level and increments the session count.
 */
using System.IO;
using System.Text;
using UnityEngine;

public class PlayerPrefsDefault : MonoBehaviour {

	public int CurrentProgress;

	void Awake(){
        SetupPrefs();
		
		CurrentProgress = ZPlayerPrefs.GetInt("LvlReached");

		ZPlayerPrefs.SetInt("Sessions",ZPlayerPrefs.GetInt("Sessions")+1);
	}

	public static void SetupPrefs(){

        var saltPath = Application.persistentDataPath + "/slt.sd";

        // The salt is written only when the file is absent, so later runs read back the same salt.
        if(!File.Exists(saltPath)){
            using (StreamWriter writer = new StreamWriter(File.Open(saltPath,FileMode.Create),Encoding.UTF8))
            {
                var generatedSalt = ZPlayerPrefs.GetSalt();
                writer.BaseStream.Write(generatedSalt,0,generatedSalt.Length);
            }
        }
       
        ZPlayerPrefs.Initialize("YOUR_PREFS_PASSWORD",File.ReadAllText(saltPath,Encoding.UTF8));

        ZPlayerPrefs.SetString("GameMode","NORMAL");

        // Skin0 serves as the first-run marker. Sessions is reset to 0 here, and Awake then raises
        // it to 1.
        if(!ZPlayerPrefs.HasKey("Skin0")){

			Debug.LogWarning("SETUP FOR THE 1st TIME");

			ZPlayerPrefs.SetInt("Skin0",1);
			ZPlayerPrefs.SetInt("Language",0);
        	ZPlayerPrefs.SetString("SelectedSkin","Sprites/player5");
            ZPlayerPrefs.SetString("SelectedHat","Sprites/Helmet");
            ZPlayerPrefs.SetString("NextRewardDate",System.DateTime.Now.ToString());
			ZPlayerPrefs.SetInt("LvlReached",1);
            ZPlayerPrefs.SetInt("LvlReached_Hardcore",1);

			ZPlayerPrefs.SetInt("Sessions",0);
		}
	}
}
