/*
 * Handles a boss's named animation calls: toggles the attack-two collider, spawns the attack plane
 * with its sound, and forwards PlayAudioNow to sound objects; death plays the death animation and
 * turns the collider off.
 */
using UnityEngine;

public class Boss2_Skeleton : MonoBehaviour {

	public GameObject attack2Collider;
	public GameObject atk2Plane, atk2PlaneRef;
	public GameObject atkSound;
	public GameObject atk1Sound;
	public GameObject deathSound;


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

	void EnableDestroyedPlane(){
		atkSound.SendMessage("PlayAudioNow");
		Instantiate(atk2Plane, atk2PlaneRef.transform.position, Quaternion.Euler(atk2PlaneRef.transform.eulerAngles));
	}

	void Atk1Sound(){
		atk1Sound.SendMessage("PlayAudioNow");
	}

	/// <summary>
	/// Plays the same sound object as EnableDestroyedPlane.
	/// </summary>
	void Atk1Sound2(){
		atkSound.SendMessage("PlayAudioNow");
	}

	void DeathSound(){
		deathSound.SendMessage("PlayAudioNow");
	}
}
