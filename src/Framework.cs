using UnityEngine;

/// <summary>
/// The one framework, on a GameObject named "Framework" made on first use. Its components are the
/// game's managers and shared data, each added the first time it is asked for.
/// </summary>
public class Framework : MonoBehaviour {

	private static Framework instance_;

	public static Framework Instance {
		get {
			if(instance_ == null)
			{
				instance_ = new GameObject("Framework").AddComponent<Framework>();
			}
			return instance_;
		}
	}

	public T InstanceComponent<T>() where T : Component {
		T component = GetComponent<T>();
		if(component == null)
		{
			component = gameObject.AddComponent<T>();
		}
		return component;
	}

	public AudioManager audio_manager(){
		return InstanceComponent<AudioManager>();
	}

	public SceneManager scene_manager(){
		return InstanceComponent<SceneManager>();
	}

	public ResourcesManager resources_manager(){
		return InstanceComponent<ResourcesManager>();
	}
}
