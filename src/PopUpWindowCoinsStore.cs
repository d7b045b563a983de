/*
 * Shows a prompt offering to buy currency when the player has too little, and opens the coin store
 * if they accept. Init must run first, because it sets popup_window_, which SetZPosition uses. The
 * yes callback loads the store scene, or calls BackPressed on it if it is already present.
 */
using UnityEngine;

public class PopUpWindowCoinsStore : MonoBehaviour {
	private GameObject popup_window_;

	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void Init(string currency)
	{
		popup_window_ = gameObject;
		// Any currency other than "coins" keeps the milk-coins title.
		string title = "Not enough White Milk Coins?";
		string desc = "Do you want to buy some?";
		if (currency == "coins")
		{
			title = "Not enough Coins";
		}

		popup_window_.GetComponent<PopUpWindowPrefab>().Init(title, desc, YesCallback, NoCallback);

	}

	public void SetZPosition(float z_position)
	{
		popup_window_.transform.position = new Vector3(popup_window_.transform.position.x, popup_window_.transform.position.y, z_position);
	}

	void YesCallback()
	{
		float offset = 0;
		// Popups placed at negative depth push the store further back. For example, z = -10 gives
		// an offset of -70, while z >= 0 gives 0.
		if (transform.position.z < 0  ) offset = transform.position.z - 60;
		if (GameObject.Find("Framework/Scenes/CoinsStoreScene/Root") == null ) Framework.Instance.scene_manager().LoadScene("CoinsStoreScene", TransitionType.add_scene, offset);
		else GameObject.Find("Framework/Scenes/CoinsStoreScene/Root").GetComponent<CoinsStoreScene>().BackPressed();
	}

	void NoCallback()
	{
	}
}
