/*
 * Spawns one of six hexagon prefabs at this object's position for a set time, then removes it,
 * reactivates the parent object, tells the parent to start over and switches itself off.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Hex : MonoBehaviour {
	
	private GameObject gameManager;
	private GameObject myfather;
	public List<GameObject> maHex;
	private GameObject tempHex;
	
	void Start ()
	{
		gameManager = GameObject.Find("GameManager");
		myfather = transform.parent.gameObject;
		
	}
	
	/// <summary>
	/// maHex needs at least six entries, and Start must have run first so that gameManager is set;
	/// the chosen index is also sent to the GameManager.
	/// </summary>
	private void TimeHex(float tempo)
	{
		int random = (Random.Range(0,60000) % 6);  // Só 6 tipos de hexagono
		gameManager.SendMessage("AchieValueFor24",random);
		tempHex = Instantiate(maHex[random], transform.position, Quaternion.Euler(new Vector3(0,180,0))) as GameObject;
		StartCoroutine("DeHex",tempo);
	}

	IEnumerator DeHex(float timeHex) {
		yield return new WaitForSeconds(timeHex);
		Destroy(tempHex);
		myfather.active = true;
		myfather.SendMessage("ItsANewStart");
		gameObject.active = false;
	} 
}
