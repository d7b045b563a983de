using UnityEngine;

/// <summary>
/// The player's saved values, kept as text in PlayerPrefs. A key never set reads "false", which
/// gives 0 as an int and false as a bool.
/// </summary>
public class PlayerData : MonoBehaviour {

	public string GetString(string key){
		return PlayerPrefs.GetString(key, "false");
	}

	public int GetInt(string key){
		int value;
		int.TryParse(GetString(key), out value);
		return value;
	}

	public bool GetBool(string key){
		bool value;
		bool.TryParse(GetString(key), out value);
		return value;
	}

	public void SetValue(string key, string value){
		PlayerPrefs.SetString(key, value);
	}

	public void SetValue(string key, long value){
		SetValue(key, value.ToString());
	}

	public void SetValue(string key, bool value){
		SetValue(key, value.ToString());
	}
}
