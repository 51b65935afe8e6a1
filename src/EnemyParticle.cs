/*
 * Starts or stops attackParticle when asked.
 */
using UnityEngine;

public class EnemyParticle : MonoBehaviour {
	public ParticleSystem attackParticle;

	void AttackParticleOn () {
		attackParticle.Play ();
	}

	void AttackParticleOff () {
		attackParticle.Stop ();
	}
}
