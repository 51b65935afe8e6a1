/*
 * Drives a tower trap that rises, runs elemental particles and damage colliders, and sinks again.
 * ActivateTrap moves it to towerPositions[1], and ActivateTrap2 then turns on the element effects
 * and the spin. A proximity detector calls PlayerIsNear to start or stop TrapExplosion cycles.
 * When HP reaches zero, or when DeactivateTrap is called, the trap goes down through
 * DeactivateTrap2, TowerDown and CollidersOff. If trapWillReturn is set, TrapCheck raises it again
 * after 15 seconds, and trapElement and trapKind carry over between these steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Trap : MonoBehaviour {


	public GameObject gameManager;
	public Player player;
	public GameObject trapProtection;
	public int towerNumber;
	/// <summary>
	/// Particles are grouped in blocks of five per element: offsets 0–3 for the style effects and
	/// offset 4 for the explosion. Colliders 0–3 are the style areas and collider 4 is the
	/// explosion area.
	/// </summary>
	public List<ParticleSystem> trapParticle;
	public List<GameObject> trapColliders;
	public GameObject playerDetector;
	int trapElement;
	int trapKind;
	bool trapWillReturn;
	public float rotSpeed;
	bool trapRotate;
	public int trapMaxHP;
	int trapCurrentHP;
	bool trapHasDied;
	public List<GameObject> towerPositions;
	bool proximityExplosion = false;
	public GameObject fireSound;
	public GameObject icePoisonSound;
	int trapDamage = 2;
	int trapBaseDamage = 2;
	bool playSoundDown = true;
	// Use this for initialization
	void Awake ()
	{
		
		// Awake leaves the trap dormant: its colliders, detector, own collider and protection all
		// stay off until ActivateTrap.
		for (int i = 0; i < trapColliders.Count; i++){
			trapColliders[i].active = false;
		}

		playerDetector.active = false;

		gameObject.collider.enabled = false;

		trapProtection.SetActiveRecursively(false);
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (trapRotate){
			transform.Rotate (Vector3.down * rotSpeed * Time.deltaTime);
		}

		if (trapProtection.active){
			// Using the protection's own y makes it turn toward the player only around the
			// vertical axis.
			trapProtection.transform.LookAt (new Vector3(player.transform.position.x, trapProtection.transform.position.y,player.transform.position.z));
		}
	}







	void PlayerIsNear (bool b){
		proximityExplosion = b;
		if(proximityExplosion){
			StartCoroutine("TrapExplosion");
		}


	}


	/// <summary>
	/// While proximityExplosion stays true, the coroutine restarts itself and repeats a 3.5-second
	/// cycle: a 2 s swell, 0.25 s before the explosion collider turns on, 0.25 s with it active and
	/// a 1 s pause. If the flag is false on entry, it turns the element effects back on that
	/// ElementDeactivate switched off.
	/// </summary>
	IEnumerator TrapExplosion (){
		if (proximityExplosion){
		ElementDeactivate ();
		iTween.ScaleTo (gameObject, iTween.Hash("scale", new Vector3(1.15f, 1.15f, 1.15f), "time",1.9f, "easetype", iTween.EaseType.easeInOutCubic, "oncompletetarget", gameObject, "oncomplete", "PlayerIsNear2")); 
		
		yield return new  WaitForSeconds(2f);
		
		iTween.ScaleTo (gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time",0.25f, "easetype", iTween.EaseType.easeInOutCubic)); 

		// Offset 4 of the element's block is the explosion particle; element 1, for example, plays
		// index 9.
		trapParticle[trapElement * 5 + 4].Play();
		yield return new  WaitForSeconds(0.25f);

		trapColliders[4].active =true;


		yield return new  WaitForSeconds(0.25f);
		trapColliders[4].active =false;
		
		yield return new  WaitForSeconds(1f);
		StartCoroutine("TrapExplosion");
		}else{
			ElementActivate(trapElement, trapKind);
		}
	}



	void TrapDamage (){

		// The status code is the element plus one, so fire (element 0) sends code 1 in the
		// trailing table below.
		player.ChangeMyStatus(new Vector2(trapElement+1, trapDamage));
	}

	void ChangeMyLife (float howMuch){
		

		// Weapon sends negative amounts for damage, and the cast truncates any fraction.
		trapCurrentHP += (int)howMuch;
		
		if (trapCurrentHP<=0){
			gameManager.SendMessage("GiveMaAchievement", 9);
			StartCoroutine("DeactivateTrap2");
		}
	}

	public void ActivateTrap (int trapType, int trapStyle, bool willReturn){
		
		trapProtection.SetActiveRecursively(true);
		gameObject.collider.enabled = true;
		playerDetector.active = true;
		trapHasDied = false;
		ChangeTrapDamage();
		gameObject.tag = "Enemy";
		trapElement = trapType;
		trapKind = trapStyle;
		trapWillReturn = willReturn;
		
		
		iTween.MoveTo (gameObject, iTween.Hash("position", towerPositions[1].transform.position, "time",1.5f, "easetype", "easeInOutSine")); 
		gameObject.SendMessage("PlayAudioNow");
		StartCoroutine("ActivateTrap2");
	}

	IEnumerator ActivateTrap2(){
		
		yield return new  WaitForSeconds(1.5f);
		
		ElementActivate(trapElement, trapKind);
		
		yield return new  WaitForSeconds(0.75f);
		trapRotate = true;
	}

	void ChangeTrapDamage (){
		// The bonus is capped at 5. With a value of 3, damage becomes 2 + 3 = 5 and the max HP
		// grows by 15. The growth is added on every activation, so a returning trap gains max HP
		// each time it rises.
		int numero = GameManager.numberOf0;
		
		if (numero>5){ numero = 5;}
		trapDamage = trapBaseDamage + numero;
		trapMaxHP += numero*5;
		trapCurrentHP =trapMaxHP;
		
	}

	public void ElementActivate (int trapType, int trapStyle)
	{

		
		// Style 0 plays one particle with collider 0, style 1 plays two particles with colliders
		// 0–1, and style 2 plays offsets 0–3 with colliders 0–3. Any other style plays no
		// particles, but the sound below still starts.
		if (trapStyle== 0){
			
			trapParticle[trapType * 5].Play();
			trapColliders[0].active =true;
			
			
		}else if (trapStyle== 1){
			
			trapParticle[trapType * 5].Play();
			trapParticle[trapType * 5 + 1].Play();
			
			trapColliders[0].active =true;
			trapColliders[1].active =true;
			
			
		}else if (trapStyle== 2){
			
			for (int i = trapType*5; i < trapType*5 + (trapStyle+2); i++){
				
				trapParticle[i].Play();
				
			}
			
			for (int i = 0; i < (trapStyle+2); i++){
				
				trapColliders[i].active =true;
				
			}
			
		}

		// Fire loops its own sound, ice and poison (elements 1 and 2) share one loop, and any
		// other element plays no sound.
		if (trapType == 0){
			fireSound.SendMessage("PlayForever");
		}else if (trapType == 1 || trapType == 2){
			icePoisonSound.SendMessage("PlayForever");
		}
	}
	

	
	public void DeactivateTrap (){

		// Clearing this flag skips the lowering sound once; TowerDown sets it back to true.
		playSoundDown = false;

		// Clearing this keeps CollidersOff from scheduling TrapCheck, so a trap taken down this
		// way does not come back.
		trapWillReturn = false;

		StopCoroutine("TrapCheck");
		DeactivateTrap2();
	}

	void DeactivateTrap2 (){
		
		player.gameObject.SendMessage("NoEnemyOfChoice");
		playerDetector.active = false;
		
		gameObject.tag = "ColliderScenery";
		
		ElementDeactivate ();
		StopCoroutine("TrapExplosion");
		
		trapRotate = false;
		iTween.ScaleTo (gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time",0.25f, "easetype", iTween.EaseType.easeInOutCubic));
		// The trap turns back to zero rotation at rotSpeed, and the completion callback then calls
		// TowerDown to continue the lowering chain.
		iTween.RotateTo (gameObject, iTween.Hash("speed", rotSpeed, "rotation", Vector3.zero, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "TowerDown")); 
	}


	void ElementDeactivate (){
		foreach (ParticleSystem particleS in trapParticle){
			particleS.Stop();
	    }
		
		foreach (GameObject trapCollider in trapColliders){
			trapCollider.active = false;
		}

		if (trapElement == 0){
			fireSound.SendMessage("StopSound");
		}else if (trapElement == 1 || trapElement == 2){
			icePoisonSound.SendMessage("StopSound");
		}


		
	}

	void TowerDown () {

		if (playSoundDown){
			gameObject.SendMessage("PlayAudioNow");
		}

		playSoundDown = true;
		ElementDeactivate ();
		iTween.MoveTo (gameObject, iTween.Hash("position", towerPositions[0].transform.position, "time",1.5f, "easetype", "easeInOutSine", "oncompletetarget", gameObject, "oncomplete", "CollidersOff")); 
	}

	void CollidersOff () {
		trapProtection.SetActiveRecursively(false);
		gameObject.collider.enabled = false;
		// Only returning traps set trapHasDied. TrapCheck reactivates the trap after 15 seconds if
		// the flag is still set, and ActivateTrap clears it.
		if (trapWillReturn){
			StartCoroutine("TrapCheck");
			trapHasDied = true;
		}
		ElementDeactivate();
	}

	IEnumerator TrapCheck () {
		yield return new  WaitForSeconds(15f);
		if (trapHasDied){
			ActivateTrap(trapElement, trapKind, true);
		}
	}

	/// <summary>
	/// Accepts ChangeMyStatus messages and ignores them, so status effects sent to a trap do
	/// nothing.
	/// </summary>
	void ChangeMyStatus(Vector2 what){

	}
	//0 none, 1 Burn, 2 Slow, 3 Poison 
}
