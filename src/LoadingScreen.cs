/*
 * Starts loading the DemoJogo scene in the background as soon as this scene starts.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	void Start () {
		Application.LoadLevelAsync("DemoJogo");
	}
}
