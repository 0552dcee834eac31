/*
 * Runs one enemy each frame during play as a state machine keyed by strings. A countdown timer
 * picks the next state, the matching clip is played, and the enemy moves toward the player or
 * toward a spawn marker. The spawner sends SetEnemyType, and sometimes SetSPPos, right after
 * instantiating the enemy; these load its stats and set its first route. Update calls
 * AnimationPlay, which first runs AnimationStateChack to change state and then cross-fades clips
 * and moves the enemy, so a state picked this frame is drawn in the same frame. Collider boxes are
 * resized for each pose and restored from the values cached in Start.
 */
using UnityEngine;

public class EnemyController : MonoBehaviour 
{
	/// <summary>
	/// SetEnemyType fills the four stat fields below from columns 0 to 3 of this type's enemyParam
	/// row. enemyMoveType picks the behavior branch (0 to 4) in AnimationStateChack.
	/// </summary>
	public int enemyHeardst;
	public int enemyMoveType;
	public float enemySpeed;
	public int enemyScore;
	public int enemyNum;
	public GameObject bodyCollider;
	public GameObject headCollider;
	
	/// <summary>
	/// Left null or empty, Start sets it to "idle_normal"; a spawner may preset it, for example
	/// "burrowUp" or "BEGINMOVE", before Start runs.
	/// </summary>
	public string state;
	/// <summary>
	/// Shared scratch roll. UnityEngine.Random.Range(1,100) with int bounds yields 1 to 99, so each
	/// branch's share below is counted out of 99 values.
	/// </summary>
	int rnd;
	/// <summary>
	/// Sideways offset in [-0.5, 0.5] added to the player's x when aiming, so enemies chasing
	/// together do not all head for the same point.
	/// </summary>
	float randPos;
	/// <summary>
	/// Step length per frame, set by AnimationPlay from enemySpeed and the current state and read
	/// by EnemyMove.
	/// </summary>
	float speed;
	private Transform target;
	/// <summary>
	/// State countdown: Update subtracts 30 per second, so 30 lasts about one second and 90 about
	/// three. A transition fires once it reaches zero or below.
	/// </summary>
	public float timer = 30;
	float defoltTimer = 30;
	/// <summary>
	/// Counts down in real seconds from 0.1 while the game is in play.
	/// </summary>
	float hitImmune = 0.1f;
	/// <summary>
	/// Collider boxes as authored, captured in Start before any pose resizes them, and written back
	/// when an idle choice is made.
	/// </summary>
	Vector3 defaltBodyColliderCenter;
	Vector3 defaltBodyColliderSize;
	Vector3 defaltHeadColliderCenter;
	Vector3 defaltHeadColliderSize;
	/// <summary>
	/// 0 means steer at the player; 1 or 2 means follow a fixed path until the matching marker is
	/// behind. SetSPPos sets it and SetSPPosEnd clears it.
	/// </summary>
	private int SPPos;
	GameObject SPPosVec;
	public GameObject enemy;
	GameObject soundController;
	/// <summary>
	/// Indices passed to the sound controller's SoundPlay: attack1 uses the first, yes the second
	/// and happy the third.
	/// </summary>
	public int attackAoudioNum;
	public int sranderAoudioNum;
	public int wichAoudioNum;
	
	void Start ()
	{
		soundController = GameObject.FindWithTag("SoundController");
		// The authored box shapes are cached before any state change resizes them, so
		// AnimationStateChack can restore them later.
		defaltBodyColliderCenter = bodyCollider.GetComponent<BoxCollider>().center;
		defaltBodyColliderSize = bodyCollider.GetComponent<BoxCollider>().size;
		defaltHeadColliderCenter = headCollider.GetComponent<BoxCollider>().center;
		defaltHeadColliderSize = headCollider.GetComponent<BoxCollider>().size;
		// EnemyMove aims at this transform on every chasing frame, so an object tagged Player must
		// exist when the enemy starts.
		target = GameObject.FindWithTag("Player").transform;
		
		float[] scaleRnd = new float[3];
		// Each axis gets its own factor, so proportions vary. Mode 0 draws from 0.9 up to maxSize
		// for the difficulty, other modes from 0.9 to 1.15. Example: factors 1.1, 0.95 and 1.0 on
		// a unit scale give (1.1, 0.95, 1.0).
		if(GlobalParam.gamemode == 0)
		{
			scaleRnd[0] = Random.Range(0.9f,GlobalParam.maxSize[GlobalParam.difficulty]);
			scaleRnd[1] = Random.Range(0.9f,GlobalParam.maxSize[GlobalParam.difficulty]);
			scaleRnd[2] = Random.Range(0.9f,GlobalParam.maxSize[GlobalParam.difficulty]);
		}
		else
		{
			scaleRnd[0] = Random.Range(0.9f,1.15f);
			scaleRnd[1] = Random.Range(0.9f,1.15f);
			scaleRnd[2] = Random.Range(0.9f,1.15f);
		}
		transform.localScale = new Vector3(transform.localScale.x * scaleRnd[0],
											transform.localScale.y * scaleRnd[1],
											transform.localScale.z * scaleRnd[2]);
		
		if(string.IsNullOrEmpty(state))
		{
			state = "idle_normal";
		}
		
		//移動の為のランダム値
		randPos = UnityEngine.Random.Range(-0.5f,0.5f);
		//最初タイマー保存しておく
		defoltTimer = timer;
	}
	
	void Update () 
	{
		// Only GAME and GAMEOVER advance the enemy; in any other step, timers, state choice and
		// movement all stand still.
		if(GlobalParam.nowStep == GlobalParam.STEP.GAME || GlobalParam.nowStep == GlobalParam.STEP.GAMEOVER)
		{
			if(timer > 0.0f)
			{
				// The timer can overshoot below zero by one frame's amount, and the transitions
				// treat that the same as zero.
				timer -= Time.deltaTime * 30.0f;

			}
			
			if(hitImmune > 0f)
			{
				hitImmune -= Time.deltaTime;
			}
			
			
			// State and clip are updated before the collider checks below, so those checks see
			// this frame's animation.
			AnimationPlay();
			
			if (state != "DEAD")
			{
				// While neither burrowUp nor fallToBack is playing, the head box is switched back
				// on, undoing the hide done when fallToBack starts.
				if(!animation.IsPlaying("burrowUp") && !animation.IsPlaying("fallToBack"))
				{
					if(!headCollider.activeSelf)
					{
						headCollider.SetActive(true);
					}
				}
				else
				{
					// This branch runs only while the body collider is inactive. It turns the body
					// on, hides the head and applies low boxes that match MoveCrouch's, except for
					// a body height of 0.6.
					if(!bodyCollider.activeSelf)
					{
						//頭のコライダーでカメラが突然かわなくするための処理
						bodyCollider.SetActive(true);
						headCollider.SetActive(false);
						headCollider.GetComponent<BoxCollider>().center = new Vector3(0f,0.7f,-0.6f);
						headCollider.GetComponent<BoxCollider>().size = new Vector3(0.55f,0.5f,0.5f);
						bodyCollider.GetComponent<BoxCollider>().center = new Vector3(0f,0.3f,-0.2f);
						bodyCollider.GetComponent<BoxCollider>().size = new Vector3(0.6f,0.6f,1f);
					}
				}
			}
		}
	}

	/// <summary>
	/// Reached through SendMessage from the spawner and from CallZombies. It loads this type's stat
	/// row, then forwards the number to any component on this object that has GetEnemyNum.
	/// </summary>
	void SetEnemyType(int _enemyNum)
	{
		enemyNum = _enemyNum;
		
		// Columns are 0 heardst, 1 move type, 2 speed and 3 score; the int fields are truncated
		// from the float table.
		enemyHeardst = (int)GlobalParam.enemyParam[enemyNum,0];
		enemyMoveType = (int)GlobalParam.enemyParam[enemyNum,1];
		enemySpeed = GlobalParam.enemyParam[enemyNum,2];
		enemyScore = (int)GlobalParam.enemyParam[enemyNum,3];
		
		SendMessage ("GetEnemyNum", enemyNum);
	}
	
	void AnimationStateChack()
	{
		// While dancing, the timer also shrinks by a fifth every frame on top of Update's
		// countdown, so states end sooner. Example: 30 becomes 24, then 19.2.
		if(GlobalParam.dancingFlg)
		{
			timer *= 0.8f;	
		}
		
		// Each case acts only on an expired idle_normal (and, for type 4, an expired yes). Every
		// other expired state is handled by the checks after the switch.
		switch(enemyMoveType)
		{
			//normal
			case 0:
				// The authored boxes are restored first. Then one roll picks: 1-4 idle again
				// (timer 30), 5-14 scratch head (50), 15-29 look around (90), and 30-99 a walk
				// chosen by MoveWark.
				if(state == "idle_normal" && timer <= 0)
				{
					headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
					headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
					bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
					bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					
					rnd = UnityEngine.Random.Range(1,100);
					
					if(rnd < 5)
					{
						state= "idle_normal";
						timer = 30;
					}
					if(rnd >= 5 && rnd < 15)
					{
						state= "idle_scratchHead";
						timer = 50;
					}
					if(rnd >= 15 && rnd < 30)
					{
						state= "idle_lookAround";
						timer = 90;
					}
					if(rnd >= 30 && rnd < 100)
					{
						MoveWark();
					}
				}
			break;
			//fast
			case 1:
				// Same split as the normal type, except that 30-99 goes to MoveRun.
				if(state == "idle_normal" && timer <= 0)
				{
					headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
					headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
					bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
					bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					
					rnd = UnityEngine.Random.Range(1,100);
				
					if(rnd < 5)
					{
						state= "idle_normal";
						timer = 30;
					}
					if(rnd >= 5 && rnd < 15)
					{
						state= "idle_scratchHead";
						timer = 50;
					}
					if(rnd >= 15 && rnd < 30)
					{
						state= "idle_lookAround";
						timer = 90;
					}
					if(rnd >= 30 && rnd < 100)
					{
						MoveRun();
					}
				}
			break;
			//sneak
			case 2:
				// Boxes are restored only for the idle picks, because 30-99 calls MoveCrouch,
				// which applies its own low boxes.
				if(state == "idle_normal" && timer <= 0)
				{
					rnd = UnityEngine.Random.Range(1,100);
					
					if(rnd < 5)
					{
						state= "idle_normal";
						timer = 30;
						
						headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
						headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
						bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
						bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					}
					if(rnd >= 5 && rnd < 15)
					{
						state= "idle_scratchHead";
						timer = 50;
						
						
						headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
						headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
						bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
						bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					}
					if(rnd >= 15 && rnd < 30)
					{
						state= "idle_lookAround";
						timer = 90;
						
						headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
						headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
						bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
						bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					}
					if(rnd >= 30 && rnd < 100)
					{
						MoveCrouch();
					}
				}
			break;
			//civilian
			case 3:
				// Split: 1-4 idle, 5-29 look around, 30-79 simpleWalk, and 80-99 happy, which also
				// spawns three companions through CallZombies.
				if(state == "idle_normal" && timer <= 0)
				{
					headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
					headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
					bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
					bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
				
					rnd = UnityEngine.Random.Range(1,100);
				
					if(rnd < 5)
					{
						state= "idle_normal";
						timer = 30;
					}
					if(rnd >= 5 && rnd < 30)
					{
						state= "idle_lookAround";
						timer = 90;
					}
					if(rnd >= 30 && rnd < 80)
					{
						state= "simpleWalk";
						timer = 30;
					}
					if(rnd >= 80 && rnd < 100)
					{
						state= "happy";
						timer = 60;
						
						CallZombies();
					}
				}
			break;
			//aho
			case 4:
				// Split: 1-9 idle, 10-79 yes, 80-99 look around.
				if(state == "idle_normal" && timer <= 0)
				{
					headCollider.GetComponent<BoxCollider>().center = defaltHeadColliderCenter;
					headCollider.GetComponent<BoxCollider>().size = defaltHeadColliderSize;
					bodyCollider.GetComponent<BoxCollider>().center = defaltBodyColliderCenter;
					bodyCollider.GetComponent<BoxCollider>().size = defaltBodyColliderSize;
					
					rnd = UnityEngine.Random.Range(1,100);
				
					if(rnd < 10)
					{
						state= "idle_normal";
						timer = 30;
					}
					if(rnd >= 10 && rnd < 80)
					{
						state= "yes";
						timer = 40;
					}
					if(rnd >= 80 && rnd < 100)
					{
						state= "idle_lookAround";
						timer = 90;
					}
				}
				
				// This check runs after the idle roll, so a yes picked this frame still has timer
				// 40 and waits.
				if(state == "yes" && timer <= 0)
				{
					state= "simpleWalk";
					timer = 35;
				}
			
			break;
		}
		
		// Walk loops: 1-89 repeat for another 30 and 90-99 return to idle. The roll never gives 0,
		// so the rnd > 0 test always holds.
		if(state == "funnierWalk" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 90)
			{
				state= "funnierWalk";
				timer = 30;
			}
			if(rnd >= 90 && rnd < 100)
			{
				state= "idle_normal";
				timer = 30;
			}
		}
		
		if(state == "funnyWalk" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 90)
			{
				state= "funnyWalk";
				timer = 30;
			}
			if(rnd >= 90 && rnd < 100)
			{
				state= "idle_normal";
				timer = 30;
			}
		}
		
		if(state == "simpleWalk" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 90)
			{
				state= "simpleWalk";
				timer = 30;
			}
			if(rnd >= 90 && rnd < 100)
			{
				state= "idle_normal";
				timer = 30;
			}
			//アホタイプのみ回転しないように
			if(enemyMoveType == 4)
			{
				// Applied after the roll, so a type 4 walk ends after one period whatever the roll
				// gave.
				state= "idle_normal";
				timer = 30;
			}
		}
		
		if(state == "shamble" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 90)
			{
				state= "shamble";
				timer = 30;
			}
			if(rnd >= 90 && rnd < 100)
			{
				state= "idle_normal";
				timer = 30;
			}
		}
		
		if(state == "idle_scratchHead" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		// A roll of 1-24 stands up, 26-74 crawls and 76-99 dies. A roll of exactly 25 or 75
		// matches nothing, so the expired state rolls again next frame.
		if(state == "fallToFace" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 25)
			{
				state= "standUpFromFace";
				timer = 30;
			}
			if(rnd > 25 && rnd < 75)
			{
				state= "crawl";
				timer = 30;
			}
			if(rnd > 75 && rnd < 100)
			{
				state= "DEAD";
				timer = 0f;
			}
		}
		
		// 1-49 stands up and 51-99 dies. A roll of 50 leaves the state to roll again next frame.
		if(state == "fallToBack" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 50)
			{
				state= "standUpFromBack";
				timer = 40;
			}
			if(rnd > 50 && rnd < 100)
			{
				state= "DEAD";
				timer = 0f;
			}
		}
		
		if(state == "standUpFromBack" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		// Timer 0 lets the next frame's idle_normal check pick a behavior at once instead of
		// waiting.
		if(state == "burrowUp" && timer <= 0)
		{
			state= "idle_normal";
			timer = 0;
		}
		
		if(state == "standUpFromFace" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		// A jump always lands in a run of 20.
		if(state == "jump" && timer <= 0)
		{
			state= "run";
			timer = 20;
		}
		
		if(state == "idle_lookAround" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		if(state == "hit1" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		if(state == "hit2" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		if(state == "crouch" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		if(state == "crouch_eat2" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		if(state == "crouch_eat1" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		// The timer is left at zero or below, so the next frame makes a new idle choice at once.
		if(state == "danceThriller" && timer <= 0)
		{
			state= "idle_normal";
		}
		
		// 1-89 keeps moving crouched and 91-99 stops to crouch. A roll of 90 matches nothing and
		// rolls again next frame.
		if(state == "crouchMove" && timer <= 0)
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd < 90)
			{
				state= "crouchMove";
				timer = 30;
			}
			
			if(rnd > 90)
			{
				state= "crouch";
				timer = 30;
			}
		}
		
		if(state == "happy" && timer <= 0)
		{
			state= "idle_normal";
			timer = 30;
		}
		
		
		// BEGINMOVE ignores the timer and is replaced on its first check. The ranges overlap at
		// 31-34, where shamble, tested later, wins. Example: 32 first sets funnierWalk, then
		// shamble. Rolls of 15, 45, 60, 80 or 90 match nothing and roll again next frame.
		if(state == "BEGINMOVE")
		{
			rnd = UnityEngine.Random.Range(1,100);
			
			if(rnd > 0 && rnd < 15)
			{
				state= "funnyWalk";
				timer = 30;
			}
			if(rnd > 15 && rnd < 35)
			{
				state= "funnierWalk";
				timer = 30;
			
			}
			if(rnd > 30 && rnd < 45)
			{
				state= "shamble";
				timer = 30;
			}
			if(rnd > 45 && rnd < 60)
			{
				state= "simpleWalk";
				timer = 30;
			}
			if(rnd > 60 && rnd < 80)
			{
				state= "run";
				timer = 40;
			}
			if(rnd > 80 && rnd < 90)
			{
				state= "crawl";
				timer = 60;
			}
			if(rnd > 90 && rnd < 100)
			{
				state= "crouchMove";
				timer = 60;
			}
		}
		
		// A dead enemy sinks at 0.1 units per second with all colliders off. Below -0.5 it is
		// destroyed and, unless it is type 6, removed from the live count that the spawner caps
		// against. Type 6 enemies come from CallZombies, which never adds to that count.
		if (state == "DEAD" && GlobalParam.nowStep == GlobalParam.STEP.GAME)
		{
			transform.collider.enabled = false;
			animation.CrossFade("fallToBack", 0.2f);
				
			bodyCollider.SetActive(false);
			headCollider.SetActive(false);
			transform.Translate(0f, -0.1f * Time.deltaTime, 0f);
			if(transform.position.y < -0.5f)
			{	
				// Destroy takes effect after the frame, so the count update below still runs.
				Destroy(gameObject);
				
				if(enemyNum != 6)
				{
					GlobalParam.enemyCount--;
				}
			}
		}
		// Indexing by state needs a clip named after every state other than DEAD; while dancing,
		// that clip plays 20 percent faster.
		if(state != "DEAD" && GlobalParam.dancingFlg)
		{
			animation[state].speed = 1.2f;	
		}
		else if(state != "DEAD")
		{
			animation[state].speed = 1f;	
		}
	}
	
	
	
	/// <summary>
	/// Picks a walk: 1-19 funnyWalk, 21-39 funnierWalk, 41-59 shamble, 61-99 simpleWalk. Rolls of
	/// 20, 40 or 60 leave the expired idle to roll again next frame.
	/// </summary>
	void MoveWark()
	{
		rnd = UnityEngine.Random.Range(1,100);
		
		if(rnd > 0 && rnd < 20)
		{
			state= "funnyWalk";
			timer = 30;
		}
		if(rnd > 20 && rnd < 40)
		{
			state= "funnierWalk";
			timer = 30;
		
		}
		if(rnd > 40 && rnd < 60)
		{
			state= "shamble";
			timer = 30;
		}
		if(rnd > 60 && rnd < 100)
		{
			state= "simpleWalk";
			timer = 30;
		}
	
	}
	
	/// <summary>
	/// Every roll is covered: 1-79 run, 80-89 jump (timer 23, then a run), 90-99 idle.
	/// </summary>
	void MoveRun()
	{
		rnd = UnityEngine.Random.Range(1,100);
		
		if(rnd > 0 && rnd < 80)
		{
			state= "run";
			timer = 30;
		}
		if(rnd >= 80 && rnd < 90)
		{
			state= "jump";
			timer = 23;
		
		}
		if(rnd >= 90 && rnd < 100)
		{
			state= "idle_normal";
			timer = 30;
		}
	
	}
	
	/// <summary>
	/// Lowers both boxes for the crouched poses, then rolls: 1-4 crouch, 5-9 eat1, 10-14 eat2,
	/// 16-39 crouchMove, 40-94 crawl, 95-99 idle. A roll of 15 matches nothing and rolls again next
	/// frame.
	/// </summary>
	void MoveCrouch()
	{
		headCollider.GetComponent<BoxCollider>().center = new Vector3(0f,0.7f,-0.6f);
		headCollider.GetComponent<BoxCollider>().size = new Vector3(0.55f,0.5f,0.5f);
		bodyCollider.GetComponent<BoxCollider>().center = new Vector3(0f,0.3f,-0.2f);
		bodyCollider.GetComponent<BoxCollider>().size = new Vector3(0.6f,0.4f,1f);
		
		rnd = UnityEngine.Random.Range(1,100);
		
		if(rnd < 5)
		{
			state= "crouch";
			timer = 30;
		}
		if(rnd >= 5 && rnd < 10)
		{
			state= "crouch_eat1";
			timer = 90;
		}
		if(rnd >= 10 && rnd < 15)
		{
			state= "crouch_eat2";
			timer = 90;
		}
		if(rnd > 15 && rnd < 40)
		{
			state= "crouchMove";
			timer = 30;
		}
		if(rnd >= 40 && rnd < 95)
		{
			state= "crawl";
			timer = 30;
		}
		if(rnd >= 95 && rnd < 100)
		{
			state= "idle_normal";
			timer = 30;
		}
	}
	
	void AnimationPlay()
	{
		// Transitions run first, so each state is drawn as chosen this frame. Each block below
		// cross-fades its clip in only when that clip is not already playing.
		AnimationStateChack();
		
		if(state == "idle_normal" && !animation.IsPlaying("idle_normal") )
		{
			animation.CrossFade("idle_normal",0.2f);	
		}
		
		if(state == "idle_lookAround" && !animation.IsPlaying("idle_lookAround") )
		{
			animation.CrossFade("idle_lookAround",0.2f);	
		}
		if(state == "idle_scratchHead" && !animation.IsPlaying("idle_scratchHead") )
		{
			animation.CrossFade("idle_scratchHead",0.2f);	
		}
		if(state == "crouch" && !animation.IsPlaying("crouch") )
		{
			animation.CrossFade("crouch",0.2f);	
		}
		if(state == "crouch_eat2" && !animation.IsPlaying("crouch_eat2") )
		{
			animation.CrossFade("crouch_eat2",0.2f);	
		}
		if(state == "crouch_eat1" && !animation.IsPlaying("crouch_eat1") )
		{
			animation.CrossFade("crouch_eat1",0.2f);	
		}
		
		if(state == "funnyWalk" && !animation.IsPlaying("funnyWalk"))
		{
			animation.CrossFade("funnyWalk",0.2f);	
		}
		
		// Movement is held while a hit clip plays. Otherwise speed scales enemySpeed by pose:
		// walks 1, run and jump 2, simpleWalk 0.8, shamble 0.7, crouchMove 0.55, crawl 0.4.
		// Example: enemySpeed 0.05 while crawling gives a step of 0.02 per frame.
		if(!animation.IsPlaying("hit1") && !animation.IsPlaying("hit2"))
		{
			if(state == "funnyWalk")
			{
				speed = enemySpeed;	
				EnemyMove();
			}
			if(state == "funnierWalk")
			{
				speed = enemySpeed;	
				EnemyMove();
			}
			if(state == "run")
			{
				speed = enemySpeed * 2f;	
				EnemyMove();
			}
			if(state == "jump")
			{
				speed = enemySpeed * 2f;	
				EnemyMove();
			}
			if(state == "simpleWalk")
			{
				speed = enemySpeed * 0.8f;	
				EnemyMove();
			}
			if(state == "crouchMove")
			{
				speed = enemySpeed * 0.55f;	
				EnemyMove();
			}
			if(state == "shamble")
			{
				speed = enemySpeed * 0.7f;	
				EnemyMove();
			}
			if(state == "crawl")
			{
				speed = enemySpeed * 0.4f;	
				EnemyMove();
			}
		}
		else if(animation.IsPlaying("hit1") || animation.IsPlaying("hit2"))
		{
			// A hit clip pushes the enemy back one unit per second along its local z.
			transform.Translate(0f,0f,-1 * Time.deltaTime);		
		}
		
		if(state == "funnierWalk" && !animation.IsPlaying("funnierWalk"))
		{
			animation.CrossFade("funnierWalk",0.2f);	
		}
		
		if(state == "shamble" && !animation.IsPlaying("shamble"))
		{
			animation.CrossFade("shamble",0.2f);	
		}
		
		if(state == "run" && !animation.IsPlaying("run"))
		{
			animation.CrossFade("run",0.2f);	
		}
		
		if(state == "simpleWalk" && !animation.IsPlaying("simpleWalk"))
		{
			animation.CrossFade("simpleWalk",0.2f);	
		}
		
		if(state == "crouchMove" && !animation.IsPlaying("crouchMove"))
		{
			animation.CrossFade("crouchMove",0.2f);	
		}
		
		if(state == "jump" && !animation.IsPlaying("jump"))
		{
			animation.CrossFade("jump",0.1f);	
		}
		
		if(state == "danceThriller" && !animation.IsPlaying("danceThriller"))
		{
			animation.CrossFade("danceThriller",0.2f);	
		}
		
		if(state == "hit1" && !animation.IsPlaying("hit1") )
		{
			animation.CrossFade("hit1",0.2f);	
		}
		
		if(state == "hit2" && !animation.IsPlaying("hit2") )
		{
			animation.CrossFade("hit2",0.2f);	
		}
		
		if(state == "burrowUp" && !animation.IsPlaying("burrowUp"))
		{
			animation.CrossFade("burrowUp",0.2f);	
		}
		
		if(state == "fallToFace" && !animation.IsPlaying("fallToFace"))
		{
			// The root collider is turned off for the fall and turned back on by either stand-up
			// block.
			transform.collider.enabled = false;
			animation.CrossFade("fallToFace",0.2f);	
		}
		
		if(state == "fallToBack" && !animation.IsPlaying("fallToBack"))
		{
			animation.CrossFade("fallToBack",0.2f);	
			// The body box is shifted to z 0.8 and flattened to a height of 0.4, and the head box
			// is hidden; Update turns the head back on once fallToBack stops.
			bodyCollider.GetComponent<BoxCollider>().center = new Vector3(0f,0.3f,0.8f);
			bodyCollider.GetComponent<BoxCollider>().size = new Vector3(0.6f,0.4f,1f);
			headCollider.SetActive(false);
		}
		
		if(state == "standUpFromBack" && !animation.IsPlaying("standUpFromBack"))
		{
			transform.collider.enabled = true;
			animation.CrossFade("standUpFromBack",0.2f);	
		}
		
		if(state == "standUpFromFace" && !animation.IsPlaying("standUpFromFace"))
		{
			transform.collider.enabled = true;
			animation.CrossFade("standUpFromFace",0.2f);	
		}
		
		if(state == "crawl" && !animation.IsPlaying("crawl"))
		{
			animation.CrossFade("crawl",0.2f);	
		}
		
		
		if(state == "attack1" && !animation.IsPlaying("attack1"))
		{
			animation.CrossFade("attack1",0.2f);	
			// Once the game has ended, the attack sound is skipped but the clip still plays.
			if(GlobalParam.nowStep != GlobalParam.STEP.GAMEEND)
			{
				soundController.SendMessage("SoundPlay", attackAoudioNum);
			}
		}
		
		if(state == "attack2" && !animation.IsPlaying("attack2"))
		{
			animation.CrossFade("attack2",0.2f);	
		}
		
		
		
		if(state == "happy" && !animation.IsPlaying("happy"))
		{
			animation.CrossFade("happy",0.4f);
			// The sound starts together with the clip, so it plays again whenever the clip has to
			// be restarted.
			soundController.SendMessage("SoundPlay", wichAoudioNum);
		}
		
		if(state == "yes" && !animation.IsPlaying("yes"))
		{
			animation.CrossFade("yes",0.4f);
			soundController.SendMessage("SoundPlay", sranderAoudioNum);
		}
		
	
	}
	
	void EnemyMove()
	{
		// Chasing aims at the player's position shifted by randPos in x and one unit down, turns a
		// tenth of the way each frame, then steps. The step is speed per frame without deltaTime,
		// so the pace follows the frame rate.
		if(SPPos == 0)
		{
			Vector3 targetPos = new Vector3(target.position.x + randPos,target.position.y -1,target.position.z);
			transform.rotation = Quaternion.Slerp(transform.rotation,Quaternion.LookRotation(targetPos - transform.position),0.1f);
			transform.Translate(transform.forward * speed * -1);
		}
		else
		{
			// On a marker path, each frame takes a fixed local step of 0.4 times speed along z and
			// drifts 0.05 times speed along -x.
			transform.Translate(-0.05f * speed, 0f, 0.4f * speed);
			// Once the marker is no longer ahead, the enemy steers at the player.
			if(Vector3.Dot(SPPosVec.transform.position - transform.position, transform.forward) <= 0)
			{
				SetSPPosEnd();
			}
		}
	}
	/// <summary>
	/// The spawner sends this right after instantiating the enemy at popVec1 or popVec2. It finds
	/// the marker tagged for that path and faces it, so EnemyMove's local z step heads for the
	/// marker. Only 1 and 2 set a marker.
	/// </summary>
	void SetSPPos(int num)
	{
		SPPos = num;
		if(SPPos == 1){
			SPPosVec = GameObject.FindWithTag("SPPos1");
		}
		else if(SPPos == 2)
		{
			SPPosVec = GameObject.FindWithTag("SPPos2");
		}
		transform.LookAt(SPPosVec.transform.position);
	}
	void SetSPPosEnd()
	{
		SPPos = 0;
	}
	
	/// <summary>
	/// Spawns three copies of the enemy prefab on the ground within one unit in x and z, facing the
	/// same way as this enemy. Each becomes type 6, so its death never lowers the spawner's count,
	/// which it was never added to.
	/// </summary>
	void CallZombies()
	{
		for(int i = 0; i < 3; i++)
		{
			Vector3 enimyPos = transform.position;
			enimyPos.x += Random.Range(-1.0f, 1.0f);
			enimyPos.y = 0.0f;
			enimyPos.z += Random.Range(-1.0f, 1.0f);
			
			GameObject enemyObj = Instantiate(enemy,enimyPos,transform.rotation) as GameObject;
			enemyObj.SendMessage("SetEnemyType",6);
		}
	}
}
