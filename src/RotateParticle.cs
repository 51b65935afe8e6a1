using UnityEngine;

public class RotateParticle : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
    {
        // Turns 100 degrees per second about local Z, independent of frame rate.
        transform.Rotate(Vector3.forward * Time.deltaTime * 100);
	}
}
