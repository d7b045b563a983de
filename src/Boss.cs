using UnityEngine;

/// <summary>
/// The boss in the game scene. Its combo counts the enemies of one group destroyed in a row.
/// </summary>
public class Boss : MonoBehaviour {

  private int combo_group_id_ = -1;
  private int combo_value_;

  public void CheckComboValue(int group_id, int id)  {
    if ( group_id != combo_group_id_ )  {
      combo_group_id_ = group_id;
      combo_value_ = 0;
    }
    combo_value_ ++;
    Debug.Log("Combo " + combo_value_ + " in group " + group_id + " with enemy " + id);
  }

  public int combo_value()  {
    return combo_value_;
  }
}
