/*
 * Acts as a healing pickup: when a collider whose object has a Player component enters its
 * trigger, it sends that object AddCurrentHealth with healingValue and then destroys itself.
 */
using UnityEngine;

public class TempPot : MonoBehaviour {


    public float healingValue;
    public ParticleSystem weaponSmoke;





    void OnTriggerEnter (Collider collider){
        
        Player tempPlayer = collider.gameObject.GetComponent<Player>();
        
        if (tempPlayer){
            collider.gameObject.SendMessage("AddCurrentHealth", healingValue);
            Destroy(this.gameObject);
        }


    }

    /// <summary>
    /// Spawns smoke at the pot and asks this object to play its sound; unlike pickup, it leaves the
    /// pot in place.
    /// </summary>
    void SmokeThis (){
    	Instantiate(weaponSmoke, gameObject.transform.position, Quaternion.identity);
    	gameObject.SendMessage("PlayAudioNow");
    }
    


}
