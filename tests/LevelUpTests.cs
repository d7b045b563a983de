/*
 * Checks the level-up screen for the hero and for the boss, and the item-unlocked popup it shows.
 * ItemPopup and Scene build the objects LevelUp reads. The IsLevelUpDD static parameter picks the
 * hero branch, fed by local player data, or the boss branch, fed by the server account. After the
 * first frame the level, HP and stats rows are filled. After 33 more frames each item unlocked at
 * the new level is shown in turn, and each close broadcasts ItemUnlockedClosed. The continue
 * button appears only after the last popup and leads to EndGame or BossDetail.
 */
using System.Linq;
using EbFightAPI;
using SimpleJSON;
using UnityEngine;
using Xunit;

public class LevelUpTests : SceneTest
{
    private static GameObject TextMesh(string name, GameObject parent = null)
    {
        GameObject text_mesh = Make(name, typeof(tk2dTextMesh));
        if (parent != null) text_mesh.transform.parent = parent.transform;
        return text_mesh;
    }

    private static ItemUnlocked ItemPopup()
    {
        ItemUnlocked popup = Make("ItemUnlocked", typeof(ItemUnlocked)).GetComponent<ItemUnlocked>();
        popup.icon_sprite_ = Make("Icon", typeof(tk2dSprite));
        // The icon is chosen by index into this list, and great_ball_of_fire is expected to pick
        // index 1, the second name.
        popup.icon_sprite_.GetComponent<tk2dSprite>().spriteNames = new[] { "IconPP02_Aaatatata", "IconPP03_GreatBallOfFire" };
        popup.title_text_mesh_ = TextMesh("Title");
        popup.description_text_mesh_ = TextMesh("Description");
        popup.icon_easy_sprite_ = Make("Easy");
        popup.icon_medium_sprite_ = Make("Medium");
        popup.icon_hard_sprite_ = Make("Hard");
        // All icons and the popup start hidden, so the activeSelf checks show exactly what Init
        // and closing changed.
        foreach (GameObject hidden in new[] { popup.icon_easy_sprite_, popup.icon_medium_sprite_, popup.icon_hard_sprite_, popup.gameObject }) hidden.SetActive(false);
        return popup;
    }

    // The level-up scene; Start runs on the first frame.
    private static LevelUp Scene(bool is_dd)
    {
        // true runs the hero branch and false runs the boss branch.
        Framework.Instance.InstanceComponent<wmf.StaticParams>().Add("IsLevelUpDD", is_dd);
        Make("MainCamera", typeof(tk2dCamera));
        Make("ContinueButtonSprite");
        foreach (string name in new[] { "LevelNumTextMesh", "HPNumTextMesh", "HpNumPinkTextMesh" }) TextMesh(name);
        GameObject row = Host.Prefab("StatsRow");
        row.AddComponent<tk2dCameraAnchor>();
        row.AddComponent<Animation>();
        row.AddComponent<UpgradeStatsItemPrefab>().name_text_mesh_ = TextMesh("Name", row);
        row.GetComponent<UpgradeStatsItemPrefab>().level_text_mesh_ = TextMesh("Level", row);
        LevelUp level_up = Make("LevelUp", typeof(LevelUp)).GetComponent<LevelUp>();
        level_up.upgrade_item_ = row;
        level_up.item_unlocked_container_ = ItemPopup().gameObject;
        level_up.loading_page_prefab_ = Host.Prefab("LoadingPage");
        level_up.dd_level_up_sprite_container_ = Make("DDLevelUp");
        level_up.boss_level_up_sprite_container_ = Make("BossLevelUp");
        level_up.sliced_sprite_ = Make("XpBar", typeof(tk2dSlicedSprite));
        level_up.xp_text_mesh_ = TextMesh("XpText");
        return level_up;
    }

    private static string[] RowLevels()
    {
        // Only rows under MainCamera are read, so the test expects the screen to place each
        // instantiated row there.
        return GameObject.Find("MainCamera").GetComponentsInChildren<UpgradeStatsItemPrefab>().Select(row => Shown(row.level_text_mesh_)).ToArray();
    }

    [Fact]
    public void ItemPopupShowsTheItemAndBroadcastsItsClose()
    {
        ItemUnlocked popup = ItemPopup();
        int closed = 0;
        Callback on_closed = () => closed++;
        Messenger.AddListener("ItemUnlockedClosed", on_closed);
        // Difficulty 2 is expected to show the hard icon and no other.
        popup.Init(JSON.Parse("{\"key\": \"great_ball_of_fire\", \"name\": \"Fire\", \"description\": \"Hot\", \"difficulty\": 2}"));
        Assert.Equal(1, popup.icon_sprite_.GetComponent<tk2dSprite>().spriteId);
        Assert.True(popup.icon_hard_sprite_.activeSelf);
        Assert.False(popup.icon_easy_sprite_.activeSelf);
        Assert.Equal("Fire", Shown(popup.title_text_mesh_));
        Assert.Equal("Hot", Shown(popup.description_text_mesh_));
        Assert.True(popup.gameObject.activeSelf);
        Assert.Contains("Play sound 18_Get Crate", Host.Log);
        popup.gameObject.SendMessage("ClosePressed");
        // Messenger is used statically, so the listener is removed before the asserts to keep it
        // from outliving this test.
        Messenger.RemoveListener("ItemUnlockedClosed", on_closed);
        Assert.False(popup.gameObject.activeSelf);
        Assert.Equal(1, closed);
    }

    [Fact]
    public void HeroLevelUpShowsTheLevelThenEachUnlockedItemInTurn()
    {
        // Level 2 with 30 xp and attack level 4. The test expects a zero-padded level, 120 HP with
        // a +10 gain, and the attack level in the second of the three rows.
        Data.SetValue("dd_level", 2);
        Data.SetValue("dd_xp", 30);
        Data.SetValue("dd_att_level", 4);
        LevelUp level_up = Scene(true);
        GameObject continue_button = GameObject.Find("ContinueButtonSprite");
        Run(1);
        Assert.Equal("02", Shown(GameObject.Find("LevelNumTextMesh")));
        Assert.Equal("120", Shown(GameObject.Find("HPNumTextMesh")));
        Assert.Equal("+ 10", Shown(GameObject.Find("HpNumPinkTextMesh")));
        Assert.Equal(new[] { "0", "4", "0" }, RowLevels());
        Assert.Equal("player_level_up {\"new_level\":2,\"is_boss\":false}", KeenClient.sent_events_.Last());
        // The continue button stays hidden while popups are still to come.
        Assert.False(continue_button.activeSelf);
        // After 33 more frames the first unlocked item is shown, and the xp text reads the stored
        // 30 over 220.
        Run(33);
        ItemUnlocked popup = level_up.item_unlocked_container_.GetComponent<ItemUnlocked>();
        Assert.Equal("Aaatatata", Shown(popup.title_text_mesh_));
        Assert.Equal("30/220", Shown(level_up.xp_text_mesh_));
        // Each close brings the next item into the same popup. Only after the last close does the
        // continue button appear.
        popup.gameObject.SendMessage("ClosePressed");
        Assert.Equal("Double Bubble", Shown(popup.title_text_mesh_));
        Assert.False(continue_button.activeSelf);
        popup.gameObject.SendMessage("ClosePressed");
        Assert.True(continue_button.activeSelf);
        level_up.gameObject.SendMessage("ContinuePressed");
        Assert.Equal("EndGame", Application.loadedLevelName);
    }

    [Fact]
    public void HeroLevelWithoutItemsShowsContinueAfterTheRows()
    {
        // Level 1 unlocks no item, so the continue button is expected on frame 34, right after the
        // rows, with no popup in between.
        Data.SetValue("dd_level", 1);
        Scene(true);
        GameObject continue_button = GameObject.Find("ContinueButtonSprite");
        Run(33);
        Assert.False(continue_button.activeSelf);
        Run(1);
        Assert.True(continue_button.activeSelf);
    }

    [Fact]
    public void BossLevelUpShowsTheServersBossAndTheWeaponsOfItsLevel()
    {
        // The player is saved through ServerAPI before the scene starts. The boss figures shown
        // afterwards come from this account's boss.
        Account account = new Account { token_ = "t", player_ = new EbFightAPI.Player { UserId = "5" } };
        account.boss_ = new EbFightAPI.Boss { Level = 1, Xp = 150, Stats = { ["boss_def"] = 3 } };
        ServerAPI.accounts_["5"] = account;
        Framework.Instance.InstanceComponent<ServerAPI>().SavePlayer(account.player_);
        LevelUp level_up = Scene(false);
        Run(1);
        Assert.Equal("01", Shown(GameObject.Find("LevelNumTextMesh")));
        // For boss level 1 the test expects 600 HP with a +100 gain, and boss_def 3 in the second
        // row.
        Assert.Equal("600", Shown(GameObject.Find("HPNumTextMesh")));
        Assert.Equal("+ 100", Shown(GameObject.Find("HpNumPinkTextMesh")));
        Assert.Equal(new[] { "0", "3", "0" }, RowLevels());
        Run(33);
        ItemUnlocked popup = level_up.item_unlocked_container_.GetComponent<ItemUnlocked>();
        Assert.Equal("Bouncing", Shown(popup.title_text_mesh_));
        Assert.True(popup.icon_medium_sprite_.activeSelf);
        // The boss's popups use the difficulty icons: Bouncing with medium, then Tap with easy.
        // The xp text is expected to read 51/201.
        Assert.Equal("51/201", Shown(level_up.xp_text_mesh_));
        popup.gameObject.SendMessage("ClosePressed");
        Assert.Equal("Tap", Shown(popup.title_text_mesh_));
        Assert.True(popup.icon_easy_sprite_.activeSelf);
        popup.gameObject.SendMessage("ClosePressed");
        level_up.gameObject.SendMessage("ContinuePressed");
        // After the boss branch, continue loads BossDetail instead of EndGame.
        Assert.Equal("BossDetail", Application.loadedLevelName);
    }
}
