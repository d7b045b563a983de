/*
 * Shows one tutorial panel, chosen by type, at a given depth and closes on Escape. Closing plays a
 * button sound, resumes any paused animation and destroys the popup half a second later. A
 * feedback panel can open the mail client instead.
 */
using UnityEngine;

public class TutorialPopup : MonoBehaviour {

  public GameObject dd_stats_,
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
                    boss_training_;

	/// <summary>
	/// Only the z coordinate changes, and x and y keep the current position. Each panel object
	/// starts as set in the scene, and only the panel matching type is switched on, so a type with
	/// no branch shows none.
	/// </summary>
	public void Init(TutorialPopUpType type, float z_position)  {
    transform.position = new Vector3(transform.position.x, transform.position.y, z_position);
     
    if ( type == TutorialPopUpType.dd_stats_ )  {
      dd_stats_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.dd_power_punches_ )  {
      dd_power_punches_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_stats_ )  {
      boss_stats_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_build_ )  {
      boss_build_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_utilities_ )  {
      boss_utilities_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_weapons_ )  {
      boss_weapons_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.multiplayer_ )  {
      multiplayer_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_battle_log_ )  {
      boss_battle_log_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.dd_battle_log_ )  {
      dd_battle_log_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.ebf_kong_plus_ )  {
      ebf_kong_plus_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.feedback_mobile_ )  {
      feedback_mobile_.SetActive(true);
    }
    else if ( type == TutorialPopUpType.boss_training_ )  {
      boss_training_.SetActive(true);
    }
  }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    if ( Input.GetKeyDown(KeyCode.Escape) )  {
      ClosePressed();
    }
	}

  private void Pause()  {
    // Freezing every animation state holds the popup mid-animation until ClosePressed sets the
    // speeds back to 1.
    foreach ( AnimationState state in animation )  {
      state.speed = 0f;
    }
  }

  private void ClosePressed()  {
    Framework.Instance.audio_manager().PlayUISound("37_Menu Button Select", 1f, 1f, false);
    foreach ( AnimationState state in animation )  {
      state.speed = 1f;
    }
    // The half-second delay lets the resumed animation play before the object is removed.
    Invoke("DestroyMe", 0.5f);
  }

  private void FeedbackPressed()  {
    Framework.Instance.audio_manager().PlayUISound("37_Menu Button Select", 1f, 1f, false);

    Debug.Log("Sending Email");

    // Opens the default mail client with a feedback subject ending in the player's saved
    // user_name.
    Application.OpenURL("mailto:support@game-studio.example?subject=Feedback%20EBF%20" + Framework.Instance.InstanceComponent<PlayerData>().GetString("user_name"));
  }

  private void DestroyMe()  {
    GameObject.Destroy(gameObject);
  }
}
