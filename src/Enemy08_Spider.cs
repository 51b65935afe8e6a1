/*
 * SpiderAttack fires three spits fanned at -15, 0 and +15 degrees of yaw around spiderSpitRef.
 * Each one grows linearly from 0.01 scale over 0.8 seconds and is destroyed after 2.25 seconds.
 */
using UnityEngine;

public class Enemy08_Spider : MonoBehaviour {
	public GameObject spiderSpit;
	public GameObject spiderSpitRef;

	void SpiderAttack () {

		for (int counter = 0; counter < 3; counter++) {
			Vector3 clownyAngle = spiderSpitRef.transform.eulerAngles + new Vector3 (0f,-15f+(15f*counter),0f);

			GameObject spiderSpitA = Instantiate (spiderSpit, spiderSpitRef.transform.position, Quaternion.Euler (clownyAngle)) as GameObject;
			
			iTween.ScaleFrom (spiderSpitA, iTween.Hash ("scale", new Vector3 (0.01f, 0.01f, 0.01f), "time", 0.80f, "easetype", "linear"));
			Destroy (spiderSpitA, 2.25f);
		}
	}
}
