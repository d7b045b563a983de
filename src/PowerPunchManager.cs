/*
 * Owns the three power punch kinds and runs at most one at a time as current_power_punch_.
 * SpawnPowerPunch picks a kind, charges its ammo and plays its intro. DoPowerPunch fires it and
 * schedules PowerPunchCallback through Unity's Invoke. Update plays the outro and clears it once
 * CheckEnd reports the end. Init must run before any spawn, because the list starts empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class PowerPunchManager : MonoBehaviour {

  private List<PowerPunch> power_punch_list_ = new List<PowerPunch>();
  private AudioManager audio_manager_;
  private Game game_;

  private int[] power_punch_value_list_;
  private PowerPunch current_power_punch_;

  /// <summary>
  /// Set when the outro must wait for the next PowerPunchCallback instead of playing at once.
  /// </summary>
  private bool outro_after_invoke_;
  private bool is_usable_;

  private PlayerData player_data_;

	// Use this for initialization
	void Start () {    
    game_ = GameObject.Find("Game").GetComponent<Game>();
    player_data_ = Framework.Instance.InstanceComponent<PlayerData>();
    audio_manager_ = Framework.Instance.audio_manager();
	}

  public void Init()  {
    power_punch_list_.Add(new GreatBallOfFire());
    power_punch_list_.Add(new ATaTaTaPunch());
    power_punch_list_.Add(new HugePunch());

    for ( int i = 0; i < power_punch_list_.Count; i ++ )  {
      power_punch_list_[i].Init();
    }
  }

	
	// Update is called once per frame
	void Update () {
    if ( current_power_punch_ != null && current_power_punch_.CheckEnd() )  {
      current_power_punch_.Outro();
      current_power_punch_ = null;
    }
  }

  public bool SpawnPowerPunch(PowerPunchType type)  {
    if ( type != PowerPunchType.count && 
         current_power_punch_ == null )  
    {
      current_power_punch_ = power_punch_list_.Find(x => x.type_ == type);

      // In boss mode the ammo is the saved dd_ammo, and otherwise it is the multiplayer ammo.
      // Before the in-game tutorial is done, the amount is fixed at 10 and nothing is deducted.
      int amount = 1;
      if ( game_.game_mode() == Game.GameMode.kModeDDVsBoss )  {
        amount = player_data_.GetInt("dd_ammo");
      }
      else {
        amount = game_.GetMultiplayerAmmo();
      }

      if ( !player_data_.GetBool("tutorial_in_game_done") )  {
        amount = 10;
      }

      int consumption = current_power_punch_.GetAmmoConsumption();
      if ( consumption <= amount )  {
        outro_after_invoke_ = false;

        // Example: in boss mode with dd_ammo 5 and a consumption of 3, dd_ammo becomes 2. In
        // multiplayer, the multiplayer ammo and the saved dd_ammo both drop by 3.
        if ( player_data_.GetBool("tutorial_in_game_done") )  {
          if ( game_.game_mode() == Game.GameMode.kModeDDVsBoss )  {
            player_data_.SetValue("dd_ammo", amount - consumption);
          }
          else {
            game_.SetMultiplayerAmmo(amount - consumption);
            player_data_.SetValue("dd_ammo", player_data_.GetInt("dd_ammo") - consumption);
          }
        }

        current_power_punch_.Reset();
        current_power_punch_.Intro();

        return true;
      }
      else {
        audio_manager_.PlayOnPlayer("24_Hero Power Punch not enough ammo", 1f, 1f, false);
        // Clearing the current punch lets a later spawn try again.
        current_power_punch_ = null;
      }
    }
    return false;
  }

  private void EndPowerPunch()  {
    if ( !IsInvoking("PowerPunchCallback") )  {
      OutroPowerPunch();
    }
    else {
      outro_after_invoke_ = true;
    }
  }

  private void OutroPowerPunch()  {
    current_power_punch_.Outro();
  }

  public void RemovePowerPunch()  {
    current_power_punch_ = null;
  }

  /// <summary>
  /// Returns true whenever a punch is current, even if CanDo refuses it, so true means a punch is
  /// held, not that it fired.
  /// </summary>
  public bool DoPowerPunch()  {
    if ( current_power_punch_ != null )  {
      if ( current_power_punch_.CanDo() )  {
        current_power_punch_.Do();
        RegisterCallBack();
        return true;
      }
      else  {
        return true;
      }
    }
    return false;
  }


  public void RegisterCallBack()  {
    if ( current_power_punch_.need_invoke_repeating() )  {
      // The repeating call starts at once, and the one-shot call is skipped if a repeating one is
      // already running.
      InvokeRepeating("PowerPunchCallback", 0f, current_power_punch_.time_to_invoke());
    }
    if ( current_power_punch_.need_invoke() &&
         !IsInvoking("PowerPunchCallback") )
    {
      Invoke("PowerPunchCallback", current_power_punch_.time_to_invoke());
    }
  }

  public void TouchEnded()  {
    if ( current_power_punch_ != null )  {
      current_power_punch_.TouchEnded();
    }
  }

  public void CancelInvoke()  {
    CancelInvoke("PowerPunchCallback");
  }

  public GameObject InstantiatePrefab(GameObject obj)  {
    return GameObject.Instantiate(obj) as GameObject;
  }

  private void PowerPunchCallback()  {
    if ( current_power_punch_ != null )  {
      current_power_punch_.InvokeMethod();
      if ( outro_after_invoke_ )  {
        OutroPowerPunch();
      }
    }
  }

  public bool IsActive()  {
    if ( current_power_punch_ != null )  {
      return current_power_punch_.active();
    } 
    return false;
  }

  /// <summary>
  /// Also requires huge_punch to be the equipped punch in player data.
  /// </summary>
  public bool IsHugePunchActive()  {
    if ( current_power_punch_ != null && player_data_.GetString("power_punch_equipped") == "huge_punch" )  {
      return current_power_punch_.active();
    } 
    return false;
  }

  public PowerPunch current_power_punch()  {
    return current_power_punch_;
  }
}
