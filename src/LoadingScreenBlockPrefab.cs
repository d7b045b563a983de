using UnityEngine;

public class LoadingScreenBlockPrefab : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}

  void Start()  {
    Init();
 }
 
  void OnEnable()  {
    Init();
  }

  public void Init()  {
    var buttons = GetComponentsInChildren<tk2dButton>();
    var scene_camera = Framework.Instance.scene_manager().GetCurrentCamera();
    foreach ( var button in buttons )  {
      button.viewCamera = scene_camera;
    }
  }

  // Update is called once per frame
  void Update () {
	}
}
