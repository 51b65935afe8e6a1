/*
 * Spawns this boss's fireballs, hell particles and death plane, and runs its particle systems and
 * sounds through named calls. BossIAmDead must come before DeathPlane and HellSound, since only it
 * sets dPlane.
 */
using UnityEngine;

public class Boss5_Demon : MonoBehaviour {

	public GameObject shotRef, fireball, deathPlane, deathPlaneRef;
	private GameObject dPlane;
	public GameObject hellParticle, hellParticleRef;
	public GameObject maPapa;
	public ParticleSystem bodyParticle;
	public ParticleSystem atk1Particle;
	public GameObject atkSound, moveSound;

	void FireballAttack(){
		GameObject tempObject = Instantiate(fireball, shotRef.transform.position, 
		                                    Quaternion.Euler(shotRef.transform.eulerAngles)) as GameObject;
		// ScaleFrom starts the fireball at 0.01 and grows it to its prefab scale in 0.5 s; it is
		// destroyed after 4 s.
		iTween.ScaleFrom(tempObject, new Vector3(0.01f, 0.01f, 0.01f), 0.5f);
		Destroy(tempObject, 4f);
	}

	void BossIAmDead(){
		animation.CrossFade("death");
		// CantRotate goes to every component on this GameObject before maPapa is turned toward (0,
		// 0, -100).
		gameObject.SendMessage("CantRotate");
		maPapa.transform.LookAt(new Vector3(0, 0, -100));
		dPlane = Instantiate(deathPlane, deathPlaneRef.transform.position, Quaternion.Euler(deathPlaneRef.transform.eulerAngles)) as GameObject;
		iTween.ScaleFrom(dPlane, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time", 0.5f, "easetype", "linear"));
	}

	void DeathPlane(){
		iTween.ScaleTo(dPlane, new Vector3(0.01f, 0.01f, 0.01f), 1f);
	}

	void HellSound(){
		dPlane.SendMessage("PlayAudioNow");
	}

	void Atk1Particle(){
		atk1Particle.Play();
	}
	void BodyParticleOn(){
		bodyParticle.Play();
	}
	void BodyParticleOff(){
		bodyParticle.Stop();
	}
	void HellParticle(){
		Instantiate(hellParticle, hellParticleRef.transform.position, Quaternion.identity);
	}

	void AttackSound(){
		atkSound.SendMessage("PlayAudioNow");
	}

	void MoveSound(){
		moveSound.SendMessage("PlayAudioNow");
	}
}
