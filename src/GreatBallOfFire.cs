using UnityEngine;

/// <summary>
/// Throws a great ball of fire: it leaves the hero's hands when the throw's timed callback comes.
/// </summary>
public class GreatBallOfFire : PowerPunch {

  public GreatBallOfFire()  {
    type_ = PowerPunchType.great_ball_of_fire;
  }

  public override int GetAmmoConsumption()  {
    return 2;
  }

  public override void Do()  {
    started_ = true;
    animations_.Play("MainCharacter_great_ball_of_fire_throw");
  }

  public override bool need_invoke()  {
    return true;
  }

  public override float time_to_invoke()  {
    return 0.5f;
  }

  public override void InvokeMethod()  {
    GameObject ball = manager_.InstantiatePrefab(Resources.Load("PowerPunches/GreatBallOfFire") as GameObject);
    ball.transform.position = PlayerPosition();
    finished_ = true;
  }
}
