/*
 * Removes enemies that the punch trigger overlaps when they stand near the player's depth line,
 * replacing each with a pooled explosion and reporting it to the boss's combo check. Start finds
 * the boss and the player by scene object name.
 */
using UnityEngine;

public class PowerPunchCollider : MonoBehaviour {

  /// <summary>
  /// Enemies count as hit only within half of this, 20 units, of the player's baseline.
  /// </summary>
  private const float hit_size_y = 40f;

  public GameObject explosion_;
  private Boss boss_;
  private PlayerAttackController player_attack_controller_;
  private ZOrderObject z_order_player_;

  // Use this for initialization
  void Start () {
    boss_ = GameObject.Find("BossPrefab").GetComponent<Boss>();
    player_attack_controller_ = GameObject.Find("Player").GetComponent<PlayerAttackController>();
    z_order_player_ = GameObject.Find("Player").GetComponent<ZOrderObject>();
  } 
	
	// Update is called once per frame
	void Update () {
	  
	}

  /// <summary>
  /// Stay forwards to Enter so that enemies which keep overlapping are still checked.
  /// </summary>
  void OnTriggerStay(Collider other)  {
    OnTriggerEnter(other);
  }

  void OnTriggerEnter(Collider other)  {
    if ( other.tag == "Enemy" )  {
      float current_bike_position = z_order_player_.GetBaseline();
      float enemy_bike_position = other.GetComponent<ZOrderObject>().GetBaseline();
      // With the player baseline at 100, an enemy at 115 is hit, and one at 120 or 125 is not.
      if ( enemy_bike_position > (current_bike_position - hit_size_y / 2f) &&
           enemy_bike_position < (current_bike_position + hit_size_y / 2f) &&
           !other.GetComponent<Enemy>().on_boss_ ) {
        DestroyObject(other.gameObject);
      }
    }
  }

  void DestroyObject(GameObject enemy)  {
    PoolManager.Despawn(enemy);
    var instance = PoolManager.Spawn(explosion_);
    instance.transform.position = player_attack_controller_.GetCurrentColliderPosition() + new Vector3(62f, 0f, 0f);
    if ( !enemy.name.Contains("MoleEnemy") ) {
      var component = enemy.GetComponent<Enemy>();
      boss_.CheckComboValue(component.group_id(), component.id());
    }
  }
}
