/*
 * Gives the world position of current_collider_, which must be set first.
 */
using UnityEngine;

public class PlayerAttackController : MonoBehaviour {

  public GameObject current_collider_;

  public Vector3 GetCurrentColliderPosition()  {
    return current_collider_.transform.position;
  }
}
