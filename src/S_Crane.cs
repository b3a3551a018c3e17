/*
 * Moves a claw-crane head through a play round, driven by a mode string. SetOperation stores the
 * mode and does its one-time setup: teleport home on "ready", free the head to fall on "down",
 * hold it on "catch" and choose arm grip strength on "return". FixedUpdate then advances that mode
 * each physics step and calls the game manager's SetGameState when a timed phase ends: 80 after
 * catch, 90 after up, 100 after return and 10 after open. gameType 1 mirrors x positions. Awake
 * must run first, since it finds the shared ValueHolder and GameManager and records the part
 * offsets that InitPosition reuses.
 */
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
		this.center_x = 30;
		this.range_x = 21f;
		// With center 30 and range 21, x runs from min_x 9 to max_x 51; the int cast is exact
		// here.
		this.max_x = (int)(this.center_x + this.range_x);
		this.min_x = (int)(this.center_x - this.range_x);
		this.max_z = 27;
		this.min_z = -21;
		this.speed_h = 4f;
		// Heights come from the scene's starting layout. defaultY is the height the head rises
		// back to, and the two distances set how far below the head InitPosition places the neck,
		// pegs and arms.
		this.defaultY = this.rigidbody.position.y;
		this.dist_neck = this.rigidbody.position.y - this.neck.rigidbody.position.y;
		this.dist_arms = this.rigidbody.position.y - this.arm_L.rigidbody.position.y;
		// The body falls under gravity with heavy drag whenever it is not kinematic. Arm rotation
		// is locked on x and y, leaving only z.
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
		// 3000 is the arm grip set by InitPosition; carryingSpringValue is the base for the weaker
		// grip picked on return.
		this.initialSpringValue = 3000f;
		this.carryingSpringValue = 200f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Reset()
	{
		// The home corner is (max_x, defaultY, min_z), e.g. (51, defaultY, -21), or x -51 when
		// gameType is 1.
		float homeX = this.max_x;
		if (this.gValueHolder.gameType == 1)
		{
			homeX *= -1f;
		}
		this.InitPosition(new UnityEngine.Vector3(homeX, this.defaultY, this.min_z));
		this.SetOperation("idol");
	}

	public virtual void FixedUpdate()
	{
		bool arrived = default(bool);
		switch (this.mode_function)
		{
		case "idol":
			break;
		case "ready":
			break;
		// Type 0 slides toward -x at 4 units per second and stops at min_x 9; type 1 slides toward
		// +x and stops at -9. No state is reported here; the move ends when another mode is set.
		case "goX":
			if (this.gValueHolder.gameType == 0)
			{
				this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.left * this.speed_h * UnityEngine.Time.fixedDeltaTime);
				if (!(this.rigidbody.position.x > this.min_x))
				{
					this.rigidbody.MovePosition(new UnityEngine.Vector3(this.min_x, this.rigidbody.position.y, this.rigidbody.position.z));
				}
			}
			else
			{
				this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.right * this.speed_h * UnityEngine.Time.fixedDeltaTime);
				if (!(-this.min_x > this.rigidbody.position.x))
				{
					this.rigidbody.MovePosition(new UnityEngine.Vector3(-this.min_x, this.rigidbody.position.y, this.rigidbody.position.z));
				}
			}
			break;
		case "stopX":
			break;
		case "goZ":
			// Moves toward +z at the same speed and is held at max_z 27.
			this.rigidbody.MovePosition(this.rigidbody.position + UnityEngine.Vector3.forward * this.speed_h * UnityEngine.Time.fixedDeltaTime);
			if (!(this.max_z > this.rigidbody.position.z))
			{
				this.rigidbody.MovePosition(new UnityEngine.Vector3(this.rigidbody.position.x, this.rigidbody.position.y, this.max_z));
			}
			break;
		case "down":
			break;
		case "catch":
		{
			// Pegs narrow by 0.2 x-scale per second. From a scale of 1, reaching 0.1 takes 4.5
			// seconds, and then state 80 is reported.
			UnityEngine.Vector3 localScale = this.pegs.transform.localScale;
			localScale.x -= 0.2f * UnityEngine.Time.fixedDeltaTime;
			this.pegs.transform.localScale = localScale;
			if (!(this.pegs.transform.localScale.x > 0.1f))
			{
				localScale = this.pegs.transform.localScale;
				localScale.x = 0.1f;
				this.pegs.transform.localScale = localScale;
				this.gGameManager.SetGameState(80);
			}
			break;
		}
		case "up":
		{
			// Rises by transform at 4 units per second, or 16 while bt_FF_state is at least 1, and
			// snaps to defaultY before reporting 90.
			float riseSpeed = 4f;
			if (this.gGameManager.bt_FF_state >= 1f)
			{
				riseSpeed *= 4f;
			}
			UnityEngine.Vector3 position = this.gameObject.transform.position;
			position.y += riseSpeed * UnityEngine.Time.fixedDeltaTime;
			this.gameObject.transform.position = position;
			if (!(this.defaultY > this.gameObject.transform.position.y))
			{
				position = this.gameObject.transform.position;
				position.y = this.defaultY;
				this.gameObject.transform.position = position;
				this.gGameManager.SetGameState(90);
			}
			break;
		}
		case "return":
		{
			// arrived stays true only if both x and z are already home or reach home on this step;
			// any axis still short clears it.
			arrived = true;
			float speed = this.speed_h;
			float reduction = this.springReduction;
			if (this.gGameManager.bt_FF_state >= 1f)
			{
				speed *= 4f;
				reduction *= 4f;
			}
			float x = this.rigidbody.position.x;
			if (this.gValueHolder.gameType == 0)
			{
				if (!(x >= this.max_x))
				{
					// Example: at x 50.9 with speed 4 and a 0.02 s step, x becomes 50.98, still
					// short, so arrived is false. The next step gives 51.06, which is clamped to
					// 51.
					x += speed * UnityEngine.Time.fixedDeltaTime;
					if (!(this.max_x > x))
					{
						x = this.max_x;
					}
					else
					{
						arrived = false;
					}
				}
			}
			else if (!(-this.max_x >= x))
			{
				x -= speed * UnityEngine.Time.fixedDeltaTime;
				if (!(x > -this.max_x))
				{
					x = -this.max_x;
				}
				else
				{
					arrived = false;
				}
			}
			float z = this.rigidbody.position.z;
			// z heads back to min_z -21 in both game types.
			if (!(this.min_z >= z))
			{
				z -= speed * UnityEngine.Time.fixedDeltaTime;
				if (!(z > this.min_z))
				{
					z = this.min_z;
				}
				else
				{
					arrived = false;
				}
			}
			this.rigidbody.MovePosition(new UnityEngine.Vector3(x, this.rigidbody.position.y, z));
			if (arrived)
			{
				this.gGameManager.SetGameState(100);
			}
			break;
		}
		case "open":
		{
			// Pegs widen by 0.1 per second, or 0.4 with fast-forward. Opening from 0.1 to 1 takes
			// 9 seconds normally and 2.25 with fast-forward, and then state 10 is reported.
			float openSpeed = 0.1f;
			if (this.gGameManager.bt_FF_state >= 1f)
			{
				openSpeed *= 4f;
			}
			UnityEngine.Vector3 localScale = this.pegs.transform.localScale;
			localScale.x += openSpeed * UnityEngine.Time.fixedDeltaTime;
			this.pegs.transform.localScale = localScale;
			if (!(1f > this.pegs.transform.localScale.x))
			{
				localScale = this.pegs.transform.localScale;
				localScale.x = 1f;
				this.pegs.transform.localScale = localScale;
				this.gGameManager.SetGameState(10);
			}
			break;
		}
		}
		// Runs for every mode. The shaft follows the neck, and its y scale is (60 - y) / 60, so a
		// neck at y 30 gives 0.5 and one at y 0 gives 1.
		this.shaft.transform.position = this.neck.transform.position;
		float stretch = 60f - this.shaft.transform.position.y;
		stretch /= 60f;
		UnityEngine.Vector3 shaftScale = this.shaft.transform.localScale;
		shaftScale.y = stretch;
		this.shaft.transform.localScale = shaftScale;
	}

	public virtual void InitPosition(UnityEngine.Vector3 thePosition)
	{
		// Peg collisions and arm physics are off only during the teleport below and are restored
		// afterwards.
		this.pegs.rigidbody.detectCollisions = false;
		this.arm_L.rigidbody.isKinematic = true;
		this.arm_R.rigidbody.isKinematic = true;
		this.rigidbody.position = thePosition;
		// Parts keep the offsets measured in Awake: neck and pegs sit dist_neck below, and arms
		// sit dist_arms below and 3 units to either side.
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
		// Leftover motion from the previous round is cleared so that parts start at rest.
		this.neck.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.pegs.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_L.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_R.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.neck.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.pegs.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_L.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.arm_R.rigidbody.angularVelocity = new UnityEngine.Vector3(0f, 0f, 0f);
		// Arm springs go back to the 3000 grip, replacing any weaker grip set on return.
		UnityEngine.JointSpring hingeJointSpring = this.arm_L.rigidbody.hingeJoint.spring;
		hingeJointSpring.spring = this.initialSpringValue;
		this.arm_L.rigidbody.hingeJoint.spring = hingeJointSpring;
		hingeJointSpring = this.arm_R.rigidbody.hingeJoint.spring;
		hingeJointSpring.spring = this.initialSpringValue;
		this.arm_R.rigidbody.hingeJoint.spring = hingeJointSpring;
	}

	public virtual void SetOperation(string theOperation)
	{
		// Stored first so the next FixedUpdate runs the new mode. Only the branches below with
		// bodies do setup; "idol", "goX", "stopX", "goZ", "dive", "up" and "open" need none.
		this.mode_function = theOperation;
		string mode = this.mode_function;
		if (mode != null)
		{
			if (!(mode == "idol"))
			{
				if (!(mode == "ready"))
				{
					if (!(mode == "goX") && !(mode == "stopX") && !(mode == "goZ"))
					{
						if (mode == "down")
						{
							this.timer = 0f;
							// The head becomes a free body that can only move vertically, so
							// gravity drops it. The neck is likewise held in x and z, and all
							// velocities are zeroed so that the drop starts from rest.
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
						else if (mode == "catch")
						{
							this.timer = 0f;
							// A kinematic head stops falling and stays at its current height;
							// clearing the neck constraints lets the neck move freely.
							this.rigidbody.isKinematic = true;
							this.neck.rigidbody.constraints = UnityEngine.RigidbodyConstraints.None;
						}
						else if (!(mode == "dive"))
						{
							if (mode == "up")
							{
							}
							else if (mode == "return")
							{
								int gripLevel = 0;
								// Share of prize kinds owned; for example, ownKindNum "3" with 10
								// table entries gives 0.3.
								float ownedShare = UnityBuiltins.parseFloat(this.gValueHolder.ownKindNum) / this.gValueHolder.prizeTable.length;
								int playCount;
								int minPlays;
								int missLimit;
								if (this.gValueHolder.gameType == 0)
								{
									playCount = this.gValueHolder.playcount_0;
									minPlays = 10;
									if (!(ownedShare >= 0.1f))
									{
										missLimit = 4;
									}
									else if (!(ownedShare >= 0.5f))
									{
										missLimit = 6;
									}
									else
									{
										missLimit = 8;
									}
								}
								else
								{
									playCount = this.gValueHolder.playcount_1;
									minPlays = 15;
									if (!(ownedShare >= 0.1f))
									{
										missLimit = 3;
									}
									else if (!(ownedShare >= 0.3f))
									{
										missLimit = 5;
									}
									else if (!(ownedShare >= 0.5f))
									{
										missLimit = 8;
									}
									else
									{
										missLimit = 12;
									}
								}
								// Grip reduction only starts once plays exceed 10 (type 0) or 15
								// (type 1) and misses in a row are no more than the limit;
								// otherwise gripLevel stays 0, the strongest carry grip.
								if (playCount > minPlays && missLimit >= this.gValueHolder.playcount_noprize)
								{
									// Thresholds split the random draw into grip levels 0 to 3.
									// Since Random.value never falls below 0, a level1From of 0
									// rules out level 0, and since it never exceeds 1, a
									// level3From of 1.1 rules out level 3.
									float level2From;
									float level3From;
									float level1From;
									if (!(ownedShare >= 0.1f))
									{
										level1From = 0.3f;
										level2From = 0.6f;
										level3From = 1.1f;
									}
									else if (!(ownedShare >= 0.3f))
									{
										level1From = 0.1f;
										level2From = 0.5f;
										level3From = 0.8f;
									}
									else if (!(ownedShare >= 0.5f))
									{
										level1From = 0f;
										level2From = 0.6f;
										level3From = 0.7f;
									}
									else
									{
										level1From = 0f;
										level2From = 0.3f;
										level3From = 0.5f;
									}
									// Example: a share of 0.3 uses 0, 0.6 and 0.7, so a draw of
									// 0.65 gives level 2.
									float draw = UnityEngine.Random.value;
									if (!(draw >= level1From))
									{
										gripLevel = 0;
									}
									else if (!(draw >= level2From))
									{
										gripLevel = 1;
									}
									else if (!(draw >= level3From))
									{
										gripLevel = 2;
									}
									else
									{
										gripLevel = 3;
									}
								}
								// With carryingSpringValue 200, levels map to springs of 400, 200,
								// 100 and 0, so higher levels loosen the arms during the carry.
								// The chosen value is logged.
								float spring;
								if (gripLevel == 0)
								{
									spring = this.carryingSpringValue * 2f;
								}
								else if (gripLevel == 1)
								{
									spring = this.carryingSpringValue;
								}
								else if (gripLevel == 2)
								{
									spring = this.carryingSpringValue / 2f;
								}
								else
								{
									spring = 0f;
								}
								UnityEngine.JointSpring hingeJointSpring = this.arm_L.rigidbody.hingeJoint.spring;
								hingeJointSpring.spring = spring;
								this.arm_L.rigidbody.hingeJoint.spring = hingeJointSpring;
								hingeJointSpring = this.arm_R.rigidbody.hingeJoint.spring;
								hingeJointSpring.spring = spring;
								this.arm_R.rigidbody.hingeJoint.spring = hingeJointSpring;
								UnityEngine.MonoBehaviour.print("アームのスプリングを" + spring + "にします");
							}
							else if (mode == "open")
							{
							}
						}
					}
				}
				else
				{
					// Same home position as Reset; the mode has already been stored above.
					float homeX = this.max_x;
					if (this.gValueHolder.gameType == 1)
					{
						homeX *= -1f;
					}
					this.InitPosition(new UnityEngine.Vector3(homeX, this.defaultY, this.min_z));
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
