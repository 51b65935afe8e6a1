/*
 * While a Player-tagged collider stays in this trigger, sends TrapDamage to myTrapFather once on
 * entry and then once every second.
 */
using UnityEngine;
using System.Collections;

public class TrapTrigger : MonoBehaviour {
	
	public GameObject myTrapFather;
	bool playerIsNear;
	// Use this for initialization
	void Start () {
		playerIsNear = false;
	}
	
    void OnTriggerEnter (Collider collider){
        if(collider.CompareTag("Player")){
		playerIsNear = true;
		// Stopping any running coroutines first keeps a quick exit and re-entry from running two
		// damage loops at once.
		StopAllCoroutines();
		StartCoroutine(AttackPlayer());
		}
		
	}
	
	void OnTriggerExit (Collider collider){
        if (collider.CompareTag("Player")){
		
		playerIsNear = false;
		
		
		}
	
	}
	
	private IEnumerator AttackPlayer () {
		// Each run checks the flag before damaging and then schedules the next run. Leaving the
		// trigger therefore ends the chain at the next check, up to one second later.
		if (playerIsNear){
			myTrapFather.SendMessage("TrapDamage");
			yield return new  WaitForSeconds(1f);
			StartCoroutine(AttackPlayer());
		}
	}
}
