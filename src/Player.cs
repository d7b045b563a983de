/*
 * A player counts as alive while life_points_, which starts at 100, stays above zero.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public float life_points_ = 100;

	public bool IsPlayerAlive(){
		return life_points_ > 0;
	}
}
