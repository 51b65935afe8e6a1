/*
 * Switches every TrailRenderer in trailList on or off together. Start turns them off, so trails
 * show only between TrailActivate and TrailDeactivate.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyTrail : MonoBehaviour {
	public List<TrailRenderer> trailList;

	void Start () {
		TrailDeactivate();
	}

	void TrailActivate () {
		foreach (TrailRenderer trail in trailList) {
			trail.enabled = true;
		}
	}

	void TrailDeactivate () {
		foreach (TrailRenderer trail in trailList) {
			trail.enabled = false;
		}
	}

}
