/*
 * Holds the game mode and the multiplayer ammo count, read and set through plain accessors that
 * make no checks.
 */
using UnityEngine;

public class Game : MonoBehaviour {

	public enum GameMode { kModeDDVsBoss, kModeMultiplayer }

	public GameMode game_mode_;
	private int multiplayer_ammo_;

	public GameMode game_mode(){
		return game_mode_;
	}

	public int GetMultiplayerAmmo(){
		return multiplayer_ammo_;
	}

	public void SetMultiplayerAmmo(int amount){
		multiplayer_ammo_ = amount;
	}
}
