/*
 * Holds an enemy's group id, its own id and an on_boss_ flag, with getters for the ids.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

  public bool on_boss_;
  public int group_id_;
  public int id_;

  public int group_id()  {
    return group_id_;
  }

  public int id()  {
    return id_;
  }
}
