/*
 * Keeps this boss's attack-two collider and attack trail off at start, lets named calls switch
 * each on or off, forwards PlayAudioNow to wing and attack sounds, and turns the collider off on
 * death.
 */
using UnityEngine;

public class Boss4_Death : MonoBehaviour {

	public GameObject attack2Collider;
	public TrailRenderer atk1Trail;
	public GameObject wingSound, atkSound;

	// Use this for initialization
	void Start () {
		attack2Collider.active = false;
		atk1Trail.enabled = false;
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

	void AtkTrailOn(){
		atk1Trail.enabled = true;
	}
	void AtkTrailOff(){
		atk1Trail.enabled = false;
	}

	void WingSound(){
		wingSound.SendMessage("PlayAudioNow");
	}
	
	void AttackSound(){
		atkSound.SendMessage("PlayAudioNow");
	}
}
