/*
 * Each enemy is driven by this component, which moves a separate maPapa object toward the player,
 * switches between walking and attacking by distance, and handles hit points, armor, status
 * effects and death. Awake scales armor and hit points from GameManager's static counters, starts
 * the NeedToRotate sidestep loop for non-bosses, and starts the delayed collider switch-on. Update
 * runs every frame while alive and uses isFrozen, isHexed, amIDead, atkInProgress and the timers
 * to decide movement, attacks, poison ticks and thawing. Damage and statuses come in through
 * ChangeMyLife, DamageIgnoreArmor and ChangeMyStatus. Each of these can reach DeathTest, which
 * notifies GameManager and destroys maPapa.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Enemy : MonoBehaviour {
	public float myWalkSpeed;
	/// <summary>
	/// MoveStatus rewrites this flag each frame. Update reads it to walk, and AmIMoving exposes it
	/// to other components.
	/// </summary>
	private bool isMoving = true;

	//FIND THE PLAYER
	private GameObject player;
	public GameObject protectionMovePlayer;
	/// <summary>
	/// This is the attack range. It is compared with a distance measured at maPapa's height, so
	/// vertical offset is ignored.
	/// </summary>
	public float playerDistance;
	public GameObject raycastStartPosition;

	//ROTATE STUFF
	private bool canRotate = true;
	private bool canLook = true;
	private bool rotationIsOn = false;
	/// <summary>
	/// rotAdd is ±1 while a sidestep is active and 0 otherwise. Update applies it right after
	/// LookAt, so it is a fixed offset from facing the player rather than a rotation that builds
	/// up.
	/// </summary>
	private float rotAdd;
	private float timerRot;

	//FIND GAME MANAGER AND SPECIAL DEATHS
	private GameObject gameManager;
	public GameObject maPapa;
	public GameObject coin;
	public bool amIABoss;

	//ATTACK STUFF
	public bool attackAndMove;
	/// <summary>
	/// Update only translates maPapa while this is true. It is switched by StopStopMoveStopMove and
	/// MoveStopMoveStopMove.
	/// </summary>
	public bool stopMoveStopMove;

	private bool attackIsOn;
	private float timerNewAtk;
	public float timeBetweenAtk;
	private bool atkInProgress;

	//HIT POINTS
	public float totalHitPoints;
	/// <summary>
	/// Each point removes a tenth of incoming damage in ChangeMyLife. For example, armor 3 with a
	/// hit of -10 removes 7 hit points.
	/// </summary>
	public float naturalArmor;
	private float currentHitPoints;
	private bool amIDead;

	//FOR ZE PARTICULES
	public ParticleSystem deathParticle;
	public ParticleSystem damagePS;
	public GameObject deathPSReference;
	public bool haveDeathAnimation;
	/// <summary>
	/// DeathTest only acts while this is 0, which limits the death sequence to one run.
	/// </summary>
	private int deathCount;
	public float deathTime;
	public float scaleHit;

	//FOR ZE STATUSES
	private bool isPoison;
	private bool isFrozen;
	private bool isHexed;
	/// <summary>
	/// timerSE is shared: it counts poison ticks or elapsed freeze time, and SEtime holds the
	/// poison seconds left or the freeze length.
	/// </summary>
	private float timerSE;
	private float SEtime;
	private float poisonDamage;
	public GameObject iceIceBaby;
	public ParticleSystem iceBreak;
	public List<ParticleSystem> iceParticles;
	public GameObject hexHexBaby;
	public ParticleSystem poisonPoisonBaby;
	public ParticleSystem smokeHex;

	//THIS IS THE DEFAULTER
	public bool defaultAI;
	public GameObject attackCollider;
	public float walkAnimationSpeed;

	//SPECIFIC ATTACK
	public int atkSpecific;

	/// <summary>
	/// Difficulty scaling, mode 0: cx = min(numberOf0, 2), so numberOf0 5 gives +4 armor and +100
	/// hit points for a boss or +20 otherwise. Mode 1: cx = currentNumberOfBosses/5, capped at 3,
	/// so 12 bosses gives +2 armor and +50 boss hit points; non-bosses always get a flat +15.
	/// </summary>
	void Awake () {
		gameManager = GameObject.Find ("GameManager");

		if (GameManager.gameMode == 0) {
			int cx = GameManager.numberOf0;
			if (cx>2) {
				cx = 2;
			}

			naturalArmor += (2*cx);

			if (amIABoss) {
				totalHitPoints += (cx*50);
			} else {
				totalHitPoints += (cx*10);
			}

		} else if (GameManager.gameMode == 1) {
			int cx = GameManager.currentNumberOfBosses / 5;
			if (cx>3) {
				cx =3;
			}

			naturalArmor += cx;

			if (amIABoss) {
				totalHitPoints += (cx * 25);
			} else {
				totalHitPoints += 15;
			}
		}

		// The current hit points are set after the scaling, so the enemy starts at the raised
		// maximum.
		currentHitPoints = totalHitPoints;

		if (iceIceBaby) {
			iceIceBaby.SetActiveRecursively (false);
		}

		MoveStatus(true);

		player = GameObject.Find ("Player");

		if (!amIABoss) {
			// The integer Random.Range gives 0..999, so walk speed gains 0 to about 0.4. The
			// second roll shifts the attack interval by about -2 to +2 seconds.
			float clownyRand = Random.Range (0, 1000);
			myWalkSpeed = myWalkSpeed + (clownyRand/2500f);
			clownyRand = Random.Range(-1000,1000);
			timeBetweenAtk += (clownyRand/500f);

			StartCoroutine("NeedToRotate");

		}

		// The walk clip's playback speed comes from walkAnimationSpeed.
		animation["walk"].speed = walkAnimationSpeed;

		if (attackCollider) {
			attackCollider.active = false;
		}

		StartCoroutine ("ActivateCollider");
	}

	void Update () {

		if (!amIDead) {

			protectionMovePlayer.transform.LookAt (player.transform.position);

			if (!Player.playerIsDead) {
				// The player's position is taken at maPapa's own height, so LookAt and the
				// distance check stay horizontal.
				Vector3 playerLocation = new Vector3 (player.transform.position.x, maPapa.transform.position.y, player.transform.position.z);

				if (isMoving && stopMoveStopMove) {
					// The enemy stands still while an attack or idle clip is playing, even if
					// isMoving is true.
					if (!animation.IsPlaying ("attack") && !animation.IsPlaying ("attack2") && !animation.IsPlaying("idle")) {
						maPapa.transform.Translate (Vector3.forward * Time.deltaTime * myWalkSpeed);
					}
				}


				float clownyDistance = Vector3.Distance (maPapa.transform.position, playerLocation);

				// AttackStatus is called every frame in range, but it only launches an attack
				// while atkInProgress is false, so timeBetweenAtk paces the attacks.
				if ( ( -playerDistance <= clownyDistance) && (clownyDistance <= playerDistance)) {

					MoveStatus(false);
					AttackStatus(true);
				} else {

					MoveStatus(true);
					AttackStatus(false);
				}

				if (!isFrozen) {

					if (canLook) {

						maPapa.transform.LookAt (playerLocation);

						if (canRotate) {
							maPapa.transform.RotateAround(Vector3.up,rotAdd);
							if (rotationIsOn) {
								timerRot += Time.deltaTime;
								// A sidestep started by NeedToRotate ends a little over 2 seconds
								// later, and rotAdd goes back to 0.
								if (timerRot>2f){
									rotationIsOn = false;
									timerRot = 0f;
									rotAdd = 0f;
								}
							}
						}
					}

					// The cooldown clears atkInProgress after timeBetweenAtk, or sooner through
					// AtkDone. ChangeMyLife resets timerNewAtk on non-bosses, so each hit pushes
					// the next attack back.
					if (atkInProgress) {
						timerNewAtk += Time.deltaTime;
						if (timerNewAtk >= timeBetweenAtk ) {
							timerNewAtk = 0f;
							atkInProgress = false;
						}
					}

					if (isPoison) {
						timerSE += Time.deltaTime;

						// Example: poison with what.y 10 deals 10 at once, then 2 per second for 5
						// ticks as SEtime counts down, for 20 in all.
						if (timerSE >= 1) {
							DamageIgnoreArmor (poisonDamage);

							timerSE = 0;
							SEtime -= 1;
							if (SEtime <= 0) {
								Panacea();
							}
						}
					}
				} else {
					// While frozen, timerSE counts up to the freeze length taken from
					// ChangeMyStatus before the enemy thaws.
					timerSE += Time.deltaTime;
					if (timerSE >= SEtime) {
						DefrostTheChicken();
					}
				}
			}

			if (defaultAI) {
				if (ItsOk()) {
					if (!animation.IsPlaying ("attack") && !animation.IsPlaying ("attack2")) {
						if (isMoving) {
							animation.CrossFade ("walk");
						} else {
							animation.CrossFade ("idle");
						}
					}
				}
			}
		} else if (haveDeathAnimation){
			DeathTest();
		}
	}

	//MOVE AND ATK STATUS CHANGERS
	void MoveStatus (bool moveIsOn) {
		if (isFrozen||isHexed||amIDead) {
			isMoving = false;
		} else if (atkInProgress) {
			if (attackAndMove) {
				isMoving = moveIsOn;
			} else {
				isMoving = false;
			}
		} else {
			isMoving = moveIsOn;
			canRotate = true;
		}
	}

	/// <summary>
	/// Starting an attack cancels any sidestep, faces the player, and sends "Atk" to every
	/// component on this GameObject that has that method, including Atk below.
	/// </summary>
	void AttackStatus (bool atkIsOn) {
		if (isFrozen||isHexed||amIDead) {
			attackIsOn = false;
		} else {
			attackIsOn = atkIsOn;

			if (attackIsOn && !atkInProgress) {

				canRotate = false;
				maPapa.transform.RotateAround(Vector3.up,0f);
				rotAdd = 0f;
				Vector3 playerLocation = new Vector3 (player.transform.position.x, maPapa.transform.position.y, player.transform.position.z);
				maPapa.transform.LookAt (playerLocation);
				atkInProgress = true;
				gameObject.SendMessage("Atk");

			}
		}
	}


	//DAMAGE FUUNZIONEN
	void ChangeMyLife (float howMuch) {
		if (!amIDead) {
			if (howMuch>0) {
				currentHitPoints += howMuch;
			} else {
				currentHitPoints += (howMuch - (howMuch*(naturalArmor/10)));

				damagePS.Play ();
				if (!amIABoss) {
					iTween.ShakeScale(gameObject,new Vector3(scaleHit,scaleHit,scaleHit),0.25f);
					timerNewAtk = 0f;
				}

				DeathTest();

				if (isFrozen) {
					DefrostTheChicken();
				}
			}
		}
	}

	/// <summary>
	/// A positive howMuch is subtracted with no armor reduction. Poison ticks and status damage use
	/// this path.
	/// </summary>
	void DamageIgnoreArmor (float howMuch) {
		if (!amIDead) {
			currentHitPoints -= howMuch;
			damagePS.Play ();
			DeathTest();
		}
	}

	//DEATH STUFF
	void DeathTest () {
		
		if (currentHitPoints <= 0f 
		    && deathCount == 0 ) {

			amIDead = true;

			if (!amIABoss) {
				if (haveDeathAnimation) {
					animation.CrossFade("death");
					collider.enabled = false;
				} else {
					PosDeathAnimation();
				}
				
				CantRotate();
			} else {
				gameObject.SendMessage("BossIAmDead");
			}

			if (attackCollider) {
				attackCollider.active = false;
			}

			if (atkSpecific == 1) {
				StopSlimeAtk();
			}

			StartCoroutine("CorrectDeathBug");

			deathCount ++;
		}
	}

	/// <summary>
	/// After deathTime, this runs the boss or normal death protocol.
	/// </summary>
	IEnumerator CorrectDeathBug () {
		yield return new WaitForSeconds(deathTime);
		if (amIABoss) {
			DeathProtocolBossVersion ();
		} else {
			PosDeathAnimation();
		}

	}

	/// <summary>
	/// Bosses always drop a coin. The GameManager message depends on gameMode, and then maPapa is
	/// destroyed.
	/// </summary>
	void DeathProtocolBossVersion () {
		//Tell to gameManager that you have killed someone!
		Instantiate(coin,transform.position,Quaternion.identity);


		if (GameManager.gameMode == 1) {
			gameManager.SendMessage("BossIsDeadNext");
		} else {
			gameManager.SendMessage("IKilledSomeoneSpecial");
		}
		//KILL ME
		Instantiate(deathParticle, deathPSReference.transform.position, Quaternion.identity);
		Destroy(maPapa);
	}

	/// <summary>
	/// Normal enemies report IKilledOne and drop a coin only in mode 0 outside a boss wave.
	/// </summary>
	void PosDeathAnimation () {
		//Tell to gameManager that you have killed someone!
		gameManager.SendMessage("IKilledOne");

		if (GameManager.gameMode == 0) {
			if (!GameManager.itIsBossWave) {
				Instantiate(coin,transform.position,Quaternion.identity);
			}
		}
		//KILL ME
		Instantiate(deathParticle, deathPSReference.transform.position, Quaternion.identity);
		Destroy(maPapa);
	}

	// STATUS STUFF (BECAUSE THIS SCRIPT IS NOT ON THE PLAYER SCRIPT, WARRRGH)
	void ChangeMyStatus (Vector2 what) {

		if (!isFrozen && !isPoison && !amIABoss && !amIDead) {

			switch ((int)what.x) {

			case 1:
				///super poison
				DamageIgnoreArmor(what.y);
				break;

			case 2:
				//ice

				isFrozen = true;
				iceIceBaby.SetActiveRecursively(true);
				iTween.ScaleFrom(iceIceBaby,new Vector3(0.1f,0.1f,0.1f),0.30f);
				timerSE = 0;
				SEtime = what.y;
				MoveStatus(false);
				gameManager.SendMessage("IncreaseAchieValueList",16);

				if (atkSpecific == 1) {
					StopSlimeAtk();
				}

				player.SendMessage("PlayIceSound");

				// Stopping the clips and maPapa's tweens holds the frozen pose.
				animation.Stop();
				iTween.Stop(maPapa);
				break;

			case 3:
				//poison
				DamageIgnoreArmor(what.y);

				isPoison = true;
				poisonPoisonBaby.Play();
				timerSE = 0f;
				SEtime = 5f;
				poisonDamage = what.y / 5;
				break;

			case 4:
				//hex
				gameObject.SetActiveRecursively(false);
				hexHexBaby.active = true;
				smokeHex.gameObject.active = true;
				smokeHex.Play();
				hexHexBaby.SendMessage("TimeHex",what.y);

				MoveStatus(false);
				isHexed = true;

				if (atkSpecific == 1) {
					StopSlimeAtk();
				}

				iTween.Stop(maPapa);
				break;

			case 5:
				//blood magic
				DamageIgnoreArmor(what.y);
				gameManager.SendMessage("IncreaseAchieValueList",17);
				break;

			default:
				break;
			}
		}
	}

	/// <summary>
	/// The isFrozen guard makes repeat calls do nothing. For default AI that is still alive,
	/// thawing also restores idle, looking and walking.
	/// </summary>
	void DefrostTheChicken () {
		if (isFrozen) {
			iceBreak.Clear(true);
			iceIceBaby.SetActiveRecursively(false);
			iceBreak.Play();
			isFrozen = false;
			MoveStatus(true);

			foreach (ParticleSystem it in iceParticles) {
				it.Clear();
			}

			if (atkSpecific == 1) {
				StopSlimeAtk();
			}

			iceBreak.gameObject.SendMessage("PlayAudioNow");

			if (defaultAI && !amIDead) {
				animation.CrossFade("idle");
				CanRotate();
				MoveStopMoveStopMove();
			}
		}
	}

	void Panacea() {
		isPoison = false;
		poisonPoisonBaby.Stop ();
	}

	/// <summary>
	/// This undoes a hex: it reactivates the object, clears isHexed, resets movement and restarts
	/// the sidestep loop.
	/// </summary>
	void ItsANewStart() {
		gameObject.SetActiveRecursively(true);
		iceIceBaby.SetActiveRecursively(false);
		smokeHex.Play();
		isHexed = false;
		MoveStatus(true);

		if (defaultAI) {
			animation.Play("idle");
		}

		if (attackCollider) {
			attackCollider.active = false;
		}

		CanRotate();
		MoveStopMoveStopMove();
		StartCoroutine("NeedToRotate");
	}

	void StopStopMoveStopMove () {
		stopMoveStopMove = false;
	}

	void MoveStopMoveStopMove () {
		stopMoveStopMove = true;
	}

	void AtkDone () {
		atkInProgress = false;
	}
	// SPECIAL AI FOR SUPER LAZY ENEMIES

	public bool ItsOk () {
		if (isFrozen||isHexed||amIDead) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Every 0.25 seconds, if a ray toward the player hits another enemy within 1 unit, a sidestep
	/// starts. Both x branches pick the same value: +1 when z &gt;= 0, otherwise -1. The coroutine
	/// starts a fresh copy of itself to keep looping.
	/// </summary>
	IEnumerator NeedToRotate () {
		yield return new WaitForSeconds(0.25f);

		if (!rotationIsOn && canRotate) {
			//steps
			//1-doRaycaseToPlayer
			//2-ifFalse,rotate
			if (RaycastCall (new Vector3(player.transform.position.x - transform.position.x, transform.position.y, player.transform.position.z - transform.position.z))) {

				//LEFT OR RIGHT?
				if (transform.position.x >= 0) {
					if (transform.position.z >= 0) {
						rotAdd = 1f;
					} else {
						rotAdd = -1f;
					}
				} else {
					if (transform.position.z >= 0) {
						rotAdd = 1f;
					} else {
						rotAdd = -1f;
					}
				}


				rotationIsOn = true;
				timerRot = 0f;
			}
		}
		StartCoroutine("NeedToRotate");
	}

	/// <summary>
	/// This returns true only when the first thing hit is tagged "Enemy" and lies within 1 unit of
	/// this transform.
	/// </summary>
	bool RaycastCall (Vector3 raycastDirection) {
		Ray raycast = new Ray (raycastStartPosition.transform.position, raycastDirection);
		RaycastHit hit;
		hit = new RaycastHit ();
		
		if (Physics.Raycast (raycast, out hit) && hit.collider.CompareTag ("Enemy")) {
			float clownyDistance = Vector3.Distance(hit.transform.position, transform.position);
			if (clownyDistance < 1 && clownyDistance > -1) {
				return true;
			}

		}

		return false;
	}

	/// <summary>
	/// atkSpecific 0 plays "attack", 1 starts the slime explosion, and 2 picks "attack" or
	/// "attack2" by the parity of a random number.
	/// </summary>
	void Atk (){
		if (!amIDead) {

			if (atkSpecific==0) {
				animation.CrossFade ("attack");
			} else if (atkSpecific==1) {
				StartCoroutine ("SlimeAtk");
			}
			else if (atkSpecific==2) {
				int clownyRand = Random.Range(0,10000) % 2;
				if (clownyRand == 0) {
					animation.CrossFade ("attack");
				} else {
					animation.CrossFade ("attack2");
				}
			}
		}
	}

	void AtkAnimation ()  {
		attackCollider.active = true;
	}

	void AtkAnimationOff () {
		attackCollider.active = false;
	}

	void ForcedIdle() {
		if (ItsOk()) {
			animation.CrossFade("idle");
		}
	}

	/// <summary>
	/// The scale-up is set to take 5 seconds, but after 1.9 seconds the hitbox turns on, and 0.1
	/// seconds later the slime runs its own death and sends DamageExplosion.
	/// </summary>
	IEnumerator SlimeAtk () {
		iTween.ScaleBy (gameObject, new Vector3 (1.40f, 1.40f, 1.40f), 5.0f);
		yield return new WaitForSeconds (1.90f);
		//Its the explosion
		attackCollider.active = true;
		yield return new WaitForSeconds (0.1f);
		PosDeathAnimation ();
		gameObject.SendMessage ("DamageExplosion");
	}

	/// <summary>
	/// This cancels the explosion and restores the base scale. While hexed, the scale snaps
	/// directly because the object has been deactivated.
	/// </summary>
	void StopSlimeAtk()	{
		StopCoroutine ("SlimeAtk");
		iTween.Stop (gameObject);
		if (isHexed) {
			transform.localScale = new Vector3(0.05445411f,0.05445411f,0.05445411f);
		} else {
			iTween.ScaleTo (gameObject, new Vector3(0.05445411f,0.05445411f,0.05445411f), 0.50f);
		}
	}

	public bool AmIMoving () {
		return isMoving;
	}

	void CanRotate () {
		canRotate = true;
		canLook = true;
	}

	/// <summary>
	/// Only canLook is cleared, and that alone makes Update skip both LookAt and the sidestep.
	/// </summary>
	void CantRotate () {
		canLook = false;
	}

	void TellHimImDead () {
		collider.enabled = false;
		player.SendMessage ("NoEnemyOfChoice");
	}
	
	/// <summary>
	/// The enemy's collider stays off for its first 2.5 seconds.
	/// </summary>
	IEnumerator ActivateCollider () {
		collider.enabled = false;
		yield return new WaitForSeconds (2.5f);
		collider.enabled = true;
	}

}
