using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Reuses despawned instances of a prefab before it instantiates new ones.
/// </summary>
public static class PoolManager {

  private static Dictionary<GameObject, List<GameObject>> despawned_ = new Dictionary<GameObject, List<GameObject>>(); // by prefab
  private static Dictionary<GameObject, GameObject> prefab_of_ = new Dictionary<GameObject, GameObject>();

  public static GameObject Spawn(GameObject prefab)  {
    List<GameObject> pool;
    if ( despawned_.TryGetValue(prefab, out pool) )  {
      pool.RemoveAll(instance => instance == null);
      if ( pool.Count > 0 )  {
        GameObject reused = pool[pool.Count - 1];
        pool.RemoveAt(pool.Count - 1);
        reused.SetActive(true);
        return reused;
      }
    }
    GameObject spawned = Object.Instantiate(prefab) as GameObject;
    prefab_of_[spawned] = prefab;
    return spawned;
  }

  // An object that was not spawned is kept for reuse as its own prefab.
  public static void Despawn(GameObject obj)  {
    obj.SetActive(false);
    GameObject prefab;
    if ( !prefab_of_.TryGetValue(obj, out prefab) )  {
      prefab = obj;
    }
    if ( !despawned_.ContainsKey(prefab) )  {
      despawned_[prefab] = new List<GameObject>();
    }
    despawned_[prefab].Add(obj);
  }
}
