using UnityEngine;

/// <summary>
/// A single blow: its PowerPunchCollider hits enemies until the blow's timed callback ends it.
/// </summary>
public class HugePunch : PowerPunch {

  private GameObject collider_;

  public HugePunch()  {
    type_ = PowerPunchType.huge_punch;
  }

  public override int GetAmmoConsumption()  {
    return 3;
  }

  public override void Do()  {
    started_ = true;
    animations_.Play("MainCharacter_huge_punch");
    collider_ = manager_.InstantiatePrefab(Resources.Load("PowerPunches/PowerPunchCollider") as GameObject);
    collider_.transform.position = PlayerPosition();
  }

  public override bool need_invoke()  {
    return true;
  }

  public override float time_to_invoke()  {
    return 0.4f;
  }

  public override void InvokeMethod()  {
    Object.Destroy(collider_);
    finished_ = true;
  }
}
