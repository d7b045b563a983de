using UnityEngine;

/// <summary>
/// The last swipe gives the direction until the next one; a touch too short to be a swipe stops.
/// </summary>
public class SwipeMotion : InputController {

	public float min_swipe_length_ = 20f;
	private bool touching_;
	private Vector2 touch_start_;
	private Vector2 direction_;

	void Update(){
		if(Input.GetMouseButton(0))
		{
			if(!touching_)
			{
				touching_ = true;
				touch_start_ = Input.mousePosition;
			}
		}else if(touching_){
			touching_ = false;
			Vector2 swipe = (Vector2)Input.mousePosition - touch_start_;
			direction_ = swipe.magnitude >= min_swipe_length_ ? swipe.normalized : Vector2.zero;
		}
	}

	public override Vector2 GetDirection(){
		return direction_;
	}

	public override InputControllerType type(){
		return InputControllerType.swipe_motion;
	}
}
