using UnityEngine;

/// <summary>
/// A popup with a title, a text and two answers; its yes and no buttons call the answer and close it.
/// </summary>
public class PopUpWindowPrefab : MonoBehaviour {

	public GameObject title_text_mesh_;
	public GameObject description_text_mesh_;

	private Callback yes_callback_;
	private Callback no_callback_;

	public void Init(string title, string description, Callback yes_callback, Callback no_callback){
		title_text_mesh_.GetComponent<tk2dTextMesh>().text = title;
		title_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
		description_text_mesh_.GetComponent<tk2dTextMesh>().text = description;
		description_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
		yes_callback_ = yes_callback;
		no_callback_ = no_callback;
	}

	void YesPressed(){
		yes_callback_();
		Destroy(gameObject);
	}

	void NoPressed(){
		no_callback_();
		Destroy(gameObject);
	}
}
