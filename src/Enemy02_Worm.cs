/*
 * AtkWorm aims spitReference 0.4 above the player's position and spawns a spit there. The spit
 * grows from 0.1 scale over 0.5 seconds and is destroyed after 1.75 seconds.
 */
using UnityEngine;

public class Enemy02_Worm : MonoBehaviour {
	public GameObject spit;
	public GameObject spitReference;
	private GameObject player;

	void Awake () {
		player = GameObject.Find ("Player");
	}

	void AtkWorm () {
		spitReference.transform.LookAt (player.transform.position + new Vector3 (0f,0.4f,0f));
		GameObject Aspit = Instantiate(spit,spitReference.transform.position,Quaternion.Euler(spitReference.transform.eulerAngles)) as GameObject;
		iTween.ScaleFrom(Aspit,new Vector3(0.1f,0.1f,0.1f),0.50f);
		Destroy(Aspit,1.75f);
	}
}
