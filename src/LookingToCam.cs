/*
 * Keeps this object on the given slime's position, rechecking every 0.01 seconds, and destroys
 * itself once the slime is gone.
 */
using UnityEngine;
using System.Collections;

public class LookingToCam : MonoBehaviour {
	
	private GameObject slime;
	
	IEnumerator MoveOrDestroy() {
		yield return new WaitForSeconds(0.01f);
		if(slime)
		{
			transform.position = slime.transform.position;
			StartCoroutine("MoveOrDestroy");
		}
		else
		Destroy(gameObject);	
	}
	
	private void GiveMySlime(GameObject maSlime)
	{
		slime = maSlime;
		StartCoroutine("MoveOrDestroy");
	}
}
