using UnityEngine;

/// <summary>
/// The root of the added coins store scene.
/// </summary>
public class CoinsStoreScene : MonoBehaviour {

	public void BackPressed(){
		Destroy(transform.parent.gameObject);
	}
}
