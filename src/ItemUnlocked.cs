/*
 * Shows one unlock popup. Init fills an icon, a difficulty badge, a title and a description from a
 * JSON node, then activates the popup and plays a sound. ClosePressed hides it and broadcasts
 * ItemUnlockedClosed so the screen that opened it can move on.
 */
using UnityEngine;

using SimpleJSON;
using EbFightAPI;

public class ItemUnlocked : MonoBehaviour {

	public GameObject icon_sprite_;
	public GameObject title_text_mesh_;
	public GameObject description_text_mesh_;
	
	/// <summary>
	/// Badges for difficulty 0, 1 and 2. Init switches on at most one of them and never switches
	/// any off.
	/// </summary>
	public GameObject icon_easy_sprite_;
	public GameObject icon_medium_sprite_;
	public GameObject icon_hard_sprite_;
	
	// Use this for initialization
	void Start () {
		
	}
	
	/// <summary>
	/// Expects data to carry key, difficulty, name and description. The key picks the icon name by
	/// exact, case-sensitive match, so a key outside this list leaves the name empty.
	/// </summary>
	public void Init(JSONNode data){
	
		string icon_sprite_name = string.Empty;
		if(data["key"].Value == "aaatatata")
		{
			icon_sprite_name = "IconPP02_Aaatatata";
		}else if(data["key"].Value == "great_ball_of_fire")
		{
			icon_sprite_name = "IconPP03_GreatBallOfFire";
		}else if(data["key"].Value == "double_bubble")
		{
			icon_sprite_name = "IconUtiDD01_DoubleBubble";
		}else if(data["key"].Value == "double_Magnet")
		{
			icon_sprite_name = "IconUtiDD02_DoubleMagnet";
		}else if(data["key"].Value == "life_boost")
		{
			icon_sprite_name = "IconUtiDD03_LifeBoost";
		}else if(data["key"].Value == "att_boost")
		{
			icon_sprite_name = "IconUtiDD04_AttBoost";
		}else if(data["key"].Value == "ammo_boost")
		{
			icon_sprite_name = "IconUtiDD05_AmmoBoost";
		}else if(data["key"].Value == "boss_weapons_bouncing")
		{
			icon_sprite_name = "IconWeap01_Bouncing";
		}else if(data["key"].Value == "boss_weapons_tap")
		{
			icon_sprite_name = "IconWeap02_Tap";		
		}else if(data["key"].Value == "boss_weapons_avoid")
		{
			icon_sprite_name = "IconWeap03_Avoid";		
		}else if(data["key"].Value == "boss_weapons_fast")
		{
			icon_sprite_name = "IconWeap04_FastTap";		
		}else if(data["key"].Value == "boss_weapons_rocket")
		{
			icon_sprite_name = "IconWeap06_Rocket";		
		}else if(data["key"].Value == "boss_weapons_chasing")
		{
			icon_sprite_name = "IconWeap07_Chasing";		
		}else if(data["key"].Value == "boss_weapons_laser")
		{
			icon_sprite_name = "IconWeap05_laser";		
		}else if(data["key"].Value == "boss_weapons_fast_rocket")
		{
			icon_sprite_name = "IconWeap08_FastRocket";		
		}else if(data["key"].Value == "boss_weapons_sin")
		{
			icon_sprite_name = "IconWeap09_Sin";
		}
		
		// A difficulty outside 0 to 2 shows no badge.
		if(data["difficulty"].AsInt == 0)
		{
			icon_easy_sprite_.SetActive(true);		
		}else if(data["difficulty"].AsInt == 1)
		{
			icon_medium_sprite_.SetActive(true);
		}else if(data["difficulty"].AsInt == 2)
		{
			icon_hard_sprite_.SetActive(true);
		}
		
		// The id is looked up by name in the sprite's own collection, so each name chosen above
		// must exist there.
		icon_sprite_.GetComponent<tk2dSprite>().spriteId = icon_sprite_.GetComponent<tk2dSprite>().GetSpriteIdByName(icon_sprite_name);
		title_text_mesh_.GetComponent<tk2dTextMesh>().text = data["name"].Value;
		// Commit rebuilds the tk2d text mesh, so the new text appears only after this call.
		title_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
		
		description_text_mesh_.GetComponent<tk2dTextMesh>().text = data["description"].Value;
		description_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
		
		// The popup is activated only after all of its content is set.
		gameObject.SetActive(true);
        Framework.Instance.audio_manager().Play("18_Get Crate", transform, 1);
	}	
	
	void ClosePressed()
	{
		// LevelUp listens for this message and either shows its next unlocked item or brings back
		// its continue button.
		gameObject.SetActive(false);
		Messenger.Broadcast("ItemUnlockedClosed");
	}

}
