/*
 * Toggles this boss's attack-two collider, which starts off and is forced off on death, and
 * forwards PlayAudioNow to its attack, step and death sound objects on named calls.
 */
using UnityEngine;

public class Boss3_Anubis : MonoBehaviour {
	
	public GameObject attack2Collider;
	public GameObject attackSound, stepSound, deathSound;

	// Use this for initialization
	void Start () {
		attack2Collider.active = false;
	}
	
	void BossIAmDead(){
		animation.CrossFade("death");
		attack2Collider.active = false;
	}
	
	void EnableColliderAtk2(){
		attack2Collider.active = true;
	}
	
	void DisableColliderAtk2(){
		attack2Collider.active = false;
	}
	
	void AttackSound(){
		attackSound.SendMessage("PlayAudioNow");
	}
	
	void StepSound(){
		stepSound.SendMessage("PlayAudioNow");
	}
	
	void DeathSound(){
		deathSound.SendMessage("PlayAudioNow");
	}
}
