/*
 * Plays maSound at maVolume after waitTime seconds, skipping this when waitTime is zero, and can
 * stop or restart the attached audio source on request.
 */
using UnityEngine;
using System.Collections;

public class PlaySound : MonoBehaviour {
	
	public AudioClip maSound;
	public float maVolume;
	public float waitTime;
	
	void Start ()
	{
		if(waitTime != 0)
		StartCoroutine("WaitTime");
	}
	
	void PlayAudioNow()
	{
		audio.PlayOneShot(maSound,maVolume);
	}
	
	IEnumerator WaitTime() {
		yield return new WaitForSeconds(waitTime);
		PlayAudioNow();
	}
	
	void StopSound()
	{
		audio.Stop();
	}
	
	void PlayForever()
	{
		audio.Play();
	}
}
