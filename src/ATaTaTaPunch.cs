/// <summary>
/// A burst of punches, one each repeating callback, for as long as the touch lasts.
/// </summary>
public class ATaTaTaPunch : PowerPunch {

  public ATaTaTaPunch()  {
    type_ = PowerPunchType.aaatatata;
  }

  public override int GetAmmoConsumption()  {
    return 1;
  }

  public override void Do()  {
    started_ = true;
  }

  public override bool need_invoke_repeating()  {
    return true;
  }

  public override float time_to_invoke()  {
    return 0.1f;
  }

  public override void InvokeMethod()  {
    animations_.Play("MainCharacter_tap");
  }

  public override void TouchEnded()  {
    if ( started_ )  {
      manager_.CancelInvoke();
      finished_ = true;
    }
  }
}
