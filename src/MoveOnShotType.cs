/// <summary>
/// Names three values, free, slow and move; the enum carries no logic.
/// </summary>
public enum MoveOnShotType { free, slow, move }
