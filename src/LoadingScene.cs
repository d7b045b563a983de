using UnityEngine;

using EbFightAPI;

public class LoadingScene : MonoBehaviour {
	
	// Use this for initialization	
	void Start(){
		
		Application.LoadLevel("GameScene");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
