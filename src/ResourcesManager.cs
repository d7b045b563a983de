/*
 * Loads the TextAsset at a Resources path and returns its text; the asset must exist.
 */
using UnityEngine;

public class ResourcesManager : MonoBehaviour {

	public string GetStringResource(string path){
		return ((TextAsset)Resources.Load(path)).text;
	}
}
