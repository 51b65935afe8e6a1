/*
 * Shrinks its object to 0.01 scale linearly over 0.4 seconds, and the tween's completion callback
 * then destroys the object.
 */
using UnityEngine;

public class TouchEffect : MonoBehaviour {

    // Use this for initialization
    void Start () {
        iTween.ScaleTo (gameObject, iTween.Hash("scale", new Vector3(0.01f, 0.01f, 0.01f), "time",0.4f, "easetype", "linear", "oncompletetarget", gameObject, "oncomplete", "SelfDestroyNow")); 
	}

    void SelfDestroyNow () {
        Destroy(gameObject);
    }
	
}
