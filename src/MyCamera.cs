/*
 * Moves the camera between the play menu, the shop and the fight view with iTween, then follows
 * the player during fights. Each tween's oncomplete callback chains to the next step: menu moves
 * end in CamIsInPositionPlay or CamIsInPositionShop, which turn on the matching shop GUI and
 * switch the music, while PlayTheGame runs two legs and finally messages the GameManager to start
 * a wave. The fightTime flag turns following on in Update, and zoomInIsActive switches between
 * clamped and unclamped following.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MyCamera : MonoBehaviour {
	
	public GameObject player;
	public GameObject gameManager;
	public GameObject shop;
	
	bool zoomInIsActive;
	Vector3 originalPosition;
	bool fightTime;

	public List<AudioClip> gameMusic;
	
	/// <summary>
	/// Fight-view base; Update adds the player's x and z to it, so the camera height stays at 1.95.
	/// </summary>
	private Vector3 startPosition = new Vector3(0,1.95f,-1.22f);
	private Vector3 startRotation = new Vector3(55f,0,0);
	/// <summary>
	/// Field-of-view values: zoomOut in the fight view, zoomIn in the menus and during a temporary
	/// zoom.
	/// </summary>
	float zoomOut = 55f;
	float zoomIn = 30.8f;
	
	private Vector3 positionShop = new Vector3(0.18f,0.71f,-1.2f);
	private Vector3 positionPlay = new Vector3(-0.18f,0.71f,-1.2f);
	
	private Vector3 rotationShop = new Vector3(3.1f,14,0f);
	private Vector3 rotationPlay = new Vector3(3.1f,-12,0f);
	
	// Use this for initialization
	void Start () 
	{
		
		iTween.MoveTo(gameObject,iTween.Hash("time",5f,"position",positionPlay,"easetype","linear","oncomplete","CamIsInPositionPlay","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",5f,"rotation",rotationPlay,"easetype","linear"));
	}
	
	// Update is called once per frame
	void Update () {
		if(fightTime)
		{
			if(!zoomInIsActive)
			{
				// The clamps hold camera x within ±3.4 and player z within -2.4 to 5.15; a player
				// at (5, -3) puts the camera at (3.4, 1.95, -3.62).
				float X = Mathf.Clamp(player.transform.position.x,-3.4f,+3.4f);
				float Z = Mathf.Clamp(player.transform.position.z,-2.4f,5.15f);
				
				transform.position = startPosition + new Vector3(X,0,Z);
			}
			else
			transform.position = startPosition + new Vector3(player.transform.position.x,0,player.transform.position.z);
		}
	}
	
	private void CamIsInPositionPlay()
	{
		shop.SendMessage("PlayScreenGUI", true);
		HeyMrDJ(0);
	}
	
	private void CamIsInPositionShop()
	{
		shop.SendMessage("ShopScreenGUI", true);
		HeyMrDJ(3);
	}
	
	private void MoveToShop()
	{
		iTween.MoveTo(gameObject,iTween.Hash("time",1f,"position",positionShop,"easetype","linear","oncomplete","CamIsInPositionShop","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",1f,"rotation",rotationShop,"easetype","linear"));
		player.SendMessage("HeyLook",3);
	}
	
	private void MoveToPlay()
	{
		MusicVolume(0.5f);
		iTween.MoveTo(gameObject,iTween.Hash("time",1f,"position",positionPlay,"easetype","linear","oncomplete","CamIsInPositionPlay","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",1f,"rotation",rotationPlay,"easetype","linear"));
		player.SendMessage("HeyLook",4);
	}
	
	private void PlayTheGame()
	{
		// First leg: slide to x = 0 at play height and depth and face straight ahead, then
		// PlayTheGame2 moves down into the fight view.
		iTween.MoveTo(gameObject,iTween.Hash("time",1.25f,"position",new Vector3(startPosition.x,positionPlay.y,positionPlay.z),"easetype","linear","oncomplete","PlayTheGame2","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",1.25f,"rotation",new Vector3(rotationPlay.x,startRotation.y,rotationPlay.z),"easetype","linear"));
		player.SendMessage("HeyLook",2);
	}
	
	private void PlayTheGame2()
	{
		// The oncomplete target is the GameManager, so its NewWave runs when the camera arrives,
		// while fightTime is set at the start of this 2-second move.
		iTween.MoveTo(gameObject,iTween.Hash("time",2f,"position",startPosition,"easetype","linear","oncomplete","NewWave","oncompletetarget",gameManager));
		iTween.RotateTo(gameObject,iTween.Hash("time",2f,"rotation",startRotation,"easetype","linear"));
		iTween.ValueTo(gameObject,iTween.Hash("from",zoomIn,"to",zoomOut,"time", 2f,"easetype",iTween.EaseType.linear,"onupdate","ChangingFoV"));
		
		fightTime = true;
		shop.SendMessage("TurnOffSignParticle");
	}
	
	private void ShopAllTheTime()
	{	
		// Clearing fightTime first stops Update from pinning the camera to the player during the
		// return tween.
		fightTime = false;
		
		iTween.MoveTo(gameObject,iTween.Hash("time",2f,"position",new Vector3(startPosition.x,positionPlay.y,positionPlay.z),"easetype","linear","oncomplete","ShopAllTheTime2","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",2f,"rotation",new Vector3(rotationPlay.x,startRotation.y,rotationPlay.z),"easetype","linear"));
		iTween.ValueTo(gameObject,iTween.Hash("from",zoomOut,"to",zoomIn,"time", 2f,"easetype",iTween.EaseType.linear,"onupdate","ChangingFoV"));
	}
	
	private void ShopAllTheTime2()
	{
		iTween.MoveTo(gameObject,iTween.Hash("time",1.25f,"position",positionPlay,"easetype","linear","oncomplete","CamIsInPositionPlay","oncompletetarget",gameObject));
		iTween.RotateTo(gameObject,iTween.Hash("time",1.25f,"rotation",rotationPlay,"easetype","linear"));
		player.SendMessage("HeyLook",1);
	}
	
	private void ChangingFoV(float tempValue)
	{
		Camera.main.fieldOfView = tempValue;
	}
	
	private void ZoomIn(float tempTime)
	{
		StartCoroutine("ZoomIn2",tempTime);
	}
	
	/// <summary>
	/// Snaps the FoV and position to the player for tempTime seconds, then restores the saved
	/// position and zoomOut; while the flag is set, Update keeps following without clamps.
	/// </summary>
	IEnumerator ZoomIn2(float tempTime)
	{
			zoomInIsActive = true;
			Camera.main.fieldOfView = zoomIn;

			originalPosition = transform.position;
			transform.position = startPosition + new Vector3(player.transform.position.x,0,player.transform.position.z);
			yield return new WaitForSeconds(tempTime);
			transform.position = originalPosition;
			Camera.main.fieldOfView = zoomOut;
			zoomInIsActive = false;
	}
	
	private void ShakeItBaby(float timeShake)
	{
		// Shakes only in x and y, by up to 0.05 units, for timeShake seconds.
		iTween.ShakePosition(gameObject,iTween.Hash("amount",new Vector3(0.05f,0.05f,0),"time",timeShake,"easetype",iTween.EaseType.easeInOutQuad));
	}
	
	/// <summary>
	/// Track 0 plays on reaching the play screen and track 3 on reaching the shop, so gameMusic
	/// needs at least four clips; nothing happens when sound is off.
	/// </summary>
	private void HeyMrDJ(int trackNumber)
	{
		if(GameManager.soundIsActive)
		{
			audio.Stop();
			audio.clip = gameMusic[trackNumber];
			audio.Play();
			audio.volume = 0.25f;
		}
	}
	
	private void MusicVolume(float timeVol)
	{
		// timeVol is the fade duration: the volume goes to 0 at pitch 1 over that many seconds,
		// 0.5 s when MoveToPlay calls it.
		iTween.AudioTo(gameObject,0,1,timeVol);
	}
	
	private void PleaseStopTheMusic()
	{
		audio.Stop();
	}
}
