/*
 * Plays a timed ending scene. Start hides every sprite and starts two coroutines that run side by
 * side: EndingSteps reveals sprites in timed groups, each sliding in from its matching spritePos
 * marker, and ChatText fades a series of captions in and out on textLabel. The two share nothing
 * but the clock, so their waits are what keep captions and reveals in step. EndingSteps ends the
 * scene: it fades fadePlane back to opaque, shakes this object, plays a tremor, fades this
 * object's audio and loads the Credits level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Ending : MonoBehaviour {

    /// <summary>
    /// spriteList and spritePos are paired by index, and EndingSteps reads indices 0 through 14 of
    /// both, so each list needs at least 15 entries.
    /// </summary>
    public List<GameObject> spriteList;
    public List<GameObject> spritePos;
    public GameObject fadePlane;
    public UILabel textLabel;
    public AudioClip gameMusic;
    public GameObject tremorSound;
    
    // Use this for initialization
    void Start () {
        // Every sprite starts hidden so that EndingSteps can switch each one on at its own moment.
        foreach (GameObject sprite in spriteList){
            sprite.active = false;
        }

        // Both coroutines start in the same frame, so every wait below is measured from this
        // point.
        StartCoroutine("EndingSteps");
        StartCoroutine("ChatText");
        
        // Fades the plane to fully transparent over one second to reveal the scene; EndingSteps
        // fades it back to 1 at the end.
        iTween.FadeTo (fadePlane, iTween.Hash("amount", 0f, "time", 1f, "easetype", iTween.EaseType.easeInCubic));
        // The label starts invisible, and ChatText raises its alpha only through TextLabelAlpha.
        textLabel.alpha = 0;
    }
    
    /// <summary>
    /// The waits add up to these times after Start: sprite 0 at 1.5 s, 1–2 at 6.5 s, 3 at 10.5 s,
    /// 4–5 at 11.5 s, 6 at 15.5 s, 7–8 at 16.5 s, 9 at 20.5 s, 10–11 at 21.5 s, 12 at 25.5 s, 13–14
    /// at 26.5 s, the closing fade at 31.5 s and the level load at 33.5 s.
    /// </summary>
    IEnumerator EndingSteps () {
        yield return new WaitForSeconds (1.5f);
        spriteList[0].active = true;
        // MoveFrom puts the sprite at the marker's position at once and tweens it back to its
        // placed position over 0.25 seconds, so each sprite appears to slide in from its marker.
        iTween.MoveFrom (spriteList[0], iTween.Hash("position", spritePos[0].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (5f);
        spriteList[1].active = true;
        iTween.MoveFrom (spriteList[1], iTween.Hash("position", spritePos[1].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        spriteList[2].active = true;
        iTween.MoveFrom (spriteList[2], iTween.Hash("position", spritePos[2].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (4f);
        spriteList[3].active = true;
        iTween.MoveFrom (spriteList[3], iTween.Hash("position", spritePos[3].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (1f);
        spriteList[4].active = true;
        iTween.MoveFrom (spriteList[4], iTween.Hash("position", spritePos[4].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        spriteList[5].active = true;
        iTween.MoveFrom (spriteList[5], iTween.Hash("position", spritePos[5].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        yield return new WaitForSeconds (4f);
        spriteList[6].active = true;
        iTween.MoveFrom (spriteList[6], iTween.Hash("position", spritePos[6].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        yield return new WaitForSeconds (1f);
        spriteList[7].active = true;
        iTween.MoveFrom (spriteList[7], iTween.Hash("position", spritePos[7].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        spriteList[8].active = true;
        iTween.MoveFrom (spriteList[8], iTween.Hash("position", spritePos[8].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        yield return new WaitForSeconds (4f);
        spriteList[9].active = true;
        iTween.MoveFrom (spriteList[9], iTween.Hash("position", spritePos[9].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (1f);
        spriteList[10].active = true;
        iTween.MoveFrom (spriteList[10], iTween.Hash("position", spritePos[10].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        spriteList[11].active = true;
        iTween.MoveFrom (spriteList[11], iTween.Hash("position", spritePos[11].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        yield return new WaitForSeconds (4f);
        spriteList[12].active = true;
        iTween.MoveFrom (spriteList[12], iTween.Hash("position", spritePos[12].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (1f);
        spriteList[13].active = true;
        iTween.MoveFrom (spriteList[13], iTween.Hash("position", spritePos[13].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
    
        spriteList[14].active = true;
        iTween.MoveFrom (spriteList[14], iTween.Hash("position", spritePos[14].transform.position, "time", 1f*0.25f, "easetype", iTween.EaseType.easeOutQuad));
        
        yield return new WaitForSeconds (5f);
    
        // Turns the plane opaque again over one second so the screen is covered before the level
        // changes.
        iTween.FadeTo (fadePlane, iTween.Hash("amount", 1f, "time", 1f, "easetype", iTween.EaseType.easeInCubic));
        // Shakes this object by up to 0.05 units on x and y for two seconds, which overlaps the
        // wait before the level load.
        iTween.ShakePosition (gameObject, iTween.Hash("amount", new Vector3 (0.05f, 0.05f, 0), "time", 2F, "easetype", iTween.EaseType.easeInOutQuad));
        tremorSound.SendMessage("PlayAudioNow");
        // Tweens this object's audio to volume 0 at pitch 1 over 1.5 seconds, fading out the music
        // that ChatText started.
        iTween.AudioTo(gameObject, 0f, 1f, 1.5f);
        yield return new WaitForSeconds (2f);
        // Runs two seconds after the fade starts, about 33.5 seconds after Start.
        Application.LoadLevel("Credits");
    
    }


    /// <summary>
    /// Each caption takes 5.5 seconds: a one-second fade-in, a four-second wait counted from the
    /// start of that fade, a one-second fade-out and a further 1.5-second wait. The captions
    /// therefore appear at 1.5, 7.0, 12.5, 18.0, 23.5 and 29.0 seconds after Start.
    /// </summary>
    IEnumerator ChatText () {
        yield return new WaitForSeconds (1.5f);
        textLabel.text = "You may have defeated us...";
        // ValueTo tweens a number from 0 to 1 over one second and passes the current value to
        // TextLabelAlpha on every update. The four-second wait includes that second, so the
        // caption stays fully visible for about three seconds.
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (1.5f);
        
        // The music switches on this object's AudioSource at about 7 seconds, when the second
        // caption appears; EndingSteps later fades this same audio.
        audio.clip = gameMusic;
        audio.Play();
        textLabel.text = "But we will rise again!";
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (1.5f);
        textLabel.text = "Stronger than ever!";
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (1.5f);
        
        
        textLabel.text = "Be prepared for more of us!";
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (1.5f);
        
        
        textLabel.text = "We will have no mercy";
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (1.5f);
        
        
        textLabel.text = "Welcome to Hell !!!";
        iTween.ValueTo (gameObject, iTween.Hash("from", 0f, "to", 1f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        yield return new WaitForSeconds (4f);
        iTween.ValueTo (gameObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "easetype", "linear", "onupdatetarget", gameObject, "onupdate", "TextLabelAlpha"));
        
    }
    
    /// <summary>
    /// This is the onupdate target of every ValueTo above. Those calls name it by string, so
    /// renaming it means changing each of them.
    /// </summary>
    void TextLabelAlpha (float currentAlpha){
        textLabel.alpha = currentAlpha;
    }
}
