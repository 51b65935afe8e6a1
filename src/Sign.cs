/*
 * Stores a sign number set in the inspector and returns it through SignNumber.
 */
using UnityEngine;

public class Sign : MonoBehaviour {

    public int signNumber;
    


    public int SignNumber(){
    	return signNumber;
    }
}
