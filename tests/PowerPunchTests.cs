/*
 * Checks PowerPunchManager. Spawning a punch checks and spends ammo, DoPowerPunch starts it, and
 * PowerPunchCallback, scheduled through Unity's Invoke, carries it out until the manager goes
 * inactive and the hero returns to idle. Scene sets the stored ammo and the tutorial flag, builds
 * the hero, boss and game, and runs one frame before calling Init. The huge punch test feeds
 * enemies to the spawned collider by hand and checks which ones are despawned.
 */
using UnityEngine;
using Xunit;

public class PowerPunchTests : SceneTest
{
    // The game scene's part: the hero, the boss and the game, with the punches made.
    private static PowerPunchManager Scene(Game.GameMode mode, int dd_ammo, bool tutorial_done = true)
    {
        Data.SetValue("dd_ammo", dd_ammo);
        Data.SetValue("tutorial_in_game_done", tutorial_done);
        Make("AnimationSupport", typeof(tk2dAnimatedSprite));
        Make("BossPrefab", typeof(Boss));
        GameObject player = Make("Player", typeof(ZOrderObject), typeof(PlayerAttackController));
        player.GetComponent<PlayerAttackController>().current_collider_ = Make("AttackCollider");
        player.GetComponent<PlayerAttackController>().current_collider_.transform.position = new Vector3(100, 0, 0);
        GameObject game = Make("Game", typeof(Game), typeof(PowerPunchManager));
        game.GetComponent<Game>().game_mode_ = mode;
        // Multiplayer ammo starts at 4 in every mode, and only multiplayer mode is expected to
        // spend it.
        game.GetComponent<Game>().SetMultiplayerAmmo(4);
        Run(1);
        game.GetComponent<PowerPunchManager>().Init();
        return game.GetComponent<PowerPunchManager>();
    }

    private static string Clip { get { return GameObject.Find("AnimationSupport").GetComponent<tk2dAnimatedSprite>().CurrentClip.name; } }

    [Theory]
    [InlineData(Game.GameMode.kModeDDVsBoss, 4, 3)]
    [InlineData(Game.GameMode.kModeMultiplayer, 2, 3)]
    public void SpawningSpendsTheModesAmmo(Game.GameMode mode, int multiplayer_ammo, int dd_ammo)
    {
        // Great ball of fire takes 2 from the stored 5 in both modes, and in multiplayer it also
        // takes 2 from the multiplayer 4. A second spawn right after is refused.
        PowerPunchManager manager = Scene(mode, 5);
        Assert.True(manager.SpawnPowerPunch(PowerPunchType.great_ball_of_fire));
        Assert.Equal(multiplayer_ammo, GameObject.Find("Game").GetComponent<Game>().GetMultiplayerAmmo());
        Assert.Equal(dd_ammo, Data.GetInt("dd_ammo"));
        Assert.Equal("MainCharacter_great_ball_of_fire_intro", Clip);
        Assert.False(manager.SpawnPowerPunch(PowerPunchType.aaatatata));
    }

    [Fact]
    public void WithoutEnoughAmmoThePunchIsRefused()
    {
        // Two stored ammo are not enough for the huge punch. The refusal plays a sound and leaves
        // the manager inactive.
        PowerPunchManager manager = Scene(Game.GameMode.kModeDDVsBoss, 2);
        Assert.False(manager.SpawnPowerPunch(PowerPunchType.huge_punch));
        Assert.Contains("Play sound 24_Hero Power Punch not enough ammo", Host.Log);
        Assert.False(manager.IsActive());
    }

    [Fact]
    public void BeforeTheTutorialIsDoneAmmoIsFree()
    {
        // While the in-game tutorial is not done, a spawn succeeds on zero ammo and spends none.
        PowerPunchManager manager = Scene(Game.GameMode.kModeDDVsBoss, 0, false);
        Assert.True(manager.SpawnPowerPunch(PowerPunchType.huge_punch));
        Assert.Equal(0, Data.GetInt("dd_ammo"));
    }

    [Fact]
    public void GreatBallOfFireIsThrownByItsTimedCallbackThenEnds()
    {
        PowerPunchManager manager = Scene(Game.GameMode.kModeDDVsBoss, 5);
        manager.SpawnPowerPunch(PowerPunchType.great_ball_of_fire);
        Assert.True(manager.DoPowerPunch());
        Assert.True(manager.IsInvoking("PowerPunchCallback"));
        // The fireball appears on the fifth 0.1-second frame, half a second after the throw, and
        // the manager stays active for one frame more.
        Run(4);
        Assert.Null(GameObject.Find("GreatBallOfFire(Clone)"));
        Run(1);
        Assert.NotNull(GameObject.Find("GreatBallOfFire(Clone)"));
        Assert.True(manager.IsActive());
        Run(1);
        Assert.False(manager.IsActive());
        Assert.Equal("MainCharacter_idle", Clip);
    }

    [Fact]
    public void AaatatataRepeatsWhileTheTouchLasts()
    {
        PowerPunchManager manager = Scene(Game.GameMode.kModeDDVsBoss, 5);
        manager.SpawnPowerPunch(PowerPunchType.aaatatata);
        manager.DoPowerPunch();
        // The aaatatata callback keeps being scheduled while the touch lasts. TouchEnded cancels
        // it at once, and the manager ends on the next frame.
        Run(3);
        Assert.Equal("MainCharacter_tap", Clip);
        Assert.True(manager.IsInvoking("PowerPunchCallback"));
        manager.TouchEnded();
        Assert.False(manager.IsInvoking("PowerPunchCallback"));
        Run(1);
        Assert.False(manager.IsActive());
    }

    // Enemies at baselines 10 (in reach of the hero's 0), 30 (out of reach), on the boss, and a mole.
    [Fact]
    public void HugePunchDespawnsTheEnemiesInReachAndCountsTheCombo()
    {
        Data.SetValue("power_punch_equipped", "huge_punch");
        PowerPunchManager manager = Scene(Game.GameMode.kModeDDVsBoss, 5);
        GameObject.Find("Player").GetComponent<ZOrderObject>().UpdateBaseline(0);
        ((GameObject)Resources.Load("PowerPunches/PowerPunchCollider")).GetComponent<PowerPunchCollider>().explosion_ = Host.Prefab("Explosion");
        // The explosion set on the loaded collider prefab just above is what the spawned collider
        // uses when it hits.
        manager.SpawnPowerPunch(PowerPunchType.huge_punch);
        manager.DoPowerPunch();
        Run(1);
        Assert.True(manager.IsHugePunchActive());
        GameObject collider = GameObject.Find("PowerPunchCollider(Clone)");
        GameObject[] enemies = new GameObject[4];
        string[] names = { "Enemy", "Enemy", "Enemy", "MoleEnemy" };
        float[] baselines = { 10, 30, 10, 10 };
        for (int i = 0; i < 4; i++)
        {
            enemies[i] = Make(names[i], typeof(BoxCollider), typeof(ZOrderObject), typeof(Enemy));
            enemies[i].tag = "Enemy";
            // Only the third enemy is on the boss.
            enemies[i].GetComponent<Enemy>().on_boss_ = i == 2;
            enemies[i].GetComponent<Enemy>().group_id_ = 1;
            enemies[i].transform.position = new Vector3(0, baselines[i], 0);
            enemies[i].GetComponent<ZOrderObject>().UpdateBaseline(0);
            // The collisions are sent by hand, in enemy order and all on the same frame.
            collider.SendMessage("OnTriggerEnter", enemies[i].GetComponent<BoxCollider>());
        }
        // Only the first enemy is despawned. The second is out of reach, the third is on the boss
        // and the fourth is a mole, so all three stay active.
        Assert.Equal(new[] { false, true, true, false }, System.Array.ConvertAll(enemies, enemy => enemy.activeSelf));
        // The single hit counts as a combo of 1 on the boss.
        Assert.Equal(1, GameObject.Find("BossPrefab").GetComponent<Boss>().combo_value());
        Assert.Equal(162, GameObject.Find("Explosion(Clone)").transform.position.x);
        // The collider is gone four frames later, and the punch ends with it.
        Run(4);
        Assert.Null(GameObject.Find("PowerPunchCollider(Clone)"));
        Assert.False(manager.IsActive());
    }
}
