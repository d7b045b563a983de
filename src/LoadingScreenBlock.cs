using UnityEngine;

public class LoadingScreenBlock : MonoBehaviour {

  private GameObject loading_popup_;

	// Use this for initialization
	void Awake () {
    loading_popup_ = GameObject.Instantiate(Resources.Load("Framework/LoadingScreenBlockPrefab")) as GameObject;
    loading_popup_.transform.parent = transform;
  }

	
	// Update is called once per frame
	void Update () {
	}

  public void Show()  {
    loading_popup_.SetActive(true); 
  }

  public void Hide()  {
    loading_popup_.SetActive(false); 
  }
}
