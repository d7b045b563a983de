/// <summary>
/// Twelve named values with no logic; the type carries only the names.
/// </summary>
public enum TutorialPopUpType {
	dd_stats_,
	dd_power_punches_,
	boss_stats_,
	boss_build_,
	boss_utilities_,
	boss_weapons_,
	multiplayer_,
	boss_battle_log_,
	dd_battle_log_,
	ebf_kong_plus_,
	feedback_mobile_,
	boss_training_
}
