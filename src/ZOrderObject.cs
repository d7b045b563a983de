using UnityEngine;

/// <summary>
/// Orders an object in depth by its baseline: lower on screen is nearer.
/// </summary>
public class ZOrderObject : MonoBehaviour {

	private float baseline_;

	public void UpdateBaseline(float offset){
		baseline_ = transform.position.y + offset;
		transform.position = new Vector3(transform.position.x, transform.position.y, baseline_);
	}

	public float GetBaseline(){
		return baseline_;
	}
}
