using System;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class S_Crane : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject neck;
	public UnityEngine.GameObject pegs;
	public UnityEngine.GameObject arm_L;
	public UnityEngine.GameObject arm_R;
	public UnityEngine.GameObject shaft;
	[UnityEngine.HideInInspector]
	public string mode_function;
	private S_ValueHolder gValueHolder;
	private S_SoundMachine gSoundMachine;
	private S_GameManager gGameManager;
	private float timer;
	private float springReduction;
	private float initialSpringValue;
	private float carryingSpringValue;
	private int center_x;
	private float range_x;
	[UnityEngine.HideInInspector]
	public int max_x;
	private int min_x;
	private int max_z;
	[UnityEngine.HideInInspector]
	public int min_z;
	private float dist_neck;
	private float dist_arms;
	private float defaultY;
	private float speed_h;
	public S_Crane()
	{
	}

	/// <summary>
	/// Each lookup logs a warning when missing, but the GetComponent call after it still runs on
	/// the null object and throws.
	/// </summary>
	public virtual void Awake()
	{
		UnityEngine.GameObject gameObject = UnityEngine.GameObject.FindWithTag("ValueHolder");
		if (gameObject == null)
		{
			UnityEngine.MonoBehaviour.print("WARNING:Crane CANNOT find ValueHolder!!!!!");
		}
		this.gValueHolder = (S_ValueHolder)gameObject.GetComponent(typeof(S_ValueHolder));
		gameObject = UnityEngine.GameObject.FindWithTag("SoundMachine");
		if (gameObject == null)
		{
			UnityEngine.MonoBehaviour.print("WARNING:Crane CANNOT find SoundMachine!!!!!");
		}
		this.gSoundMachine = (S_SoundMachine)gameObject.GetComponent(typeof(S_SoundMachine));
		gameObject = UnityEngine.GameObject.Find("GameManager");
		if (gameObject == null)
		{
			UnityEngine.MonoBehaviour.print("WARNING*Crane CANNOT find GameManager!!!!");
		}
		this.gGameManager = (S_GameManager)gameObject.GetComponent(typeof(S_GameManager));
		// X travel is 30 plus or minus 21, giving min_x 9 and max_x 51; gameType 1 mirrors these
		// to negative X.
		this.center_x = 30;
		this.range_x = 21f;
		this.max_x = (int)(this.center_x + this.range_x);
		this.min_x = (int)(this.center_x - this.range_x);
		this.max_z = 27;
		this.min_z = -21;
		this.speed_h = 4f;
		// Resting height and part offsets are captured from the scene layout, so InitPosition can
		// rebuild the rig at any spot.
		this.defaultY = this.rigidbody.position.y;
		this.dist_neck = this.rigidbody.position.y - this.neck.rigidbody.position.y;
		this.dist_arms = this.rigidbody.position.y - this.arm_L.rigidbody.position.y;
		this.rigidbody.useGravity = true;
		this.rigidbody.drag = 10f;
		this.neck.rigidbody.isKinematic = false;
		this.neck.rigidbody.useGravity = true;
		this.arm_L.rigidbody.isKinematic = false;
		this.arm_L.rigidbody.useGravity = true;
		this.arm_L.rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY;
		this.arm_R.rigidbody.isKinematic = false;
		this.arm_R.rigidbody.useGravity = true;
		this.arm_R.rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezeRotationX | UnityEngine.RigidbodyConstraints.FreezeRotationY;
		// Arms hold a strong 3000 spring while grabbing and drop to a weaker carry value once the
		// crane returns.
		this.initialSpringValue = 3000f;
		this.carryingSpringValue = 200f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Home corner is max_x (negated for gameType 1) at min_z, the same point used by "ready".
	/// </summary>
	public virtual void Reset()
	{
		float num = (float)this.max_x;
		if (this.gValueHolder.gameType == 1)
		{
			num *= -1f;
		}
		this.InitPosition(new UnityEngine.Vector3(num, this.defaultY, (float)this.min_z));
		this.SetOperation("idol");
	}

	/// <summary>
	/// Runs the active phase once per physics step; reaching each phase's limit hands a new state
	/// number to the game manager.
	/// </summary>
	public virtual void FixedUpdate()
	{
		bool flag = default(bool);
		switch (this.mode_function)
		{
		case "idol":
			break;
		case "ready":
			break;
		case "goX":
			if (this.gValueHolder.gameType == 0)
			{
				// gameType 0 moves toward -X and stops at min_x; gameType 1 moves toward +X and
				// stops at -min_x.
				this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.left * this.speed_h * UnityEngine.Time.fixedDeltaTime);
				if (!(this.rigidbody.position.x > (float)this.min_x))
				{
					this.rigidbody.MovePosition(new UnityEngine.Vector3((float)this.min_x, this.rigidbody.position.y, this.rigidbody.position.z));
				}
			}
			else
			{
				this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.right * this.speed_h * UnityEngine.Time.fixedDeltaTime);
				if (!((float)(-this.min_x) > this.rigidbody.position.x))
				{
					this.rigidbody.MovePosition(new UnityEngine.Vector3((float)(-this.min_x), this.rigidbody.position.y, this.rigidbody.position.z));
				}
			}
			break;
		case "stopX":
			break;
		case "goZ":
			this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.forward * this.speed_h * UnityEngine.Time.fixedDeltaTime);
			if (!((float)this.max_z > this.rigidbody.position.z))
			{
				this.rigidbody.MovePosition(new UnityEngine.Vector3(this.rigidbody.position.x, this.rigidbody.position.y, (float)this.max_z));
			}
			break;
		case "down":
			break;
		case "catch":
		{
			// Pegs close at 0.2 scale units per second and stop at 0.1; from 1.0 that takes 4.5
			// seconds.
			float x = this.pegs.transform.localScale.x - 0.2f * UnityEngine.Time.fixedDeltaTime;
			UnityEngine.Vector3 localScale = this.pegs.transform.localScale;
			localScale.x = x;
			this.pegs.transform.localScale = localScale;
			if (!(this.pegs.transform.localScale.x > 0.1f))
			{
				float x2 = 0.1f;
				UnityEngine.Vector3 localScale2 = this.pegs.transform.localScale;
				localScale2.x = x2;
				this.pegs.transform.localScale = localScale2;
				this.gGameManager.SetGameState(80);
			}
			break;
		}
		case "up":
		{
			// Rise speed is 4 units per second, 16 while bt_FF_state is at least 1.
			float num = 4f;
			if ((float)this.gGameManager.bt_FF_state >= 1f)
			{
				num *= 4f;
			}
			float y = this.gameObject.transform.position.y + num * UnityEngine.Time.fixedDeltaTime;
			UnityEngine.Vector3 position = this.gameObject.transform.position;
			position.y = y;
			this.gameObject.transform.position = position;
			if (!(this.defaultY > this.gameObject.transform.position.y))
			{
				float y2 = this.defaultY;
				UnityEngine.Vector3 position2 = this.gameObject.transform.position;
				position2.y = y2;
				this.gameObject.transform.position = position2;
				this.gGameManager.SetGameState(90);
			}
			break;
		}
		case "return":
		{
			// Stays true only if both X and Z are already at home this step, so state 100 is sent
			// only once both axes have arrived.
			flag = true;
			float num = this.speed_h;
			// springReduction is scaled here but not applied anywhere in this phase.
			float num2 = this.springReduction;
			if ((float)this.gGameManager.bt_FF_state >= 1f)
			{
				num *= 4f;
				num2 *= 4f;
			}
			float num3 = this.rigidbody.position.x;
			if (this.gValueHolder.gameType == 0)
			{
				if (!(num3 >= (float)this.max_x))
				{
					num3 += num * UnityEngine.Time.fixedDeltaTime;
					if (!((float)this.max_x > num3))
					{
						num3 = (float)this.max_x;
					}
					else
					{
						flag = false;
					}
				}
			}
			else if (!((float)(-this.max_x) >= num3))
			{
				num3 -= num * UnityEngine.Time.fixedDeltaTime;
				if (!(num3 > (float)(-this.max_x)))
				{
					num3 = (float)(-this.max_x);
				}
				else
				{
					flag = false;
				}
			}
			float num4 = this.rigidbody.position.z;
			if (!((float)this.min_z >= num4))
			{
				num4 -= num * UnityEngine.Time.fixedDeltaTime;
				if (!(num4 > (float)this.min_z))
				{
					num4 = (float)this.min_z;
				}
				else
				{
					flag = false;
				}
			}
			this.rigidbody.MovePosition(new UnityEngine.Vector3(num3, this.rigidbody.position.y, num4));
			if (flag)
			{
				this.gGameManager.SetGameState(100);
			}
			break;
		}
		case "open":
		{
			// Pegs reopen at 0.1 scale per second, 0.4 while bt_FF_state is at least 1; from 0.1
			// to 1.0 takes 9 or 2.25 seconds.
			float num = 0.1f;
			if ((float)this.gGameManager.bt_FF_state >= 1f)
			{
				num *= 4f;
			}
			float x = this.pegs.transform.localScale.x + num * UnityEngine.Time.fixedDeltaTime;
			UnityEngine.Vector3 localScale = this.pegs.transform.localScale;
			localScale.x = x;
			this.pegs.transform.localScale = localScale;
			if (!(1f > this.pegs.transform.localScale.x))
			{
				float x2 = 1f;
				UnityEngine.Vector3 localScale2 = this.pegs.transform.localScale;
				localScale2.x = x2;
				this.pegs.transform.localScale = localScale2;
				this.gGameManager.SetGameState(10);
			}
			break;
		}
		}
		// Shaft follows the neck and stretches with depth: neck at height 30 gives scale
		// (60-30)/60 = 0.5; above 60 the scale turns negative.
		this.shaft.transform.position = this.neck.transform.position;
		float num5 = 60f - this.shaft.transform.position.y;
		num5 /= 60f;
		UnityEngine.Vector3 localScale3 = this.shaft.transform.localScale;
		localScale3.y = num5;
		this.shaft.transform.localScale = localScale3;
	}

	/// <summary>
	/// Collisions and arm physics are off while parts are teleported, so arms and pegs cannot
	/// collide with prizes on the way, then everything restarts at rest with full grip.
	/// </summary>
	public virtual void InitPosition(UnityEngine.Vector3 thePosition)
	{
		this.pegs.rigidbody.detectCollisions = false;
		this.arm_L.rigidbody.isKinematic = true;
		this.arm_R.rigidbody.isKinematic = true;
		this.rigidbody.position = thePosition;
		this.neck.rigidbody.position = thePosition + new UnityEngine.Vector3(0f, -this.dist_neck, 0f);
		this.pegs.rigidbody.position = thePosition + new UnityEngine.Vector3(0f, -this.dist_neck, 0f);
		this.arm_L.rigidbody.position = thePosition + new UnityEngine.Vector3(-3f, -this.dist_arms, 0f);
		this.arm_R.rigidbody.position = thePosition + new UnityEngine.Vector3(3f, -this.dist_arms, 0f);
		this.rigidbody.rotation = UnityEngine.Quaternion.identity;
		this.neck.rigidbody.rotation = UnityEngine.Quaternion.identity;
		this.pegs.rigidbody.rotation = UnityEngine.Quaternion.identity;
		this.arm_L.rigidbody.rotation = UnityEngine.Quaternion.identity;
		this.arm_R.rigidbody.rotation = UnityEngine.Quaternion.identity;
		this.pegs.rigidbody.detectCollisions = true;
		this.arm_L.rigidbody.isKinematic = false;
		this.arm_R.rigidbody.isKinematic = false;
		this.neck.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.pegs.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_L.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_R.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.neck.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.pegs.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_L.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_R.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		float num = this.initialSpringValue;
		UnityEngine.JointSpring hingeJointSpring = this.arm_L.rigidbody.hingeJoint.spring;
		hingeJointSpring.spring = num;
		this.arm_L.rigidbody.hingeJoint.spring = hingeJointSpring;
		num = this.initialSpringValue;
		hingeJointSpring = this.arm_R.rigidbody.hingeJoint.spring;
		hingeJointSpring.spring = num;
		this.arm_R.rigidbody.hingeJoint.spring = hingeJointSpring;
	}

	public virtual void SetOperation(string theOperation)
	{
		this.mode_function = theOperation;
		string text = this.mode_function;
		if (text != null)
		{
			if (!(text == "idol"))
			{
				if (!(text == "ready"))
				{
					if (!(text == "goX") && !(text == "stopX") && !(text == "goZ"))
					{
						if (text == "down")
						{
							// Only vertical motion and neck sway stay free, so the crane falls
							// under gravity straight down.
							this.timer = 0f;
							this.rigidbody.isKinematic = false;
							this.rigidbody.constraints = (UnityEngine.RigidbodyConstraints.FreezePositionX | UnityEngine.RigidbodyConstraints.FreezePositionZ | UnityEngine.RigidbodyConstraints.FreezeRotation);
							this.neck.rigidbody.constraints = UnityEngine.RigidbodyConstraints.FreezePositionX | UnityEngine.RigidbodyConstraints.FreezePositionZ;
							this.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.neck.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.neck.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.arm_L.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.arm_L.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.arm_R.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.arm_R.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.pegs.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
							this.pegs.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
						}
						else if (text == "catch")
						{
							this.timer = 0f;
							// Freezing the body lets the closing pegs pull the arms in without the
							// crane moving; the neck is released to swing.
							this.rigidbody.isKinematic = true;
							this.neck.rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
						}
						else if (!(text == "dive"))
						{
							if (text == "up")
							{
							}
							else if (text == "return")
							{
								int num = 0;
								// Share of prize kinds owned out of the table size; 3 of 10 gives
								// 0.3. A zero-length table gives infinity or NaN.
								float num2 = UnityBuiltins.parseFloat(this.gValueHolder.ownKindNum) / (float)this.gValueHolder.prizeTable.length;
								int num3;
								int num4;
								int num5;
								if (this.gValueHolder.gameType == 0)
								{
									num3 = this.gValueHolder.playcount_0;
									num4 = 10;
									if (!(num2 >= 0.1f))
									{
										num5 = 4;
									}
									else if (!(num2 >= 0.5f))
									{
										num5 = 6;
									}
									else
									{
										num5 = 8;
									}
								}
								else
								{
									num3 = this.gValueHolder.playcount_1;
									num4 = 15;
									if (!(num2 >= 0.1f))
									{
										num5 = 3;
									}
									else if (!(num2 >= 0.3f))
									{
										num5 = 5;
									}
									else if (!(num2 >= 0.5f))
									{
										num5 = 8;
									}
									else
									{
										num5 = 12;
									}
								}
								// Grip reduction only starts once plays exceed 10 (type 0) or 15
								// (type 1) and misses in a row are no more than the limit;
								// otherwise num stays 0, the strongest carry grip.
								if (num3 > num4 && num5 >= this.gValueHolder.playcount_noprize)
								{
									float num7;
									float num8;
									float num6;
									// Thresholds split one random draw into grip levels 0 to 3;
									// with share below 0.1, 30% keep double grip and 10% get none.
									// The higher the share, the more weak grips.
									if (!(num2 >= 0.1f))
									{
										num6 = 0.3f;
										num7 = 0.6f;
										num8 = 1.1f;
									}
									else if (!(num2 >= 0.3f))
									{
										num6 = 0.1f;
										num7 = 0.5f;
										num8 = 0.8f;
									}
									else if (!(num2 >= 0.5f))
									{
										num6 = 0f;
										num7 = 0.6f;
										num8 = 0.7f;
									}
									else
									{
										num6 = 0f;
										num7 = 0.3f;
										num8 = 0.5f;
									}
									float value = UnityEngine.Random.value;
									if (!(value >= num6))
									{
										num = 0;
									}
									else if (!(value >= num7))
									{
										num = 1;
									}
									else if (!(value >= num8))
									{
										num = 2;
									}
									else
									{
										num = 3;
									}
								}
								float num11;
								// Grip levels map to 400, 200, 100 or 0 spring on both arms.
								if (num == 0)
								{
									num11 = this.carryingSpringValue * 2f;
								}
								else if (num == 1)
								{
									num11 = this.carryingSpringValue;
								}
								else if (num == 2)
								{
									num11 = this.carryingSpringValue / 2f;
								}
								else
								{
									num11 = 0f;
								}
								float num12 = num11;
								UnityEngine.JointSpring hingeJointSpring = this.arm_L.rigidbody.hingeJoint.spring;
								hingeJointSpring.spring = num12;
								this.arm_L.rigidbody.hingeJoint.spring = hingeJointSpring;
								num12 = num11;
								hingeJointSpring = this.arm_R.rigidbody.hingeJoint.spring;
								hingeJointSpring.spring = num12;
								this.arm_R.rigidbody.hingeJoint.spring = hingeJointSpring;
								UnityEngine.MonoBehaviour.print("アームのスプリングを" + num11 + "にします");
							}
							else if (text == "open")
							{
							}
						}
					}
				}
				else
				{
					// "ready" puts the crane home at once instead of driving it there.
					float num13 = (float)this.max_x;
					if (this.gValueHolder.gameType == 1)
					{
						num13 *= -1f;
					}
					this.InitPosition(new UnityEngine.Vector3(num13, this.defaultY, (float)this.min_z));
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
