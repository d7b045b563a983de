/*
 * Checks how PlayerMoveController turns pointer input into movement under the d-pad, virtual pad,
 * floating pad and swipe schemes. Scene builds the objects the controller finds by name and sets
 * the input scheme and the walkable box. Each test then sets the pointer through the host, runs
 * 0.1-second frames, and reads the player's position and animation clip. The expected positions
 * work out to 23 units a frame at full speed, with less in puddles and while gathering speed on
 * ice.
 */
using UnityEngine;
using Xunit;

public class MovementTests : SceneTest
{
    // The game scene's part: the objects the controller finds, its input and walkable area (400 x 200
    // about the origin).
    private static PlayerMoveController Scene(InputControllerType input, bool floating = false)
    {
        Make("BackgroundContainer", typeof(EnvironmentSelector));
        Make("AnimationSupport", typeof(tk2dAnimatedSprite));
        Make("Game", typeof(Game), typeof(PowerPunchManager));
        Make("GUI");
        BoxCollider area = Make("WalkableArea", typeof(BoxCollider)).GetComponent<BoxCollider>();
        area.size = new Vector3(400, 200, 0);
        PlayerMoveController mover = Make("Player", typeof(Player), typeof(ZOrderObject), typeof(AudioSource), typeof(PlayerMoveController)).GetComponent<PlayerMoveController>();
        mover.UpdateOptions(new OptionsParams { input_controller_type = input, floating = floating });
        mover.set_walkable_area(area);
        return mover;
    }

    private static Vector3 PlayerPosition { get { return GameObject.Find("Player").transform.position; } }
    private static string Clip { get { return GameObject.Find("AnimationSupport").GetComponent<tk2dAnimatedSprite>().CurrentClip.name; } }

    [Fact]
    public void DPadMovesThePlayerWithRunAndIdleAnimationsAndAlternatingSteps()
    {
        PlayerMoveController mover = Scene(InputControllerType.dpad);
        Host.Pointer(new Vector3(50, 10, 0), true);
        // Two frames at 23 units each give x 46. One step sound plays per frame, right foot first.
        Run(2);
        Assert.Equal(46, PlayerPosition.x);
        Assert.Equal("MainCharacter_run_forward", Clip);
        Assert.Equal(new Vector2(1, 0), mover.GetCurrentDirection());
        Assert.Equal(new Vector2(46, -34), mover.GetHitPosition());
        Assert.Equal(new[] { "Play sound step right", "Play sound step left" }, Host.Log.FindAll(line => line.StartsWith("Play sound")));
        // Pointing down switches the clip to running backward, and y changes by 15 units in this
        // one frame.
        Host.Pointer(new Vector3(0, -50, 0), true);
        Run(1);
        Assert.Equal(new Vector2(46, -15), (Vector2)PlayerPosition);
        Assert.Equal("MainCharacter_run_backward", Clip);
        // Releasing the pointer stops the movement and returns the clip to idle.
        Host.Pointer(new Vector3(), false);
        Run(1);
        Assert.Equal("MainCharacter_idle", Clip);
    }

    [Fact]
    public void AtTheEdgeThePlayerSlidesAtFullSpeedAndIsClampedToWholeUnits()
    {
        Scene(InputControllerType.virtual_pad);
        GameObject.Find("Player").transform.position = new Vector3(0, 100, 0);
        // At y 100 the player starts on the top edge of the 200-high box. It is expected at y 112
        // after the first frame and back at 100 after the second, while x gains the full 23 each
        // frame along the edge.
        Host.Pointer(new Vector3(30, 40, 0), true);
        Run(1);
        Assert.Equal(23, PlayerPosition.x);
        Assert.Equal(112, PlayerPosition.y);
        Run(1);
        Assert.Equal(new Vector2(46, 100), (Vector2)PlayerPosition);
        // A weak push of 10 moves only 5 units, from 46 to 51.
        Host.Pointer(new Vector3(10, 0, 0), true);
        Run(1);
        Assert.Equal(51, PlayerPosition.x);
        Host.Pointer(new Vector3(50, 0, 0), true);
        // Ten frames at full speed would pass 200, the right edge of the 400-wide box, so x stops
        // there.
        Run(10);
        Assert.Equal(200, PlayerPosition.x);
    }

    [Fact]
    public void FloatingPadCentresWhereTheTouchBegan()
    {
        Scene(InputControllerType.virtual_pad, true);
        // The first touch only sets the pad's centre and does not move the player. The move of 50
        // away from it then gives one full-speed frame of 23.
        Host.Pointer(new Vector3(300, 300, 0), true);
        Run(1);
        Host.Pointer(new Vector3(350, 300, 0), true);
        Run(1);
        Assert.Equal(23, PlayerPosition.x);
    }

    [Fact]
    public void SwipeMovesTheWayOfTheLastSwipe()
    {
        Scene(InputControllerType.swipe_motion);
        Host.Pointer(new Vector3(0, 0, 0), true);
        Run(1);
        // The swipe from 0 to -100 ends with the release, and over the next three frames the
        // player moves 46 to the left.
        Host.Pointer(new Vector3(-100, 0, 0), false);
        Run(3);
        Assert.Equal(-46, PlayerPosition.x);
    }

    [Fact]
    public void PuddlesSlowAndStopMoveAndPauseHoldThePlayer()
    {
        PlayerMoveController mover = Scene(InputControllerType.dpad);
        Host.Pointer(new Vector3(50, 0, 0), true);
        // In a puddle, two frames give 32: 16 a frame instead of 23.
        mover.InPuddle();
        Run(2);
        Assert.Equal(32, PlayerPosition.x);
        // While paused, neither the position nor the animation advances.
        mover.Pause();
        Run(1);
        Assert.Equal(32, PlayerPosition.x);
        Assert.False(GameObject.Find("AnimationSupport").GetComponent<tk2dAnimatedSprite>().Playing);
        mover.Resume();
        // Out of the puddle, the next frame adds the full 23, from 32 to 55.
        mover.OutOfPuddle();
        Run(1);
        Assert.Equal(55, PlayerPosition.x);
        // StopMove halts the player at once even though the pointer is still held.
        mover.StopMove();
        Run(1);
        Assert.Equal(55, PlayerPosition.x);
        Assert.Equal("MainCharacter_idle", Clip);
    }

    [Fact]
    public void OnIceThePlayerGathersSpeedAndSlidesOnAfterRelease()
    {
        PlayerMoveController mover = Scene(InputControllerType.dpad);
        // On ice, two frames cover only 34 instead of 46. After release the player slides on
        // another 23.
        mover.UpdateEnvironment("ice");
        Host.Pointer(new Vector3(50, 0, 0), true);
        Run(2);
        Assert.Equal(34, PlayerPosition.x);
        Host.Pointer(new Vector3(), false);
        Run(1);
        Assert.Equal(57, PlayerPosition.x);
    }
}
