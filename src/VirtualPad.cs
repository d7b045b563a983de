using UnityEngine;

/// <summary>
/// The drag from the pad's centre, over its radius, gives the direction. A floating pad centres
/// itself where the touch began.
/// </summary>
public class VirtualPad : InputController {

	public float radius_ = 50f;
	private bool floating_;
	private bool touching_;
	private Vector2 centre_;

	public void set_floating(bool floating){
		floating_ = floating;
	}

	public override Vector2 GetDirection(){
		if(!Input.GetMouseButton(0))
		{
			touching_ = false;
			return Vector2.zero;
		}
		if(!touching_)
		{
			touching_ = true;
			centre_ = floating_ ? (Vector2)Input.mousePosition : (Vector2)transform.position;
		}
		Vector2 drag = ((Vector2)Input.mousePosition - centre_) / radius_;
		return drag.magnitude > 1 ? drag.normalized : drag;
	}

	public override InputControllerType type(){
		return InputControllerType.virtual_pad;
	}
}
