/*
 * Drives the wave loop: Start loads progress from PlayerPrefs, and Update spawns enemies on a
 * timer while itsTimeToFight is set, ending the wave once kills reach its target. NewWave resets
 * counters, hides the shop and configures the wave, from the per-wave table through WaveDefault in
 * mode 0 or from ThisIsHell's boss sequence in mode 1; both fill myEnemies with prefabs loaded
 * from Resources. Kill, gold and item messages update counters, the gold panel and achievement
 * values. EndWaveSteps advances and saves the wave, wrapping past 25 to wave 1 with numberOf0
 * incremented and the final scene loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Most handlers here are private and take part only through Unity's SendMessage or iTween
/// callbacks, which find methods by name, so renaming one silently breaks its caller. The static
/// fields are shared with other scripts and keep their values across scene loads.
/// </summary>
public class GameManager : MonoBehaviour {
	
	public Player player;
	
	/// <summary>
	/// Shrunk and moved off to x = 200 by NewWave, then put back at the "ShopPosition" object and
	/// rescaled by ItsShopTime2.
	/// </summary>
	public GameObject shop;
	/// <summary>
	/// Receives named messages: HeyMrDJ, ShakeItBaby, ShopAllTheTime and MusicVolume.
	/// </summary>
	public GameObject cam;
	
	// List de la mega cam, la camera zoommée dans le shop
	public List<GameObject> mySecCam;
	
	/// <summary>
	/// 0 selects the wave-table mode and 1 selects survival, as Update and NewWave branch on it;
	/// Start resets it to 0.
	/// </summary>
	public static int gameMode;	
	
	// boss qtt
	
	public static int numberOfBosses;
	/// <summary>
	/// Survival bosses beaten in the current run; numberOfBosses is the saved best read from "NoB".
	/// </summary>
	public static int currentNumberOfBosses;
	
	// Le timing
	
	private bool itsTimeToFight;
	/// <summary>
	/// waveNumber is the furthest wave reached (saved as "WN", default 1). actualWaveNumber is the
	/// wave that will be played, and NextWave and BackWave keep it within 1..waveNumber.
	/// </summary>
	public static int waveNumber;
	public static int actualWaveNumber;
	/// <summary>
	/// Count of completed 25-wave loops. WaveDefault uses it to grow wave sizes and shorten spawn
	/// gaps, and from the second loop on the traps are started in their returning style.
	/// </summary>
	public static int numberOf0;
	
	
	// Spawning
	
	private List<GameObject> myEnemies;
	
	// Waves' UI
	
	public GameObject wavePanel;
	/// <summary>
	/// Shared by the wave announcement, the survival boss count and the end-of-wave praise, so only
	/// one of these can show at a time.
	/// </summary>
	public UILabel waveLabel;
	
	// kill count
	
	public int numberOfEnemiesKilledInTheWave;
	/// <summary>
	/// Spawned minus killed gives the number of enemies still alive, and Update compares it with
	/// enemyQtt or survivalNumberSpawn.
	/// </summary>
	private int numberOfEnemiesSpawnedInTheWave;
	/// <summary>
	/// Kill target for a non-boss wave, capped at 30 by WaveDefault.
	/// </summary>
	private int totalOfEnemiesInTheWave;
	
	// spawning points
	
	public List<GameObject> spawnPoint;
	/// <summary>
	/// Round-robin index into spawnPoint, wrapped to 0 after the last entry.
	/// </summary>
	private int spawnIndex;
	public GameObject bossSpawnPoint;
	
	// spawning numbers
	
	private float timerSpawn;
	/// <summary>
	/// Seconds between spawns; timerSpawn counts up to it and is reset by each spawn.
	/// </summary>
	private float timeSpawn;
	
	/// <summary>
	/// Largest number alive at once in mode 0, overwritten by each WaveDefault call.
	/// </summary>
	private int enemyQtt = 3;
	/// <summary>
	/// Same cap for survival mode: 2 plus up to 3 extra, set in ThisIsHell.
	/// </summary>
	private int survivalNumberSpawn = 2;
	/// <summary>
	/// Every spawn whose running count is a multiple of this uses the second enemy prefab; in mode
	/// 0 a value of 0 disables the second prefab.
	/// </summary>
	private int enemySpawnRate;
	
	/// <summary>
	/// Set from WaveDefault's bossWave argument; it switches Update and SpawnMaMinions to the boss
	/// rules.
	/// </summary>
	public static bool itIsBossWave;
	/// <summary>
	/// Set by IKilledSomeoneSpecial. Once true, minion spawning stops, and the wave ends when the
	/// remaining spawned enemies are dead.
	/// </summary>
	private bool finishBossWave;
	
	// Gold
	
	public static int goldAmmount;
	public ParticleSystem puff;
	
	// Gold UI Labels
	
	public GameObject goldLabel;
	public GameObject goldLabelPanel;
	public GameObject goldPanel;
	/// <summary>
	/// Pool of floating "+N" labels that GoldLabel reuses in turn through goldLabelsIndex.
	/// </summary>
	public List<GameObject> goldLabels;
	private int goldLabelsIndex;
	private float timerGold;
	/// <summary>
	/// Together with timerGold, this hides the gold panel 5 seconds after the last gold gain.
	/// </summary>
	private bool isGoldPanelActive;
	public GameObject goldLabelStartPosition;
	public GameObject achievs;
	
	// gold text limit
	
	private bool goldIsStillPossible;
	
	// player reward items
	
	public GameObject tempPot;
	public List<GameObject> itemSpawnPoint;
	public List<GameObject> playerItemRefPosition;
	/// <summary>
	/// Starts at 15 so the first ItemThrow succeeds at once. After that it acts as a 15-second
	/// cooldown that only runs during fights.
	/// </summary>
	private float timerSpawnPot = 15f;
	
	// iron baaaars
	
	public List<GameObject> soundTakeIt;
	public GameObject ironBars;
	public ParticleSystem ironBarsDust;
	/// <summary>
	/// Traps driven by SpawnMaTraps and switched off in EndWaveSteps.
	/// </summary>
	public List<Trap> towers;
	/// <summary>
	/// PreNewWave moves the bars to entry 0 before a wave, and EndWaveSteps moves them to entry 1
	/// afterwards.
	/// </summary>
	public List<GameObject> ironBarsPositions;
	
	// fadeOut for winning
	
	public GameObject fadeOut;
	
	// sonz
	
	public GameObject puffSound;
	public GameObject coinGotSound;
	public GameObject tremorSound;
	public GameObject buttonSound ;
	public static bool soundIsActive = true;
	
	// number counter
	
	public List<GameObject> waveCounterSprites;
	
	// mega pasue button
	
	public List<GameObject> pauseButtons;
	/// <summary>
	/// Mirrors the paused state set in PauseTheGame, for other scripts to read.
	/// </summary>
	public static bool pauseIsOn;
	
	// Help tap
	
	public GameObject helpTap;
	/// <summary>
	/// Hint prefab attached to ordinary enemies during the first wave of the first loop, until
	/// PlayerIsOnTheAtk sets helpAtkOk.
	/// </summary>
	public GameObject helpTapAtk;
	
	// today i needz it
	
	private bool helpMoveOk;
	/// <summary>
	/// Set once by PlayerIsOnTheMove and PlayerIsOnTheAtk; they stop the two help hints for the
	/// rest of the scene.
	/// </summary>
	private bool helpAtkOk;
	
	// achiev
	
	private int[] achievList = new int[25];
	/// <summary>
	/// Entry i belongs to achievement i + 1. achievList holds 1 once it is unlocked and
	/// achieValueList holds its progress, and both are saved under "AiU" and "AVL" plus the index
	/// as two digits.
	/// </summary>
	private int[] achieValueList = new int[25];
	
	
	void Start () {
		
		// Keeps the device screen from dimming during play.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Both panels stay hidden until a gold gain or a wave event scales them in.
		NGUITools.SetActive (goldPanel, false);
		NGUITools.SetActive (wavePanel, false);
		
		// mode normal
		gameMode = 0;
		
		myEnemies = new List<GameObject> ();
		
		// PlayerPrefs.GetInt returns 0 for a missing key, so a new save starts with 0 gold, 0
		// loops and 0 best bosses.
		goldAmmount = PlayerPrefs.GetInt ("GA");
		// Defaults to 1, because wave 0 matches no case in ThisIsTheStoryOfMaLife.
		waveNumber = PlayerPrefs.GetInt ("WN", 1);
		actualWaveNumber = waveNumber;
		
		numberOf0 = PlayerPrefs.GetInt ("N0");
		
		numberOfBosses = PlayerPrefs.GetInt ("NoB");
		
		// Must run before any achievement update, because the two achievement arrays are filled
		// only here.
		WhichAchievementDoIHave();
		
		// Fades the overlay to transparent over 2 seconds, then AfterFadeOut deactivates it so it
		// no longer covers the scene.
		iTween.FadeTo(fadeOut, iTween.Hash (
			"amount", 0f,
			"time", 2f,
			"easetype", iTween.EaseType.easeInCubic,
			"oncompletetarget", gameObject,
			"oncomplete", "AfterFadeOut"));
		
		
		// The counter sprites stay hidden until WaveWarning shows them for a non-boss wave.
		foreach(GameObject gmo in waveCounterSprites) {
			gmo.active = false;
		}
		
		// Both pause buttons stay off until NewWave enables the first one.
		foreach(GameObject gmo in pauseButtons) {
			gmo.SetActiveRecursively(false);
		}
		
		pauseIsOn = false;
		
	}
	
	void Update () {
		
		// Nothing spawns and no wave can end until NewWave sets this flag; the end-of-wave
		// branches clear it again.
		if(itsTimeToFight) {
			
			// A) normal mode
			if(gameMode == 0) {
				
				// A1 boss wave
				if(itIsBossWave) {
					timerSpawn += Time.deltaTime;
					// The first call on a boss wave starts the boss instead of a minion, because
					// SpawnMaMinions checks for a spawn count of 0.
					if(timerSpawn >= timeSpawn && numberOfEnemiesSpawnedInTheWave - numberOfEnemiesKilledInTheWave < enemyQtt && !finishBossWave) {
						SpawnMaMinions();
					}
					
					// The boss took spawn slot 0 and its kill is counted too, so killed reaching
					// spawned after finishBossWave means every minion and the boss are dead.
					if(numberOfEnemiesKilledInTheWave >= numberOfEnemiesSpawnedInTheWave && !Player.playerIsDead && finishBossWave) {
						// Clearing itsTimeToFight in the same frame stops these coroutines from
						// being started again on the next Update.
						StartCoroutine ("EndWaveSteps");
						StartCoroutine ("GoldIsStillPossible");
						itsTimeToFight = false;
					}
					
				}
				// A2 attack wave
				else {
					timerSpawn += Time.deltaTime;
					// Three limits apply: the spawn interval, the wave total, and the cap on
					// enemies alive at once. For example, with a total of 15 and enemyQtt 4,
					// spawning pauses whenever 4 are alive and stops after the 15th.
					if(timerSpawn >= timeSpawn && numberOfEnemiesSpawnedInTheWave < totalOfEnemiesInTheWave && numberOfEnemiesSpawnedInTheWave - numberOfEnemiesKilledInTheWave < enemyQtt) {
						SpawnMaMinions();
					}
					
					// The wave ends only while the player is alive; if the player is dead, the
					// wave stays open.
					if(numberOfEnemiesKilledInTheWave >= totalOfEnemiesInTheWave && !Player.playerIsDead) {
						StartCoroutine ("EndWaveSteps");
						StartCoroutine ("GoldIsStillPossible");
						itsTimeToFight = false;
					}
					
				}
				
			}
			
			
			// B) survival mode
			
			else if(gameMode == 1) {
				
				timerSpawn += Time.deltaTime;
				// Survival has no end condition here; it ends through SurvivalFinalSteps.
				if(timerSpawn >= timeSpawn && numberOfEnemiesSpawnedInTheWave - numberOfEnemiesKilledInTheWave < survivalNumberSpawn) {
					SurvivalSpawn();
				}
			}
			
			timerSpawnPot += Time.deltaTime;
			// Clamped at 15 so the cooldown reads as ready without the value growing without
			// limit.
			if(timerSpawnPot >= 15f) {
				timerSpawnPot = 15;
			}			
		}
		
		if(isGoldPanelActive) {
			timerGold += Time.deltaTime;
			// Any gold gain resets timerGold in AddMoney, so the panel stays up while gold keeps
			// arriving.
			if(timerGold > 5){
				timerGold = 0;
				isGoldPanelActive = false;
				// The panel shrinks first and is deactivated in DeactivateGoldPanel, the tween's
				// completion callback.
				iTween.ScaleTo(goldPanel, iTween.Hash (
					"scale", new Vector3(0.01f, 0.01f, 0.01f),
					"time", 0.2f, 
					"easetype", iTween.EaseType.easeInElastic,
					"oncompletetarget", this.gameObject,
					"oncomplete", "DeactivateGoldPanel"));
			}
		}
	}
	
	
	// Normal mode managing
	
	private void PreNewWave() {
		// iron bars
		iTween.MoveTo(ironBars, iTween.Hash(
				"position", ironBarsPositions [0].transform.position,
				"speed", 0.3f, 	
				"easetype", "easeInOutSine"
			));
		
		
		ironBarsDust.Play();
		
		// SendMessage calls PlayAudioNow on every component of this GameObject that has it.
		this.gameObject.SendMessage("PlayAudioNow");
	}
	
	/// <summary>
	/// Counters are reset before itsTimeToFight is raised at the end, so Update never reads the
	/// previous wave's values.
	/// </summary>
	private void NewWave() {
		
		// init waves and spawns
		numberOfEnemiesKilledInTheWave = 0;
		numberOfEnemiesSpawnedInTheWave = 0;
		timerSpawn = 0;
		spawnIndex = 0;
		
		// The Fairy kit out its weapons
		shop.SendMessage("WhatAreMyWeapons");
		
		
		// the shop disappears
		iTween.ScaleTo(shop, new Vector3(0.01f, 0.01f, 0.01f), 0.25f);
		
		// boom
		puffSound.SendMessage("PlayAudioNow");
		puff.Play();
		
		achievs.SetActiveRecursively(false);
		
		// The zoomed shop cameras are switched off for the fight and turned back on in
		// ItsShopTime2.
		mySecCam[0].active = false;
		mySecCam[1].active = false;
		
		// The 0.5 second delay lets the scale-down and the puff play before the shop jumps off
		// screen.
		iTween.MoveTo(shop, iTween.Hash(
			"position", new Vector3(200, 0, 0),
			"time", 0.01f,
			"easytype", "linear", 
			"delay", 0.5f 
			));
		
		// Cleared because WaveDefault and ThisIsHell append or add prefabs, and the spawn code
		// relies on indexes 0, 1 and 2 being this wave's.
		if(myEnemies.Count > 0) {
			myEnemies.Clear();
		}
		
		// mode normal
		
		if(gameMode == 0) {
			
			// On boss waves (multiples of 5) control is given only at the end of WaveWarning,
			// after the announcement.
			if(actualWaveNumber%5 != 0) {
				// I have access to my weapons
				player.DoIHaveTheControl(true);
			}
			
			// Quelle vague ?
			ThisIsTheStoryOfMaLife();
			
			// Warning de nouvelle vague
			StartCoroutine("WaveWarning");
			
			// Reset so the boss-wave rules in Update start with the boss alive.
			finishBossWave = false;
			
			// Help Tap
			if(waveNumber == 1 && numberOf0 == 0) {
				StartCoroutine ("SpawnHelpTap");
			}
		}
		
		// Mode survival
		
		else if(gameMode == 1) {
			
			// I have access to my weapons
			player.DoIHaveTheControl(true);
			
			// boss qtt reset
			currentNumberOfBosses = 0;
			
			// spawn time
			timeSpawn = 2f;
			
			// maggic
			cam.SendMessage ("HeyMrDJ", 2);
			
			// find out whats at stake
			ThisIsHell();
		}
		
		
		// Pause buton
		pauseButtons[0].SetActiveRecursively(true);
		// During a fight entry 0 is the pause button and entry 1 the resume button; PauseIsOn2 and
		// PlayIsOn2 swap them.
		pauseButtons[1].SetActiveRecursively(false);
		
		// da fight can start
		itsTimeToFight = true;
		// Opens the animated gold window; GoldIsStillPossible closes it 4 seconds after the wave
		// ends.
		goldIsStillPossible = true;
	}
	
	IEnumerator WaveWarning() {
		
		// Non-boss waves show an empty kill bar (fill 0), and entry 2 stays hidden until
		// EndWaveSteps.
		if(actualWaveNumber%5 != 0) {
			waveCounterSprites[0].active = true;
			waveCounterSprites[0].GetComponent<UIFilledSprite>().fillAmount = 0;
			waveCounterSprites[1].active = true;
			waveCounterSprites[2].active = false;
		}
		
		// With this wait, the 0.5 second pop, the 2.5 second hold and the 0.25 second exit, the
		// banner lasts about 3.75 seconds.
		yield return new WaitForSeconds(0.5f);
		
		NGUITools.SetActive (wavePanel, true);
		wavePanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		
		if(actualWaveNumber%5 == 0) {
			waveLabel.text = "Boss Wave !";
		}
		else {
			waveLabel.text = "Wave " + actualWaveNumber;
			cam.SendMessage ("HeyMrDJ", 1);
		}
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(1f, 1f, 1f),
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutElastic
			));
		
		// Boss wave !
		if(actualWaveNumber%5 == 0) {
			cam.SendMessage("ShakeItBaby", 2f);
			tremorSound.SendMessage("PlayAudioNow");
		}
		
		yield return new WaitForSeconds(2.5f);
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(0.1f, 0.1f, 0.1f),
			"time", 0.2f,
			"easetype", iTween.EaseType.linear
			));
		
		// Ending music
		if(actualWaveNumber%5 == 0) {
			cam.SendMessage ("HeyMrDJ", 2);
		}
		
		yield return new WaitForSeconds(0.25f);
		
		NGUITools.SetActive (wavePanel, false);
		// Control is given here for every mode-0 wave, boss waves included.
		player.DoIHaveTheControl(true);
		
	}
	
	// *** Are the Player's weapons ready for their next challenge ? *** 
	
	private void ItsShopTime2() {
		
		puff.Play();
		
		puffSound.SendMessage("PlayAudioNow");
		
		// Looked up by name on each call, so the scene needs an object named "ShopPosition".
		GameObject shopPos = GameObject.Find("ShopPosition");
		
		// No more forced outfit
		shop.transform.position = shopPos.transform.position;
		
		// Coaaaarcuu !?
		iTween.ScaleTo(shop, new Vector3(0.12593f, 0.12593f, 0.12593f), 0.5f);
		
		// The shop and camera receive named messages to return to their shop state.
		shop.SendMessage("RightSignParticle", 0);
		
		mySecCam[0].active = true;
		mySecCam[1].active = true;
		
		cam.SendMessage("ShopAllTheTime");
		
		achievs.SetActiveRecursively(true);
		shop.SendMessage("FairyOff");
		
	}
	
	
	// *** Gold and the like ***
	
	
	// Feed my FairyKit
	public int MoneyMoneyMoneyMoney() {
		// During the gold window a gain is added only after GoldLabel's 1.4 second delay, so this
		// value can lag behind gold just collected.
		return goldAmmount;
	}
	
	// Feed little me
	private void AddMoney(int mny) {
		// Happiness
		if(goldIsStillPossible && mny > 0) {
			
			// Only the first gain in a burst pops the panel open and syncs its total; later gains
			// add labels and restart the 5 second timer.
			if(!isGoldPanelActive) {
				NGUITools.SetActive(goldPanel, true);
				goldLabel.GetComponent<UILabel>().text = ""+goldAmmount;
				foreach(GameObject gmo in goldLabels) {
					gmo.active = false;
				}
				
				goldPanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				iTween.ScaleTo(goldPanel, iTween.Hash(
					"scale", new Vector3(1f, 1f, 1f),
					"time", 0.2f,
					"easetype", iTween.EaseType.easeOutElastic
					));
			}
			
			// The coroutine adds mny to goldAmmount later, once its label finishes.
			StartCoroutine(GoldLabel (mny));
			
			isGoldPanelActive = true;
			timerGold = 0;
		}
		// Bitterness
		else {
			// Gains outside the window, and zero or negative amounts, change the balance at once
			// with no animation; a negative mny therefore subtracts immediately.
			goldAmmount += mny;
		}
		
	}
	
	private IEnumerator GoldLabel(int goldValue) {
		// Labels are taken in turn. With more pending gains than goldLabels entries, a label still
		// moving is taken again.
		GameObject gmo = goldLabels[goldLabelsIndex];
		gmo.active = true;
		gmo.GetComponent<UILabel>().text = "+"+goldValue;
		
		// Animation
		iTween.MoveFrom(gmo, iTween.Hash(
			"position", goldLabelStartPosition.transform.position,
			"time", 1.3f,
			"easetype", iTween.EaseType.linear
			));
		
		// Onto the next one
		goldLabelsIndex++;
		if(goldLabelsIndex >= goldLabels.Count) {
			goldLabelsIndex = 0;
		}
		
		// Clean your shit labels
		yield return new WaitForSeconds(1.3f);
		// The label empties and hides after its 1.3 second flight, before the total changes.
		gmo.GetComponent<UILabel>().text = "";
		gmo.active = false;
		iTween.ShakeScale(goldLabelPanel, new Vector3(96, 220, 1), 0.5f);
		
		coinGotSound.SendMessage("PlayAudioNow");
		
		yield return new WaitForSeconds(0.1f);
		
		// Gooold all over the place or not
		int pastGoldAmmount = goldAmmount;
		// For example, with 100 gold and +25, the label flies for 1.3 seconds, then after 0.1
		// seconds the display counts from 100 to 125 over 0.5 seconds through GoldUpdate.
		goldAmmount += goldValue;
		// Also adds to achievement 25's running total, which is capped at 10000.
		AchieValueFor25(goldValue);
		
		// Will it count or not...
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", (float)pastGoldAmmount,
			"to", (float)goldAmmount,
			"time", 0.5f,
			"easetype", iTween.EaseType.linear,
			"onupdatetarget", gameObject,
			"onupdate", "GoldUpdate"
			));
	}
	
	private IEnumerator GoldIsStillPossible() {
		// Gold that arrives after this window is added silently by AddMoney.
		yield return new WaitForSeconds(4f);
		goldIsStillPossible = false;
	}
	
	public void GoldUpdate(float goldDigger) {
		// The cast truncates the tweened float, so the display climbs in whole steps.
		goldLabel.GetComponent<UILabel>().text = ""+(int)goldDigger;
	}
	
	private void DeactivateGoldPanel() {
		NGUITools.SetActive (goldPanel, false);
	}
	
	
	// *** Rewards ***
	
	
	// One down...
	private void IKilledOne() {		
		// Also raises achievement 7's counter (entry 6) and clears the player's current target.
		numberOfEnemiesKilledInTheWave++;
		IncreaseAchieValueList(7);
		
		player.SendMessage("NoEnemyOfChoice");
		
		if(gameMode == 0 && actualWaveNumber%5 != 0) {
		// Fills the kill bar as killed over total; for example, 6 of 15 gives 0.4. This applies
		// only to mode-0 non-boss waves.
		waveCounterSprites[0].GetComponent<UIFilledSprite>().fillAmount = (float)numberOfEnemiesKilledInTheWave/(float)totalOfEnemiesInTheWave;
		}
	}
	
	// Wait a titaaaame
	// toujours derriere toi (...)
	// yooooo
	private void IKilledSomeoneSpecial() {
		// The boss used spawn slot 0, so counting its kill here keeps killed and spawned balanced
		// for the end check in Update.
		finishBossWave = true;
		numberOfEnemiesKilledInTheWave++;
		IncreaseAchieValueList(7);
		
		player.SendMessage("NoEnemyOfChoice");
	}
	
	// Gimme my dire straits
	private void ItemThrow() {
		
		// Throws at most one item per 15 seconds of fight time.
		if(timerSpawnPot >= 15) {
			
			timerSpawnPot = 0;
			
			GameObject pot;
			
			Vector3 itemZRefPosition = new Vector3();
			
			if(player.transform.position.z >= 0) {
				// Random.Range with ints returns -1000..999, so the landing spot shifts by about
				// ±0.4 on this side and ±1 on the other.
				itemZRefPosition = playerItemRefPosition[0].transform.position+new Vector3(Random.Range(-1000, 1000)/2500f, 0, 0);
			}
			else {
				itemZRefPosition = playerItemRefPosition[1].transform.position+new Vector3(Random.Range(-1000, 1000)/1000f, 0, 0);
			}
			
			Vector3 spawnPos = new Vector3();
			
			// The throw starts from the item spawn point on the player's side of x = 0.
			if(player.transform.position.x >= 0) {
				spawnPos = itemSpawnPoint[0].transform.position;
			}
			else {
				spawnPos = itemSpawnPoint[1].transform.position;
			}
			
			pot = Instantiate (tempPot, spawnPos, Quaternion.identity) as GameObject;
			
			pot.transform.localScale *= 1.5f;
			
			iTween.RotateTo(pot, iTween.Hash(
				"rotation", new Vector3(25, 0, 1800),
				"time", 2f,
				"easetype", iTween.EaseType.linear
				));
			
			// When the item lands, SmokeThis is called on the item itself.
			iTween.MoveTo(pot, iTween.Hash(
				"position", itemZRefPosition,
				"time", 2f,
				"easetype", "linear",
				"oncompletetarget", pot,
				"oncomplete", "SmokeThis"
				));
			
			// Layer 2 is Unity's built-in Ignore Raycast layer.
			pot.layer = 2;
			
			IncreaseAchieValueList(22);
			
			// The item is removed 15 seconds after spawning whether or not it was picked up.
			Destroy(pot, 15);
			
			// The result is in 0..4, so soundTakeIt needs at least five entries.
			int randomSound = Random.Range(0, 10000)%5;
			
			soundTakeIt[randomSound].SendMessage("PlayAudioNow");
		}
	}
	
	
	// *** Save stuff ***
	
	
	private void SaveMaGold() {
		PlayerPrefs.SetInt("GA", goldAmmount);
		// Also saves achievement 25's progress, and unlocks it once the total reaches 10000.
		GiveMaAchievement(25);
	}
	
	// Wave is saved
	private void SaveMaWave() {
		PlayerPrefs.SetInt("WN", waveNumber);
	}
	
	// Continue game : next new strength
	private void SaveMa0() {
		PlayerPrefs.SetInt("N0", numberOf0);
	}
	
	// bosses !
	private void SaveMaBoss() {
		// Only a new best is written, so a weaker run keeps the old record.
		if(currentNumberOfBosses > numberOfBosses) {
			PlayerPrefs.SetInt("NoB", currentNumberOfBosses);
		}
		StartCoroutine("BossWarning");
	}
	
	// *** Survival mode ***
	
	private void BossIsDeadNext() {
		// Incremented before ThisIsHell so the next boss and the difficulty use the new count.
		currentNumberOfBosses++;
		ThisIsHell();
		
		// UI
		StartCoroutine("BossWarning");
		
		// Updating the value before GiveMaAchievement(12) lets the unlock check see the new best
		// in the same call.
		IncreaseAchieValueList(12);
		GiveMaAchievement(12);
		IncreaseAchieValueList(7);
		
		player.SendMessage("NoEnemyOfChoice");
	}
	
	private IEnumerator BossWarning() {
		yield return new WaitForSeconds(0.5f);
		
		NGUITools.SetActive (wavePanel, true);
		wavePanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		
		// Singular text for exactly one boss; 0 or more than one use the plural form.
		if(currentNumberOfBosses == 1) {
			waveLabel.text = "1 Boss";
		}
		else {
			waveLabel.text = "" + currentNumberOfBosses +" Bosses";
		}
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(1f, 1f, 1f),
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutElastic
			));
		
		yield return new WaitForSeconds(2.5f);
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(0.1f, 0.1f, 0.1f),
			"time", 0.2f,
			"easetype", iTween.EaseType.linear
			));
		
		yield return new WaitForSeconds(0.25f);
		
		NGUITools.SetActive (wavePanel, false);
	}
	
	private void ThisIsHell() {
		
		int currentChampionshipChamp = 0;
		
		// evil power ! begin at 1 !!!!
		if(currentNumberOfBosses == 0) {
			// Both 0 and 5 bosses give 1. The cycle runs 1, 2, 3, 4, 5, 1, and so on: for example,
			// 4 gives 5 and 6 gives 2.
			currentChampionshipChamp = 1;
		}
		else {
			// n%5
			currentChampionshipChamp = (currentNumberOfBosses%5)+1;
		}
		
		// one scondi gess
		timeSpawn -= 0.1f;
		if(timeSpawn < 1) {
			timeSpawn = 1f;
		}
		
		// wwfwftf is this
		int additionalNumberOfBosses = 0;
		// One extra for every five bosses, capped at 3. For example, 12 bosses give 2, so 4 are
		// alive at once and every third spawn is the second type.
		additionalNumberOfBosses += currentNumberOfBosses/5; // kiiiill the boss
		
		if(additionalNumberOfBosses > 3) {
			additionalNumberOfBosses = 3;
		}
		
		survivalNumberSpawn = 2 + additionalNumberOfBosses; // is he in my arena?
		enemySpawnRate = 5 - additionalNumberOfBosses; // ain't ther nobzzz?!
		
		myEnemies.Clear();
		
		// The names have three digits; champion 2 loads Enemy003 and Enemy004.
		GameObject enemy1 = Resources.Load("Enemy" + ((currentChampionshipChamp*2)-1).ToString("000")) as GameObject;
		GameObject enemy2 = Resources.Load("Enemy" + ((currentChampionshipChamp*2)).ToString("000")) as GameObject;
		
		myEnemies.Add (enemy1);
		myEnemies.Add (enemy2);
		
		// The next boss appears at once at spawnPoint[1], not at bossSpawnPoint.
		Instantiate (Resources.Load("Boss"+currentChampionshipChamp.ToString("00")) as GameObject, spawnPoint[1].transform.position, Quaternion.identity);
	}
	
	private void SurvivalSpawn() {
		timerSpawn = 0;
		// Here enemySpawnRate is between 2 and 5, so the modulo never divides by zero. For
		// example, with rate 5, spawns 0, 5 and 10 use myEnemies[1].
		int decider = numberOfEnemiesSpawnedInTheWave%enemySpawnRate;
		
		if(decider == 0) {
			Instantiate (myEnemies[1], spawnPoint[spawnIndex].transform.position, Quaternion.identity);
		}
		else { 
			Instantiate (myEnemies[0], spawnPoint[spawnIndex].transform.position, Quaternion.identity);
		}
		
		spawnIndex++;
		if(spawnIndex >= spawnPoint.Count) {
			spawnIndex = 0;
		}
		
		numberOfEnemiesSpawnedInTheWave++;
	}
	
	// Fini the Survivaaaal !
	private void SurvivalFinalSteps() {
		// Saves the best boss count (which also shows the boss banner) and the gold.
		SaveMaBoss();
		SaveMaGold();
	}
	
	
	// **** The wave story ****
	
	
	private void ThisIsTheStoryOfMaLife() {
		// The cases cover waves 1 to 25, and EndWaveSteps wraps waveNumber back to 1 after 25.
		switch(actualWaveNumber) {
			
			case 1:
				
				// The arguments are: total, extra per loop, cap alive at once, second-type rate,
				// boss wave flag, first prefab, second prefab and boss prefab.
				WaveDefault(15, 	5, 		4, 	0, 	false, 	1, 	2, 	1);
			
				// wave 1:
				// 15 Ranger 1 / 
				// 4 enemies in the arena / 
				// no boss 3
				// no tower
				// ranger 1/2
				
				break;
			
			case 2:
				
				WaveDefault(20, 	5, 		5, 	0, 	false, 	1, 	2, 	1);
			
				// wave 2:
				// 20 Ranger 1 / 
				// 5 enemies in the arena / 
				// no boss 3
				// no tower
				// ranger 1/2
				
				break;
			
			case 3:
			
				WaveDefault(15, 	5, 		5, 	4, 	false, 	1, 	2, 	1);
			
				// wave 3:
				// 15 Ranger 1 / 
				// 5 enemies in the arena /
				// 1 ranger 2 in 4 enemies/
				// no boss 3
				// no tower
				// ranger 1/2
				
				break;
			
			case 4:
				
				WaveDefault(20, 	5, 		5, 	4, 	false, 	1, 	2, 	1);
			
				// wave 4:
				// 20 Ranger 1 / 
				// 5 enemies in the arena /
				// 1 ranger 2 in 4 enemies/
				// no boss 3
				// no tower
				// ranger 1/2
				
				break;
				
			case 5:
			
				WaveDefault(25, 	3, 		3, 	0, 	true, 	1, 	2, 	1);
			
				// wave 5:
				// boss wave
				// ranger boss
			
				break;
			
			case 6:
				
				WaveDefault(15, 	5, 		3, 	0, 	false, 	3, 	4, 	2);
			
				// wave 6:
				// 15 Bomber 3 / 
				// 3 bombers in the arena / 
				// no boss 4
				// no tower
				
				break;
			
			case 7:
				
				WaveDefault(20, 	5, 		4, 	0, 	false, 	3, 	4, 	2);
			
				// wave 7:
				// 20 Bomber 3 / 
				// 4 bombers in the arena / 
				// no boss 4
				// Dynamite
				
			
				if(numberOf0 == 0) {
					// The first loop starts the traps in style 0 without return; later loops use
					// style 1 with return.
					SpawnMaTraps(4, 0, 0, false);
				}
				else {
					SpawnMaTraps(4, 0, 1, true);
				}
				
				break;
			
			case 8:	
				
				WaveDefault(20, 	5, 		5, 	4, 	false, 	3, 	4, 	2);
			
				// wave 8:
				// 20 Bomber 3 / 
				// 5 bombers in the arena /
				// 1 bombers 4 in 4 bombers/
				// no boss 4
				// no tower
				break;
			
			case 9:
				
				WaveDefault(20, 	5, 		4, 	2, 	false, 	3, 	4, 	2);
			
				// wave 9:
				// 20 Bomber 3 / 
				// 4 bombers in the arena /
				// 1 bombers 4 in 2 bombers/
				// no boss 4
				// RedBarrel
				
			
				if(numberOf0 == 0) {
					SpawnMaTraps(4, 0, 0, false);
				}
				else {
					SpawnMaTraps(4, 0, 1, true);
				}
				break;
				
			case 10:
				WaveDefault(25, 	3, 		3, 	0, 	true, 	3, 	4, 	2);
			
				// wave 10:
				// boss wave
				// bomber boss
			
				break;
			
			case 11:
				
				WaveDefault(20, 	5, 		3, 	0, 	false, 	5, 	6, 	3);
			
				// wave 11:
				// 20 Assassin 5 / 
				// 3 Assassins in the arena / 
				// no boss 6
				// no tower
				break;
			
			case 12:	
				
				WaveDefault(20, 	5, 		4, 	0, 	false, 	5, 	6, 	3);
			
				// wave 12:
				// 20 Assassin 5 / 
				// 4 Assassins in the arena / 
				// no boss 6
				// Pristine Knight
			
			
				if(numberOf0 == 0) {
					SpawnMaTraps(4, 1, 0, false);
				}
				else {
					SpawnMaTraps(4, 1, 1, true);
				}
				break;
			
			case 13:				
				
				WaveDefault(15, 	5, 		5, 	4, 	false, 	5, 	6, 	3);
			
				// wave 13:
				// 15 Assassin 5 / 
				// 5 Assassins in the arena /
				// 1 Assassin 6 in 4 Assassins/
				// no boss 6
				// note : 60% faster
				break;
			
			case 14:
				
				WaveDefault(20, 	5, 		4, 	2, 	false, 	5, 	6, 	3);
			
				// wave 14:
				// 20 Assassin 5 / 
				// 4 Assassins in the arena /
				// 1 Assassin 6 in 2 Assassins/
				// no boss 6
				// Shuriken
			
				if(numberOf0 == 0) {
					SpawnMaTraps(4, 1, 0, false);
				}
				else {
					SpawnMaTraps(4, 1, 1, true);
				}
				break;
			
			case 15:
				WaveDefault(25, 	3, 		3, 	0, 	true, 	5, 	6, 	3);
			
				// wave 15:
				// boss wave
				// assassin boss
			
				break;
				
			case 16:
				
				WaveDefault(20, 	5, 		3, 	0, 	false, 	7, 	8, 	4);
			
				// wave 16:
				// 20 Guard 7 / 
				// 3 Guards in the arena / 
				// no boss 8
				// no tower
				break;
			
			case 17:
				
				WaveDefault(20, 	5, 		4, 	0, 	false, 	7, 	8, 	4);
			
				// wave 17:
				// 20 Guard 7 / 
				// 4 Guards in the arena / 
				// no boss 8
				// Hellfire
			
			
				if(numberOf0 == 0) {
					SpawnMaTraps(4, 2, 0, false);
				}
				else {
					SpawnMaTraps(4, 2, 1, true);
				}
				break;
				
				
			case 18:	
				
				WaveDefault(20, 	5, 		5, 	6, 	false, 	7, 	8, 	4);
			
				// wave 18:
				// 20 Guard 7 / 
				// 5 Guards in the arena /
				// 1 Guard 8 in 6 Guards/
				// no boss 8
				// no towerExplosion
				break;
				
			case 19:	
				
				WaveDefault(20, 	5, 		4, 	5, 	false, 	7, 	8, 	4);
			
				// wave 19:
				// 20 Guard 7 / 
				// 4 Guards in the arena /
				// 1 Guard 8 in 5 Guards/
				// no boss 8
				// Hellfire
			
				if(numberOf0 == 0) {
					SpawnMaTraps(4, 2, 0, false);
				}
				else {
					SpawnMaTraps(4, 2, 1, true);
				}
				break;
			
			case 20:
				WaveDefault(25, 	3, 		3, 	0, 	true, 	7, 	8, 	4);
			
				// wave 20:
				// boss wave
				// guard boss
			
				break;
			
			case 21:
				
				WaveDefault(20, 	5, 		3, 	0, 	false, 	9, 	10, 	5);
			
				// wave 21:
				// 20 GolemLoner 9 / 
				// 3 GolemLoners in the arena / 
				// no boss 10
				// no tower
				break;
			
			case 22:
				
				WaveDefault(20, 	5, 		4, 	0, 	false, 	9, 	10, 	5);
			
				// wave 22:
				// 20 GolemLoner 9 / 
				// 4 GolemLoners in the arena / 
				// no boss 10
				// no trap
				break;
			
			case 23:				
				
				WaveDefault(20, 	5, 		5, 	4, 	false, 	9, 	10, 	5);
			
				// wave 23:
				// 20 GolemLoner 9 / 
				// 5 GolemLoners in the arena /
				// 1 GolemLoner 10 in 4 GolemLoners/
				// no boss 10
				// no trap
				break;
			
			case 24:
				
				WaveDefault(20, 	5, 		4, 	2, 	false, 	9, 	10, 	5);
			
				// wave 24:
				// 20 GolemLoner 9 / 
				// 4 GolemLoners in the arena /
				// 1 GolemLoner 10 in 2 GolemLoners/
				// no boss 10
				// no trap
				break;
			
			case 25:
			
				WaveDefault(15, 	3, 		3, 	0, 	true, 	9, 	10, 	5);
			
				// wave 25:
				// boss wave
				// Golem boss
			
				break;
		}
	}
	
	private void WaveDefault(int enemyTotalWave, int enemyTotalWaveProgression, int enemyArenaTotal, int enemyRate, bool bossWave, int enemyNumb1, int enemyNumb2, int bossNumb) {
		
		// For example, loop 3 gives 0.7 seconds, and loop 5 and later are held at 0.5.
		timeSpawn = 1f - 0.1f*numberOf0;
		
		if(timeSpawn < 0.5f) {
			timeSpawn = 0.5f;
		}
		
		// For example, wave 1 (15 plus 5 per loop) has 25 in loop 2 and reaches the cap of 30 from
		// loop 3.
		totalOfEnemiesInTheWave = enemyTotalWave + enemyTotalWaveProgression*numberOf0; // enemies in wave
		
		if(totalOfEnemiesInTheWave > 30) {
			totalOfEnemiesInTheWave = 30;
		}
		
		enemyQtt = enemyArenaTotal; // spawning QTT
		
		enemySpawnRate = enemyRate; // spawning Rate
		
		itIsBossWave = bossWave;
		
		// Builds a three-digit name, so 1 becomes Enemy001, matching ThisIsHell's format.
		GameObject gmo = Resources.Load("Enemy"+("0"+enemyNumb1.ToString("00"))) as GameObject;
		
		myEnemies.Add (gmo);

		gmo = Resources.Load("Enemy"+("0"+enemyNumb2.ToString("00"))) as GameObject;

		myEnemies.Add (gmo);	

		gmo = Resources.Load("Boss"+bossNumb.ToString("00")) as GameObject;
		
		// Appended third, so BossSpawnTime's myEnemies[2] is this boss.
		myEnemies.Add (gmo);
	}
	
	private void SpawnMaMinions() {
		
		timerSpawn = 0;
		// Defaults to 1 so that a rate of 0 never picks the second prefab.
		int decider = 1;
		
		if(enemySpawnRate != 0) {
			// For example, with rate 4 the counts 0, 4, 8 and so on give 0. On a non-boss wave the
			// very first spawn is therefore the second type.
			decider = numberOfEnemiesSpawnedInTheWave%enemySpawnRate;
		}
		
		if(itIsBossWave) {
			// Slot 0 of a boss wave starts the delayed boss and no minion, but still advances
			// spawnIndex and the count.
			if(numberOfEnemiesSpawnedInTheWave == 0) {
				StartCoroutine("BossSpawnTime");
			}
			else {
				if(decider == 0) {
					Instantiate (myEnemies[1], spawnPoint[spawnIndex].transform.position, Quaternion.identity);
				}
				else { 
					Instantiate (myEnemies[0], spawnPoint[spawnIndex].transform.position, Quaternion.identity);
				}
			}
		}
		else {
			if(decider == 0) {
				Instantiate (myEnemies[1], spawnPoint[spawnIndex].transform.position, Quaternion.identity);
			}
			else { 
				GameObject slime = Instantiate (myEnemies[0], spawnPoint[spawnIndex].transform.position, Quaternion.identity) as GameObject;
				// Checks waveNumber, the furthest wave, not actualWaveNumber, and only first-type
				// enemies get the hint.
				if(!helpAtkOk && waveNumber == 1 && numberOf0 == 0) {
					GameObject slug = Instantiate (helpTapAtk, slime.transform.position, Quaternion.identity) as GameObject;
					// Hands the new enemy to the hint object by message.
					slug.SendMessage("GiveMySlime", slime);
				}
			}
		}
		
		spawnIndex++;
		if(spawnIndex >= spawnPoint.Count) {
			spawnIndex = 0;
		}
		
		
		numberOfEnemiesSpawnedInTheWave++;
	}
	
	IEnumerator BossSpawnTime() {
		yield return new WaitForSeconds(2f);
		// Spawns after a 2 second delay at the dedicated boss point.
		Instantiate (myEnemies[2], bossSpawnPoint.transform.position, Quaternion.identity);
	}
	
	private void SpawnMaTraps(int trapNumber, int trapType, int trapStyle, bool trapWillReturn) {
		
		// 4 means every tower; any other value indexes towers directly.
		if(trapNumber == 4) {
			foreach (Trap trap in towers) {
				trap.ActivateTrap(trapType, trapStyle, trapWillReturn);
			}
		}
		else {
			towers[trapNumber].ActivateTrap(trapType, trapStyle, trapWillReturn);
		}
	}
	
	IEnumerator EndWaveSteps() {
		
		// Shows entry 2 of the counter on non-boss waves.
		if(actualWaveNumber%5 != 0) {
			waveCounterSprites[2].active = true;
		}
		
		player.AndItEnds();
		
		foreach (Trap trap in towers) {
			trap.DeactivateTrap();
		}
		
		NGUITools.SetActive (wavePanel, true);
		wavePanel.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(1f, 1f, 1f),
			"time", 0.5f,
			"easetype", iTween.EaseType.easeOutElastic
			));
		
		// random love, i need it ! la la la...
		int rand = Random.Range(0, 11000)%11;
		
		switch(rand) {
			case 0: waveLabel.text = "Nice Job"; break;
			case 1: waveLabel.text = "Well Done"; break;
			case 2: waveLabel.text = "Excellent"; break;
			case 3: waveLabel.text = "Fantastic"; break;
			case 4: waveLabel.text = "Marvellous"; break;
			case 5: waveLabel.text = "Good Job"; break;
			case 6: waveLabel.text = "Superb"; break;
			case 7: waveLabel.text = "Good Work"; break;
			case 8: waveLabel.text = "Great"; break;
			case 9: waveLabel.text = "Nicely Done"; break;
			case 10: waveLabel.text = "Perfect"; break;
		}
		
		yield return new WaitForSeconds(5f);
		
		iTween.ScaleTo(wavePanel, iTween.Hash(
			"scale", new Vector3(0.1f, 0.1f, 0.1f),
			"time", 0.2f,
			"easetype", iTween.EaseType.linear
			));
		
		foreach(GameObject gmo in waveCounterSprites) {
			gmo.active = false;
		}
		
		// Pause buton off
		pauseButtons[0].SetActiveRecursively(false);
		pauseButtons[1].SetActiveRecursively(false);
		
		// Off to his room
		player.gameObject.SendMessage("PlayerGoToYourRoom");
		
		// iron bars
		iTween.MoveTo(ironBars, iTween.Hash(
				"position", ironBarsPositions [1].transform.position,
				"speed", 0.3f, 	
				"easetype", "easeInOutSine"
			));
		
		// Progress grows only when the furthest wave is beaten; replaying an earlier wave saves
		// but unlocks nothing.
		if(actualWaveNumber == waveNumber) {
			waveNumber++;
			actualWaveNumber++;
			
			// Beating wave 25 restarts at wave 1 with one more loop, saves the loop count, and
			// checks achievements 10 and 23.
			if(waveNumber > 25) {
				waveNumber = 1;
				numberOf0++;
				SaveMa0();
				GiveMaAchievement(10);
				IncreaseAchieValueList(23);
				GiveMaAchievement(23);
				
				// JUST DO IT ! just go to end this game
				StartCoroutine("CallEnding");
			}
		}
		
		// Saved after every wave, even when nothing advanced.
		SaveMaWave();
		SaveMaGold();
		
		// music volume
		cam.SendMessage("MusicVolume", 2f);
		
		yield return new WaitForSeconds(0.3f);
		
		NGUITools.SetActive (wavePanel, false);
	}
	
	IEnumerator CallEnding() {
		// The overlay is enabled before fading to opaque over 1.5 seconds; the scene changes after
		// 2 seconds.
		fadeOut.active = true;
		iTween.FadeTo(fadeOut, iTween.Hash (
			"amount", 1f,
			"time", 1.5f,
			"easetype", iTween.EaseType.easeInCubic
			));
		yield return new WaitForSeconds(2);
		
		Application.LoadLevel("Final");
	}
	
	// ********** ACHIEVEMENT STUFF **********
	
	private void WhichAchievementDoIHave() {
		for(int i = 0; i < 25; i++) {
			// Keys missing from the save read as 0, which means locked with no progress.
			achievList[i] = PlayerPrefs.GetInt("AiU"+i.ToString("00"));
			achieValueList[i] = PlayerPrefs.GetInt("AVL"+i.ToString("00"));
		}
	}
	
	private void GiveMaAchievement(int achievInt) {
		
		// Each case unlocks only if the achievement is still locked and, for some, its progress at
		// the same index (achievInt - 1) meets a threshold.
		bool iGetTheAchiev = false;
		
		switch(achievInt) {
				
			case(1):
				if(achievList[0] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(2):
				if(achievList[1] == 0 && achieValueList[1] >= 2) {
					iGetTheAchiev = true;
				}
				break;
				
			case(3):
				if(achievList[2] == 0 && achieValueList[2] >= 2) {
					iGetTheAchiev = true;
				}
				break;
				
			case(4):
				if(achievList[3] == 0 && achieValueList[3] >= 2) {
					iGetTheAchiev = true;
				}
				break;
				
			case(5):
				if(achievList[4] == 0 && achieValueList[4] >= 2) {
					iGetTheAchiev = true;
				}
				break;
				
			case(6):
				if(achievList[5] == 0 && achieValueList[5] >= 500) {
					iGetTheAchiev = true;
				}
				break;
				
			case(7):
				if(achievList[6] == 0 && achieValueList[6] >= 1000) {
					iGetTheAchiev = true;
				}
				break;
				
			case(8):
				if(achievList[7] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(9):
				if(achievList[8] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(10):
				if(achievList[9] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(11):
				if(achievList[10] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(12):
				if(achievList[11] == 0 && achieValueList[11] >= 10) {
					iGetTheAchiev = true;
				}
				break;
				
			case(13):
				if(achievList[12] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(14):
				if(achievList[13] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(15):
				if(achievList[14] == 0) {
					iGetTheAchiev = true;
				}
				break;
				
			case(16):
				if(achievList[15] == 0 && achieValueList[15] >= 100) {
					iGetTheAchiev = true;
				}
				break;
				
			case(17):
				if(achievList[16] == 0 && achieValueList[16] >= 1000) {
					iGetTheAchiev = true;
				}
				break;
				
			case(18):
				if(achievList[17] == 0 && achieValueList[17] >= 100) {
					iGetTheAchiev = true;
				}
				break;
				
			case(19):
				if(achievList[18] == 0 && achieValueList[18] >= 100) {
					iGetTheAchiev = true;
				}
				break;
				
			case(20):
				if(achievList[19] == 0 && achieValueList[19] >= 25) {
					iGetTheAchiev = true;
				}
				break;
			
			case(21):
				if(achievList[20] == 0) {
					iGetTheAchiev = true;
				}
				break;
			
			case(22):
				if(achievList[21] == 0 && achieValueList[21] >= 100) {
					iGetTheAchiev = true;
				}
				break;
			
			case(23):
				if(achievList[22] == 0 && achieValueList[22] >= 3) {
					iGetTheAchiev = true;
				}
				break;
				
			case(24):
				if(achievList[23] == 0 && achieValueList[23] >= 6111111) {
					iGetTheAchiev = true;
				}
				break;
			
			case(25):
				if(achievList[24] == 0 && achieValueList[24] >= 10000) {
					iGetTheAchiev = true;
				}
				break;
			
		}
		
		if(iGetTheAchiev) {
			PlayerPrefs.SetInt("AiU"+(achievInt-1).ToString("00"), 1);
			achievList[achievInt-1] = 1;
			
			// Raises a flag in PlayerPrefs for other scripts to read.
			PlayerPrefs.SetInt("NewAchievs", 1);
		}
		
		// Progress is saved on every call, unlocked or not. achievInt must be in 1..25, because
		// any other value matches no case and then indexes past the arrays.
		PlayerPrefs.SetInt("AVL"+(achievInt-1).ToString("00"), achieValueList[achievInt-1]);
	}
	
	// Control the SN menu
	
	public int ReturnAchievementBool(int achievInt) {
		int achievMe = 0;
		// Returns 1 once unlocked and 0 otherwise.
		achievMe = achievList[achievInt-1];
		
		return achievMe;
	}
	
	// More feedback to the PLAYER-PAWN
	
	public int AchievProgress(int achievInt) {
		if(achievInt == 2 || achievInt == 3 || achievInt == 4 || achievInt == 5) {
			// These four report their stored value plus one.
			return (achieValueList[achievInt-1]+1);
		}
		else if (achievInt == 24) {
			// Reports only the millions part; for example, 3000000 gives 3.
			return achieValueList[achievInt-1]/1000000;
		}
		return achieValueList[achievInt-1];
	}
	
	private void IncreaseAchieValueList(int achievInt) {
		// Boss killer
		if(achievInt == 12) {
			if(currentNumberOfBosses > numberOfBosses) {
				achieValueList[achievInt-1] = currentNumberOfBosses;
			}
		}
		else {
			achieValueList[achievInt-1]++;
		}
	}
	
	// Best score of game modes
	private void AchieValueFor24(int whichHex) {
		// Reads the decimal digit at position whichHex. If it is 0, adds 1 there and 1000000 on
		// top; for example, 0 with whichHex 2 becomes 1000100, and a second call with 2 changes
		// nothing.
		int tempHex = achieValueList[23]/(int)Mathf.Pow(10, whichHex);
		if(tempHex%10 == 0) {
			achieValueList[23] += (int)Mathf.Pow(10, whichHex)+(1000000);
		}
	}
	
	private void AchieValueFor25(int tempGold) {
		achieValueList[24] += tempGold;
		// Capped at 10000, the threshold checked for achievement 25.
		if(achieValueList[24] > 10000) {
			achieValueList[24] = 10000;
		}
	}	
	
	
	// *************************************
	
	private void AfterFadeOut () {
		// Called by the opening fade from Start.
		fadeOut.active = false;
	}
	
	// *************************************
	
	private void NextWave() {
		actualWaveNumber++;
		if(actualWaveNumber > waveNumber) {
			actualWaveNumber = waveNumber;
		}
		// The shop is told to refresh the wave number it shows.
		shop.SendMessage("WaveNewNumber");
	}
	
	private void BackWave() {
		
		actualWaveNumber--;
		if(actualWaveNumber < 1) {
			actualWaveNumber = 1;
		}
		shop.SendMessage("WaveNewNumber");
	}
	
	private void PauseTheGame() {
		// A time scale below 0.1 is treated as paused, so this branch resumes.
		if(Time.timeScale < 0.1f) {
			// The overlay is cleared to fully transparent before being hidden, so it can be shown
			// again later at 50%.
			fadeOut.renderer.material.color = new Color(0f, 0f, 0f, 0f);
			fadeOut.active = false;
			
			Time.timeScale = 1f;
			
			// ignoretimescale keeps the button tween running while time is frozen.
			iTween.ScaleBy(pauseButtons[1], iTween.Hash(
				"amount", new Vector3(1.2f, 1.2f, 1f), 
				"time", 0.15f,
				"easetype", iTween.EaseType.easeOutQuad,
				"oncomplete", "PlayIsOn1",
				"oncompletetarget", gameObject,
				"ignoretimescale", true));
			
			// The collider stays off until PlayIsOn2, which blocks a second tap during the
			// animation.
			pauseButtons[1].collider.enabled = false;
			
			AudioListener.volume = 1f;
			
			pauseIsOn = false;
		}
		else {
			fadeOut.active = true;
			fadeOut.renderer.material.color = new Color(0f, 0f, 0f, 0.5f);
			
			// Freezing time stops Time.deltaTime, and with it the spawn, item and gold timers in
			// Update.
			Time.timeScale = 0f;
			
			pauseIsOn = true;
			
			iTween.ScaleBy(pauseButtons[0], iTween.Hash(
				"amount", new Vector3(1.2f, 1.2f, 1f), 
				"time", 0.15f,
				"easetype", iTween.EaseType.easeOutQuad,
				"oncomplete", "PauseIsOn1",
				"oncompletetarget", gameObject,
				"ignoretimescale", true));
			
			pauseButtons[0].collider.enabled = false;
		}
		
		buttonSound.SendMessage("PlayAudioNow");
	}
	
	/// <summary>
	/// Second step of the pause animation: the button grows by 1.2 in PauseTheGame, returns to
	/// scale 1 here, and PauseIsOn2 then swaps the buttons.
	/// </summary>
	private void PauseIsOn1() {
		iTween.ScaleTo(pauseButtons[0], iTween.Hash(
				"scale", new Vector3(1f, 1f, 1f),
				"time", 0.15f,
				"easetype", iTween.EaseType.easeOutQuad,
				"oncomplete", "PauseIsOn2",
				"oncompletetarget", gameObject,
				"ignoretimescale", true));
	}
	
	private void PauseIsOn2() {
		pauseButtons[0].collider.enabled = true;
		
		pauseButtons[0].SetActiveRecursively(false);
		
		pauseButtons[1].SetActiveRecursively(true);
		
		// Lowers the sound while paused; resuming restores it to 1 in PauseTheGame.
		AudioListener.volume = 0.1f;
	}
	
	private void PlayIsOn1() {
		iTween.ScaleTo(pauseButtons[1], iTween.Hash(
				"scale", new Vector3(1f, 1f, 1f),
				"time", 0.15f,
				"easetype", iTween.EaseType.easeOutQuad,
				"oncomplete", "PlayIsOn2",
				"oncompletetarget", gameObject,
				"ignoretimescale", true));
	}
	
	private void PlayIsOn2() {
		// Re-enables the resume button's collider before hiding it, so it works the next time it
		// is shown.
		pauseButtons[1].collider.enabled = true;
		
		pauseButtons[0].SetActiveRecursively(true);
		
		pauseButtons[1].SetActiveRecursively(false);
	}
	
	
	
	// Help Tap ?
	
	IEnumerator SpawnHelpTap() {
		yield return new WaitForSeconds(2f);
		// Repeats about every 4 seconds, spawning a new hint above the player each time, until
		// PlayerIsOnTheMove sets helpMoveOk.
		if(!helpMoveOk) {
		 	Instantiate(helpTap, player.transform.position+new Vector3(0, 0.25f, 1f), Quaternion.identity);
			yield return new WaitForSeconds(2f);
			// Restarts itself by name, so StopCoroutine("SpawnHelpTap") would also stop the loop.
			StartCoroutine("SpawnHelpTap");
		}
	}
	
	// Ok
	
	private void PlayerIsOnTheMove() {
		// Stops further movement hints for the rest of the scene.
		helpMoveOk = true;
	}
	
	private void PlayerIsOnTheAtk() {
		// Stops attack hints from being attached to newly spawned enemies.
		helpAtkOk = true;
	}
	
}
