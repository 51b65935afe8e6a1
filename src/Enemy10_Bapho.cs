/*
 * MoveAttack tweens maPapa to atkPointEnd over 1.5 seconds with an ease-out. MoveReverse returns
 * it linearly to atkPointBegin in 1 second.
 */
using UnityEngine;

public class Enemy10_Bapho : MonoBehaviour {
	
	public GameObject maPapa;
	public GameObject atkPointBegin;
	public GameObject atkPointEnd;

	void MoveAttack () {
		Vector3 point = atkPointEnd.transform.position;
		iTween.MoveTo(maPapa, iTween.Hash("position",point,"time",1.50f,"easetype",iTween.EaseType.easeOutQuad));
	}

	void MoveReverse () {
		Vector3 point = atkPointBegin.transform.position;
		iTween.MoveTo(maPapa, iTween.Hash("position",point,"time",1.00f,"easetype","linear"));
	}
}
