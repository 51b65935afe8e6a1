/*
 * Fades the logo screen in over 1 s, fades it out after 4 s, then loads the Intro scene about 6 s
 * after start.
 */
using UnityEngine;
using System.Collections;

public class NewLogo : MonoBehaviour {

	public GameObject fadePlane;
	void Start () {
		StartCoroutine( NextScreen() );
	}

	IEnumerator NextScreen(){
		iTween.FadeTo(fadePlane, iTween.Hash("amount", 0f, "time", 1f,"easetype", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(4);
		iTween.FadeTo(fadePlane, iTween.Hash("amount", 1f, "time", 1.5f,"easetype", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(2);
		Application.LoadLevel("Intro");
	}
}
