using UnityEngine;
using System.Collections.Generic;

public class Achievs : MonoBehaviour {

	public List<GameObject> positions;
	int positionsBegin;
	int positionsEnd;
	float distanceTime;
	public float timeMove;
	float timer;
	public bool smoothMove;
	
	void Start () {
		positionsBegin = 0;
		positionsEnd = 1;
		// Below 0.1s, the first leg's duration comes from distance: 1 unit of distance takes 1s,
		// plus 0.5s.
		if(timeMove < 0.1f){
			distanceTime = Vector3.Distance(positions[positionsBegin].transform.position, positions[positionsEnd].transform.position)+0.5f;
		}else{
			distanceTime = timeMove;
		}
	}
	
	void Update () {
		if(smoothMove){
			// In smooth mode the timer grows by (2 - timer/distanceTime) per second, so it slows as
			// it goes and still passes distanceTime, after distanceTime * ln 2 seconds.
			timer += 2 * Time.deltaTime - timer / distanceTime * Time.deltaTime;
		}else{
			timer += Time.deltaTime;
		}
		transform.position = Vector3.Lerp(positions[positionsBegin].transform.position, positions[positionsEnd].transform.position, timer/distanceTime);
		if(timer > distanceTime){
			// Both indices wrap, so the object loops through positions forever; positions needs at
			// least two entries.
			positionsBegin ++;
			if(positionsBegin >= positions.Count){
				positionsBegin = 0;
			}
			positionsEnd ++;
			if(positionsEnd >= positions.Count){
				positionsEnd = 0;
			}
			distanceTime = Vector3.Distance(positions[positionsBegin].transform.position, positions[positionsEnd].transform.position)+0.3f; //0.3s takes the animation
			if(smoothMove){
				distanceTime +=1f; // A little more time
			}
			timer = 0;
		}
	
	}
	
}
