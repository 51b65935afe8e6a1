/*
 * Enemy hitboxes and projectiles use this component. Ranged ones are pushed forward by shotForce
 * at Start, either at once or after weaponDelay. On entering a collider that has a Player
 * component, it subtracts damage and applies statusNumber with effectValue when that is non-zero.
 * It is then destroyed if isOneTime, otherwise deactivated.
 */
using UnityEngine;
using System.Collections;

public class EnemyWeapon : MonoBehaviour {

	public float damage;
	public float statusNumber;
	public float effectValue;

	public bool isOneTime;
	public bool isRanged;
	public float shotForce;
	public float weaponDelay;

	void Start () {
	if (isRanged) {
			if (weaponDelay > 0f) {
				StartCoroutine("WaitToSpit",weaponDelay);
			} else {
				rigidbody.AddRelativeForce (Vector3.forward * shotForce);
				gameObject.SendMessage ("PlayAudioNow");
			}
		
		}
	//DAMAGE UP
		int clownyT = 0;
		// The bonus is added to damage once in Start. Mode 0 adds min(numberOf0, 2). Other modes
		// add currentNumberOfBosses/5 capped at 4, so 13 bosses gives +2.
		if (GameManager.gameMode == 0) {
			clownyT = GameManager.numberOf0;

			if(clownyT>2) {
				clownyT = 2;
			}
		} else {
			clownyT = GameManager.currentNumberOfBosses / 5;
			if(clownyT>4) {
				clownyT = 4;
			}
		}
		damage = damage + clownyT;
	}

	void OnTriggerEnter (Collider collider) {
		//Hit the player!
		if (collider.gameObject.GetComponent<Player>()) {
			Player it = collider.gameObject.GetComponent<Player>();
			it.AddCurrentHealth(-damage);
			if (statusNumber != 0f) {
				it.ChangeMyStatus(new Vector2(statusNumber,effectValue));
			}
			if (isOneTime) {
				Destroy(gameObject);
			} else {
				// Deactivating instead of destroying keeps the object, but it cannot hit again
				// until it is reactivated.
				gameObject.active = false;
			}
		}
	}


	IEnumerator WaitToSpit (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		rigidbody.AddRelativeForce (Vector3.forward * shotForce);
		gameObject.SendMessage ("PlayAudioNow");
	}
}
