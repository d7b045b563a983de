/*
 * Checks three pop-ups: the coins-store prompt, the tutorial pop-up and the loading block.
 * CoinsPopup builds the window with its title and description children and calls Init with a
 * currency name, which picks the text shown. Pressing yes either closes the window and adds the
 * coins store scene or, when the store is already open, removes it. The tutorial tests close the
 * pop-up through Escape, the close button and elapsed frames. The loading block test checks which
 * camera its prefab's button uses.
 */
using UnityEngine;
using Xunit;

public class PopupTests : SceneTest
{
    private static PopUpWindowCoinsStore CoinsPopup(string currency)
    {
        GameObject window = Make("PopUpWindow", typeof(PopUpWindowPrefab), typeof(PopUpWindowCoinsStore));
        foreach (string name in new[] { "Title", "Description" }) Make(name, typeof(tk2dTextMesh)).transform.parent = window.transform;
        window.GetComponent<PopUpWindowPrefab>().title_text_mesh_ = GameObject.Find("PopUpWindow/Title");
        window.GetComponent<PopUpWindowPrefab>().description_text_mesh_ = GameObject.Find("PopUpWindow/Description");
        window.GetComponent<PopUpWindowCoinsStore>().Init(currency);
        return window.GetComponent<PopUpWindowCoinsStore>();
    }

    [Fact]
    public void CoinsStorePopupAddsTheStoreBehindItOrClosesTheOpenOne()
    {
        PopUpWindowCoinsStore popup = CoinsPopup("coins");
        Assert.Equal("Not enough Coins", Shown(GameObject.Find("Title")));
        Assert.Equal("Do you want to buy some?", Shown(GameObject.Find("Description")));
        // With the popup at z -10 the store is expected at z -70; with the popup at z 5 it is
        // expected at 0.
        popup.SetZPosition(-10);
        popup.gameObject.SendMessage("YesPressed");
        Assert.Null(GameObject.Find("PopUpWindow"));
        Assert.Equal(-70, GameObject.Find("Framework/Scenes/CoinsStoreScene/Root").transform.position.z);
        // A second yes while the store is open removes the store instead of adding another.
        CoinsPopup("white_coins").gameObject.SendMessage("YesPressed");
        Assert.Null(GameObject.Find("Framework/Scenes/CoinsStoreScene/Root"));
        popup = CoinsPopup("white_coins");
        Assert.Equal("Not enough White Milk Coins?", Shown(GameObject.Find("Title")));
        popup.SetZPosition(5);
        popup.gameObject.SendMessage("YesPressed");
        Assert.Equal(0, GameObject.Find("Framework/Scenes/CoinsStoreScene/Root").transform.position.z);
    }

    [Fact]
    public void TutorialPopupShowsItsPanelAndClosesHalfASecondAfterEscape()
    {
        TutorialPopup popup = Make("TutorialPopup", typeof(Animation), typeof(TutorialPopup)).GetComponent<TutorialPopup>();
        popup.boss_weapons_ = Make("BossWeapons");
        popup.boss_weapons_.SetActive(false);
        popup.Init(TutorialPopUpType.boss_weapons_, -20);
        Assert.True(popup.boss_weapons_.activeSelf);
        Assert.Equal(-20, popup.transform.position.z);
        // The speeds are zeroed so the test can see that Escape sets them back to 1.
        foreach (AnimationState state in popup.animation) state.speed = 0f;
        Run(1);
        Host.PressKey(KeyCode.Escape);
        Run(1);
        Assert.Contains("Play sound 37_Menu Button Select", Host.Log);
        foreach (AnimationState state in popup.animation) Assert.Equal(1f, state.speed);
        // Frames are 0.1 seconds, so the popup survives four frames after Escape and is gone after
        // the fifth, half a second later.
        Run(4);
        Assert.NotNull(GameObject.Find("TutorialPopup"));
        Run(1);
        Assert.Null(GameObject.Find("TutorialPopup"));
    }

    [Fact]
    public void TutorialPopupCloseButtonAndFeedbackMail()
    {
        Data.SetValue("user_name", "DD_abc123");
        GameObject popup = Make("TutorialPopup", typeof(Animation), typeof(TutorialPopup));
        popup.SendMessage("FeedbackPressed");
        // The user name goes into the mail subject, with the subject's spaces escaped as %20.
        Assert.Equal("mailto:support@game-studio.example?subject=Feedback%20EBF%20DD_abc123", Host.Url);
        popup.SendMessage("ClosePressed");
        Run(5);
        Assert.Null(GameObject.Find("TutorialPopup"));
    }

    [Fact]
    public void LoadingBlockShowsAndHidesItsPrefabWithButtonsOnTheSceneCamera()
    {
        Camera scene_camera = Make("MainCamera", typeof(Camera)).GetComponent<Camera>();
        ((GameObject)Resources.Load("Framework/LoadingScreenBlockPrefab")).AddComponent<tk2dButton>();
        // The loaded prefab was given a tk2dButton before the block is made, so the instance the
        // block creates carries one.
        LoadingScreenBlock block = Make("LoadingScreenBlock", typeof(LoadingScreenBlock)).GetComponent<LoadingScreenBlock>();
        GameObject loading_popup = GameObject.Find("LoadingScreenBlock/LoadingScreenBlockPrefab(Clone)");
        tk2dButton button = loading_popup.GetComponent<tk2dButton>();
        Assert.Same(scene_camera, button.viewCamera);
        block.Hide();
        Assert.False(loading_popup.activeSelf);
        // Clearing the camera shows that Show assigns the scene camera again, not just the first
        // setup.
        button.viewCamera = null;
        block.Show();
        Assert.True(loading_popup.activeSelf);
        Assert.Same(scene_camera, button.viewCamera);
    }
}
