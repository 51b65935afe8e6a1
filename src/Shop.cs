/*
 * Runs the between-rounds menus of a Unity scene: a shop screen of 3D weapon shelves, potion and
 * unlock purchases, and a play screen with mode switch, records and achievements. Update picks its
 * behaviour from three flags: shopScreen, weaponMenu and playScreen. Camera swipes and button
 * handlers switch between them. Progress lives in PlayerPrefs keys: potion counts, equipped potion
 * and weapon slots, and unlocks. Gold lives in the static GameManager.goldAmmount and is saved by
 * sending "SaveMaGold". Most dialogs close in two steps: an iTween shrink whose oncomplete names a
 * second method that hides the panel. Those string names must match the method names exactly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Shop : MonoBehaviour
{		
	public GameManager gameManager;
	public GameObject myCam;
	public GameObject player;
	public GameObject overallPanel;
	public GameObject weaponPanel;
	public GameObject potPanel;
	public GameObject playPanel;
	public GameObject weaponCam;
	/// <summary>
	/// Set only by PlayScreenGUI and the achievement window methods; while true, Update handles
	/// swipes toward the shop, the pulsing play button and sign taps on the play screen.
	/// </summary>
	private bool playScreen;
	/// <summary>
	/// Set only through ShopScreenGUI; while true, Update handles swipes toward the play screen and
	/// touches on shelf weapons, potions and signs.
	/// </summary>
	private bool shopScreen;
	public GameObject playButton;
	private bool wahIsActive;
	/// <summary>
	/// Seconds fed to Mathf.PingPong for the pulsing scales; Update resets it at 10, a whole number
	/// of one-second ping-pong periods, so the pulse does not jump.
	/// </summary>
	private float timerScale;
	public List<GameObject> soundButtons;
	public GameObject wahSprite;
	public GameObject slideLabel;
	public UIFilledSprite slideToShopSprite;
	public GameObject storySprite;
	public GameObject survivalSprite;
	public UILabel recordType;
	public UILabel recordValue;
	public List<GameObject> waveButtons;
	/// <summary>
	/// True while the weapon or potion detail window is open; Update then rotates the preview and
	/// pulses the stars instead of reading shop touches.
	/// </summary>
	private bool weaponMenu;
	/// <summary>
	/// Index taken from the touched object's Weapon.myNumber; it selects the prefab in weaponList,
	/// the spot in weaponPosition, the displayed name and the achievement group.
	/// </summary>
	private int weaponNumber;
	/// <summary>
	/// Preview copy of the touched weapon shown in the detail window; buy, upgrade, element and
	/// texture actions all message this instance, and WeaponPanelOff destroys it.
	/// </summary>
	private GameObject tempWeapon;
	public List<GameObject> weaponPosition;
	public List<GameObject> signList;
	public UILabel weaponName;
	public UILabel weaponLvl;
	public List<GameObject> weaponList;
	public List<GameObject> positions;
	/// <summary>
	/// Index into weaponList of the next weapon LoadWeapons will place; LoadWeapons advances it
	/// past each placed weapon and wraps it to 0.
	/// </summary>
	private int weaponListIndex;	
	public List<GameObject> potList;
	/// <summary>
	/// Equipped potion, 0 to 2, persisted as "LPU"; static, so it is shared by every Shop instance.
	/// </summary>
	private static int potOfChoice;
	/// <summary>
	/// Potion counts by index, persisted as "P0Qtd", "P1Qtd" and "P2Qtd"; each defaults to 5 on
	/// first load.
	/// </summary>
	static int[] ammountOfPot = new int[3];
	public List<UILabel> potAmmountLabel;
	public List<GameObject> equipSprites;
	public List<GameObject> equipPotButton;	
	/// <summary>
	/// Pending purchase code read by BuyPotMsg and SaleConfirmed: 0 to 2 are potions at 20 gold, 3
	/// is life at 1000, 4 is survival at 500 and 5 is berserk at 1000.
	/// </summary>
	private int potBought;
	public GameObject potQuestionPanel;
	public List<GameObject> potQuestionSprites;
	public UILabel potQuestionLabel;
	public UILabel potPriceLabel;
	public GameObject buyPotButton;
	public GameObject buyPotButtonBackground;
	public GameObject buyPotOtherBackground;
	/// <summary>
	/// 0 until survival mode is bought, then 1; persisted as "SiO" and tested before switching to
	/// survival.
	/// </summary>
	private int survivalIsOk;
	public GameObject buySurvivalPanel;
	public GameObject survivalSoldOut;
	private int berserkIsOk;
	public GameObject buyBerserkPanel;
	public GameObject berserkSoldOut;
	private int lifeIsOk;
	public GameObject buyLifePanel;
	public GameObject lifeSoldOut;
	public List<GameObject> atkStars;
	public List<GameObject> aspdStars;
	public List<GameObject> seStars;
	/// <summary>
	/// Star objects that Update pulses while the weapon window is open; IAmAStar adds at most one
	/// per stat, and WeaponAttributes resets their scale before clearing the list.
	/// </summary>
	private List<GameObject> seStarsSizeDif;
	public List<GameObject> seIcons;
	public UILabel seLabel;
	public UILabel goldTotal;	
	public GameObject equipButton;
	public GameObject equipButton2;
	public GameObject buyButtonPanel;
	public GameObject upgradeButton;
	public GameObject questionPanel;
	public GameObject buyButtonPanel2;
	public UILabel questionLabel;
	public UILabel questionLabel2;
	/// <summary>
	/// Stat picked in the upgrade panel: 1 attack, 2 attack speed, 3 special effect; with any other
	/// value UpgradeConfirmed raises the level without raising a stat.
	/// </summary>
	private int upgradedAttribute;
	public GameObject upgradePanel1;
	public UILabel upgradeCost;
	public UILabel weaponLvlLabel;
	public GameObject upgradeOkButton;
	public List<GameObject> upgradeSprites;
	public GameObject upgradeWarningPanel;
	public UILabel warningLabel;
	public UILabel titleLabel;
	public UILabel costWarningLabel;
	public List<GameObject> warningSESprites;
	/// <summary>
	/// When true, closing the upgrade warning reopens it as the element unlock notice; case 2 of
	/// UpgradeWarning sets it on even levels and case 3 clears it.
	/// </summary>
	private bool callNum3;
	public GameObject elementPanel;
	public List<GameObject> seChoice;
	public GameObject achievementPanel;
	public GameObject achievementsPanel;
	public UILabel achievName;
	public UILabel achievDescription;
	public UILabel achievQtt;
	public UILabel achievNumberLabel;
	public List<GameObject> achievIconsList;
	/// <summary>
	/// Achievement shown in the achievement window, from 1 to 25; Next and Back wrap it at both
	/// ends.
	/// </summary>
	private int achievIndex = 1;
	public GameObject equipPanel;
	public List<GameObject> equipPseudoButtons;
	/// <summary>
	/// Weapon slot chosen in the equip panel, 1 or 2; OkLetsEquip treats any value other than 1 as
	/// slot two.
	/// </summary>
	private int equipChoice;
	public List<GameObject> changeTextureButtons;
	public GameObject buttonSound;	
	public List<GameObject> signParticle;
	public ParticleSystem elementParticleWarning;
	public List<ParticleSystem> elementSurvivalWarning;
	/// <summary>
	/// Persisted as "SurvMode"; 0 until survival mode is first selected, and while 0 the survival
	/// warning particles play on the story screen once survival is bought.
	/// </summary>
	private int hasSurvivalWarning;
	/// <summary>
	/// Indices 0, 1 and 2 belong to the potion, weapon-purchase and upgrade dialogs; each is
	/// disabled on confirm and re-enabled by that dialog's close step-two callback.
	/// </summary>
	public List<Collider> buttonColliders;
	/// <summary>
	/// Weapon instances currently on the shelves; DestroyWeapons empties it and LoadWeapons refills
	/// it.
	/// </summary>
	private List<GameObject> weaponOnTheShopList = new List<GameObject>();		
	public GameObject newHand;
	public GameObject newHandSon;
	public GameObject newHandRef;
	
	void Awake()
	{
		// Starts with every menu hidden; the shop and play screens are shown later through
		// ShopScreenGUI and PlayScreenGUI.
		NGUITools.SetActive(overallPanel,false);
		NGUITools.SetActive(weaponPanel,false);
		NGUITools.SetActive(achievementsPanel,false);
		ShopScreenGUI(false);
		// Fills the shelves from weaponListIndex, which is still 0 here, so the first page of
		// weapons appears.
		LoadWeapons();	
		NGUITools.SetActive(playPanel,false);
		ammountOfPot[0] = PlayerPrefs.GetInt("P0Qtd",5);
		ammountOfPot[1] = PlayerPrefs.GetInt("P1Qtd",5);
		ammountOfPot[2] = PlayerPrefs.GetInt("P2Qtd",5);
		seStarsSizeDif = new List<GameObject>();
		potOfChoice = PlayerPrefs.GetInt("LPU",0);
		// Equips the saved weapons on the player: slot 0 from "LWU", default weapon 0, and slot 1
		// from "LWU2", default weapon 3.
		player.GetComponent<Player>().GiveMyMainWeapon(PlayerPrefs.GetInt("LWU",0),0);
		player.GetComponent<Player>().GiveMyMainWeapon(PlayerPrefs.GetInt("LWU2",3),1);
		survivalIsOk = PlayerPrefs.GetInt("SiO",0);
		berserkIsOk = PlayerPrefs.GetInt("BiO",0);
		lifeIsOk = PlayerPrefs.GetInt("LiO",0);
		weaponCam.active = false;
		hasSurvivalWarning = PlayerPrefs.GetInt("SurvMode",0);
		RightSignParticle(0);		
		// Moves the hint hand back and forth toward newHandRef forever; the hand is then hidden
		// until ShopScreenGUI(true) finds "PotWarn" unset.
		iTween.MoveTo(newHandSon,iTween.Hash("position",newHandRef.transform.position,"time",0.75f,"easetype",iTween.EaseType.easeOutQuad,"looptype","pingpong"));
		newHand.SetActiveRecursively(false);	
	}
	
	void Update()
	{
		if(shopScreen){
			// A horizontal move of more than 10 pixels in one frame counts as a swipe and hands
			// control to the camera's MoveToPlay.
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					if(Input.GetTouch(0).deltaPosition.x<-10 || Input.GetTouch(0).deltaPosition.x>10){
						ShopScreenGUI(false);
						myCam.SendMessage("MoveToPlay");
					}
				}				
			}
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Began){
					if(!weaponMenu){
						// Shop taps are ignored while a detail window is open; otherwise a ray
						// from the touch point decides what was hit.
						Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
				    	RaycastHit hit = new RaycastHit();
				    	if(Physics.Raycast(ray,out hit)){
							if(hit.collider.CompareTag("Weapon") || hit.collider.CompareTag("Potion")){		
								ShopScreenGUI(false);
								NGUITools.SetActive(overallPanel,true);
								weaponMenu = true;
								// Read for potions as well as weapons, so the potion object must
								// also carry a Weapon component.
								weaponNumber = hit.collider.gameObject.GetComponent<Weapon>().myNumber;
								goldTotal.text = ""+GameManager.goldAmmount;
								if(hit.collider.CompareTag("Weapon")){									
									buttonSound.SendMessage("PlayAudioNow");
									NGUITools.SetActive(weaponPanel,true);
									NGUITools.SetActive(potPanel,false);
									NGUITools.SetActive(questionPanel,false);
									NGUITools.SetActive(upgradePanel1,false);
									NGUITools.SetActive(upgradeWarningPanel,false);
									NGUITools.SetActive(elementPanel,false);
									NGUITools.SetActive(equipPanel,false);
									// A new copy of the prefab is made at that weapon's display
									// spot, so upgrades and buys act on this copy while the shelf
									// instances are destroyed once the window opens.
									tempWeapon = Instantiate(weaponList[weaponNumber],weaponPosition[weaponNumber].transform.position,Quaternion.Euler(weaponPosition[weaponNumber].transform.eulerAngles)) as GameObject;
									iTween.ScaleFrom(tempWeapon,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.1f,"easetype",iTween.EaseType.linear));
									WeaponAttributes();
									OpenTheWindow();
								}else if(hit.collider.CompareTag("Potion")){
									// Storing "PotWarn" as 1 keeps the hint hand hidden for good
									// after the first potion tap.
									PlayerPrefs.SetInt("PotWarn",1);
									newHand.SetActiveRecursively(false);
									NGUITools.SetActive(potPanel,true);
									NGUITools.SetActive(weaponPanel,false);
									NGUITools.SetActive(questionPanel,false);
									NGUITools.SetActive(potQuestionPanel,false);									
									PotAmmount();
									// Calling the equip method for the current choice refreshes
									// the equip marks and buttons; it also plays the click sound
									// and rewrites "LPU".
									if(potOfChoice==0){
										EquipFirePot();
									}else if(potOfChoice==1){
										EquipIcePot();
									}else if(potOfChoice==2){
										EquipPoisonPot();
									}
									OpenTheWindow();
								}
							}else if(hit.collider.CompareTag("Sign")){
								ShopSign(hit.collider.GetComponent<Sign>().SignNumber());
							}
						}
					}					
				}
			}		
		}else if(weaponMenu){
			if(tempWeapon){
				// Spins the preview by tilt: with acceleration.y at 0.5 it turns 0.5 × -360 = -180
				// degrees per second about the up axis.
				tempWeapon.transform.Rotate((Vector3.up*(Input.acceleration.y*Time.deltaTime))*-360);
			}
			timerScale += Time.deltaTime;
			if(seStarsSizeDif.Count!=0){
				foreach(GameObject tempObj in seStarsSizeDif){
					// PingPong(t, 0.5) only reaches 0.5, so the lerp stops halfway: each star
					// swings between 127 and about 149.5 and back once per second.
					tempObj.transform.localScale = Vector3.Lerp(new Vector3(127,126,1),new Vector3(172,171,1),Mathf.PingPong(timerScale,0.5f));
				}
			}
		}else if(playScreen){
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Moved){
					if(Input.GetTouch(0).deltaPosition.x<-10 || Input.GetTouch(0).deltaPosition.x>10){
						PlayScreenGUI(false);
						myCam.SendMessage("MoveToShop");
					}
				}
			}			
			timerScale += Time.deltaTime;
			// Same half-way lerp as the stars: the play button swings between 0.7 and 0.77 once
			// per second.
			playButton.transform.localScale = Vector3.Lerp(new Vector3(0.7f,0.7f,1),new Vector3(0.84f,0.84f,1),Mathf.PingPong(timerScale,0.5f));
			if(Input.touchCount>0){
				if(Input.GetTouch(0).phase==TouchPhase.Began){
					Ray ray = Camera.mainCamera.ScreenPointToRay(Input.GetTouch(0).position);
			    	RaycastHit hit = new RaycastHit();
			    	if(Physics.Raycast(ray,out hit)){
						if(hit.collider.CompareTag("Sign")){
							// Sign 1 plays the WAH popup and sign 2 opens the achievements; other
							// sign numbers do nothing on this screen.
							int signId = hit.collider.GetComponent<Sign>().SignNumber();					
							if(signId==1){
								WAH();
							}else if(signId==2){
								YayAchievements();
							}
						}
					}
				}
			}			
		}
		if(timerScale>=10){
			timerScale = 0;
		}
	}
	
	void PlayScreenGUI(bool b)
	{
		// Shows the play panel when b is true, and starts its close sequence when false; the flag
		// is set first so Update switches mode on the same frame.
		playScreen = b;
		if(b){
			NGUITools.SetActive(playPanel,true);			
			NGUITools.SetActive(achievementPanel,false);			
			slideToShopSprite.fillAmount = 0;
			slideLabel.active = false;
			// The panel grows from 0.1 to 8.833283, its full size, which is also the open size of
			// overallPanel.
			playPanel.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			iTween.ScaleTo(playPanel,iTween.Hash("scale",new Vector3(8.833283f,8.833283f,8.833283f),"time",0.3f,"easetype",iTween.EaseType.easeOutElastic));
			if(GameManager.soundIsActive){
				soundButtons[0].SetActiveRecursively(true);
				soundButtons[1].SetActiveRecursively(false);
			}else{
				soundButtons[0].SetActiveRecursively(false);
				soundButtons[1].SetActiveRecursively(true);
			}
			wahSprite.active = false;
			if(GameManager.gameMode==0){
				storySprite.SetActiveRecursively(true);
				survivalSprite.SetActiveRecursively(false);
				// The survival hint particles play only when survival is bought but not yet
				// selected.
				if(hasSurvivalWarning==0 && survivalIsOk==1){
					foreach(ParticleSystem tempParticleSystem in elementSurvivalWarning){
						tempParticleSystem.Play();
					}
				}
			}else if(GameManager.gameMode==1){
				storySprite.SetActiveRecursively(false);
				survivalSprite.SetActiveRecursively(true);
			}
			if(GameManager.gameMode==0){					
				recordType.text = "Wave";
				// Story record as numberOf0, a dash, then actualWaveNumber; WaveNewNumber rebuilds
				// the same text.
				recordValue.text = ""+GameManager.numberOf0+"-"+GameManager.actualWaveNumber;
				// The wave choice buttons appear only past wave 1 and never in survival mode.
				if(GameManager.waveNumber>1){
					foreach(GameObject tempObj in waveButtons){
						tempObj.SetActiveRecursively(true);
					}
				}else{
					foreach(GameObject tempObj in waveButtons){
						tempObj.SetActiveRecursively(false);
					}
				}
			}else{
				int value = GameManager.numberOfBosses;					
				if(value==1){
					recordType.text = "Boss";
				}else{
					recordType.text = "Bosses";
				}
				recordValue.text = ""+value;
				foreach(GameObject tempObj in waveButtons){
					tempObj.SetActiveRecursively(false);
				}
			}
			// Started by name so that StopCoroutine("SlideToShop") can stop it, including the
			// copies it restarts for itself.
			StartCoroutine("SlideToShop");
			NGUITools.SetActive(achievementsPanel,false);
			int newAchievValue = PlayerPrefs.GetInt("NewAchievs",0);
			// The new-achievement popup shows only while "NewAchievs" is 1; CloseAchievWindowStep2
			// resets it to 0.
			if(newAchievValue==1){
				StartCoroutine("AchievWarning");
			}
		}else{
			foreach(ParticleSystem tempParticleSystem in elementSurvivalWarning){	
				tempParticleSystem.Stop();
				tempParticleSystem.Clear();
			}
			playPanel.transform.localScale = new Vector3(8.833283f,8.833283f,8.833283f);
			iTween.ScaleTo(playPanel,iTween.Hash("scale",new Vector3(0.1f,0.1f,0.1f),"time",0.2f,"easetype",iTween.EaseType.linear));
			// The shrink lasts 0.2 s and PlayScreenGUIPart2 waits 0.35 s, so the panel is hidden
			// only after it has visibly closed.
			StartCoroutine(PlayScreenGUIPart2());
			StopCoroutine("SlideToShop");
			StopCoroutine("AchievWarning");
			myCam.SendMessage("MusicVolume",0.5f);
			NGUITools.SetActive(achievementsPanel,false);
		}
	}
	
	IEnumerator PlayScreenGUIPart2()
	{
		// Waits out the 0.2 s shrink before deactivating the panel, then resets the play button's
		// pulsing scale.
		yield return new WaitForSeconds(0.35f);
		NGUITools.SetActive(playPanel,false);
		playButton.transform.localScale = new Vector3(0.7f,0.7f,1);
		wahSprite.active = false;
	}
	
	void ShopScreenGUI(bool b)
	{
		// Toggles the shop signs and the hint hand with the shop flag; the hand comes back only
		// while "PotWarn" is still 0.
		shopScreen = b;
		if(shopScreen){
			foreach(GameObject sign in signList){
				sign.active = true;
			}
			if(PlayerPrefs.GetInt("PotWarn",0)==0){
				newHand.SetActiveRecursively(true);
			}
		}else{
			foreach(GameObject sign in signList){
				sign.active = false;
			}
			newHand.SetActiveRecursively(false);		
		}
	}
	
	void WhatAreMyWeapons()
	{
		// Passes the equipped potion index and its current count to the player.
		player.gameObject.GetComponent<Player>().SoItHasBegun(potOfChoice,ammountOfPot[potOfChoice]);
	}
	
	void DestroyWeapons()
	{
		// Empties the shelves; LoadWeapons does not remove old instances, so callers run this
		// first.
		foreach(GameObject obj in weaponOnTheShopList){
			Destroy(obj);
		}
		weaponOnTheShopList.Clear();
	}
	
	void LoadWeapons()
	{
		// Puts one weapon on each shelf position, reading from weaponListIndex onward: with three
		// positions and twelve weapons, starting at 9 places 9, 10 and 11 and wraps the index to
		// 0.
		for(int i=0;i<positions.Count;i++){
			// An empty weaponList places nothing and leaves the index unchanged.
			if(weaponListIndex<weaponList.Count){
				GameObject tempWeapon = Instantiate(weaponList[weaponListIndex],positions[i].transform.position,Quaternion.Euler(positions[i].transform.eulerAngles)) as GameObject;
				tempWeapon.transform.parent = transform;
				// Per-weapon scale adjustments for shelf display only; the detail-window copy made
				// in Update keeps its prefab scale.
				if(weaponListIndex==0 || weaponListIndex==1 || weaponListIndex==4 || weaponListIndex==6){
					tempWeapon.transform.localScale *= 1.1f;
				}else if(weaponListIndex==8){
					tempWeapon.transform.localScale *= 0.9f;
				}else if(weaponListIndex==9){
					tempWeapon.transform.localScale *= 0.8f;
				}else if(weaponListIndex==10){
					tempWeapon.transform.localScale *= 0.7f;
				}else if(weaponListIndex==11){
					tempWeapon.transform.localScale *= 0.75f;
				}
				weaponOnTheShopList.Add(tempWeapon);
				weaponListIndex++;
				if(weaponListIndex>=weaponList.Count){
					weaponListIndex = 0;
				}
			}
		}		
	}
	
	void PlayTheGame()
	{
		buttonSound.SendMessage("PlayAudioNow");
		DestroyWeapons();
		// Resets the shelves to the first page and its sign particle so the shop opens there after
		// the round.
		weaponListIndex = 0;
		LoadWeapons();
		RightSignParticle(0);
		myCam.SendMessage("PlayTheGame");
		PlayScreenGUI(false);
		// GameManager starts the next wave after the camera and menu have been sent on their way.
		gameManager.SendMessage("PreNewWave");
	}
	
	void SoundIsActive()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Flips the shared sound flag, swaps which of the two sound buttons shows, and stops or
		// restarts the camera's music.
		if(GameManager.soundIsActive){
			GameManager.soundIsActive = false;
			soundButtons[0].SetActiveRecursively(false);
			soundButtons[1].SetActiveRecursively(true);
			myCam.SendMessage("PleaseStopTheMusic");
		}else{
			GameManager.soundIsActive = true;
			soundButtons[0].SetActiveRecursively(true);
			soundButtons[1].SetActiveRecursively(false);
			myCam.SendMessage("HeyMrDJ",0);
		}
	}
	
	void WeaponPanelOff()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// LoadWeapons left the index one page ahead, so three are taken off to rebuild the page
		// that was showing; a page starting at 9 wraps to 0, and 0 - 3 = -3 becomes 9.
		weaponListIndex -= 3;
		if(weaponListIndex<0){
			weaponListIndex = 9;
		}
		// The shelves are rebuilt here because OpenTheWindow2 destroyed them when the window
		// opened.
		LoadWeapons();		
		iTween.ScaleTo(overallPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","WeaponPanelOffStep2"));
		weaponCam.active = false;
		weaponMenu = false;
		Destroy(tempWeapon);
		// Re-equips the player from the saved slots so any change made in the equip panel takes
		// effect.
		player.GetComponent<Player>().GiveMyMainWeapon(PlayerPrefs.GetInt("LWU",0),0);
		player.GetComponent<Player>().GiveMyMainWeapon(PlayerPrefs.GetInt("LWU2",3),1);
	}
	
	void WeaponPanelOffStep2()
	{
		// Runs as the oncomplete of the window shrink, so the shop reappears only after the window
		// is gone.
		NGUITools.SetActive(overallPanel,false);
		ShopScreenGUI(true);
	}
	
	public bool WeaponPanelIsActive()
	{
		return weaponMenu;
	}
	
	void NextWeapon()
	{		
		// The preview copy cycles its own appearances; true steps forward, false steps back.
		tempWeapon.SendMessage("ChangeTexture",true);
	}
	
	void BackWeapon()
	{
		tempWeapon.SendMessage("ChangeTexture",false);
	}
	
	void WeaponAttributes()
	{
		// Restores the previously pulsing stars to their base scale before the list is cleared, or
		// they would stay at whatever size the pulse left them.
		if(seStarsSizeDif.Count!=0){
			foreach(GameObject tempObj in seStarsSizeDif){
				tempObj.transform.localScale = new Vector3(113.9872f,112.9873f,1);
			}
		}
		seStarsSizeDif.Clear();		
		foreach(GameObject tempObj in atkStars){
			tempObj.active = false;
		}
		foreach(GameObject tempObj in aspdStars){
			tempObj.active = false;
		}
		foreach(GameObject tempObj in seStars){
			tempObj.active = false;
		}
		Weapon tempWep = tempWeapon.GetComponent<Weapon>();
		// Stars shown are (stat - 1) / 2 by integer division: damage 7 with maxDamage 15 gives 3
		// filled stars out of 7.
		IAmAStar((tempWep.damage-1)/2,atkStars,(tempWep.maxDamage-1)/2);
		IAmAStar((tempWep.aspd-1)/2,aspdStars,(tempWep.maxAspd-1)/2);
		IAmAStar((tempWep.specialEffectValue-1)/2,seStars,(tempWep.maxSpecialEffectValue-1)/2);
		int tempInt = tempWep.weaponSpecialEffect;
		foreach(GameObject tempObj in seIcons){
			tempObj.active = false;
		}
		// weaponSpecialEffect indexes seIcons directly, and the label switch below uses the same
		// codes 0 to 5.
		seIcons[tempInt].active = true;
		switch(tempInt){
		case 0:
			seLabel.text = "No element";
			break;
		case 1:
			seLabel.text = "Fire";
			break;
		case 2:
			seLabel.text = "Ice";
			break;
		case 3:
			seLabel.text = "Poison";
			break;
		case 4:
			seLabel.text = "Transform";
			break;
		case 5:
			seLabel.text = "Life Steal";
			break;	
		}
		switch(weaponNumber){
		case 0:
			weaponName.text = "Short Sword";
			break;
		case 1:
			weaponName.text = "Scimitar";
			break;
		case 2:
			weaponName.text = "Greatsword";
			break;
		case 3:
			weaponName.text = "Axe";
			break;
		case 4:
			weaponName.text = "Hammer";
			break;
		case 5:
			weaponName.text = "Double Axe";
			break;
		case 6:
			weaponName.text = "Mace";
			break;
		case 7:
			weaponName.text = "Club";
			break;
		case 8:
			weaponName.text = "Great Mace";
			break;
		case 9:
			weaponName.text = "Pike";
			break;
		case 10:
			weaponName.text = "Spear";
			break;
		case 11:
			weaponName.text = "Halberd";
			break;
		}
		weaponLvl.text = "Level "+tempWep.myLevel;
		// A bought weapon below level 10 offers equip and upgrade; at level 10 only the second
		// equip button shows; an unbought one offers only the buy panel.
		if(tempWep.soldOut){
			buyButtonPanel.SetActiveRecursively(false);
			if(tempWep.myLevel<10){				
				equipButton.SetActiveRecursively(true);
				upgradeButton.SetActiveRecursively(true);
				equipButton2.SetActiveRecursively(false);
			}else{				
				equipButton.SetActiveRecursively(false);
				upgradeButton.SetActiveRecursively(false);
				equipButton2.SetActiveRecursively(true);
			}
		}else{			
			upgradeButton.SetActiveRecursively(false);
			equipButton.SetActiveRecursively(false);
			equipButton2.SetActiveRecursively(false);
			buyButtonPanel.SetActiveRecursively(true);			
		}		
		foreach(GameObject tempObj in changeTextureButtons){
			tempObj.SetActiveRecursively(false);
		}
		// An unbought level 1 weapon shows buttons 2, 3 and 4, with its price on button 3; a
		// bought level 1 weapon shows none; above level 1, buttons 0, 1 and 4 show.
		if(tempWep.myLevel==1){
			if(!tempWep.soldOut){
				changeTextureButtons[2].SetActiveRecursively(true);			
				changeTextureButtons[3].SetActiveRecursively(true);
				changeTextureButtons[4].SetActiveRecursively(true);
				changeTextureButtons[3].GetComponent<UILabel>().text = ""+tempWep.myPrice;
			}
		}else{
			changeTextureButtons[0].SetActiveRecursively(true);			
			changeTextureButtons[1].SetActiveRecursively(true);
			changeTextureButtons[4].SetActiveRecursively(true);
		}
		// The element particle plays only above level 1, the first level at which
		// ChooseYourDestiny offers more than one element.
		if(tempWep.myLevel>1){
			elementParticleWarning.Play();
		}else{
			elementParticleWarning.Stop();
			elementParticleWarning.Clear();
		}
	}
	
	void IAmAStar(int tempInt, List<GameObject> tempList, int maxValue)
	{		
		// Turns on indices 0 to tempInt - 1; the list must hold at least maxValue + 7 entries for
		// the loops below.
		for(int i=0; i<tempInt; i++){
			tempList[i].active = true;
		}
		// The last filled star joins the pulsing list when 1 to 7 are filled.
		if(tempInt>0 && tempInt<8){
			seStarsSizeDif.Add(tempList[tempInt-1]);
		}
		// The rest run from index tempInt + 6 to maxValue + 6, or from 7 when none are filled: 3
		// filled of 7 turns on 0–2 and 9–13.
		if(tempInt<maxValue){
			if(tempInt>0){
				for(int i=tempInt+6; i<=maxValue+6; i++){
					tempList[i].active = true;
				}			
			}else{
				for(int i=7; i<=maxValue+6; i++){
					tempList[i].active = true;				
				}			
			}
		}
	}
	
	void ShopSign(int signNumb)
	{
		// Signs 0 to 3 rebuild the shelves from weapon 0, 3, 6 or 9 and light that sign's
		// particle.
		if(signNumb==0){
			RightSignParticle(0);
			DestroyWeapons();		
			weaponListIndex = 0;		
			LoadWeapons();
		}else if(signNumb==1){			
			RightSignParticle(1);
			DestroyWeapons();
			weaponListIndex = 3;
			LoadWeapons();
		}else if(signNumb==2){
			RightSignParticle(2);
			DestroyWeapons();
			weaponListIndex = 6;
			LoadWeapons();
		}else if(signNumb==3){
			RightSignParticle(3);
			DestroyWeapons();
			weaponListIndex = 9;
			LoadWeapons();
		}else if(signNumb==4){
			ShopScreenGUI(false);		
			NGUITools.SetActive(overallPanel,true);
			weaponMenu = true;
			NGUITools.SetActive(potPanel,true);
			NGUITools.SetActive(weaponPanel,false);
			NGUITools.SetActive(questionPanel,false);
			NGUITools.SetActive(potQuestionPanel,false);
			goldTotal.text = ""+GameManager.goldAmmount;
			PotAmmount();
			if(potOfChoice==0){
				EquipFirePot();
			}else if(potOfChoice==1){
				EquipIcePot();
			}else if(potOfChoice==2){
				EquipPoisonPot();
			}			
			OpenTheWindow();
		}
	}
	
	void PotAmmount()
	{
		// Assumes three entries in potAmmountLabel; afterwards each unlock shows its buy panel at
		// 0 and its sold-out mark at 1.
		for(int i=0;i<3;i++){
			potAmmountLabel[i].text = "x "+ammountOfPot[i];
		}		
		if(survivalIsOk==0){
			buySurvivalPanel.SetActiveRecursively(true);
			survivalSoldOut.active = false;
		}else if(survivalIsOk==1){
			buySurvivalPanel.SetActiveRecursively(false);
			survivalSoldOut.active = true;
		}
		if(lifeIsOk==0){
			buyLifePanel.SetActiveRecursively(true);
			lifeSoldOut.active = false;
		}else if(lifeIsOk==1){
			buyLifePanel.SetActiveRecursively(false);
			lifeSoldOut.active = true;
		}
		if(berserkIsOk==0){
			buyBerserkPanel.SetActiveRecursively(true);
			berserkSoldOut.active = false;
		}else if(berserkIsOk==1){
			buyBerserkPanel.SetActiveRecursively(false);
			berserkSoldOut.active = true;
		}	
	}
	
	void MoreFirePot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Gold is only checked here; SaleConfirmed checks it again and takes it.
		if(GameManager.goldAmmount>=20){
			potBought = 0;
			BuyPotMsg();
		}else{
			NotEnoughGold();
		}
	}
	
	void MoreIcePot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(GameManager.goldAmmount>=20){
			potBought = 1;
			BuyPotMsg();
		}else{
			NotEnoughGold();
		}
	}
	
	void MorePoisonPot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(GameManager.goldAmmount>=20){
			potBought = 2;
			BuyPotMsg();
		}else{
			NotEnoughGold();
		}
	}
	
	void BuyPotMsg()
	{
		potQuestionPanel.SetActiveRecursively(true);
		foreach(GameObject tempObj in potQuestionSprites){
			tempObj.active = false;
		}
		// potBought indexes the sprites directly, so potQuestionSprites needs six entries, one per
		// purchase code.
		potQuestionSprites[potBought].active = true;
		// The question and price text follow the purchase codes: potions 20, life and berserk
		// 1000, survival 500.
		if(potBought<3){
			potQuestionLabel.text = "Buy 5 x                    for                       ?";
			potPriceLabel.text = "$ 20";
		}else if(potBought==3||potBought==5){
			potQuestionLabel.text = "Buy the                    for                       ?";
			potPriceLabel.text = "$ 1000";
		}else if(potBought==4){
			potQuestionLabel.text = "Buy the                    for                       ?";
			potPriceLabel.text = "$ 500";
		}
		potQuestionPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(potQuestionPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
	}
	
	void SaleConfirmed()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(potBought<3){
			// Gold is re-read and re-checked at confirmation; with 35 gold a fire pot leaves 15,
			// raises the count 5 → 10 and saves "P0Qtd" as 10.
			int tempGold = GameManager.goldAmmount;
			if(tempGold>=20){
				GameManager.goldAmmount -= 20;
				// Counts the gold label down over one second through GoldUpdate, while the real
				// value has already dropped.
				iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
				ammountOfPot[potBought] += 5;
				PlayerPrefs.SetInt("P"+potBought+"Qtd",ammountOfPot[potBought]);
			}	
		}else if(potBought==3){
			int tempGold = GameManager.goldAmmount;
			if(tempGold>=1000){
				GameManager.goldAmmount -= 1000;
				iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
				lifeIsOk = 1;
				PlayerPrefs.SetInt("LiO",1);
				// The player is told to adjust to the new purchase as soon as it is made.
				player.SendMessage("LifeAdjust");
			}
		}else if(potBought==4){
			int tempGold = GameManager.goldAmmount;
			if(tempGold>=500){
				GameManager.goldAmmount -= 500;
				// Buying survival also grants achievement 11.
				gameManager.SendMessage("GiveMaAchievement",11);
				iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
				survivalIsOk = 1;
				PlayerPrefs.SetInt("SiO",1);
			}
		}else if(potBought==5){
			int tempGold = GameManager.goldAmmount;
			if(tempGold>=1000){
				GameManager.goldAmmount -= 1000;
				iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
				berserkIsOk = 1;
				PlayerPrefs.SetInt("BiO",1);
				player.SendMessage("BerserkTimeAdjust");
			}
		}
		// Sent on every call, even when no branch spent any gold.
		gameManager.SendMessage("SaveMaGold");
		PotAmmount();
		ClosePotQuestion();		
		// This collider stays off until the shrink's oncomplete, ClosePotQuestionStep2, turns it
		// back on.
		buttonColliders[0].enabled = false;		
	}
	
	void NotEnoughGold()
	{
		potQuestionPanel.SetActiveRecursively(true);
		foreach(GameObject tempObj in potQuestionSprites){
			tempObj.active = false;
		}
		// Shares the question panel with BuyPotMsg but hides the buy buttons and all item sprites,
		// leaving only the message.
		buyPotButton.SetActiveRecursively(false);
		buyPotButtonBackground.active = false;
		buyPotOtherBackground.active = false;
		potQuestionLabel.text = "\n\nYou don't have enough gold!";
		potPriceLabel.text = "";
		potQuestionPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(potQuestionPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
	}
	
	void ClosePotQuestion()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(potQuestionPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ClosePotQuestionStep2"));
	}
	
	void ClosePotQuestionStep2()
	{
		buttonColliders[0].enabled = true;
		NGUITools.SetActive(potQuestionPanel,false);
	}
	
	void EquipFirePot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Each equip method stores the choice, saves "LPU", shows its own mark and the equip
		// buttons of the other two potions.
		potOfChoice = 0;
		PlayerPrefs.SetInt("LPU",0);
		equipSprites[0].active = true;
		equipSprites[1].active = false;
		equipSprites[2].active = false;
		equipPotButton[0].SetActiveRecursively(false);
		equipPotButton[1].SetActiveRecursively(true);
		equipPotButton[2].SetActiveRecursively(true);
	}
	
	void EquipIcePot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		potOfChoice = 1;
		PlayerPrefs.SetInt("LPU",1);
		equipSprites[0].active = false;
		equipSprites[1].active = true;
		equipSprites[2].active = false;
		equipPotButton[0].SetActiveRecursively(true);
		equipPotButton[1].SetActiveRecursively(false);
		equipPotButton[2].SetActiveRecursively(true);
	}
	
	void EquipPoisonPot()
	{
		buttonSound.SendMessage("PlayAudioNow");
		potOfChoice = 2;
		PlayerPrefs.SetInt("LPU",2);
		equipSprites[0].active = false;
		equipSprites[1].active = false;
		equipSprites[2].active = true;
		equipPotButton[0].SetActiveRecursively(true);
		equipPotButton[1].SetActiveRecursively(true);
		equipPotButton[2].SetActiveRecursively(false);
	}
	
	void OpenTheWindow()
	{
		// The window grows to 8.833283 in 0.5 s; OpenTheWindow2 then runs as its oncomplete.
		overallPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(overallPanel,iTween.Hash("scale",new Vector3(8.833283f,8.833283f,8.833283f),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"oncompletetarget",gameObject,"oncomplete","OpenTheWindow2"));
		weaponCam.active = true;
	}
	
	void OpenTheWindow2()
	{
		// The shelf instances are destroyed only once the window covers them; WeaponPanelOff
		// rebuilds them.
		DestroyWeapons();
	}
	
	void WAH()
	{
		// Taps while the popup is showing are ignored until WAHisOff clears the flag, about 3.25 s
		// later.
		if(!wahIsActive){
			wahIsActive = true;
			wahSprite.active = true;
			wahSprite.transform.localScale = new Vector3(0.01f,0.01f,1);
			iTween.ScaleTo(wahSprite,iTween.Hash("scale",new Vector3(363,193,1),"time",1,"easetype",iTween.EaseType.easeOutElastic));
			StartCoroutine(WAHisOff());
		}
	}
	
	IEnumerator WAHisOff()
	{
		// Holds the popup 3 s, shrinks it in 0.2 s, then waits 0.25 s so the shrink ends before it
		// is hidden.
		yield return new WaitForSeconds(3);
		iTween.ScaleTo(wahSprite,iTween.Hash("scale",new Vector3(0.01f,0.01f,1),"time",0.2f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.25f);
		wahIsActive = false;
		wahSprite.active = false;
	}
	
	/// <summary>
	/// iTween onupdate target for the gold count-downs; the float is cut to an int for display.
	/// </summary>
	public void GoldUpdate(float tempGold)
	{
		goldTotal.text = ""+(int)tempGold;
	}
		
	public void CurrentPotNumber(int numPots)
	{
		// Overwrites the count of the equipped potion only, and saves it under that potion's key.
		ammountOfPot[potOfChoice] = numPots;
		PlayerPrefs.SetInt("P"+potOfChoice+"Qtd",numPots);
	}
	
	IEnumerator SlideToShop()
	{
		// One cycle takes 13.5 s: 3 s wait, fill 0 → 1 over 0.25 s, label after 0.5 s, 5 s shown,
		// reset, 5 s more, then restart by name.
		yield return new WaitForSeconds(3);
		iTween.ValueTo(gameObject,iTween.Hash("from",0.0f,"to",1f,"time",0.25f,"easetype",iTween.EaseType.linear,"onupdate","SlideToShop2"));
		yield return new WaitForSeconds(0.5f);
		slideLabel.active = true;
		yield return new WaitForSeconds(5);
		slideToShopSprite.fillAmount = 0;
		slideLabel.active = false;
		yield return new WaitForSeconds(5);
		StartCoroutine("SlideToShop");		
	}
	
	void SlideToShop2(float spriteFillAmmount)
	{
		slideToShopSprite.fillAmount = spriteFillAmmount;
	}
	
	void StoryToSurvival()
	{		
		buttonSound.SendMessage("PlayAudioNow");
		// Only switches when survival has been bought; otherwise the tap just plays the click.
		if(survivalIsOk==1){
			iTween.ScaleTo(storySprite,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","StoryToSurvival2"));
			iTween.ScaleTo(recordType.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(recordValue.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear));
			if(GameManager.waveNumber>1){
				foreach(GameObject tempObj in waveButtons){
					iTween.ScaleTo(tempObj,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear));
				}
			}
			// Selecting survival once stores "SurvMode", so the hint particles stop now and on
			// later visits.
			PlayerPrefs.SetInt("SurvMode",1);
			hasSurvivalWarning = 1;
			foreach(ParticleSystem tempParticleSystem in elementSurvivalWarning){
				tempParticleSystem.Stop();
				tempParticleSystem.Clear();
			}
		}
	}
	
	void StoryToSurvival2()
	{
		storySprite.SetActiveRecursively(false);
		survivalSprite.SetActiveRecursively(true);
		// The mode changes only after the shrink, and the record labels grow back to 44 and 60.
		GameManager.gameMode = 1;
		survivalSprite.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(survivalSprite,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		iTween.ScaleTo(recordType.gameObject,iTween.Hash("scale",new Vector3(44,44,1),"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(recordValue.gameObject,iTween.Hash("scale",new Vector3(60,60,1),"time",0.25f,"easetype",iTween.EaseType.linear));
		// One boss reads "Boss", any other count, zero included, reads "Bosses".
		int value = GameManager.numberOfBosses;					
		if(value==1){
			recordType.text = "Boss";
		}else{
			recordType.text = "Bosses";
		}
		recordValue.text = ""+value;
		foreach(GameObject tempObj in waveButtons){
			tempObj.SetActiveRecursively(false);
		}
	}
	
	void SurvivalToStory()
	{		
		buttonSound.SendMessage("PlayAudioNow");
		// Unlike the switch to survival, going back to story needs no unlock.
		iTween.ScaleTo(survivalSprite,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SurvivalToStory2"));
		iTween.ScaleTo(recordType.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(recordValue.gameObject,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.25f,"easetype",iTween.EaseType.linear));
	}
	
	void SurvivalToStory2()
	{
		storySprite.SetActiveRecursively(true);
		survivalSprite.SetActiveRecursively(false);
		// Wave buttons are regrown from near zero; the second uses x = -1, which mirrors it.
		GameManager.gameMode = 0;
		storySprite.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(storySprite,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic,"oncompletetarget",gameObject,"oncomplete","SurvivalToStory3"));
		iTween.ScaleTo(recordType.gameObject,iTween.Hash("scale",new Vector3(44,44,1),"time",0.25f,"easetype",iTween.EaseType.linear));
		iTween.ScaleTo(recordValue.gameObject,iTween.Hash("scale",new Vector3(60,60,1),"time",0.25f,"easetype",iTween.EaseType.linear));
		recordType.text = "Wave";
		recordValue.text = ""+GameManager.numberOf0+"-"+GameManager.actualWaveNumber;
		if(GameManager.waveNumber>1){
			foreach(GameObject tempObj in waveButtons){
				tempObj.SetActiveRecursively(true);
				tempObj.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			}
			iTween.ScaleTo(waveButtons[0],iTween.Hash("scale",new Vector3(1,1,1),"time",0.25f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(waveButtons[1],iTween.Hash("scale",new Vector3(-1,1,1),"time",0.25f,"easetype",iTween.EaseType.linear));
		}
	}
	
	void BuySurvivor()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Each unlock can be bought once; after it is owned the button only plays the click.
		if(survivalIsOk==0){
			if(GameManager.goldAmmount>=500){
				potBought = 4;
				BuyPotMsg();
			}else{
				NotEnoughGold();
			}
		}
	}
	
	void BuyBerserk()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(berserkIsOk==0){
			if(GameManager.goldAmmount>=1000){
				potBought = 5;
				BuyPotMsg();
			}else{
				NotEnoughGold();
			}
		}
	}
	
	void BuyLife()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(lifeIsOk==0){
			if(GameManager.goldAmmount>=1000){
				potBought = 3;
				BuyPotMsg();
			}else{
				NotEnoughGold();
			}
		}
	}
	
	void YayAchievements()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Opening the achievements grants achievement 1 and always starts from entry 1.
		gameManager.SendMessage("GiveMaAchievement",1);
		NGUITools.SetActive(achievementPanel,true);
		achievementPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(achievementPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		achievIndex = 1;
		Achievements();
		// Clearing playScreen stops Update's play-screen touches while the window is open;
		// CloseAchievWindowStep2 sets it back.
		playScreen = false;
	}
	
	void Achievements()
	{
		foreach(GameObject tempObj in achievIconsList){
			tempObj.active = false;
		}
		// The second argument of each AchievOrNot call is the target count; 0 means the entry has
		// no progress counter.
		switch(achievIndex){
		case 1:
			achievName.text = "Shhh!!! It's a Secret!";
			achievDescription.text = "Visit the achievements for the first time";
			AchievOrNot(achievIndex,0);		
			break;
		case 2:
			achievName.text = "Swordmaster";
			achievDescription.text = "Buy all swords";
			AchievOrNot(achievIndex,3);		
			break;
		case 3:
			achievName.text = "Lumberjack";
			achievDescription.text = "Buy all axes and hammers";
			AchievOrNot(achievIndex,3);		
			break;
		case 4:
			achievName.text = "Kobold Smash!";
			achievDescription.text = "Buy all maces";
			AchievOrNot(achievIndex,3);		
			break;
		case 5:
			achievName.text = "Ooga Booga";
			achievDescription.text = "Buy all spears";
			AchievOrNot(achievIndex,3);		
			break;
		case 6:
			achievName.text = "Alchemist";
			achievDescription.text = "Throw 500 potions";
			AchievOrNot(achievIndex,500);		
			break;
		case 7:
			achievName.text = "Gladiator";
			achievDescription.text = "Defeat 1,000 enemies";
			AchievOrNot(achievIndex,1000);		
			break;
		case 8:
			achievName.text = "Blacksmith";
			achievDescription.text = "Upgrade a weapon";
			AchievOrNot(achievIndex,0);		
			break;
		case 9:
			achievName.text = "No Traps Allowed";
			achievDescription.text = "Destroy a trap tower";
			AchievOrNot(achievIndex,0);		
			break;
		case 10:
			achievName.text = "Unique Kobold";
			achievDescription.text = "Beat the Story Mode";
			AchievOrNot(achievIndex,0);		
			break;
		case 11:
			achievName.text = "Survivor";
			achievDescription.text = "Unlock Survival Mode";
			AchievOrNot(achievIndex,0);		
			break;
		case 12:
			achievName.text = "Internship";
			achievDescription.text = "Defeat 10 bosses in Survival Mode";
			AchievOrNot(achievIndex,10);		
			break;
		case 13:
			achievName.text = "Ha Ha! It Doesn't Work!";
			achievDescription.text = "Throw a potion at a trap tower";
			AchievOrNot(achievIndex,0);		
			break;
		case 14:
			achievName.text = "No Need for Violence";
			achievDescription.text = "Defeat a wave of Story Mode \nwithout attacking an enemy";
			AchievOrNot(achievIndex,0);		
			break;
		case 15:
			achievName.text = "You Can't Touch This";
			achievDescription.text = "Defeat a wave of Story Mode \nwithout taking damage";
			AchievOrNot(achievIndex,0);		
			break;
		case 16:
			achievName.text = "Ice Pop";
			achievDescription.text = "Turn 100 enemies into ice blocks";
			AchievOrNot(achievIndex,100);		
			break;
		case 17:
			achievName.text = "Your Soul is Mine!";
			achievDescription.text = "Use Life Steal 1,000 times";
			AchievOrNot(achievIndex,1000);		
			break;
		case 18:
			achievName.text = "Anger Management";
			achievDescription.text = "Use berserk 100 times";
			AchievOrNot(achievIndex,100);		
			break;
		case 19:
			achievName.text = "Romeo";
			achievDescription.text = "Get poisoned 100 times";
			AchievOrNot(achievIndex,100);		
			break;
		case 20:
			achievName.text = "I Want To Break Free!";
			achievDescription.text = "Escape 25 ice blocks";
			AchievOrNot(achievIndex,25);		
			break;
		case 21:
			achievName.text = "Whitesmith";
			achievDescription.text = "Upgrade a weapon to level 10";
			AchievOrNot(achievIndex,0);		
			break;
		case 22:
			achievName.text = "Mr. Popular";
			achievDescription.text = "Pick up 100 potions thrown \nby the spectators";
			AchievOrNot(achievIndex,100);		
			break;
		case 23:
			achievName.text = "Legend";
			achievDescription.text = "Beat the Story Mode 3 times!";
			AchievOrNot(achievIndex,3);		
			break;
		case 24:
			achievName.text = "Homage";
			achievDescription.text = "See all transform models";
			AchievOrNot(achievIndex,6);		
			break;
		case 25:
			achievName.text = "New Money";
			achievDescription.text = "Get  10,000  gold pieces";
			AchievOrNot(achievIndex,10000);		
			break;
		}
		achievNumberLabel.text = ""+achievIndex+" / 25";
	}
	
	void AchievOrNot(int iAchievNumb,int iAchievQtt)
	{
		// A finished entry lights its own icon at index number - 1 and fills the ring made by
		// icons 25 and 26.
		if(gameManager.ReturnAchievementBool(iAchievNumb)!=0){
			achievQtt.text = "Completed";
			achievIconsList[iAchievNumb-1].active = true;
			achievIconsList[25].active = true;
			achievIconsList[26].active = true;
			achievIconsList[26].GetComponent<UIFilledSprite>().fillAmount = 1;
		}else{
			if(iAchievQtt==0){
				achievQtt.text = "";
			}else{
				// Unfinished entries with a target fill the ring by progress / target: 250 of 500
				// gives 0.5.
				int achievCurrent = gameManager.AchievProgress(iAchievNumb);
				achievQtt.text = ""+achievCurrent+" / "+iAchievQtt;
				achievIconsList[25].active = true;
				achievIconsList[26].active = true;
				float sectorFilled = ((float)achievCurrent/(float)iAchievQtt);
				achievIconsList[26].GetComponent<UIFilledSprite>().fillAmount = sectorFilled;
			}			
		}
	}
	
	void NextAchiev()
	{
		achievIndex++;
		// Stepping past 25 wraps to 1; BackAchiev wraps from 1 to 25.
		if(achievIndex>25){
			achievIndex = 1;
		}
		Achievements();
	}
	
	void BackAchiev()
	{
		achievIndex--;
		if(achievIndex<1){
			achievIndex = 25;
		}
		Achievements();
	}
	
	void CloseAchievWindow()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(achievementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseAchievWindowStep2"));
	}
	
	void CloseAchievWindowStep2()
	{
		NGUITools.SetActive(achievementPanel,false);
		// Closing the window clears "NewAchievs" and hands control back to the play screen.
		PlayerPrefs.SetInt("NewAchievs",0);
		playScreen = true;
	}
	
	IEnumerator AchievWarning()
	{
		// Shows the new-achievement popup for 3 s, then shrinks it and hides it 0.25 s later.
		NGUITools.SetActive(achievementsPanel,true);
		achievementsPanel.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		iTween.ScaleTo(achievementsPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.3f,"easetype",iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(3);
		iTween.ScaleTo(achievementsPanel,iTween.Hash("scale",new Vector3(0.1f,0.1f,0.1f),"time",0.2f,"easetype",iTween.EaseType.linear));
		yield return new WaitForSeconds(0.25f);
		NGUITools.SetActive(achievementsPanel,false);
	}	
	
	void FairyOff()
	{
		NGUITools.SetActive(achievementsPanel,false);
	}
	
	void BuyWeapon()
	{
		buttonSound.SendMessage("PlayAudioNow");
		int tempPrice = tempWeapon.GetComponent<Weapon>().myPrice;
		questionPanel.SetActiveRecursively(true);
		questionPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(questionPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		// Without enough gold the confirm buttons are hidden and only the price and message
		// remain.
		if(GameManager.goldAmmount>=tempPrice){
			buyButtonPanel2.SetActiveRecursively(true);			
			questionLabel.text = "      This weapon costs                  !\n          Do you wish to buy it?";
			questionLabel2.text = "  $ "+tempPrice;
		}else{
			buyButtonPanel2.SetActiveRecursively(false);
			questionLabel.text = "\n      This weapon costs                 !\n               Not enough gold!";
			questionLabel2.text = "\n\n  $ "+tempPrice;
		}
	}
	
	void WeaponBought()
	{
		buttonSound.SendMessage("PlayAudioNow");
		int tempGold = GameManager.goldAmmount;
		int tempPrice = tempWeapon.GetComponent<Weapon>().myPrice;
		// Gold is checked again here; the gold is saved at once and the preview is told it was
		// bought.
		if(tempGold>=tempPrice){
			GameManager.goldAmmount -= tempPrice;
			gameManager.SendMessage("SaveMaGold");
			iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
			tempWeapon.SendMessage("BuyWeapon");
			// Weapons 0–2, 3–5, 6–8 and 9–11 each add progress to achievements 2, 3, 4 and 5
			// respectively, which have a target of 3.
			if(weaponNumber<3){
				gameManager.SendMessage("IncreaseAchieValueList",2);
				gameManager.SendMessage("GiveMaAchievement",2);
			}else if(weaponNumber<6){
				gameManager.SendMessage("IncreaseAchieValueList",3);
				gameManager.SendMessage("GiveMaAchievement",3);
			}else if(weaponNumber<9){
				gameManager.SendMessage("IncreaseAchieValueList",4);
				gameManager.SendMessage("GiveMaAchievement",4);
			}else if(weaponNumber<12){
				gameManager.SendMessage("IncreaseAchieValueList",5);
				gameManager.SendMessage("GiveMaAchievement",5);
			}
		}	
		CloseQuestion();
		// The attributes are redrawn right away so the buy panel turns into equip and upgrade
		// buttons.
		WeaponAttributes();
		buttonColliders[1].enabled = false;
	}
	
	void CloseQuestion()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(questionPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseQuestionStep2"));
	}
	
	void CloseQuestionStep2()
	{
		buttonColliders[1].enabled = true;
		questionPanel.SetActiveRecursively(false);
	}
	
	void ConfirmUpgrade()
	{
		buttonSound.SendMessage("PlayAudioNow");
		Weapon tempWep = tempWeapon.GetComponent<Weapon>();
		// Checks run in order: bought (else warning 4), below level 10 (else 5), enough gold (else
		// 1).
		if(tempWep.soldOut){
			if(tempWep.myLevel<10){
				if(GameManager.goldAmmount>=tempWep.UpgradeCost()){
					upgradePanel1.SetActiveRecursively(true);
					upgradePanel1.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
					iTween.ScaleTo(upgradePanel1,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
					// Confirm stays hidden until AtkUpgrade, AspdUpgrade or SEUpgrade picks a
					// stat.
					upgradeOkButton.SetActiveRecursively(false);
					weaponLvlLabel.text = "level "+(tempWep.myLevel+1);
					upgradeCost.text = "$ "+tempWep.UpgradeCost();
					for(int i=3;i<6;i++){
						upgradeSprites[i].active = false;
					}
					// For each stat, a maxed value hides its pick button and shows its maxed mark:
					// sprites 0–2 are the buttons and 6–8 the marks.
					if(tempWep.damage<tempWep.maxDamage){
						upgradeSprites[0].SetActiveRecursively(true);
						upgradeSprites[6].active = false;
					}else{
						upgradeSprites[0].SetActiveRecursively(false);
						upgradeSprites[6].active = true;
					}
					if(tempWep.aspd<tempWep.maxAspd){
						upgradeSprites[1].SetActiveRecursively(true);
						upgradeSprites[7].active = false;
					}else{
						upgradeSprites[1].SetActiveRecursively(false);
						upgradeSprites[7].active = true;
					}
					if(tempWep.specialEffectValue<tempWep.maxSpecialEffectValue){
						upgradeSprites[2].SetActiveRecursively(true);
						upgradeSprites[8].active = false;
					}else{
						upgradeSprites[2].SetActiveRecursively(false);
						upgradeSprites[8].active = true;
					}
				}else{
					UpgradeWarning(1);
				}
			}else{
				UpgradeWarning(5);
			}
		}else{
			UpgradeWarning(4);
		}
	}
		
	void UpgradeConfirmed()
	{
		buttonSound.SendMessage("PlayAudioNow");
		int tempGold = GameManager.goldAmmount;
		// The price is read before UpMaLevel raises the level.
		int tempPrice = tempWeapon.GetComponent<Weapon>().UpgradeCost();
		if(tempGold>=tempPrice){
			GameManager.goldAmmount -= tempPrice;
			gameManager.SendMessage("SaveMaGold");
			iTween.ValueTo(gameObject,iTween.Hash("from",(float)tempGold,"to",(float)GameManager.goldAmmount,"time",1,"easetype",iTween.EaseType.linear,"onupdate","GoldUpdate"));
			if(upgradedAttribute==1){
				tempWeapon.SendMessage("AtkIncrease");
			}else if(upgradedAttribute == 2){
				tempWeapon.SendMessage("AspdIncrease");
			}else if(upgradedAttribute == 3){
				tempWeapon.SendMessage("SEIncrease");
			}
			tempWeapon.SendMessage("UpMaLevel");
			WeaponAttributes();
			// Any upgrade grants achievement 8; reaching level 10 also grants 21.
			gameManager.SendMessage("GiveMaAchievement",8);
			if(tempWeapon.GetComponent<Weapon>().myLevel==10){
				gameManager.SendMessage("GiveMaAchievement",21);
			}
		}
		// Collider 2 stays off until CloseUpgrade2 runs; the success notice then opens through
		// warning 2.
		buttonColliders[2].enabled = false;
		CloseUpgrade();		
		UpgradeWarning(2);
	}
	
	void UpgradeWarning(int upIndex)
	{
		buttonSound.SendMessage("PlayAudioNow");
		upgradeWarningPanel.SetActiveRecursively(true);
		upgradeWarningPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(upgradeWarningPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		foreach(GameObject tempObj in warningSESprites){
			tempObj.active = false;
		}
		switch(upIndex){
		case 1:
			titleLabel.text = "Upgrade is not possible !";
			warningLabel.text = "\n\nNot enough gold !\n\nThe upgrade costs";
			costWarningLabel.text = "$ "+tempWeapon.GetComponent<Weapon>().UpgradeCost();
			break;
		case 2:
			titleLabel.text = "CONGRATULATIONS !!!";
			costWarningLabel.text = "";
			warningLabel.text = "\nNew level !\n\nNew weapon appearance\nunlocked!";
			// Even levels chain to the element notice once this warning is closed.
			if(tempWeapon.GetComponent<Weapon>().myLevel%2==0){
				callNum3 = true;
			}
			break;
		case 3:
			titleLabel.text = "New element unlocked !";
			costWarningLabel.text = "";
			// Levels 2, 4, 6, 8 and 10 each name the element that level opens; other levels leave
			// the text unchanged.
			switch(tempWeapon.GetComponent<Weapon>().myLevel){
			case 2:
				warningLabel.text = "\n\n\nFire deals a great ammount\nof damage on enemies!";
				warningSESprites[0].active = true;
				break;
			case 4:
				warningLabel.text = "\n\n\nIce freezes enemies,\nbut don't causes damage!";
				warningSESprites[1].active = true;
				break;
			case 6:
				warningLabel.text = "\n\n\nPoison deals damage\nover time!";
				warningSESprites[2].active = true;
				break;
			case 8:
				warningLabel.text = "\n\n\nTransform turns the enemies\ninto some bizarre things";
				warningSESprites[3].active = true;
				break;
			case 10:
				warningLabel.text = "\n\n\nLife Steal heals the character\nwhile enemy takes damage";
				warningSESprites[4].active = true;
				break;
			}
			callNum3 = false;
			break;
		case 4:
			titleLabel.text = "Upgrade is not possible !";
			warningLabel.text = "\n\nYou have to buy the weapon\nbefore upgrade it !";
			costWarningLabel.text = "";
			break;
		case 5:
			titleLabel.text = "Upgrade is not possible !";
			warningLabel.text = "\n\nThe weapon is already at\nthe maximum level";
			costWarningLabel.text = "";
			break;
		case 6:
			titleLabel.text = "Can't change the element !";
			warningLabel.text = "\n\nYou have to buy the weapon\nbefore apply the element !";
			costWarningLabel.text = "";
			break;
		}
	}
		
	void AtkUpgrade()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Each pick stores the stat, marks only its own sprite among 3–5 and shows the confirm
		// button.
		upgradedAttribute = 1;
		upgradeSprites[3].active = true;
		upgradeSprites[4].active = false;
		upgradeSprites[5].active = false;
		upgradeOkButton.SetActiveRecursively(true);
	}
	
	void AspdUpgrade()
	{
		buttonSound.SendMessage("PlayAudioNow");
		upgradedAttribute = 2;
		upgradeSprites[3].active = false;
		upgradeSprites[4].active = true;
		upgradeSprites[5].active = false;
		upgradeOkButton.SetActiveRecursively(true);
	}
	
	void SEUpgrade()
	{
		buttonSound.SendMessage("PlayAudioNow");
		upgradedAttribute = 3;
		upgradeSprites[3].active = false;
		upgradeSprites[4].active = false;
		upgradeSprites[5].active = true;
		upgradeOkButton.SetActiveRecursively(true);
	}
	
	void CloseUpgrade()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(upgradePanel1,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseUpgrade2"));
	}
	
	void CloseUpgrade2()
	{
		buttonColliders[2].enabled = true;
		upgradePanel1.SetActiveRecursively(false);
	}
	
	void CloseUpgradeWarning()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(upgradeWarningPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseUpgradeWarning2"));
	}
	
	void CloseUpgradeWarning2()
	{		
		// Reopens the same panel as the element notice instead of hiding it; that call clears
		// callNum3, so the next close hides it.
		if(callNum3){
			UpgradeWarning(3);
		}else{
			upgradeWarningPanel.SetActiveRecursively(false);
		}
	}
	
	void ChooseYourDestiny()
	{
		buttonSound.SendMessage("PlayAudioNow");
		if(tempWeapon.GetComponent<Weapon>().soldOut){
			elementPanel.SetActiveRecursively(true);
			elementPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
			iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
			int tempInt = tempWeapon.GetComponent<Weapon>().myLevel;
			// Half the level, rounded down, is the highest element choice offered: level 5 gives
			// 2, so choices 0–2 show and 3–5 hide.
			tempInt /= 2;
			for(int i=0; i<=tempInt; i++){
				seChoice[i].SetActiveRecursively(true);
			}
			for(int i=tempInt+1; i<6; i++){
				seChoice[i].SetActiveRecursively(false);
			}
		}else{
			UpgradeWarning(6);
		}
	}
	
	void FireIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Effect codes 1 to 5 here, and 0 in NothingIsMaChoice, match the labels in
		// WeaponAttributes.
		tempWeapon.SendMessage("WhatIsTheCorrectSE",1);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		// The attributes are redrawn at once, while the panel is still shrinking.
		WeaponAttributes();
	}
	
	void IceIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		tempWeapon.SendMessage("WhatIsTheCorrectSE",2);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		WeaponAttributes();
	}
	
	void PoisonIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		tempWeapon.SendMessage("WhatIsTheCorrectSE",3);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		WeaponAttributes();
	}
	
	void HexIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		tempWeapon.SendMessage("WhatIsTheCorrectSE",4);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		WeaponAttributes();
	}
	
	void LSIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		tempWeapon.SendMessage("WhatIsTheCorrectSE",5);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		WeaponAttributes();
	}
	
	void NothingIsMaChoice()
	{
		buttonSound.SendMessage("PlayAudioNow");
		tempWeapon.SendMessage("WhatIsTheCorrectSE",0);
		iTween.ScaleTo(elementPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseElementChoice"));
		WeaponAttributes();
	}
	
	void CloseElementChoice()
	{
		elementPanel.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// Preselects the slot this weapon already occupies. Otherwise both slot marks are cleared and
	/// a slot must be chosen. The slot defaults 0 and 3 are those of Awake and OkLetsEquip.
	/// </summary>
	void EquipWeapon()
	{
		buttonSound.SendMessage("PlayAudioNow");
		equipPanel.SetActiveRecursively(true);
		equipPanel.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
		iTween.ScaleTo(equipPanel,iTween.Hash("scale",new Vector3(1,1,1),"time",0.5f,"easetype",iTween.EaseType.easeOutElastic));
		// A weapon already in a slot preselects that slot; otherwise all pseudo-buttons, confirm
		// included, stay hidden until a slot is picked.
		if(weaponNumber==PlayerPrefs.GetInt("LWU",0)){
			Slot1();
		}else if(weaponNumber==PlayerPrefs.GetInt("LWU2",3)){
			Slot2();
		}else{
			foreach(GameObject tempObj in equipPseudoButtons){
				tempObj.SetActiveRecursively(false);
			}
		}
	}
	
	void CloseEquipPanel()
	{
		buttonSound.SendMessage("PlayAudioNow");
		iTween.ScaleTo(equipPanel,iTween.Hash("scale",new Vector3(0.01f,0.01f,0.01f),"time",0.2f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","CloseEquipPanel2"));
	}
	
	void CloseEquipPanel2()
	{
		equipPanel.SetActiveRecursively(false);
	}
	
	void Slot1()
	{
		buttonSound.SendMessage("PlayAudioNow");
		// Marks slot one and shows the third pseudo-button; Slot2 does the same for slot two.
		equipPseudoButtons[0].active = true;
		equipPseudoButtons[1].active = false;
		equipPseudoButtons[2].SetActiveRecursively(true);
		equipChoice = 1;
	}
	
	void Slot2()
	{
		buttonSound.SendMessage("PlayAudioNow");
		equipPseudoButtons[0].active = false;
		equipPseudoButtons[1].active = true;
		equipPseudoButtons[2].SetActiveRecursively(true);
		equipChoice = 2;
	}
	
	void OkLetsEquip()
	{
		buttonSound.SendMessage("PlayAudioNow");
		int tempInt1 = PlayerPrefs.GetInt("LWU",0);
		int tempInt2 = PlayerPrefs.GetInt("LWU2",3);
		// Picking the other slot for an equipped weapon swaps the slots: with LWU 0 and LWU2 3,
		// weapon 3 into slot one gives LWU 3 and LWU2 0.
		if((weaponNumber==tempInt1 && equipChoice==2) || (weaponNumber==tempInt2 && equipChoice==1)){
			PlayerPrefs.SetInt("LWU",tempInt2);
			PlayerPrefs.SetInt("LWU2",tempInt1);
		}else if(equipChoice==1){
			PlayerPrefs.SetInt("LWU",weaponNumber);
		}else{
			PlayerPrefs.SetInt("LWU2",weaponNumber);
		}
		CloseEquipPanel();
	}
	
	void WaveNewNumber()
	{
		// Rebuilds the story record text in the same format as PlayScreenGUI.
		recordValue.text = ""+GameManager.numberOf0+"-"+GameManager.actualWaveNumber;
	}
	
	void RightSignParticle(int signNumb)
	{
		// Turns every sign particle off, then lights only the given index.
		foreach(GameObject tempObj in signParticle){
			tempObj.active = false;
		}
		signParticle[signNumb].active = true;
	}
	
	void TurnOffSignParticle()
	{
		foreach(GameObject tempObj in signParticle){
			tempObj.active = false;
		}
	}
	
	void ExitTheGame()
	{
		// Quits the application; the Unity editor does not stop play mode on this call.
		Application.Quit();
	}
}
