using UnityEngine;
using System.Collections.Generic;

public enum TransitionType { add_scene }

/// <summary>
/// Adds scenes over the current one: a scene's root, the "Scenes/" + name prefab, stands at
/// Framework/Scenes/name/Root. The scene on top gives the current camera.
/// </summary>
public class SceneManager : MonoBehaviour {

	private List<GameObject> scene_roots_ = new List<GameObject>();

	public void LoadScene(string name, TransitionType transition, float z_offset = 0){
		GameObject scenes = GameObject.Find("Framework/Scenes");
		if(scenes == null)
		{
			scenes = new GameObject("Scenes");
			scenes.transform.parent = transform;
		}
		GameObject scene = new GameObject(name);
		scene.transform.parent = scenes.transform;
		GameObject root = (GameObject)Instantiate(Resources.Load("Scenes/" + name), new Vector3(0, 0, z_offset), Quaternion.identity);
		root.name = "Root";
		root.transform.parent = scene.transform;
		scene_roots_.Add(root);
	}

	public Camera GetCurrentCamera(){
		scene_roots_.RemoveAll(root => root == null);
		if(scene_roots_.Count > 0)
		{
			Camera[] cameras = scene_roots_[scene_roots_.Count - 1].GetComponentsInChildren<Camera>();
			if(cameras.Length > 0) return cameras[0];
		}
		return GameObject.Find("MainCamera").GetComponent<Camera>();
	}
}
