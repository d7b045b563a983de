/// <summary>
/// Plain data pairing an InputControllerType with a floating flag, with no logic.
/// </summary>
public class OptionsParams {

	public InputControllerType input_controller_type;
	public bool floating;
}
