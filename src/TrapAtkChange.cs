/*
 * Relays a Player-tagged collider entering or leaving this trigger to myTrapFather as PlayerIsNear
 * true or false, which starts or stops the trap's explosion cycle.
 */
using UnityEngine;

public class TrapAtkChange : MonoBehaviour {
	
	public GameObject myTrapFather;
    void OnTriggerEnter (Collider collider){
        if(collider.CompareTag("Player")){
		myTrapFather.SendMessage("PlayerIsNear",true);
    
		}
		
	}
	
	void OnTriggerExit (Collider collider){
        if (collider.CompareTag("Player")){
		myTrapFather.SendMessage("PlayerIsNear",false);
		
		
		}
	
	}
}
