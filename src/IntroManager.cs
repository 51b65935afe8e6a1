/*
 * Plays the intro: StoryStep1 is one timed coroutine of about 47 s that fades in, moves
 * noIAmYourFather through camPositions, pops each story's chat image, swaps the credits text and
 * finally loads LoadingScreen. Update reads the shared fields it sets each frame: timerAlpha and
 * labelIsVisible fade the credits label, timerSkipLabel and skipMsg the skip hint, and tempList
 * picks which images tilt with the accelerometer. Two taps within a second jump straight to
 * LoadingScreen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IntroManager : MonoBehaviour {

	List<GameObject> tempList = new List<GameObject>();
	public GameObject noIAmYourFather;
	public List<GameObject> story1Images;
	public List<GameObject> story2Images;
	public List<GameObject> story3Images;
	public List<GameObject> story4Images;
	public List<GameObject> story5Images;
	public GameObject story1ChatPosition, story2ChatPosition, story2CharsPosition, story3ChatPosition, story4ChatPosition,
						story5ChatPosition, story5CharPosition;
	public List<GameObject> camPositions;
	public UILabel creditsLabel;
	private bool labelIsVisible;
	/// <summary>
	/// Starting past the 1.5 s fade length means the hidden state is already complete on the first
	/// frame.
	/// </summary>
	private float timerAlpha = 2;
	private float alphaValue;
	public UILabel skipLabel;
	private float timerSkipLabel = 2;
	private float skipLabelAlphaValue;
	private bool skipMsg;
	private bool skipScene;
	public GameObject fadePlane;
	public GameObject hitSound, crowdSound;

	void Awake(){
		Screen.sleepTimeout = (int) SleepTimeout.NeverSleep;
		tempList = story1Images;
		StartCoroutine(StoryStep1());
		creditsLabel.alpha = 0f;
	}
	
	void Update () {
		// Lerp clamps its fraction, so 1.5 s after timerAlpha is reset the alpha settles at 1 or 0
		// and stays there.
		if(labelIsVisible){
			timerAlpha += Time.deltaTime;
			alphaValue = Mathf.Lerp(0, 1, timerAlpha/1.5f);
		}else{
			timerAlpha += Time.deltaTime;
			alphaValue = Mathf.Lerp(1, 0, timerAlpha/1.5f);
		}
		timerSkipLabel += Time.deltaTime;
		if(skipMsg){
			skipLabelAlphaValue = Mathf.Lerp(0, 1, timerSkipLabel/1.5f);
		}else{
			skipLabelAlphaValue = Mathf.Lerp(1, 0, timerSkipLabel/1.5f);
		}

		// Tap twice to skip the intro
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended) {
				// The first tap's release opens a 1 s window in SkipScene; a second release inside
				// it loads the next scene.
				if(skipScene){
					Application.LoadLevel("LoadingScreen");
				}else{
					StartCoroutine(SkipScene());
				}
			}
		}
		float xNoIAmYourFather = 0;
		float zNoIAmYourFather = 0;
		// Accelerometer function
		if(Input.acceleration.y > 0.2f || Input.acceleration.y < -0.2f){
			zNoIAmYourFather = (Input.acceleration.y * -250) * Time.deltaTime;
		}
		// Sideways motion has no dead zone and rests at x = -0.5; at x = 0 it moves -750 units per
		// second.
		xNoIAmYourFather = ((Input.acceleration.x + 0.5f) * -1500) * Time.deltaTime;
		
		// Accelerometer in each char
		foreach(GameObject tempObject in tempList){
			tempObject.transform.Rotate(Vector3.forward * Input.acceleration.y * Time.deltaTime * 200);
			// After the tilt rotation, X and Z are pinned and Y kept between 150 and 210 degrees,
			// so each image only sways within that arc.
			tempObject.transform.eulerAngles = new Vector3(90f, Mathf.Clamp(tempObject.transform.eulerAngles.y,150, 210), 0);
		}
		
		
		// Accelerometer camera shake
		transform.Translate(new Vector3(zNoIAmYourFather,0, xNoIAmYourFather));
		// Translate puts the y-based value on local X and the x-based value on local Z; this clamp
		// then keeps X within ±25 and Z within ±150.
		transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, -25f, 25f), 
										transform.localPosition.y, Mathf.Clamp(transform.localPosition.z, -150f, 150f));
		
		// Accelerometer in labels
		creditsLabel.color = new Color(1, 0.65f + Input.acceleration.y*0.5f, 0.38f + Input.acceleration.x*0.5f * Time.deltaTime, alphaValue);
		// Both labels share the tilt-driven tint; only their alpha sources differ.
		skipLabel.color = new Color(1, 0.65f + Input.acceleration.y*0.5f, 0.38f + Input.acceleration.x*0.5f * Time.deltaTime, skipLabelAlphaValue);

	}

	IEnumerator StoryStep1(){
		// Makes fadePlane transparent over 1 s to reveal the scene.
		iTween.FadeTo(fadePlane, iTween.Hash("amount", 0f, "time", 1f,"easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1);

		timerAlpha = 0f;
		labelIsVisible = true;
		skipMsg = true;
		timerSkipLabel = 0f;
		
		yield return new WaitForSeconds(1.5f);
		
		// Chat images are moved to their anchors before the punch; camPositions is used up to
		// index 7, so it needs at least eight entries.
		story1Images[2].transform.position = story1ChatPosition.transform.position;
		iTween.PunchScale(story1Images[2], new Vector3(50, 1, 50), 1.5f);
		
		yield return new WaitForSeconds(8);
		
		timerAlpha = 0f;
		labelIsVisible = false;
		// The skip hint is only shown during the first story step.
		skipMsg = false;
		timerSkipLabel = 0f;
		
		yield return new WaitForSeconds(1.5f);
		
		// Changing tempList hands the tilt effect to the next story's images.
		tempList = story2Images;
		
		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[1].transform.position, "time", 
													1, "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1.5f);
		
		// The text changes only after the 1.5 s fade-out has finished, so the swap is not seen.
		creditsLabel.text = "Programming\nAlex Doe";
		timerAlpha = 0f;
		labelIsVisible = true;
		yield return new WaitForSeconds(1);
		
		story2Images[2].transform.position = story2ChatPosition.transform.position;
		iTween.PunchScale(story2Images[2], new Vector3(50, 1, 50), 1.5f);

		yield return new WaitForSeconds(2.5f);

		iTween.MoveTo(story2Images[3], iTween.Hash("position", story2CharsPosition.transform.position, "time", 0.15f, "easetype", iTween.EaseType.linear));

		yield return new WaitForSeconds(2.5f);

		timerAlpha = 0f;
		labelIsVisible = false;
		yield return new WaitForSeconds(1.5f);
		
		tempList = story3Images;
		
		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[2].transform.position, "time", 
													1, "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1.5f);

		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[3].transform.position, "time", 
													0.25f, "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1);
		story3Images[1].transform.position = story3ChatPosition.transform.position;
		iTween.PunchScale(story3Images[1], new Vector3(200, 1, 200), 1);
		// Shake and hit sound land together with the punch of the third story's chat image.
		iTween.ShakePosition(noIAmYourFather, iTween.Hash("amount", new Vector3(10, 10,10), "time", 0.5f));
		hitSound.SendMessage("PlayAudioNow");
		yield return new WaitForSeconds(1.5f);

		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[4].transform.position, "time", 
													0.25f, "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1);
		
		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[5].transform.position, "time", 
													1f, "easetype", iTween.EaseType.easeInCubic));
		
		yield return new WaitForSeconds(3f);

		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[6].transform.position, "time", 
													1f, "easetype", iTween.EaseType.easeInCubic));

		yield return new WaitForSeconds(1f);

		tempList = story4Images;
		
		yield return new WaitForSeconds(1.5f);
		
		story4Images[2].transform.position = story4ChatPosition.transform.position;
		iTween.PunchScale(story4Images[2], new Vector3(50, 1, 50), 1.5f);
		
		creditsLabel.text = "Music\nSam Roe";
		timerAlpha = 0f;
		labelIsVisible = true;
		
		yield return new WaitForSeconds(1);
		crowdSound.SendMessage("PlayAudioNow");
		yield return new WaitForSeconds(3.5f);
		
		timerAlpha = 0f;
		labelIsVisible = false;
		
		yield return new WaitForSeconds(2);
		
		iTween.MoveTo(noIAmYourFather, iTween.Hash("position", camPositions[7].transform.position, "time", 
													1, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(1);
		tempList = story5Images;
		creditsLabel.text = "Special Thanks\nJamie Poe";
		timerAlpha = 0f;
		labelIsVisible = true;
		yield return new WaitForSeconds(1);
		story5Images[1].transform.position = story5ChatPosition.transform.position;
		iTween.PunchScale(story5Images[1], new Vector3(400, 1, 200), 2);
		yield return new WaitForSeconds(5);
		
		timerAlpha = 0f;
		labelIsVisible = false;
		
		yield return new WaitForSeconds(0.5f);
		// Fades fadePlane back to opaque and waits 1.5 s so the 1 s fade ends before the scene
		// load.
		iTween.FadeTo(fadePlane, iTween.Hash("amount", 1f, "time", 1f,"easetype", iTween.EaseType.easeInCubic));
		yield return new WaitForSeconds(1.5f);
		
		Application.LoadLevel("LoadingScreen");
	}

	/// <summary>
	/// Sets skipScene for 1 s, the window in which a second tap skips the intro.
	/// </summary>
	IEnumerator SkipScene(){
		skipScene = true;
		yield return new WaitForSeconds(1);
		skipScene = false;

	}
}
