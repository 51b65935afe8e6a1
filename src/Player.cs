/*
 * Runs the touch-controlled player character. Each unpaused frame, Update reads the first touch
 * and raycasts into the scene. Depending on the tag that is hit, the player slides or jumps to a
 * floor point, moves to an enemy and attacks it, starts the berserk sequence, or cycles weapons;
 * the position is then clamped to a fixed floor outline. Attacks go through PlayerAttack and
 * cooldown coroutines that restore atkIsPossible, and results go out as SendMessage calls to the
 * game manager, shop, camera and weapon objects. SoItHasBegun, AndItEnds and PlayerGoToYourRoom
 * bracket a wave, resetting health, status effects, berserk charge and the flags behind
 * end-of-wave achievements, with berserk charge, health tier and berserk length read from or
 * written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Player : MonoBehaviour {
	//*external references*//
	public GameObject myCam, gameManager, shop, itemRef, weaponCollider;	
	
	//*player movement variables*//
	public static bool playerIsDead = false;
	/// <summary>
	/// playerControlIsActive gates the whole movement region of Update. A new touch is accepted
	/// only while moveIsActive and jumpIsActive are both false, so a slide and a jump never
	/// overlap.
	/// </summary>
	bool playerControlIsActive, moveIsActive, jumpIsActive;
	/// <summary>
	/// These are the Lerp endpoints shared by the slide and the jump. destination's initial value
	/// is overwritten by every floor or enemy tap.
	/// </summary>
	Vector3 startPosition, destination = new Vector3(0f,0.12f,4f);
	/// <summary>
	/// timerMove counts seconds since the current slide or jump step began; distanceAB is the
	/// divisor that turns it into Lerp progress.
	/// </summary>
	float timerMove, distanceAB;
	public ParticleSystem jumpSmoke, jumpTrail;
	public GameObject moveTrail;
	/// <summary>
	/// 1 while the jump winds up (JumpSmoke), 2 after JumpSmoke2 fires; Update moves the body only
	/// in stage 2.
	/// </summary>
	int jumpStage = 1;
	
	//*player status variables*//
	bool takingDamage;
	/// <summary>
	/// totalHealth comes from LifeAdjust (25 or 50); healing clamps currentHealth to it.
	/// </summary>
	float totalHealth, currentHealth;	
	public Material myMaterial;
	/// <summary>
	/// Index 0 is the normal texture and index 1 the hit flash that HPEffect shows for 0.05 s.
	/// </summary>
	public List<Texture> myTextures;	
	public ParticleSystem	crossesAndHearts;
	public GameObject deathMessage;
	public ParticleSystem playerTakingDamage;
	public UIFilledSprite healthSlider;
	public GameObject hpPanel;
	//*special damage*//
	bool isFrozen, isPoison, immunity;
	public GameObject iceIceBaby;
	public ParticleSystem iceBreak, poisonPoisonBaby;
	/// <summary>
	/// Taps still needed to break the ice, reset to 10 on freeze and defrost; poisonCount counts
	/// poison ticks up to 5.
	/// </summary>
	int frozenTapCount = 10, poisonCount;
	public GameObject tapThis, fireParticle;
	
	//*weapon management*//
	bool changingWeapon;
	/// <summary>
	/// potAmmount is the potions left to throw. potionNumber picks both the "Potion" resource and
	/// the HUD icon at index potionNumber+1.
	/// </summary>
	int potAmmount, potionNumber;
	/// <summary>
	/// Indexed by myWeaponIs. Slots 0 and 1 use the "atk" animation and slot 2 holds the thrown
	/// potion with the "launch" animation.
	/// </summary>
	public GameObject[] myThreeWeapons = new GameObject[3];
	public GameObject handReference;
	/// <summary>
	/// These share indices with myThreeWeapons. weaponIconsPosition[3] is where the active weapon's
	/// icon is moved.
	/// </summary>
	public List<GameObject> weaponIcons, weaponIconsPosition;
	public GameObject iconsPanel;
	/// <summary>
	/// Index 0 and indices 1 to 3 get depth swaps in ChangeWeapon. Indices 1 to 4 are potion icons,
	/// of which ActivateHUD shows exactly one.
	/// </summary>
	public List<GameObject> weaponIconsAlt;
	public GameObject missSound, changeWeaponSound;
	int myWeaponIs;
	bool atkIsPossible = true;
	public float timeWaitAtk;
	/// <summary>
	/// Attack speed factor (aspd*2+10)/10. It scales the attack animation and sets the cooldown to
	/// 1/atkTime seconds.
	/// </summary>
	float atkTime;
	
	//*player controls*//
	GameObject thatIsMyEnemyOfChoice;
	/// <summary>
	/// True only for a slide started by tapping an enemy. RealMove clears it, and StopMyMovesBaby
	/// attacks only while it is set.
	/// </summary>
	bool clickOnEnemy;
	
	//*berserk variables*//
	float berserkValue;
	public float berserkMax;
	/// <summary>
	/// True during the berserk phase. While set, AddCurrentHealth, ChangeMyStatus and
	/// ModifyBerserkValue do nothing.
	/// </summary>
	bool berserkTime;
	/// <summary>
	/// Seconds of controllable berserk after the 2 s intro: 6 or 12, from the "BiO" pref.
	/// </summary>
	float berserkTimeFloat;
	public ParticleSystem iAmAngryAllTheTime;
	public GameObject berserkWAH;
	public UIFilledSprite berserkSlider;
	/// <summary>
	/// True while TapToWAH is blinking the tap hint. Every place that stops TapToWAH also clears
	/// this flag and hides tapThis.
	/// </summary>
	bool berCoroutineIsActive;
	
	//*achievement variables*//
	bool endOfWave, atkInWave, damageInWave;
	
	//*emoticon variables*//
	public GameObject emoticonRef;
	
	//*Sound References*//
	public GameObject booSound, iceSound, slideSound, jumpSound, lowHealthSound, potionSmash, damageTakenSound, tremorSound;
	
	//*click effect*//
	public GameObject touchEffect;
	
	
	void Start () {
		animation["idle"].speed = 0.3f;
		animation["jump"].speed = 3;
		animation["walk"].speed = 1.5f;
		
		//*update/start variables*//
		LifeAdjust();	
		NGUITools.SetActive(hpPanel,true);		
		
		// Berserk charge carries over between sessions. For example, a stored 6 with berserkMax 10
		// fills the slider to 0.6.
		berserkValue = PlayerPrefs.GetFloat("BV", 0f);
		berserkSlider.fillAmount = berserkValue/berserkMax;
		
		// At full charge the aura particle is grown and tinted orange, as in ModifyBerserkValue.
		if (berserkValue >= berserkMax){
			berserkValue = berserkMax;
			iAmAngryAllTheTime.startSize = 0.3f;
			iAmAngryAllTheTime.startColor = new Color(228f/255f,82f/255f,0);
		}
		
		// Half a second later this sets health to full and refreshes both slider fills.
		StartCoroutine("PlsFixTheBug");
				
		BerserkTimeAdjust();		
		
		//*player posture*//			
		iTween.RotateTo(gameObject, iTween.Hash("time", 5f, "rotation", new Vector3(0f,-40f,0), "easetype", "linear"));
		
		//*activate player objects*//	
		NGUITools.SetActive(iconsPanel,false);	
		moveTrail.SetActiveRecursively(false);
		berserkWAH.SetActiveRecursively(false);
		deathMessage.SetActiveRecursively(false);
		// The flag is static, so it survives the level reload that DeathProtocol2 performs after a
		// death and must be cleared here.
		playerIsDead = false;
		iceIceBaby.SetActiveRecursively(false);
		tapThis.active = false;
		
		myMaterial.SetTexture("_MainTex", myTextures[0]);
		weaponCollider.active = false;
	}
	
	void Update () {
		// While paused, nothing below runs, including freeze taps and itemRef following the
		// player.
		if (!GameManager.pauseIsOn){
			if (playerControlIsActive){
				#region movement
				if (Input.touchCount > 0){
					if (Input.GetTouch(0).phase == TouchPhase.Began && !moveIsActive && !jumpIsActive){
						Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);					
				        RaycastHit hit = new RaycastHit();
				       
				        if (Physics.Raycast(ray, out hit)){
							// The destination keeps the player's own height so the slide stays
							// horizontal.
							if (hit.collider.CompareTag("Floor")){
								destination = new Vector3(hit.point.x,transform.position.y ,hit.point.z);
								// If an enemy is still remembered from an earlier tap, RealMove
								// makes this a jump toward the floor point instead of a slide.
								RealMove();
								Instantiate(touchEffect,new Vector3(destination.x, destination.y + 0.08f, destination.z),Quaternion.identity);
								gameManager.SendMessage("PlayerIsOnTheMove");
							}
							else if (hit.collider.CompareTag("Enemy")){
								// Enemy taps are ignored during an attack cooldown. The player
								// turns toward the enemy on the horizontal plane only.
								if (atkIsPossible){
									gameManager.SendMessage("PlayerIsOnTheAtk");
									thatIsMyEnemyOfChoice = hit.collider.gameObject;
									transform.LookAt(new Vector3(thatIsMyEnemyOfChoice.transform.position.x, transform.position.y,thatIsMyEnemyOfChoice.transform.position.z));
									clickOnEnemy = true;
									
									// A non-potion weapon attacks at once within 0.6 units.
									// Otherwise the player slides toward the enemy's position at
									// tap time, and the moveIsActive block below triggers the
									// attack on arrival.
									if (myWeaponIs != 2){
										float tempDistance = Vector3.Distance(transform.position,thatIsMyEnemyOfChoice.transform.position);
										if (tempDistance > -0.6f && tempDistance < 0.6f){
											PlayerAttack();
										}
										else {							
											destination = thatIsMyEnemyOfChoice.transform.position;							
											destination.y = transform.position.y;
											
											startPosition = transform.position;
											distanceAB = Vector3.Distance(startPosition, destination);
										
											moveTrail.SetActiveRecursively(true);
											animation.Play("slide",PlayMode.StopAll);
											moveIsActive = true;
											timerMove = 0;
											
											slideSound.SendMessage("PlayAudioNow");
										}
									}
									else{
										// PlayerAttack is not called on this path. The stored
										// destination is the target PlayerAttack later gives to
										// iTween when the potion is thrown.
										destination = thatIsMyEnemyOfChoice.transform.position;
										animation.CrossFade("launch");
									}								
								}
							}
							else if (hit.collider.CompareTag("Player")){
								// This starts the berserk coroutine, which does nothing unless
								// charge is full, berserk is off and the wave has not ended.
								if (atkIsPossible){							
									StartCoroutine("ItsTimeToGetFurious");
								}
							}
							else if (hit.collider.CompareTag("Sign") && atkIsPossible){
								ChangeWeapon();
							}
						}
					}
				}
				
				// Progress is timerMove*5/distanceAB, so the slide moves at 5 units/s: a 2-unit
				// slide ends after 0.4 s. Lerp clamps t at 1, so the position lands on destination
				// and the equality check can succeed.
				if (moveIsActive){
					timerMove += Time.deltaTime;
					transform.position = Vector3.Lerp(startPosition, destination, timerMove*5/distanceAB);
									
					// When chasing, the slide ends and the attack fires within 0.6 units of the
					// tap-time enemy position. If the enemy is gone, Unity's null check fails and
					// the slide ends on reaching destination.
					if (thatIsMyEnemyOfChoice){
						float tempDistance = Vector3.Distance(transform.position, destination);
						if (tempDistance > -0.6f && tempDistance < 0.6f){
							moveIsActive = false;
							timerMove = 0;
							moveTrail.SetActiveRecursively(false);
							PlayerAttack();
						}
					}
					else if (transform.position == destination){
						moveTrail.SetActiveRecursively(false);
						animation.CrossFade("idle");
						moveIsActive = false;
						timerMove = 0;
					}
				}
									
				else if (jumpIsActive){					
					if (thatIsMyEnemyOfChoice){
						transform.LookAt(new Vector3(thatIsMyEnemyOfChoice.transform.position.x, transform.position.y,thatIsMyEnemyOfChoice.transform.position.z));	
					}
					
					// With distanceAB fixed at 0.15 by RealMove, the jump crosses the whole
					// distance 0.15 s after JumpSmoke2 resets timerMove.
					if (jumpStage == 2){
						timerMove += Time.deltaTime;
						transform.position = Vector3.Lerp(startPosition, destination, timerMove/distanceAB);	
					}
				}
					
				// This clamp first applies a box (x within ±4.4, z within -3 to 4.5) and then two
				// slanted edges chosen by the sign of z.
				float tempPosX = transform.position.x;
				float tempPosZ = transform.position.z;
				
				if (tempPosZ > 4.5f){
					tempPosZ = 4.5f;
				}
				else if (tempPosZ < -3){
					tempPosZ = -3;
				}
				
				if (tempPosX > 4.4f){
					tempPosX = 4.4f;
				}
				else if (tempPosX < -4.4f){
					tempPosX = -4.4f;
				}				
				
				// For example, at z = -2, x is limited to at most 6.78/1.55 ≈ 4.37 and at least
				// 6.56/-1.55 ≈ -4.23.
				if (tempPosZ < 0){
					if (tempPosX > (tempPosZ+8.78f)/1.55f){
						tempPosX = (tempPosZ+8.78f)/1.55f;
					}
					else if (tempPosX < (tempPosZ+8.56f)/-1.55f){
						tempPosX = (tempPosZ+8.56f)/-1.55f;
					}
				}
				else {
					// For example, at z = 2, x is limited to the range -4.1 to 4.1.
					if (tempPosX > -tempPosZ+6.1f){
						tempPosX = -tempPosZ+6.1f;
					}
					else if (tempPosX < tempPosZ-6.1f){
						tempPosX = tempPosZ-6.1f;
					}
				}
				
				transform.position = new Vector3(tempPosX, transform.position.y, tempPosZ);	
				#endregion
			}
			
			#region frozen check
			// This runs even though freezing turns control off. Each new touch takes one from the
			// count, and reaching 0 defrosts.
			if (isFrozen){				
				if (Input.touchCount > 0){
					if (Input.GetTouch(0).phase == TouchPhase.Began){
						frozenTapCount--;
					}
				}
				
				if (frozenTapCount <= 0){
					DefrostTheChicken();
				}
			}			
			#endregion
			
			// Emoticons are parented to itemRef, so they follow the player.
			itemRef.transform.position = transform.position;
		}
	}
	
	#region normal moves
	public void SoItHasBegun (int potNumber, int potQtd) {
		// The potion is built hidden. ShowWeapon reveals it only when slot 2 is selected.
		potAmmount = potQtd;
		if (potQtd > 0){
			potionNumber = potNumber;
			// For example, potNumber 3 loads "Potion003". Layer 2 is Unity's Ignore Raycast layer,
			// so touch raycasts pass through the held object.
			myThreeWeapons[2] = Instantiate(Resources.Load("Potion"+potionNumber.ToString("000")) as GameObject, handReference.transform.position, Quaternion.Euler(handReference.transform.eulerAngles)) as GameObject;
			myThreeWeapons[2].transform.parent = handReference.transform;		
			myThreeWeapons[2].layer = 2;
			myThreeWeapons[2].SetActiveRecursively(false);
		}
		
		ActivateHUD();
		
		//*set berserk status*//
		if (GameManager.gameMode == 1){
			iAmAngryAllTheTime.startSize = 0;
			berserkValue = 0;
		}
		
		berserkSlider.fillAmount = berserkValue/berserkMax;
		
		// Below full charge the aura is hidden by a zero start size; the color is preset for when
		// the charge next fills.
		if (berserkValue < berserkMax){
				iAmAngryAllTheTime.startSize = 0;	
				iAmAngryAllTheTime.startColor = new Color(228f/255f,82f/255f,0);
		}
				
		
		// This guard keeps a second TapToWAH loop from stacking on a running one.
		if (!berCoroutineIsActive){
			WAHWarnCheck();
		}
		
		currentHealth = totalHealth;
		
		endOfWave = false;
		atkInWave = false;
		damageInWave = false;
	}
	
	void PlayerGoToYourRoom () {
		//*reset player status*//
		DefrostTheChicken();
		Panacea();
		// This heal runs before berserkTime is cleared. AddCurrentHealth therefore skips it during
		// berserk, when health was already set to full and could not change. Otherwise the heal is
		// clamped to totalHealth.
		AddCurrentHealth(100f);
		
		healthSlider.fillAmount = currentHealth/totalHealth;
		
		lowHealthSound.SendMessage("StopSound");
		
		//*berserk reset*//
		berserkTime = false;
		// Stopping by name works here because ItsTimeToGetFurious is always started by name.
		StopCoroutine("ItsTimeToGetFurious");
		PlayerPrefs.SetFloat("BV", berserkValue);
		
		//*look to the center*//
		animation.CrossFade("walk");
		DoIHaveTheControl(false);
		moveTrail.SetActiveRecursively(false);
		
		transform.LookAt(new Vector3(0,transform.position.y,0));
		
		iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0,transform.position.y,0), "speed", 0.75f, "easetype", "linear", "oncomplete", "InPosition", "oncompletetarget", gameObject));
		
		// Passing null ends any slide. It attacks only when no enemy is remembered and
		// clickOnEnemy is still true.
		StopMyMovesBaby(null);
		
		//*reload weapon*//
		shop.SendMessage("CurrentPotNumber", potAmmount);
		
		// The held potion is discarded, and SoItHasBegun builds a fresh one next wave.
		if (myThreeWeapons[2]){
			Destroy(myThreeWeapons[2]);
			myThreeWeapons[2] = null;
		}
		
		// The active weapon is reset to slot 0, which ShowWeapon requires to be filled, and the
		// icons and alt depths are put back to their slot-0 layout.
		if (myWeaponIs != 0){
			weaponIcons[myWeaponIs].transform.position = weaponIconsPosition[myWeaponIs].transform.position;
			weaponIcons[0].transform.position = weaponIconsPosition[3].transform.position;
			
			for (int i = 0; i < 4; i ++ ){
				weaponIconsAlt[i].GetComponent<UISprite>().depth = -20;
			}
			
			myWeaponIs = 0;
			ShowWeapon();
		}
		
		NGUITools.SetActive(iconsPanel,false);
		
		//*send achievements*//
		
		#region achievements
		gameManager.SendMessage("GiveMaAchievement",6);		//first steps
		gameManager.SendMessage("GiveMaAchievement",7);		//in the grass	
		
		// Only these two achievement IDs depend on the wave flags; the rest are sent every time.
		if (!atkInWave){
			gameManager.SendMessage("GiveMaAchievement",14);		//i am pacifist
		}
		
		if (!damageInWave){
			gameManager.SendMessage("GiveMaAchievement",15);		//i can do this all day
		}
		
		gameManager.SendMessage("GiveMaAchievement",16);		//can you see me?
		gameManager.SendMessage("GiveMaAchievement",17);		//brace yourself
		gameManager.SendMessage("GiveMaAchievement",18);		//wah!
		gameManager.SendMessage("GiveMaAchievement",19);		//feeling sluggish?
		gameManager.SendMessage("GiveMaAchievement",20);		//frozen chiken
		gameManager.SendMessage("GiveMaAchievement",22);		//the bodies proof
		gameManager.SendMessage("GiveMaAchievement",24);		//latino steak
		#endregion
		
	}
	
	/// <summary>
	/// Runs as the iTween oncomplete callback of the walk to the center. It faces +z and then hands
	/// control to the game manager.
	/// </summary>
	void InPosition () {
		transform.LookAt(new Vector3(0,transform.position.y,4));
		animation.CrossFade("idle");
		gameManager.SendMessage("ItsShopTime2");
	}
	
	public void AndItEnds () {
		endOfWave = true;
		StartCoroutine("SpawnEmoticon", 3);
		
		if (berCoroutineIsActive){
			StopCoroutine("TapToWAH");
			berCoroutineIsActive = false;
			tapThis.active = false;
		}
		
		gameManager.SendMessage("PlayAudioNow");
	}
	
	public void GiveMyMainWeapon (int weaponNumber, int weaponType) {
		// Replaces any weapon already in that slot. For example, weaponNumber 7 loads "Weapon07".
		if (myThreeWeapons[weaponType]){
			Destroy(myThreeWeapons[weaponType]);
		}
		
		myThreeWeapons[weaponType] = Instantiate(Resources.Load("Weapon"+weaponNumber.ToString("00")) as GameObject, handReference.transform.position, Quaternion.Euler(handReference.transform.eulerAngles)) as GameObject;
		myThreeWeapons[weaponType].transform.parent = handReference.transform;
		myThreeWeapons[weaponType].layer = 2;
		// The held weapon's own collider stays off; hits are detected through weaponCollider.
		myThreeWeapons[weaponType].collider.enabled = false;
		
		// ShowWeapon needs the currently selected slot to be filled, not only the slot just given.
		ShowWeapon();
		
		if (weaponType == 0){		//if its a melee weapon
			// For example, aspd 5 gives (10+10)/10 = 2, so the attack plays at double speed and
			// the cooldown lasts 0.5 s.
			atkTime = (myThreeWeapons[0].GetComponent<Weapon>().aspd*2+10)/10;
			animation["atk"].speed = atkTime;
		}
	}
	
	/// <summary>
	/// Hides every slot, shows the selected one, and derives atkTime from its Weapon component.
	/// Slot 2 drives the "launch" speed instead of "atk".
	/// </summary>
	void ShowWeapon(){
		for (int i = 0; i < 3; i++){
			if (myThreeWeapons[i]){
				myThreeWeapons[i].SetActiveRecursively(false);
			}
		}
		
		myThreeWeapons[myWeaponIs].active = true;
		myThreeWeapons[myWeaponIs].SendMessage("ActivateParticles");
		
		atkTime = (myThreeWeapons[myWeaponIs].GetComponent<Weapon>().aspd*2+10)/10;
		
		if (myWeaponIs < 2){
		animation["atk"].speed = atkTime;
		}
		else {
			animation["launch"].speed = atkTime;
			myThreeWeapons[2].collider.isTrigger = false;
		}
		
		myThreeWeapons[myWeaponIs].collider.enabled = false;
	}
	
	void ChangeWeapon(){
		// HUDProtection leaves changingWeapon set for 0.125 s, so rapid taps change the weapon at
		// most once in that window.
		if (!changingWeapon && !isFrozen){
			changeWeaponSound.SendMessage("PlayAudioNow");
			changingWeapon = true;
			StartCoroutine(HUDProtection());
			
			int tempWeapon = myWeaponIs;
			
			myWeaponIs++;
			// The cycle is 0→1→2→0, and slot 2 is skipped when there is no potion or no ammo. For
			// example, from slot 1 with potAmmount 0 the result is 0.
			if ((myWeaponIs == 2 && (myThreeWeapons[2] == null || potAmmount <= 0)) || myWeaponIs > 2){		
				myWeaponIs = 0;
			}
			
			ShowWeapon();
			
			// The icons animate only when the weapon actually changed.
			if (myWeaponIs != tempWeapon){		//*just in case*//
				
				iTween.MoveTo(weaponIcons[tempWeapon],iTween.Hash("position", weaponIconsPosition[tempWeapon].transform.position, "time", 0.1f, "easetype", iTween.EaseType.easeInOutQuad));
				iTween.MoveTo(weaponIcons[myWeaponIs],iTween.Hash("position", weaponIconsPosition[3].transform.position, "time", 0.1f, "easetype", iTween.EaseType.easeInOutElastic));
				
				if (myWeaponIs == 0){
					for (int i = 0; i < 4; i++){
						weaponIconsAlt[i].GetComponent<UISprite>().depth = -20;
					}
				}
				else if (myWeaponIs == 1){
					weaponIconsAlt[0].GetComponent<UISprite>().depth = 20;
					
					for (int i = 1; i < 4; i++){
						weaponIconsAlt[i].GetComponent<UISprite>().depth = -20;
					}
				}
				else if (myWeaponIs == 2){
					weaponIconsAlt[0].GetComponent<UISprite>().depth = -20;
					
					for (int i = 1; i < 4; i++){
						weaponIconsAlt[i].GetComponent<UISprite>().depth = 20;
					}
				}
			}
		}
	}
	
	void NewPotion(){
		// Runs after the ranged cooldown.
		StopCoroutine("RangedAtkProtectionFunc");
		
		// Out of potions: dropping the slot reference makes ChangeWeapon step from 2 to 0. The
		// thrown object keeps flying under its own iTween.
		if (potAmmount <= 0){
			potAmmount = 0;
			myThreeWeapons[2] = null;
			ChangeWeapon();
			
			for (int i = 1; i < 4; i++){
				weaponIconsAlt[i].active = false;
			}
			
			// Index 4 is the icon ActivateHUD shows when no potion is held.
			weaponIconsAlt[4].active = true;
		}
		else{
			myThreeWeapons[2] = Instantiate(Resources.Load("Potion"+potionNumber.ToString("000")) as GameObject, handReference.transform.position, Quaternion.Euler(handReference.transform.eulerAngles)) as GameObject;
			myThreeWeapons[2].transform.parent = handReference.transform;		
			myThreeWeapons[2].layer = 2;
			myThreeWeapons[2].collider.isTrigger = false;
			// This hides the new potion's children but keeps its root active.
			DeactivatePotTrail();
		}
		
		atkIsPossible = true;
	}
	
	void PlayerAttack(){
		// Both cooldown coroutines are stopped before one is restarted, so only one can reset
		// atkIsPossible.
		if (myWeaponIs == 0 || myWeaponIs == 1){
			animation.CrossFade("atk");
			StopCoroutine("AtkProtectionFunc");
			StopCoroutine("RangedAtkProtectionFunc");
			StartCoroutine("AtkProtectionFunc");
		}
		else if (myWeaponIs == 2 && myThreeWeapons[2]){
			GameObject pot;
			pot = myThreeWeapons[2];
			// The potion is detached and given a trigger collider. It flies at 4 units/s to
			// destination, and iTween calls SmokeThis on the potion when it arrives.
			pot.collider.isTrigger = true;
			pot.collider.enabled = true;
			pot.transform.parent = null;
			
			iTween.MoveTo(pot, iTween.Hash("position", destination, "speed", 4f, "easetype", "linear", "oncompletetarget", pot, "oncomplete", "SmokeThis"));
			
			potAmmount --;
			missSound.SendMessage("PlayAudioNow");
			
			gameManager.SendMessage("IncreaseAchieValueList", 6);		//can you see me
			
			StopCoroutine("AtkProtectionFunc");
			StopCoroutine("RangedAtkProtectionFunc");
			StartCoroutine("RangedAtkProtectionFunc");
		}
		
		atkInWave = true;
		
		// Attacks stay blocked until AtkProtectionFunc or RangedAtkProtectionFunc,
		// DefrostTheChicken, or AttackIsPossible sets this flag back.
		atkIsPossible = false;
	}
	
	void WeaponColliderActivate(){
		// The hit collider stays on for 0.1 s. If PlayerDamage has not turned it off by then,
		// AtkCollider counts the swing as a miss and plays the miss sound.
		weaponCollider.active = true;
		StartCoroutine("AtkCollider");
	}
	
	IEnumerator AtkCollider(){
		yield return new WaitForSeconds(0.1f);
		if (myThreeWeapons[myWeaponIs] && weaponCollider.active){
			weaponCollider.active = false;
			missSound.SendMessage("PlayAudioNow");
		}
	}
	
	void AttackIsPossible(){
		animation.CrossFade("idle");
		atkIsPossible = true;
	}
	
	IEnumerator AtkProtectionFunc(){
		// For example, atkTime 2 means the attack is unlocked after 0.5 s. The same miss check as
		// in AtkCollider follows.
		yield return new WaitForSeconds(1f/atkTime);
		animation.CrossFade("idle");
		atkIsPossible = true;
		
		if (myThreeWeapons[myWeaponIs] && weaponCollider.active){
			weaponCollider.active = false;
			missSound.SendMessage("PlayAudioNow");
		}
	}
	
	IEnumerator RangedAtkProtectionFunc(){
		yield return new WaitForSeconds(1f/atkTime);
		animation.CrossFade("idle");
		atkIsPossible = true;
		
		NewPotion();
	}
	
	/// <summary>
	/// timerMove is not reset here. Every path that ends a slide or jump sets it back to 0 instead.
	/// </summary>
	void RealMove () {
		clickOnEnemy = false;
		startPosition = transform.position;
		StopCoroutine("JumpProtectionFunc");
		
		if (thatIsMyEnemyOfChoice){
			// The jump runs with a fixed 0.15 divisor. JumpProtectionFunc ends it after 0.45 s if
			// JumpFinalStage has not already run.
			distanceAB = 0.15f;
			animation.Play("jump",PlayMode.StopAll);
			jumpIsActive = true;
			StartCoroutine("JumpProtectionFunc");
			
		}
		else {
			transform.LookAt(destination);
			
			distanceAB = Vector3.Distance(startPosition, destination);
			
			moveTrail.SetActiveRecursively(true);
			animation.Play("slide",PlayMode.StopAll);
			moveIsActive = true;
			
			slideSound.SendMessage("PlayAudioNow");
		}
	}
	
	void JumpFinalStage () {
		animation.Play("idle",PlayMode.StopAll);
		jumpIsActive = false;
		timerMove = 0;
		
		// An enemy 3 or more units away is forgotten, so the next floor tap slides instead of
		// jumping.
		if (thatIsMyEnemyOfChoice && Vector3.Distance(transform.position,thatIsMyEnemyOfChoice.transform.position) >= 3){
			thatIsMyEnemyOfChoice = null;
		}
	}
	
	IEnumerator JumpProtectionFunc(){
		yield return new WaitForSeconds(0.45f);
		if (jumpIsActive){
			JumpFinalStage();
		}
	}
	
	/// <summary>
	/// A call with an enemy ends the slide. If that enemy is the chosen one and the slide came from
	/// tapping it, the attack fires.
	/// </summary>
	public void StopMyMovesBaby(GameObject tempEnemy){
		if (moveIsActive){
			moveIsActive = false;
			moveTrail.SetActiveRecursively(false);
			timerMove = 0;
			
			if (tempEnemy == thatIsMyEnemyOfChoice && clickOnEnemy){
				PlayerAttack();
			}
		}
	}
	
	public void PlayerDamage(GameObject tempEnemy){
		// Hits on any enemy other than the chosen one are ignored. Turning weaponCollider off
		// stops the miss check from firing for this swing.
		if (tempEnemy == thatIsMyEnemyOfChoice){
			gameObject.SendMessage("PlayAudioNow");
			myThreeWeapons[myWeaponIs].SendMessage("ApplyDamage", tempEnemy);
			ModifyBerserkValue();
			weaponCollider.active = false;
		}
	}
	
	void NoEnemyOfChoice(){
		thatIsMyEnemyOfChoice = null;
	}
	#endregion
	
	#region berserk
	void ModifyBerserkValue(){
		// No charge is gained during berserk. Reaching the cap grows the aura and starts the tap
		// hint if it is not already running.
		if (!berserkTime){
			berserkValue ++;
			berserkSlider.fillAmount = berserkValue/berserkMax;
			
			if (berserkValue >= berserkMax){
				berserkValue = berserkMax;
				iAmAngryAllTheTime.startSize = 0.3f;
				iAmAngryAllTheTime.startColor = new Color(228f/255f,82f/255f,0);
				
				if (!berCoroutineIsActive){
					WAHWarnCheck();
				}
			}
		}
	}
	
	IEnumerator ItsTimeToGetFurious(){
		lowHealthSound.SendMessage("StopSound");
		// The low-health loop stops even when the berserk conditions below fail.
		if (berserkValue >= berserkMax && !berserkTime && !endOfWave){
			// Setting this pref makes WAHWarnCheck never start the tap hint again.
			PlayerPrefs.SetInt("FirstTimeBerserk",1);
			
			if (berCoroutineIsActive){
				StopCoroutine("TapToWAH");
				berCoroutineIsActive = false;
				tapThis.active = false;
			}
			
			gameManager.SendMessage("IncreaseAchieValueList", 18);
			NGUITools.SetActive(iconsPanel,false);
			
			transform.LookAt(new Vector3(transform.position.x,transform.position.y, -20));
			berserkWAH.SetActiveRecursively(true);
			
			myCam.SendMessage("ZoomIn", 2f);
			myCam.SendMessage("ShakeItBaby", 2f);
			
			tremorSound.SendMessage("PlayAudioNow");
			
			playerControlIsActive = false;
			berserkTime = true;
			
			animation.CrossFade("wth");
			
			berserkValue = 0;
			
			// Berserk refills health. AddCurrentHealth is blocked while berserkTime is set, so
			// health stays full for the whole phase.
			currentHealth = totalHealth;
			healthSlider.fillAmount = currentHealth/totalHealth;
			
			// The slider drains from 1 to 0 over the 2 s intro plus the berserk time, for example
			// 8 s for a 6 s berserk, through BerserkReduction.
			iTween.ValueTo( gameObject, iTween.Hash( "from", 1f, "to", 0f, "time", berserkTimeFloat+2f, "easetype", iTween.EaseType.linear, "onupdate", "BerserkReduction" ) );
			
			myCam.SendMessage("HeyMrDJ", 4);
			
			//*WAH animation*//
			yield return new WaitForSeconds(2f);
			
			// After the 2 s intro the player regains control, with the aura turned blue, for
			// berserkTimeFloat seconds.
			berserkWAH.SetActiveRecursively(false);
			iAmAngryAllTheTime.startColor = new Color(0,58f/255f,204f/255f);
			
			playerControlIsActive = true;
			
			ActivateHUD();
			
			yield return new WaitForSeconds(berserkTimeFloat);
			
			myCam.SendMessage("MusicVolume", 0f);
			
			berserkTime = false;
			
			berserkSlider.fillAmount = berserkValue/berserkMax;
			
			iAmAngryAllTheTime.startSize = 0;
			
			if (thatIsMyEnemyOfChoice){
				transform.LookAt(new Vector3(thatIsMyEnemyOfChoice.transform.position.x, transform.position.y,thatIsMyEnemyOfChoice.transform.position.z));
			}
			
			yield return new WaitForSeconds(1f);
			// One second after berserk ends, the music is picked by mode. In mode 0, every fifth
			// wave (for example wave 10) gets track 2 and other waves get track 1.
			if (!endOfWave){
				if (GameManager.gameMode == 0) {
					if (GameManager.actualWaveNumber % 5 == 0){
						myCam.SendMessage("HeyMrDJ", 2);
					}
					else{
						myCam.SendMessage("HeyMrDJ", 1);
					}
				}
				else if (GameManager.gameMode == 1) {
					myCam.SendMessage("HeyMrDJ", 2);
				}
			}
		}
	}
	#endregion
	
	#region player Status
	public void AddCurrentHealth(float lifeBonus){
		// All health changes are ignored during berserk.
		if (!berserkTime){
			currentHealth += lifeBonus;
			
			if (lifeBonus < 0){
				
				damageTakenSound.SendMessage("PlayAudioNow");
				
				StartCoroutine(HPEffect());
				
				damageInWave = true;		//achievement
				
				//*item on hit*//
				int itemthrow = Random.Range(0,30000)%10;					
				if (itemthrow == 0){
					gameManager.SendMessage("ItemThrow");					
				}
				
				// For example, with 10 health a hit of 3 leaves 7, at most 8, so the low-health
				// sound loops.
				if (currentHealth <= 0){
					DeathProtocol();
					lowHealthSound.SendMessage("StopSound");
				}
				else if (currentHealth <= 8){
					lowHealthSound.SendMessage("PlayForever");
				}
			}
			if (lifeBonus > 0){				
				crossesAndHearts.gameObject.SendMessage("PlayAudioNow");
				crossesAndHearts.Play();
				
				// For example, with total 25 and current 20, healing 100 clamps to 25.
				if (currentHealth > totalHealth){
					currentHealth = totalHealth;
				}
			}
			
			healthSlider.fillAmount = currentHealth/totalHealth;
			
			// The low-health sound also stops after damage that leaves health above 8.
			if (currentHealth > 8){
				lowHealthSound.SendMessage("StopSound");
			}
		}
	}
	
	IEnumerator HPEffect(){
		// takingDamage blocks overlapping flashes, so hits within 0.05 s produce one flash.
		if (!takingDamage){
			myMaterial.SetTexture("_MainTex", myTextures[1]);
			playerTakingDamage.Play();
			takingDamage = true;
			
			yield return new WaitForSeconds(0.05f);
		
			myMaterial.SetTexture("_MainTex", myTextures[0]);
			takingDamage = false;
		}
	}
	
	public void ChangeMyStatus(Vector2 what){
		// what.x selects the effect and what.y is its damage. The call is ignored while frozen,
		// poisoned, berserk, dead, immune or jumping, so effects never stack.
		if (!isFrozen && !isPoison && !berserkTime && !playerIsDead && !immunity && !jumpIsActive){
			switch((int)what.x){
			case 1://*fire*//
				AddCurrentHealth(-what.y);
				
				GameObject firePart;
				firePart = Instantiate(fireParticle, transform.position, Quaternion.identity) as GameObject;	
				firePart.transform.parent = gameObject.transform;
				
				break;
			case 2://*ice*//
				if (berCoroutineIsActive){
					StopCoroutine("TapToWAH");
					berCoroutineIsActive = false;
					tapThis.active = false;
				}
				
				iceIceBaby.SetActiveRecursively(true);
				iTween.ScaleFrom(iceIceBaby, new Vector3(0.1f, 0.1f, 0.1f), 1f);
				// Ten taps break the ice, counted in Update. TapToBreak blinks the hint while the
				// player stays frozen.
				frozenTapCount = 10;
				
				DoIHaveTheControl(false);
				animation.Stop();
				
				StartCoroutine("SpawnEmoticon", 7);
				
				iceSound.SendMessage("PlayAudioNow");
				
				isFrozen = true;
				StartCoroutine("TapToBreak");
				
				break;
			case 3://*poison*//
				isPoison = true;
				poisonPoisonBaby.Play();
				poisonCount = 0;
				// PoisonEffect deals what.y damage per tick over up to 5 ticks.
				StartCoroutine(PoisonEffect(what.y));
				
				gameManager.SendMessage("IncreaseAchieValueList", 19);
				
				break;
			}
		}
	}
	
	void DeathProtocol(){
		// Runs once per life. Clearing freeze and poison first stops their coroutines and hint
		// from running during the death sequence.
		if (!playerIsDead){
			DefrostTheChicken();
			Panacea();
			
			playerIsDead = true;
			playerControlIsActive = false;
			
			if (berCoroutineIsActive){
				StopCoroutine("TapToWAH");
				berCoroutineIsActive = false;
				tapThis.active = false;
			}
			
			StartCoroutine(DeathProtocol2());
			
			gameObject.transform.LookAt(new Vector3(transform.position.x, transform.position.y, 100));
		}
	}
	
	/// <summary>
	/// Mode 1 reports the survival result and achievements at once. Both modes then play the death
	/// animation and reload "DemoJogo" about 7 s later (0.5 + 1.5 + 5 s).
	/// </summary>
	IEnumerator DeathProtocol2(){
		if (GameManager.gameMode == 1){
			gameManager.SendMessage("SurvivalFinalSteps");
			shop.SendMessage("CurrentPotNumber", potAmmount);
			
			gameManager.SendMessage("GiveMaAchievement",6);		//first steps
			gameManager.SendMessage("GiveMaAchievement",7);		//in the grass		
			gameManager.SendMessage("GiveMaAchievement",16);		//can you see me?
			gameManager.SendMessage("GiveMaAchievement",17);		//brace yourself
			gameManager.SendMessage("GiveMaAchievement",18);		//wah!
			gameManager.SendMessage("GiveMaAchievement",19);		//feeling sluggish?
			gameManager.SendMessage("GiveMaAchievement",20);		//frozen chiken
			gameManager.SendMessage("GiveMaAchievement",22);		//the bodies proof
			gameManager.SendMessage("GiveMaAchievement",24);		//latino steak
		}
		
		yield return new WaitForSeconds(0.5f);
		booSound.SendMessage("PlayAudioNow");
		
		NGUITools.SetActive(hpPanel,false);
		
		animation.CrossFade("death");
		yield return new WaitForSeconds(1.5f);
		
		if (GameManager.gameMode == 0){
			deathMessage.SetActiveRecursively(true);
			iTween.ScaleFrom(deathMessage, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.5f, "easetype", iTween.EaseType.easeOutElastic));
		}
		
		yield return new WaitForSeconds(5f);
		Application.LoadLevel("DemoJogo");
	}
	
	#endregion
	#region utilities
	public void DoIHaveTheControl(bool b){
		playerControlIsActive = b;
	}	
		
	void ActivateHUD(){
		NGUITools.SetActive(iconsPanel,true);
		
		// Hides potion icons 1 to 4, then shows index potionNumber+1 (for example, potion 1 shows
		// icon 2), or index 4 when no potion is held.
		for (int i = 1; i < 5; i++){
			weaponIconsAlt[i].active = false;
		}
		
		if (myThreeWeapons[2]){
			weaponIconsAlt[potionNumber+1].active = true;
		}
		else{
			weaponIconsAlt[4].active = true;
		}
	}	
	
	IEnumerator HUDProtection(){
		yield return new WaitForSeconds(0.125f);
		changingWeapon = false;
	}
	
	public void HeyLook(int whereDoIHaveToLook){
		// Case 1 snaps to face (0, y, 4) before rotating. Cases 2 to 4 rotate over 1 s to -40°...
		// no, to 0°, 40° or -40°. Other values do nothing.
		switch (whereDoIHaveToLook){
		case 1:
			transform.LookAt(new Vector3(0,transform.position.y,4));
			iTween.RotateTo(gameObject, iTween.Hash("time", 1f, "rotation", new Vector3(0f,-40f,0), "easetype", "linear"));
			break;
		case 2:
			iTween.RotateTo(gameObject, iTween.Hash("time", 1f, "rotation", new Vector3(0f,0f,0), "easetype", "linear"));
			break;
		case 3:
			iTween.RotateTo(gameObject, iTween.Hash("time", 1f, "rotation", new Vector3(0f,40f,0), "easetype", "linear"));
			break;
		case 4:
			iTween.RotateTo(gameObject, iTween.Hash("time", 1f, "rotation", new Vector3(0f,-40f,0), "easetype", "linear"));
			break;
		}
	}
	
	void JumpSmoke(){
		jumpSmoke.Play();
		jumpStage = 1;
	}
	
	void JumpSmoke2(){
		// Restarting timerMove here makes the stage-2 Lerp in Update start from startPosition.
		jumpTrail.Play();
		timerMove = 0;
		jumpStage = 2;
		jumpSound.SendMessage("PlayAudioNow");
	}
	
	void PotTrail(){
		if (myThreeWeapons[2]){
			myThreeWeapons[2].SetActiveRecursively(true);
		}	
		
	}
	
	void DeactivatePotTrail(){
		// Requires slot 2 to be filled. It disables every child, then re-enables only the root.
		myThreeWeapons[2].SetActiveRecursively(false);
		myThreeWeapons[2].active = true;
	}
	
	void DefrostTheChicken(){
		// Defrosting grants 2 s of immunity through IHaveImmunity and unblocks attacks. It also
		// restarts the tap hint if berserk charge is full.
		if (isFrozen){
			isFrozen = false;
			iceIceBaby.SetActiveRecursively(false);
			iceBreak.Play();
			iceBreak.gameObject.SendMessage("PlayAudioNow");
			frozenTapCount = 10;
			animation.CrossFade("idle");
			DoIHaveTheControl(true);
			
			immunity = true;
			
			tapThis.active = false;
			StopCoroutine("TapToBreak");
			
			atkIsPossible = true;
			
			StartCoroutine(IHaveImmunity());
			
			gameManager.SendMessage("IncreaseAchieValueList", 20);		//frozen chicken
			
			if (!berCoroutineIsActive){
				WAHWarnCheck();
			}
		}
	}
	
	void Panacea(){
		if (isPoison){
			isPoison = false;
			poisonPoisonBaby.Stop();
			immunity = true;
			
			StartCoroutine(IHaveImmunity());
		}
	}
	
	/// <summary>
	/// Ticks immediately and then every 2 s, ending after 5 ticks at 8 s, for example 5 damage at 1
	/// per tick. Panacea clearing isPoison ends the chain at the next tick.
	/// </summary>
	IEnumerator PoisonEffect(float poisonDamage){
		if (isPoison){
			AddCurrentHealth(-poisonDamage);
			
			poisonCount ++;
			
			if (poisonCount >= 5){
				Panacea();
			}
			else{
				yield return new WaitForSeconds(2f);
				StartCoroutine(PoisonEffect(poisonDamage));
			}
		}
	}
	
	IEnumerator IHaveImmunity(){
		// If several of these overlap, the first to finish clears immunity.
		yield return new WaitForSeconds(2);
		immunity = false;
	}
	
	IEnumerator TapToBreak(){
		// Loops while frozen: 1 s wait, hint shown for 3 s, hidden for 3 s, then restarts. It
		// restarts by name so DefrostTheChicken's StopCoroutine can end it.
		if (isFrozen){
			yield return new WaitForSeconds(1f);
			tapThis.active = true;
			yield return new WaitForSeconds(3f);
			tapThis.active = false;
			yield return new WaitForSeconds(3f);
			StartCoroutine("TapToBreak");
		}
	}
	
	IEnumerator PlsFixTheBug(){
		yield return new WaitForSeconds(0.5f);
		currentHealth = totalHealth;
		berserkSlider.fillAmount = berserkValue/berserkMax;
		healthSlider.fillAmount = currentHealth/totalHealth;		
	}
	
	void BerserkReduction(float tempBValue){
		// Receives the 1-to-0 value that iTween animates in ItsTimeToGetFurious.
		berserkSlider.fillAmount = tempBValue;
	}
	
	void BerserkTimeAdjust(){
		int tempBiO = PlayerPrefs.GetInt("BiO",0);
		
		// Any other pref value leaves berserkTimeFloat at 0, so berserk ends right after the 2 s
		// intro.
		if (tempBiO == 0){
			berserkTimeFloat = 6f;
		}
		else if (tempBiO == 1){
			berserkTimeFloat = 12f;
		}
	}
	
	void LifeAdjust(){
		int tempLiO = PlayerPrefs.GetInt("LiO", 0);
			
		if (tempLiO == 1){
			totalHealth = 50f;	
		}
		else {
			totalHealth = 25f;
		}
	}
	
	void DeathEmoticon(){		
		StartCoroutine("SpawnEmoticon", 2);
	}	
	
	IEnumerator SpawnEmoticon (int emoNumb){
		GameObject emot;
		
		// For example, emoNumb 3 loads "Emoticon003". The emoticon pops in over 0.75 s, stays 3 s,
		// shrinks over 0.25 s and is destroyed 0.5 s after the shrink starts.
		emot = Instantiate(Resources.Load("Emoticon0"+emoNumb.ToString("00")), emoticonRef.transform.position, Quaternion.Euler(emoticonRef.transform.eulerAngles)) as GameObject;
		
		emot.transform.parent = itemRef.transform;
		
		iTween.ScaleFrom(emot, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.75f, "easetype", iTween.EaseType.easeOutElastic));
		
		yield return new WaitForSeconds(3);
		
		iTween.ScaleTo(emot, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.25f, "easetype", "linear"));
		
		yield return new WaitForSeconds(0.5f);
		
		Destroy(emot);
	}
	
	void PlayIceSound(){
		iceSound.SendMessage("PlayAudioNow");		
	}
	
	void PotionDestroySound(){
		potionSmash.SendMessage("PlayAudioNow");
	}
	
	IEnumerator TapToWAH(){
		// Blinks the tap hint on the same 1 s, 3 s, 3 s cycle as TapToBreak until stopped by name.
		yield return new WaitForSeconds(1f);
		tapThis.active = true;		
		yield return new WaitForSeconds(3f);
		tapThis.active = false;
		yield return new WaitForSeconds(3f);
		StartCoroutine("TapToWAH");
	
	}
	
	void WAHWarnCheck(){
		// The hint appears only at full charge and only before the player's first berserk.
		if (berserkValue >= berserkMax && PlayerPrefs.GetInt("FirstTimeBerserk", 0) == 0){
			berCoroutineIsActive = true;
			StartCoroutine("TapToWAH");
		}
	}	
	
	void MoveTuto(){
		
	}
	
	void AtkTuto(){
		
	}
	
	void DoneTuto(){
		PlayerPrefs.SetInt("TutoIsOn", 1);
	}
	#endregion
}
