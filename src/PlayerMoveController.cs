/*
 * Moves the player each frame by the direction reported by an input controller, keeping it inside
 * a walkable box and driving the run, idle and footstep feedback. Update reads input_controller_
 * and walkable_area_, so UpdateOptions and set_walkable_area must run before the first unpaused
 * frame. UpdatePosition scales the input by per-axis speeds, may add ice momentum, picks a run
 * clip, translates according to move_on_shot_, then clamps and rounds the position. Puddle, stop
 * and environment calls change the speeds and the ice mode that later frames use.
 */
using UnityEngine;

public class PlayerMoveController : MonoBehaviour {

    private const float default_speed_x = 230f;
    private const float default_speed_y = 150f;


	/// <summary>
	/// Current speeds in units per second; InPuddle, OutOfPuddle and StopMove overwrite them.
	/// </summary>
	private float speed_x=default_speed_x;
	private float speed_y=default_speed_y;

	private tk2dAnimatedSprite animations_;
    private BoxCollider walkable_area_;

	private Player player_script_;
	private string environment_;

	private EnvironmentSelector environment_selector_;

	private InputController input_controller_;
	private GameObject instance_input_controller_;

	/// <summary>
	/// Chooses which branch of UpdatePosition actually translates the player.
	/// </summary>
	private MoveOnShotType move_on_shot_;

	private bool paused_;

	/// <summary>
	/// Movement applied on the previous frame while on ice, used as momentum; reset to zero on any
	/// other surface.
	/// </summary>
	private Vector2 past_direction_;
	private Vector2 current_direction_;

	private PowerPunchManager power_punch_manager_;

	private AudioSource audio_source_;
	private AudioClip step_left_clip_;
	private AudioClip step_right_clip_;

	/// <summary>
	/// Stays false until the first UpdatePosition call, so that call moves without clamping.
	/// </summary>
	private bool clamp_actived_;

    void Start () {
		environment_selector_ = GameObject.Find ("BackgroundContainer").GetComponent<EnvironmentSelector>();

		player_script_ = GetComponent<Player>();
        animations_ = GameObject.Find("AnimationSupport").GetComponent<tk2dAnimatedSprite>();
		GetComponent<ZOrderObject>().UpdateBaseline(-34);
		power_punch_manager_ = GameObject.Find ("Game").GetComponent<PowerPunchManager>();

		audio_source_ = GetComponent<AudioSource>();
		audio_source_.volume = 0.5f;
		step_left_clip_ = Resources.Load("Audio/step left") as AudioClip;
		step_right_clip_ = Resources.Load("Audio/step right") as AudioClip;
	}

    void Update () {
		if (paused_)
			return;

		GetComponent<ZOrderObject>().UpdateBaseline(-34);

		// Restarts the idle clip whenever nothing is playing, so the player is never left without
		// an animation.
		if ((!animations_.Playing) && (player_script_.IsPlayerAlive())) {
			animations_.Play ("MainCharacter_idle");
		}

		if (player_script_.IsPlayerAlive ()) {
			current_direction_ = GetPlayerInput ();
			UpdatePosition (current_direction_);
		}
    }

	private Vector2 GetPlayerInput() {
		return input_controller_.GetDirection();
	}
  
	public void UpdatePosition(Vector2 input_direction) {

		float time = Time.deltaTime;
		
		Vector2 direction_movement = new Vector2 (input_direction.x * speed_x, input_direction.y * speed_y) * time;

		// At or past the top or bottom edge, horizontal input stronger than 0.2 becomes full speed
		// in its sign, so a mostly vertical push still slides along the edge. With x=0.3 and a
		// frame time of 0.02, the move grows from 0.3*230*0.02=1.38 to 230*0.02=4.6.
		if (player_script_.transform.position.y >= walkable_area_.transform.position.y + walkable_area_.size.y*0.5f || player_script_.transform.position.y <= walkable_area_.transform.position.y - walkable_area_.size.y*0.5f) {
			if (Mathf.Abs (input_direction.x) > 0.2f) {
				direction_movement.x = Mathf.Sign (input_direction.x) * speed_x * time;
			}
		}

		// Same rule with the axes swapped: at the left or right edge, vertical input is pushed to
		// full speed.
		if (player_script_.transform.position.x >= walkable_area_.transform.position.x + walkable_area_.size.x*0.5f || player_script_.transform.position.x <= walkable_area_.transform.position.x - walkable_area_.size.x*0.5f) {
			if (Mathf.Abs (input_direction.y) > 0.2f) {
				direction_movement.y = Mathf.Sign (input_direction.y) * speed_y * time;
			}
		}

		// Ice adds half the new movement to last frame's movement and caps it at one frame of full
		// speed. It then takes a fixed 0.1 per frame toward zero and zeroes anything smaller than
		// 0.1. For example, a past value of 2 plus full right input at 0.02 s gives 2+4.6*0.5=4.3,
		// then 4.2. After the input is released, it drops by 0.1 each frame.
		if (environment_ == "ice") {
			float friction = 0.5f;
			float to_zero_velocity = 0.1f;
			direction_movement.x = past_direction_.x + direction_movement.x * friction;
			if (direction_movement.x > speed_x*time) {
				direction_movement.x = speed_x*time;
			} else if (direction_movement.x < -speed_x*time) {
				direction_movement.x = -speed_x*time;
			}

			if (direction_movement.x > 0) {
				direction_movement.x -= to_zero_velocity;
			} else if (direction_movement.x < 0) {
				direction_movement.x += to_zero_velocity;
			}

			if (Mathf.Abs (direction_movement.x) < 0.1f) {
				direction_movement.x = 0f;
			}
	
			direction_movement.y = past_direction_.y + direction_movement.y * friction;
			if (direction_movement.y > speed_y*time) {
				direction_movement.y = speed_y*time;
			} else if (direction_movement.y < -speed_y*time) {
				direction_movement.y = -speed_y*time;
			}

			if (direction_movement.y > 0) {
				direction_movement.y -= to_zero_velocity;
			} else if (direction_movement.y < 0) {
				direction_movement.y += to_zero_velocity;
			}

			if (Mathf.Abs (direction_movement.y) < 0.1f) {
				direction_movement.y = 0f;
			}		

			past_direction_ = direction_movement;

		} else {
			// Clearing momentum here means ice always starts from rest when it is entered again.
			past_direction_ = new Vector2(0f,0f);
		}

		// Run clips replace only idle or run clips, or any clip while a power punch is active, so
		// other clips are not cut short.
		if (animations_.CurrentClip.name == "MainCharacter_idle" 
		    || animations_.CurrentClip.name == "MainCharacter_run_forward"
		    || animations_.CurrentClip.name == "MainCharacter_run_backward" || power_punch_manager_.IsActive ()) {
			// Any positive component selects forward before negative ones are checked, so (-1, +1)
			// plays run_forward.
			if (direction_movement.x > 0 || direction_movement.y > 0) {
				if (animations_.CurrentClip.name != "MainCharacter_run_forward") {
					animations_.Play ("MainCharacter_run_forward");
				}
			} else if (direction_movement.x < 0 || direction_movement.y < 0) {
				if (animations_.CurrentClip.name != "MainCharacter_run_backward") {
					animations_.Play ("MainCharacter_run_backward");
				}
			}

			if (move_on_shot_ == MoveOnShotType.free) {
				MoveAnimation (direction_movement);
			}
		}

		// In slow mode the move is halved while a tap, up or down clip plays; otherwise the full
		// move is applied.
		if (move_on_shot_ == MoveOnShotType.slow) {
			if (animations_.CurrentClip.name == "MainCharacter_tap" 
			    || animations_.CurrentClip.name == "MainCharacter_up"
			    || animations_.CurrentClip.name == "MainCharacter_down") {
				direction_movement.Scale(new Vector2(0.5f,0.5f));
				MoveAnimation (direction_movement);
			} else {
				MoveAnimation (direction_movement);
			}
		}

		if (move_on_shot_ == MoveOnShotType.move) {
			MoveAnimation (direction_movement);
		}

		// Skipping the clamp on the first call leaves the starting position untouched for one
		// frame.
		if (clamp_actived_) {
			ClampPosition ();
		} else {
			clamp_actived_ = true;
		}


		// With no movement, only a run clip falls back to idle. With movement, the footstep clips
		// alternate, and a new step starts only after the previous one ends.
		if (direction_movement.x == 0f && direction_movement.y == 0f) {
			if (animations_.CurrentClip.name == "MainCharacter_run_forward"
			    || animations_.CurrentClip.name == "MainCharacter_run_backward") {
				animations_.Play ("MainCharacter_idle");
			}
		} else {
			if (!audio_source_.isPlaying) {
				if (audio_source_.clip == step_right_clip_) {	
					audio_source_.clip = step_left_clip_;
				} else {
					audio_source_.clip = step_right_clip_;
				}
				audio_source_.Play();
			}
		}
	}

	private void MoveAnimation (Vector2 translation)
	{
        player_script_.transform.Translate(translation);
	}

	/// <summary>
	/// Pins each axis to the walkable box's centre plus or minus half its size, then snaps both
	/// coordinates to whole units.
	/// </summary>
	private void ClampPosition()
	{	
		//Clamp about X
		if (player_script_.transform.position.x > walkable_area_.transform.position.x + walkable_area_.size.x*0.5f) {
			player_script_.transform.position = new Vector3(
				walkable_area_.transform.position.x + walkable_area_.size.x*0.5f, 
				player_script_.transform.position.y, 
				player_script_.transform.position.z);
		}
		
		if (player_script_.transform.position.x < walkable_area_.transform.position.x - walkable_area_.size.x*0.5f) {
			player_script_.transform.position = new Vector3(
				walkable_area_.transform.position.x - walkable_area_.size.x*0.5f,
				 player_script_.transform.position.y, 
				 player_script_.transform.position.z);
		}
		
		
		//Clamp about y
		if (player_script_.transform.position.y > walkable_area_.transform.position.y + walkable_area_.size.y*0.5f) {  
			player_script_.transform.position = new Vector3(
				player_script_.transform.position.x, 
				walkable_area_.transform.position.y + walkable_area_.size.y*0.5f, 
				player_script_.transform.position.z);
		}
		
		if (player_script_.transform.position.y < walkable_area_.transform.position.y - walkable_area_.size.y*0.5f) {
			player_script_.transform.position = new Vector3(
				player_script_.transform.position.x, 
				walkable_area_.transform.position.y - walkable_area_.size.y*0.5f, 
				player_script_.transform.position.z);
		}

		// Rounding after the clamp keeps the player on integer coordinates. An edge at 120.5
		// becomes 120 or 121 by Mathf.RoundToInt.
		int pos_x = Mathf.RoundToInt(player_script_.transform.position.x);
		int pos_y = Mathf.RoundToInt(player_script_.transform.position.y);

		player_script_.transform.position = new Vector3(pos_x, pos_y, player_script_.transform.position.z);
	}

	/// <summary>
	/// Bounds are inclusive on all four edges, matching the box that ClampPosition uses.
	/// </summary>
	private bool CheckIfInWalkableArea(Vector2 position) {
		bool in_walkable = false;

		if (position.x <= walkable_area_.transform.position.x + walkable_area_.size.x*0.5f &&
		    position.x >= walkable_area_.transform.position.x - walkable_area_.size.x*0.5f &&
		    position.y <= walkable_area_.transform.position.y + walkable_area_.size.y*0.5f &&
		    position.y >= walkable_area_.transform.position.y - walkable_area_.size.y*0.5f) {
			in_walkable = true;
		}

		return in_walkable;
	}

	public void Pause() {
		paused_ = true;
		animations_.Pause ();
	}

	public void Resume() {
		paused_ = false;
		animations_.Resume ();
	}

	/// <summary>
	/// Uses the ZOrderObject baseline instead of the transform's y, so hits are tested at the depth
	/// line.
	/// </summary>
	public Vector2 GetHitPosition() {
		Vector2 vector = player_script_.transform.position;
		float baseline = GetComponent<ZOrderObject>().GetBaseline ();
		return new Vector2 (vector.x, baseline);
	}

	public void UpdateOptions(OptionsParams options_params) {
		// The controller is rebuilt only when none exists or the chosen type differs, which
		// destroys the previous instance.
		if (input_controller_ == null || input_controller_.type () != options_params.input_controller_type) {
			Object.DestroyObject(instance_input_controller_);
			GameObject input_controller_prefab = null;
			if (options_params.input_controller_type == InputControllerType.dpad) {
				input_controller_prefab = Resources.Load ("GUI/DPad") as GameObject;
			} else if (options_params.input_controller_type == InputControllerType.virtual_pad) {
				input_controller_prefab = Resources.Load ("GUI/VirtualPad") as GameObject;
				// The floating option is set on the loaded prefab before it is instantiated.
				input_controller_prefab.GetComponent<VirtualPad>().set_floating(options_params.floating);
			} else if (options_params.input_controller_type == InputControllerType.swipe_motion) {
				input_controller_prefab = Resources.Load ("GUI/SwipeMotion") as GameObject;
			}
			instance_input_controller_ = Object.Instantiate(input_controller_prefab) as GameObject;
			// The new controller is parented under the object named GUI.
			instance_input_controller_.transform.parent = GameObject.Find("GUI").transform;
			input_controller_ = instance_input_controller_.GetComponent<InputController> ();
		}
	}

    public void set_walkable_area(BoxCollider walkable_area)
    {
        walkable_area_ = walkable_area;
    }

	public void InPuddle() {
		// Puddle speeds are 70% of the defaults: 230*0.7=161 and 150*0.7=105.
		speed_x = 161f;
		speed_y = 105f;
	}

	public void OutOfPuddle() {
		speed_x = default_speed_x;
		speed_y = default_speed_y;
	}

	public void StopMove() {
		// Zero speed also makes the ice cap zero, so ice momentum cannot move the player either.
		// Only OutOfPuddle restores the default speeds.
		speed_x = 0f;
		speed_y = 0f;
	}

	public void UpdateEnvironment(string environment) {
		// UpdatePosition compares this value with "ice" to switch on momentum.
		environment_ = environment;
		Debug.Log ("Updated Environment in PlayerMoveController to: " + environment);
    }

    public Vector2 GetCurrentDirection()
    {
        // Holds the raw input from the last unpaused frame in which the player was alive.
        return current_direction_;
    }
}
