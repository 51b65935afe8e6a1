/*
 * A spinning pickup priced by game mode and wave at start, paid to the GameManager object when a
 * Player-tagged collider touches it; it expires after 15 s.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public int coinValue;
	private GameObject gameManager;
	public GameObject coinSound;

	void Start () {
		gameManager = GameObject.Find("GameManager");
		Destroy(gameObject, 15f);
		if(GameManager.gameMode == 1){
			// E.g. two bosses give 75 + 2*25 = 125.
			coinValue = 75 + GameManager.currentNumberOfBosses*25;
		}else{
			int tempStage = GameManager.actualWaveNumber;
			// Waves not divisible by 5 add (wave/5)*2, so wave 12 adds 4; every fifth wave pays 50
			// + wave*10, e.g. 150 at wave 10.
			if(tempStage%5 != 0){
				coinValue += (tempStage/5)*2;
				int tempCount = GameManager.waveNumber - tempStage;
				if(tempCount > 10){
					coinValue /= 5;
					if(coinValue < 1){
						coinValue = 1;
					}
				}else if(tempCount > 4){
					coinValue /= 2;
				} else if(tempCount > 0){
					coinValue -= 2;
				}
			}else{
				coinValue = 50 + tempStage*10;
			}
		}
	}

	void Update(){
		transform.Rotate(Vector3.up * Time.deltaTime * 300);
	}

	void OnTriggerEnter(Collider collider){
		if(collider.CompareTag("Player")){
			gameManager.SendMessage("AddMoney", coinValue);
			Instantiate(coinSound, transform.position, Quaternion.identity);
			Destroy(gameObject);
		}
	}
}
