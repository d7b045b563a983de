using UnityEngine;

/// <summary>
/// A power punch: its intro and outro play on the hero's animation; Do starts its blow, whose
/// timed or repeating callback (InvokeMethod) PowerPunchManager runs; it ends once finished_.
/// </summary>
public abstract class PowerPunch {

  public PowerPunchType type_;
  protected PowerPunchManager manager_;
  protected tk2dAnimatedSprite animations_;
  protected bool active_;
  protected bool started_;
  protected bool finished_;

  public void Init()  {
    manager_ = GameObject.Find("Game").GetComponent<PowerPunchManager>();
    animations_ = GameObject.Find("AnimationSupport").GetComponent<tk2dAnimatedSprite>();
  }

  public abstract int GetAmmoConsumption();

  public abstract void Do();

  public void Reset()  {
    active_ = false;
    started_ = false;
    finished_ = false;
  }

  public void Intro()  {
    active_ = true;
    animations_.Play("MainCharacter_" + type_ + "_intro");
  }

  public void Outro()  {
    active_ = false;
    animations_.Play("MainCharacter_idle");
  }

  public bool CanDo()  {
    return active_ && !started_;
  }

  public bool CheckEnd()  {
    return finished_;
  }

  public virtual void TouchEnded()  {
  }

  public virtual void InvokeMethod()  {
  }

  public virtual bool need_invoke()  {
    return false;
  }

  public virtual bool need_invoke_repeating()  {
    return false;
  }

  public virtual float time_to_invoke()  {
    return 0f;
  }

  public bool active()  {
    return active_;
  }

  protected Vector3 PlayerPosition()  {
    return GameObject.Find("Player").transform.position;
  }
}
