/*
 * This keeps the slime's walk clip in step with Enemy: it stops the clip when not moving and
 * restarts it when free to act and nothing is playing. DamageExplosion spawns the explosion prefab
 * that SlimeAtk asks for.
 */
using UnityEngine;

public class Enemy01_Slime : MonoBehaviour {
	private Enemy enemy;

	public GameObject damageExplosion;
	public GameObject deathPSReference;

	void Awake () {
		enemy = gameObject.GetComponent<Enemy> ();
	}

	void Update () {
		if (!enemy.AmIMoving ()) {
			animation.Stop ("walk");
		} else if (enemy.ItsOk () && !animation.isPlaying) {
			animation.CrossFade("walk");
		}
	}

	void DamageExplosion () {
		Instantiate (damageExplosion, deathPSReference.transform.position, Quaternion.identity);
	}
}
