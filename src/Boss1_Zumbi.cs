/*
 * Drives a boss's attack and death effects through named calls: the attack-two collider stays off
 * except from VomitPlane until DisableColliderAtk2 or BossIAmDead, and each sound call forwards
 * PlayAudioNow to its sound object.
 */
using UnityEngine;
using System.Collections;

public class Boss1_Zumbi : MonoBehaviour {

	public GameObject vomitPlane;
	public GameObject vomitRef;
	public ParticleSystem attack2Particle;
	public GameObject attack2Collider;
	public GameObject stepSound, atkSound, deathSound, deathSound2, argSound;

	// Use this for initialization
	void Start () {
		attack2Collider.active = false;
	}
	
	void BossIAmDead(){
		animation.CrossFade("death");
		attack2Collider.active = false;
	}

	void Attack2Particle(){
		attack2Particle.Play();
	}
	void VomitPlane(){
		attack2Collider.active = true;
		// The plane grows from 0.01 to full size over 2 s, SmallPlane shrinks it again from 2.5 s
		// to 4 s, and Destroy removes it at 4 s.
		GameObject tempPlane = Instantiate(vomitPlane, vomitRef.transform.position, Quaternion.Euler(vomitRef.transform.eulerAngles)) as GameObject;
		tempPlane.transform.localScale= new Vector3(0.01f, 0.01f, 0.01f);
		iTween.ScaleTo(tempPlane, new Vector3(1, 1, 1), 2);
		StartCoroutine("SmallPlane", tempPlane);
		Destroy(tempPlane, 4);
	}

	IEnumerator SmallPlane(GameObject tempPlane){
		yield return new WaitForSeconds(2.5f);
		iTween.ScaleTo(tempPlane, new Vector3(0.01f, 0.01f, 0.01f), 1.5f);
	}

	void DisableColliderAtk2(){
		attack2Collider.active = false;
	}

	void StepSound(){
		stepSound.SendMessage("PlayAudioNow");
	}

	void AttackSound(){
		atkSound.SendMessage("PlayAudioNow");
	}

	void DeathSound(){
		deathSound.SendMessage("PlayAudioNow");
	}
	void DeathSound2(){
		deathSound2.SendMessage("PlayAudioNow");
	}

	void ArgSound(){
		// Range 1..9999 gives 2499 values with %4 == 0, so the sound plays about one time in four.
		int value = Random.Range(1, 10000)%4;
		if(value == 0){
			argSound.SendMessage("PlayAudioNow");
		}
	}
}
