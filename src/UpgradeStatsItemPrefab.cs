using UnityEngine;

/// <summary>
/// A stat row: the stat's name and level, the hero's from PlayerData under the stat's name, the
/// boss's from the boss data.
/// </summary>
public class UpgradeStatsItemPrefab : MonoBehaviour {

	public GameObject name_text_mesh_;
	public GameObject level_text_mesh_;

	public void Init(string stat_name, bool upgradable, bool is_dd){
		Init(stat_name, upgradable, is_dd, null);
	}

	public void Init(string stat_name, bool upgradable, bool is_dd, EbFightAPI.Boss boss){
		int level = 0;
		if(is_dd)
		{
			level = Framework.Instance.InstanceComponent<PlayerData>().GetInt(stat_name);
		}else{
			boss.Stats.TryGetValue(stat_name, out level);
		}
		name_text_mesh_.GetComponent<tk2dTextMesh>().text = stat_name;
		name_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
		level_text_mesh_.GetComponent<tk2dTextMesh>().text = level.ToString();
		level_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
	}

	public void PlayAnimation(float delay, int order){
		Invoke("PlayRowAnimation", delay);
	}

	private void PlayRowAnimation(){
		animation.Play();
	}
}
