using UnityEngine;

/// <summary>
/// Data holder for reached level, game version and cash.
/// </summary>
[System.Serializable]
public class IAPInfo : MonoBehaviour {

	public int LevelReached;

	//Indicates current game version
	public GameVersion Version;		

	public int Cash;
}
