/*
 * Plays a timed credits sequence as a chain of coroutines, each of which reveals one group of
 * labels, animates them with iTween, hides them and then starts the next stage by name. Start
 * hides every label and launches the chain, which runs through art, programming, music, three
 * thanks stages, beta and ThankYou, and then loads the "BadMinions" level. All fades share one
 * mechanism: a stage adds UILabel components to alphaLabels, then an iTween.ValueTo on this
 * GameObject calls TextLabelAlpha every update, and that writes the tweened value to each listed
 * label. Each list is indexed directly, so it must hold every index its stage uses.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Credits : MonoBehaviour
{
	/// <summary>
	/// Indices 0 to 6 are used: 0 to 3 fade and slide in and out, while 4 to 6 are brought in and
	/// out by scaling alone.
	/// </summary>
	public List<GameObject> artLabels;
	public List<GameObject> programmingLabels;
	public List<GameObject> musicLabels;
	/// <summary>
	/// Shared by three stages: SpecialThx1 uses 0 and 1, SpecialThx2 uses 2 to 4, and SpecialThx3
	/// uses 5 and 6, so at least seven entries are needed; each of those stages deactivates the
	/// whole list when it ends.
	/// </summary>
	public List<GameObject> spthxLabels;
	/// <summary>
	/// Unlike the other lists, these are toggled with SetActiveRecursively, so their child objects
	/// are shown and hidden along with them.
	/// </summary>
	public List<GameObject> betatstrsLabels;
	public List<GameObject> youLabels;
	
	/// <summary>
	/// The labels that TextLabelAlpha writes to; whatever it holds while a ValueTo runs gets faded,
	/// so stages clear it between groups.
	/// </summary>
	List<UILabel> alphaLabels;
	
	/// <summary>
	/// Hides every label first so that each one appears only when its own stage turns it on.
	/// </summary>
	void Start ()
	{
		foreach(GameObject gmo in artLabels)
		{
			gmo.active = false;
		}
		foreach(GameObject gmo in programmingLabels)
		{
			gmo.active = false;
		}
		foreach(GameObject gmo in musicLabels)
		{
			gmo.active = false;
		}
		foreach(GameObject gmo in spthxLabels)
		{
			gmo.active = false;
		}
		foreach(GameObject gmo in betatstrsLabels)
		{
			gmo.SetActiveRecursively(false);
		}
		foreach(GameObject gmo in youLabels)
		{
			gmo.active = false;
		}
		
		// Created before the first coroutine starts, because CreditsArt adds to it and
		// TextLabelAlpha iterates it.
		alphaLabels = new List<UILabel>();
		
		// Stages are started by string name, so renaming any stage method also means changing the
		// string that starts it.
		StartCoroutine("CreditsArt");
	}
	
	IEnumerator CreditsArt()
	{
		yield return new WaitForSeconds(1.5f);
		artLabels[0].active = true;
		alphaLabels.Add(artLabels[0].GetComponent<UILabel>());
		// Fades from 0 to 1 over one second; only artLabels[0] is in the list at this point, so
		// only it fades in.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		artLabels[1].active = true;
		// Labels 1 to 3 join the list after the fade-in has finished, so the fade-out below covers
		// them together with label 0.
		alphaLabels.Add(artLabels[1].GetComponent<UILabel>());
		// MoveFrom starts the label at x 1 and bounces it back to its placed position, and the
		// punch 0.4 s later lands as that motion settles.
		iTween.MoveFrom(artLabels[1], iTween.Hash("x", 1, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds(0.4f);
		iTween.PunchScale(artLabels[1], iTween.Hash("x", -15f, "time", 1f, "easetype", "linear"));
		yield return new WaitForSeconds(1f);
		artLabels[2].active = true;
		alphaLabels.Add(artLabels[2].GetComponent<UILabel>());
		iTween.MoveFrom(artLabels[2], iTween.Hash("x", -1, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds(0.4f);
		iTween.PunchScale(artLabels[2], iTween.Hash("x", -15f, "time", 1f, "easetype", "linear"));
		yield return new WaitForSeconds(1f);
		artLabels[3].active = true;
		alphaLabels.Add(artLabels[3].GetComponent<UILabel>());
		iTween.MoveFrom(artLabels[3], iTween.Hash("y", -0.7f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
		yield return new WaitForSeconds(0.35f);
		iTween.PunchScale(artLabels[3], iTween.Hash("y", -100f, "time", 1f, "easetype", "linear"));
		yield return new WaitForSeconds(1.5f);
		artLabels[4].active = true;
		// ScaleFrom grows each label from near zero to its set scale with an elastic overshoot;
		// labels 4 to 6 are never added to alphaLabels, so they leave by ScaleTo instead of
		// fading.
		iTween.ScaleFrom(artLabels[4], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(0.5f);
		artLabels[5].active = true;
		iTween.ScaleFrom(artLabels[5], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(0.5f);
		artLabels[6].active = true;
		iTween.ScaleFrom(artLabels[6], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(5f);
		// Fades labels 0 to 3 out; half a second later labels 4 to 6 start shrinking, so both
		// exits overlap.
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(artLabels[4], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		iTween.ScaleTo(artLabels[5], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		iTween.ScaleTo(artLabels[6], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		yield return new WaitForSeconds(1f);
		
		// Clearing here keeps the next stage's first fade from also touching these labels.
		alphaLabels.Clear();
		foreach(GameObject gmo in artLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("CreditProgramming");
	}
	
	IEnumerator CreditProgramming()
	{
		// There is no lead-in wait, so this stage begins on the frame the art labels are hidden.
		programmingLabels[0].active = true;
		alphaLabels.Add(programmingLabels[0].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		// The list is cleared after label 0 has reached alpha 1, so the second fade-in affects
		// only label 1 and leaves label 0 fully visible.
		alphaLabels.Clear();
		programmingLabels[1].active = true;
		alphaLabels.Add(programmingLabels[1].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		iTween.ScaleFrom(programmingLabels[1], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(2f);
		programmingLabels[2].active = true;
		iTween.ScaleFrom(programmingLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(0.5f);
		programmingLabels[3].active = true;
		iTween.ScaleFrom(programmingLabels[3], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(0.5f);
		programmingLabels[4].active = true;
		iTween.ScaleFrom(programmingLabels[4], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(4.5f);
		
		// Label 0 is added back so that this fade-out dims labels 0 and 1 together; labels 2 to 4
		// leave by shrinking instead.
		alphaLabels.Add(programmingLabels[0].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(0.5f);
		iTween.ScaleTo(programmingLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		iTween.ScaleTo(programmingLabels[3], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		iTween.ScaleTo(programmingLabels[4], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		yield return new WaitForSeconds(1f);
		
		alphaLabels.Clear();
		foreach(GameObject gmo in programmingLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("CreditMusic");
	}
	
	IEnumerator CreditMusic()
	{
		musicLabels[0].active = true;
		// All four music labels go into alphaLabels, so the single fade-out at the end removes
		// them all and no ScaleTo is needed.
		alphaLabels.Add(musicLabels[0].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		musicLabels[1].active = true;
		alphaLabels.Add(musicLabels[1].GetComponent<UILabel>());
		iTween.ScaleFrom(musicLabels[1], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(1.5f);
		musicLabels[2].active = true;
		alphaLabels.Add(musicLabels[2].GetComponent<UILabel>());
		iTween.ScaleFrom(musicLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(1.5f);
		musicLabels[3].active = true;
		alphaLabels.Add(musicLabels[3].GetComponent<UILabel>());
		iTween.ScaleFrom(musicLabels[3], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(5f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		
		alphaLabels.Clear();
		foreach(GameObject gmo in musicLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("SpecialThx1");
	}
	
	IEnumerator SpecialThx1()
	{
		spthxLabels[0].active = true;
		alphaLabels.Add(spthxLabels[0].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		spthxLabels[1].active = true;
		// Label 1 slides in from x -1 in 0.2 s while label 0 turns about y; label 1 is not faded,
		// so it leaves by moving to x 2 instead.
		iTween.MoveFrom(spthxLabels[1], iTween.Hash("x", -1f, "time", 0.2f, "easetype", iTween.EaseType.easeOutQuad));
		iTween.RotateBy(spthxLabels[0], iTween.Hash("y", 10f, "time", 3f, "easetype", iTween.EaseType.easeOutCubic, "delay", 0.1f));
		yield return new WaitForSeconds(5f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		iTween.MoveTo(spthxLabels[1], iTween.Hash("x", 2f, "time", 0.2f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(1.5f);
		
		alphaLabels.Clear();
		foreach(GameObject gmo in spthxLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("SpecialThx2");
	}
	
	IEnumerator SpecialThx2()
	{
		// This stage adds nothing to alphaLabels, which is still empty after SpecialThx1 cleared
		// it; its labels enter by scaling and leave by moving.
		spthxLabels[2].active = true;
		iTween.ScaleFrom(spthxLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(3f);
		spthxLabels[3].active = true;
		iTween.ScaleFrom(spthxLabels[3], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		spthxLabels[4].active = true;
		iTween.ScaleFrom(spthxLabels[4], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(2f);
		// Labels 3 and 4 take turns being punched while label 2 rocks plus and minus 5 about y,
		// and the gaps shrink from 1.5 s to 1, 0.7 and 0.5 s, so the beat speeds up.
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 1f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", 5f, "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "delay", 0.3f));
		yield return new WaitForSeconds(1.5f);
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 1f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", -5f, "time", 1f, "easetype", iTween.EaseType.easeOutCubic, "delay", 0.3f));
		yield return new WaitForSeconds(1.5f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.9f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", 5f, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "delay", 0.2f));
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.9f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", -5f, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic, "delay", 0.2f));
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", 5f, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.7f);
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", -5f, "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.7f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", 5f, "time", 0.45f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", -5f, "time", 0.45f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", 5f, "time", 0.45f, "easetype", iTween.EaseType.easeOutCubic));
		yield return new WaitForSeconds(0.5f);
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.6f, "easetype", "linear"));
		// A final long turn of minus 55 over 5 s, paired with a rise to y 2 that starts after a 1
		// s delay, carries label 2 away while spinning.
		iTween.RotateBy(spthxLabels[2], iTween.Hash("y", -55f, "time", 5f, "easetype", "linear"));
		iTween.MoveTo(spthxLabels[2], iTween.Hash("y", 2f, "time", 4f, "easetype", iTween.EaseType.easeInQuad, "delay", 1f));
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear"));
		// The 0.15 s delay puts label 4's punch just behind label 3's, giving a double beat.
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear","delay", 0.15f));
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear"));
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear","delay", 0.15f));
		yield return new WaitForSeconds(1f);
		iTween.PunchScale(spthxLabels[3], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear"));
		iTween.PunchScale(spthxLabels[4], iTween.Hash("amount", new Vector3(20f,20f,20f), "time", 0.8f, "easetype", "linear","delay", 0.15f));
		yield return new WaitForSeconds(2f);
		
		// Labels 3 and 4 leave toward opposite sides, to x minus 2 and x 2.
		iTween.MoveTo(spthxLabels[3], iTween.Hash("x", -2f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
		iTween.MoveTo(spthxLabels[4], iTween.Hash("x", 2f, "time", 0.5f, "easetype", iTween.EaseType.easeInQuad));
		yield return new WaitForSeconds(1f);
		
		// There is no alphaLabels.Clear here because this stage never added to the list.
		foreach(GameObject gmo in spthxLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("SpecialThx3");
	}
	
	IEnumerator SpecialThx3()
	{
		spthxLabels[5].active = true;
		alphaLabels.Add(spthxLabels[5].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(2.5f);
		spthxLabels[6].active = true;
		// Label 6 bounces down from y 0.6 while label 5 turns 30 about z after a short delay.
		iTween.MoveFrom(spthxLabels[6], iTween.Hash("y", 0.6f, "time", 1f, "easetype", iTween.EaseType.easeOutBounce));
		iTween.RotateBy(spthxLabels[5], iTween.Hash("z", 30, "time", 4f, "easetype", iTween.EaseType.easeOutQuad, "delay", 0.25f));
		yield return new WaitForSeconds(7f);
		// Label 6 drops out of view while label 5, the only label in alphaLabels, fades out.
		iTween.MoveTo(spthxLabels[6], iTween.Hash("y", -2f, "time", 0.4f, "easetype", "linear"));
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		
		alphaLabels.Clear();
		foreach(GameObject gmo in spthxLabels)
		{
			gmo.active = false;
		}
		
		StartCoroutine("CreditsBeta");
	}
	
	IEnumerator CreditsBeta()
	{
		betatstrsLabels[0].SetActiveRecursively(true);
		alphaLabels.Add(betatstrsLabels[0].GetComponent<UILabel>());
		// Labels 0 and 1 both enter the list before the ValueTo below, so they scale in and fade
		// in together.
		iTween.ScaleFrom(betatstrsLabels[0], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		betatstrsLabels[1].SetActiveRecursively(true);
		alphaLabels.Add(betatstrsLabels[1].GetComponent<UILabel>());
		iTween.ScaleFrom(betatstrsLabels[1], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(5f);
		betatstrsLabels[2].SetActiveRecursively(true);
		// Label 2 is not in alphaLabels, so it shrinks away and is deactivated on its own before
		// the whole group is hidden.
		iTween.ScaleFrom(betatstrsLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 1f, "easetype", iTween.EaseType.easeOutElastic));
		yield return new WaitForSeconds(3f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(0.25f);
		iTween.ScaleTo(betatstrsLabels[2], iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.5f, "easetype", "linear"));
		yield return new WaitForSeconds(0.5f);
		betatstrsLabels[2].SetActiveRecursively(false);
		
		// The waits of 0.25, 0.5 and 0.75 s add up to 1.5 s after the fade-out starts, the same
		// gap other stages wait before hiding their labels.
		yield return new WaitForSeconds(0.75f);
		
		alphaLabels.Clear();
		foreach(GameObject gmo in betatstrsLabels)
		{
			gmo.SetActiveRecursively(false);
		}
		
		StartCoroutine("ThankYou");
	}
	
	IEnumerator ThankYou()
	{
		youLabels[0].active = true;
		alphaLabels.Add(youLabels[0].GetComponent<UILabel>());
		iTween.ValueTo(gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(4f);
		
		iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
		yield return new WaitForSeconds(1.5f);
		
		// This ends the sequence and starts no further coroutine; Unity loads a level by name only
		// if it is included in the build settings.
		Application.LoadLevel("BadMinions");
	}
	
	/// <summary>
	/// iTween calls this through the onupdate hash key on each update of a ValueTo, passing the
	/// interpolated value; for example, a linear fade from 0 to 1 over 1 s passes about 0.5 at the
	/// half-second mark. An empty list makes the call do nothing.
	/// </summary>
	void TextLabelAlpha(float currentAlpha)
	{
		foreach(UILabel label in alphaLabels)
		{
			// Alpha is set only while a fade runs, so a label added after a fade ends keeps its
			// current alpha until the next fade reaches it.
			label.alpha = currentAlpha;
		}
	}
}
