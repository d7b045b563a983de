using UnityEngine;

public enum InputControllerType { dpad, virtual_pad, swipe_motion }

/// <summary>
/// The component of an input prefab: turns the player's touch into a direction.
/// </summary>
public abstract class InputController : MonoBehaviour {

	public abstract Vector2 GetDirection();

	public abstract InputControllerType type();
}
