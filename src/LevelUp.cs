/*
 * Drives the level-up screen for either the DD path or the boss path. Start reads the IsLevelUpDD
 * flag. The DD path uses the locally stored level and xp, and the boss path waits for the server's
 * boss configuration. Both call Init, which fills the texts, builds three stat rows, collects
 * newly unlocked items from StoreInfo and starts the xp bar animation that Update runs. Unlocked
 * items are shown one at a time through the ItemUnlocked popup, each advanced by the
 * ItemUnlockedClosed message. The continue button reappears after the last item, or after 3.3
 * seconds if there are none.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using SimpleJSON;
using EbFightAPI;

public class LevelUp : MonoBehaviour {

	public GameObject upgrade_item_;
	public GameObject item_unlocked_container_;
	
	/// <summary>
	/// Found by name in Init. ToggleContinueButton flips it, using continue_is_displayed_ to track
	/// its state.
	/// </summary>
	private GameObject continue_button_;
	
	public GameObject loading_page_prefab_; 
	
	public GameObject dd_level_up_sprite_container_;
	public GameObject boss_level_up_sprite_container_;
	public GameObject tutorial_prefab_;
	
	private PlayerData player_data_;
	
	private EbFightAPI.Boss boss_data_;
	
	private JSONNode dd_info_;
	private JSONNode store_info_;
	
	private Store store_;
	
	private float xp_; //the player xp without the xp needed for the level.
	private float xp_to_next_; //the xp needed to reached next level.
	
	public GameObject sliced_sprite_;
	public GameObject xp_text_mesh_;
	
	private bool xp_animation_enabled_;
	
	private List<JSONNode> unlocked_items_data_ = new List<JSONNode>();
	
	private JSONNode current_unlocked_item_;
	/// <summary>
	/// Index into unlocked_items_data_ of the popup currently shown. CloseUnlockedItemPopUp
	/// advances it.
	/// </summary>
	private int current_unlocked_item_place_;
	
	/// <summary>
	/// Starts true so that the first toggle in Init hides the button and the next toggle shows it.
	/// </summary>
	private bool continue_is_displayed_ = true;
	
	private int boss_level_ = -1;
	private bool is_dd_ = true;
	/// <summary>
	/// Counts frames, not seconds. Update adds 1 per frame, so a time_delay_ of 0.5 means the bar
	/// starts moving on the second frame.
	/// </summary>
	private float time_counter_;
	private float time_delay_ = 0.5f;

	// Use this for initialization
	void Start () {
		
		player_data_ = Framework.Instance.InstanceComponent<PlayerData>();
		dd_info_ = JSON.Parse(Framework.Instance.resources_manager().GetStringResource("Config/DDInfo"));
		store_info_ = JSON.Parse(Framework.Instance.resources_manager().GetStringResource("Config/StoreInfo"));
		
		store_ = Framework.Instance.InstanceComponent<Store>();
		
		// Removed in OnDestroy with a matching callback.
		Messenger.AddListener("ItemUnlockedClosed", new Callback(CloseUnlockedItemPopUp));
        Framework.Instance.audio_manager().Play("41_Level Up", transform, 1);
		
		if((bool)Framework.Instance.InstanceComponent<wmf.StaticParams>().Get("IsLevelUpDD"))
		{						
			Init(true, player_data_.GetInt("dd_level"), player_data_.GetInt("dd_xp"));
			SendAnalitycs(player_data_.GetInt("dd_level"), false);
		}
		else
		{
			Framework.Instance.InstanceComponent<ServerAPI>().GetBossConfiguration(OnGetBossConfiguration);
		}

		// The flag is cleared here so it does not carry over into a later level-up screen. The
		// boss callback does not read it.
		Framework.Instance.InstanceComponent<wmf.StaticParams>().Remove("IsLevelUpDD");
	}
	
	// Update is called once per frame
	void Update () {
		if(xp_animation_enabled_)
		{
			if(time_counter_ > time_delay_)
			{
				// The count grows by (xp_to_next_ - xp_)/60 per frame, rounded up. With xp_ 50 and
				// xp_to_next_ 200, ten frames past the delay give 25 (bar width 24 of 192) and
				// twenty give 50 (width 48). At 21 the count is 53, which passes xp_, so the text
				// shows 50/200 and the bar keeps its last width.
				float current_xp = Mathf.Ceil(((time_counter_ - time_delay_) * (xp_to_next_ - xp_))/60);

				if(current_xp/xp_to_next_ <= xp_/xp_to_next_)
				{ 			
					sliced_sprite_.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2((current_xp/xp_to_next_)*192, 10);
				}
				else
				{
					current_xp = xp_;
				}
				
				xp_text_mesh_.GetComponent<tk2dTextMesh>().text = current_xp + "/" + xp_to_next_;
				xp_text_mesh_.GetComponent<tk2dTextMesh>().Commit();
			}
			time_counter_ ++;
		}
		
	}
	
	/// <summary>
	/// The loading page exists only while Init runs within this same call.
	/// </summary>
	void OnGetBossConfiguration(ResponseStatus status, JSONResult data){
	
		boss_data_ = data.As<EbFightAPI.Boss>();
		GameObject loading_page = (GameObject) Instantiate(loading_page_prefab_, new Vector3(0, 0, 1), Quaternion.identity);
		Init(false, (int)boss_data_.Level, (int)boss_data_.Xp);			
		Destroy(loading_page);
		SendAnalitycs((int)boss_data_.Level, true);
	}
	
	/// <summary>
	/// new_level indexes DDInfo for the DD path, or the boss upgrades list for the boss path. The
	/// previous level, kept at 0 or above, gives the hp gain, so at level 0 the shown gain is 0.
	/// </summary>
	private void Init(bool is_dd, int new_level, int new_xp){
	
		is_dd_ = is_dd;
		
		int level_to_check = 0;
		if(new_level > 0)
		{
			level_to_check = new_level - 1;
		}
		
		float player_xp = 0;		
		float xp_to_next = 0;
		float current_max_hp = 0;
		float before_max_hp = 0;
		
		if(is_dd)
		{
			player_xp = new_xp;
			xp_to_next = dd_info_[new_level]["xp_to_next"].AsFloat;
			current_max_hp = dd_info_[new_level]["hp_max"].AsFloat; 
			before_max_hp = dd_info_[level_to_check]["hp_max"].AsFloat; 
			dd_level_up_sprite_container_.SetActive(true);			
		}else
		{
			boss_level_ = new_level;
			if(boss_level_ > 0)
			{
				level_to_check = boss_level_ - 1;
			}
			// Boss xp is made relative to the level's range. With xp_min 101, xp_max 200 and
			// new_xp 150, player_xp is 50 and xp_to_next is 101.
			player_xp = new_xp -  (store_info_["boss_level_upgrade"]["upgrades"][boss_level_]["xp_min"].AsInt - 1);			
			xp_to_next = store_info_["boss_level_upgrade"]["upgrades"][boss_level_]["xp_max"].AsInt - (store_info_["boss_level_upgrade"]["upgrades"][boss_level_]["xp_min"].AsInt - 1) + 1;
			current_max_hp = store_info_["boss_level_upgrade"]["upgrades"][boss_level_]["effect"].AsFloat;
			before_max_hp = store_info_["boss_level_upgrade"]["upgrades"][level_to_check]["effect"].AsFloat;
			boss_level_up_sprite_container_.SetActive(true);
		}
		
		xp_ = player_xp;
		xp_to_next_ = xp_to_next;
				
		float differences_max_hp = current_max_hp - before_max_hp;
		
		if(is_dd)
		{
			// Picks the entries unlocked at exactly this level whose serialized text has no "boss"
			// and whose category is utility or power_punch.
			for(int i = 0; i<store_info_.Count; i++)
			{
				if(store_info_[i]["unlocked_at_player_level"].AsInt == new_level && !store_info_[i].ToString().Contains("boss"))
				{
					if(store_info_[i]["category"].Value == "utility" || store_info_[i]["category"].Value == "power_punch")
					{
						unlocked_items_data_.Add(store_info_[i]);
					}
				}
			}
		}else if(!is_dd){
			AddBossUnlockedWeapons();
		}
		
		if(unlocked_items_data_.Count > 0 ){
			current_unlocked_item_ = unlocked_items_data_[0];
		}

		continue_button_ = GameObject.Find("ContinueButtonSprite");
		// This first toggle hides the button while the stat rows animate.
		ToggleContinueButton();
		// The level is left-padded to two digits, so 7 shows as 07.
		GameObject.Find("LevelNumTextMesh").GetComponent<tk2dTextMesh>().text = FormattingWithZeros(new_level.ToString(), 2);
		GameObject.Find("LevelNumTextMesh").GetComponent<tk2dTextMesh>().Commit();
		GameObject.Find("HPNumTextMesh").GetComponent<tk2dTextMesh>().text = current_max_hp.ToString();
		GameObject.Find("HPNumTextMesh").GetComponent<tk2dTextMesh>().Commit();
		GameObject.Find("HpNumPinkTextMesh").GetComponent<tk2dTextMesh>().text = "+ " + differences_max_hp.ToString();
		GameObject.Find("HpNumPinkTextMesh").GetComponent<tk2dTextMesh>().Commit();		
		//StatsRows
		if(is_dd_)
		{
			// The rows stack at anchor offsets 40, 0 and -40, with their PlayAnimation arguments
			// rising from row to row.
			GameObject ammoStatsRow = CreateStatsRow("dd_ammo_level", 40);
			ammoStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(1.5f, 2);

			GameObject attStatsRow = CreateStatsRow("dd_att_level", 0);
			attStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(2f, 3);

			GameObject defStatsRow = CreateStatsRow("dd_def_level", -40);
			defStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(2.5f, 4);
		}else{
			GameObject powerStatsRow = CreateStatsRow("boss_power_level", 40);
			powerStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(1.5f, 2);
			
			GameObject shieldStatsRow = CreateStatsRow("boss_def", 0);
			shieldStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(2f, 3);
			
			GameObject starsStatsRow = CreateStatsRow("boss_att", -40);
			starsStatsRow.GetComponent<UpgradeStatsItemPrefab>().PlayAnimation(2.5f, 4);
		}

		if(unlocked_items_data_.Count > 0)
		{				
			// The first popup opens after 3.3 seconds. CloseUnlockedItemPopUp then chains the rest
			// and finally shows the button.
			Invoke("OpenUnlockedItemPopUp", 3.3f);
		}else{
			Invoke("ToggleContinueButton", 3.3f);
		}
		
		xp_animation_enabled_ = true;
	}
	
	private GameObject CreateStatsRow(string stat_name, float y)
	{
		// Placed at MainCamera's z plus 10, anchored to its tk2dCamera at x 73 and the given y,
		// and parented to the camera.
		GameObject newObject = (GameObject)Instantiate(upgrade_item_, new Vector3(0, 0, GameObject.Find("MainCamera").transform.position.z + 10), Quaternion.identity);
		newObject.GetComponent<tk2dCameraAnchor>().tk2dCamera = GameObject.Find("MainCamera").GetComponent<tk2dCamera>();
		newObject.GetComponent<tk2dCameraAnchor>().offset = new Vector2(73, y);
		if(is_dd_)
		{
			newObject.GetComponent<UpgradeStatsItemPrefab>().Init(stat_name, false, is_dd_);
		}else{
			// The boss variant also passes boss_data_, which is set only in OnGetBossConfiguration
			// before Init.
			newObject.GetComponent<UpgradeStatsItemPrefab>().Init(stat_name, false, is_dd_, boss_data_);		
		}
		newObject.transform.parent = GameObject.Find("MainCamera").transform;
		return newObject;
	}

	void ContinuePressed()
	{
		if(is_dd_) Application.LoadLevel("EndGame");
		else Application.LoadLevel("BossDetail");
        Framework.Instance.audio_manager().Play("37_Menu Button Select", transform, 1);
	}
	
	/// <summary>
	/// Flips the visibility on each call and plays a sound every time, including the hiding call
	/// from Init.
	/// </summary>
	private void ToggleContinueButton(){
		
		if(continue_is_displayed_)
		{
			continue_button_.SetActive(false);
		}else{
			continue_button_.SetActive(true);
		}
		continue_is_displayed_ = !continue_is_displayed_;

        PlayContinueSound();
	}
	
	private void OpenUnlockedItemPopUp(){
		
		item_unlocked_container_.GetComponent<ItemUnlocked>().Init(current_unlocked_item_);		
	}
	
	//broadcasted
	private void CloseUnlockedItemPopUp(){
		
		// Shows the next collected item, or the continue button once the last item has been
		// closed.
		current_unlocked_item_place_ ++;
		if(current_unlocked_item_place_ < unlocked_items_data_.Count)
		{			
			current_unlocked_item_ = unlocked_items_data_[current_unlocked_item_place_];
			OpenUnlockedItemPopUp();
		}else{
			ToggleContinueButton();	
		}
	}
	
	private string FormattingWithZeros(string txt, int digits)
	{		
		// When txt is already longer than digits, length is negative, the loop is skipped and txt
		// is returned unchanged.
		int length = digits - txt.Length;
		for(int i = 0; i<length; i++)
		{
			txt = txt.Insert(0 , "0");
		}
		
		return txt;
	}
	
	private void AddBossUnlockedWeapons(){
	
		AddUnlockedWeapon("bouncing");
		AddUnlockedWeapon("tap");
		AddUnlockedWeapon("avoid");
		AddUnlockedWeapon("fast");
		AddUnlockedWeapon("rocket");
		AddUnlockedWeapon("chasing");
		AddUnlockedWeapon("laser");
		AddUnlockedWeapon("fast_rocket");
	}
	
	/// <summary>
	/// For each difficulty 0 to 2 that unlocks exactly at boss_level_, writes that difficulty as a
	/// string into the weapon's store entry. ItemUnlocked reads it back as an int to pick the
	/// badge.
	/// </summary>
	private void AddUnlockedWeapon(string key){

		for(int i = 0; i<3; i++)
		{		
			int weapon_unlocked_level = GetWeaponUnlockedLevel(key, i);
			
			if(weapon_unlocked_level == boss_level_)
			{
				JSONNode weapon_data = FindWeaponsFromWeaponKey(key);	
				weapon_data["difficulty"].Value = i.ToString();			
			
				// Entries whose serialized text is two characters or shorter are not added.
				if(weapon_data.ToString().Length > 2)
				{
					unlocked_items_data_.Add(weapon_data);
				}
			}
		}
	}
	
	/// <summary>
	/// Scans every store entry, so if several share the weapon_key, the last one wins.
	/// </summary>
	private JSONNode FindWeaponsFromWeaponKey(string key){
	
		JSONNode weapon_to_return = new JSONNode();
		
		for(int i = 0; i<store_info_.Count; i++)
		{
			if(store_info_[i]["weapon_key"].Value == key)
			{
				weapon_to_return = store_info_[i];
			}
		}
	
		return weapon_to_return;
	}
	
	/// <summary>
	/// The index in boss_round_weapons.weapons is the unlock level. Returns the first index whose
	/// entry for this key has any of difficulty_0 to difficulty_2 matching, or 99 when none does.
	/// For example, a match at weapons[3] for rocket with difficulty 1 returns 3.
	/// </summary>
	private int GetWeaponUnlockedLevel(string key, int difficulty){
		
		int unlocking_level = 99;

		JSONNode weapons = store_info_["boss_round_weapons"]["weapons"];
		
		for(int i=0; i<weapons.Count; i++){
			
			// Only entries whose text for this key is longer than two characters are checked.
			if(weapons[i][key].ToString().Length > 2)
			{
				for(int j=0; j<3; j++)
				{
					if(weapons[i][key]["difficulty_" + j]["difficulty"].AsInt == difficulty)
					{
						unlocking_level = i;
						break;
					}
				}
			}
			
			// 99 doubles as the not-found marker, so the scan stops at the first matching index.
			if(unlocking_level != 99)
			{
				break;
			}
		}
		
		return unlocking_level;
	}
	
	public void PlayContinueSound()
	{
		Framework.Instance.audio_manager().Play("16_Combo Hit MIssile 5v", transform, 1);		
	}
	
	public void PlayHPSlotContainer()
	{
		Framework.Instance.audio_manager().Play("16_Combo Hit MIssile 1v", transform, 1);		
	}
	
	private void OnDestroy()
	{
		Messenger.RemoveListener("ItemUnlockedClosed", new Callback(CloseUnlockedItemPopUp));
	}

    /// <summary>
    /// The event is created, given new_level and is_boss, and only then sent.
    /// </summary>
    private void SendAnalitycs(int level, bool is_boss)
    {
        Framework.Instance.InstanceComponent<Analitycs>().AddEvent(KeenIOEventType.player_level_up);
        Framework.Instance.InstanceComponent<Analitycs>().AddNewKey(KeenIOEventType.player_level_up, "new_level", level);
        Framework.Instance.InstanceComponent<Analitycs>().AddNewKey(KeenIOEventType.player_level_up, "is_boss", is_boss);
        Framework.Instance.InstanceComponent<Analitycs>().SendEvent(KeenIOEventType.player_level_up);
    }
}
