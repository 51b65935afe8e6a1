using UnityEngine;

public class SelfDestruct : MonoBehaviour
{
    public float time;

	// Use this for initialization
	void Start ()
    {
        // Destroys this object after time seconds; zero or negative removes it at frame end.
        Destroy(gameObject, time);
	}
}
