/*
 * Tests framework parts on the stub engine: the FPS label, the loading scene's level request, the
 * progress bar's width, unset player data, the single PlayerData instance and adding a scene with
 * its camera. Each test builds objects with SceneTest's Make and moves time forward through
 * Host.RunFrame.
 */
using UnityEngine;
using Xunit;

public class FrameworkTests : SceneTest
{
    [Fact]
    public void FpsShowsTheMeanRateOfItsFrames()
    {
        Make("FPS", typeof(FPS));
        Host.RunFrame(0.02f);
        Host.RunFrame(0.05f);
        // Frames of 0.02 s and 0.05 s give rates of 50 and 20, whose mean is 35. The expected
        // label rules out frames over total time, which would give 2 / 0.07, about 28.6.
        Assert.Equal(35f, float.Parse(Assert.Single(Host.Labels)), 3);
    }

    [Fact]
    public void LoadingSceneAsksForTheGameScene()
    {
        Make("Loading", typeof(LoadingScene));
        Run(1);
        Assert.Equal("GameScene", Application.loadedLevelName);
    }

    [Fact]
    public void ProgressBarWidthIsTheFractionOfItsFullWidth()
    {
        GameObject bar = Make("Bar", typeof(tk2dSlicedSprite), typeof(ProgressBar));
        bar.GetComponent<tk2dSlicedSprite>().dimensions = new Vector2(200, 10);
        bar.GetComponent<ProgressBar>().full_width_ = 200;
        // A quarter of the 200 full width gives 50, and the height of 10 stays.
        bar.GetComponent<ProgressBar>().SetProgress(0.25f);
        Assert.Equal(new Vector2(50, 10), bar.GetComponent<tk2dSlicedSprite>().dimensions);
    }

    [Fact]
    public void AKeyNeverSetReadsFalse()
    {
        Assert.Equal("false", Data.GetString("user_id"));
        Assert.Equal(0, Data.GetInt("dd_level"));
        Assert.False(Data.GetBool("tutorial_in_game_done"));
    }

    [Fact]
    public void InstanceComponentGivesOneComponentEachTime()
    {
        Assert.Same(Framework.Instance.InstanceComponent<PlayerData>(), Framework.Instance.InstanceComponent<PlayerData>());
    }

    [Fact]
    public void AnAddedSceneStandsAtItsPathWithItsCameraCurrent()
    {
        Camera main_camera = Make("MainCamera", typeof(Camera)).GetComponent<Camera>();
        Assert.Same(main_camera, Framework.Instance.scene_manager().GetCurrentCamera());
        ((GameObject)Resources.Load("Scenes/ShopScene")).AddComponent<Camera>();
        // Resources.Load keeps this prefab by path, so it now carries a Camera. The test expects
        // the added scene's Root to sit at z = -5 and its camera to become the current one.
        Framework.Instance.scene_manager().LoadScene("ShopScene", TransitionType.add_scene, -5);
        GameObject root = GameObject.Find("Framework/Scenes/ShopScene/Root");
        Assert.Equal(-5, root.transform.position.z);
        Assert.Same(root.GetComponent<Camera>(), Framework.Instance.scene_manager().GetCurrentCamera());
    }
}
