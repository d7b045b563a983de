using UnityEngine;

/// <summary>
/// The side of the pad that the touch presses gives the direction.
/// </summary>
public class DPad : InputController {

	public override Vector2 GetDirection(){
		if(!Input.GetMouseButton(0))
		{
			return Vector2.zero;
		}
		Vector2 touch = (Vector2)Input.mousePosition - (Vector2)transform.position;
		if(Mathf.Abs(touch.x) >= Mathf.Abs(touch.y))
		{
			return new Vector2(Mathf.Sign(touch.x), 0);
		}
		return new Vector2(0, Mathf.Sign(touch.y));
	}

	public override InputControllerType type(){
		return InputControllerType.dpad;
	}
}
