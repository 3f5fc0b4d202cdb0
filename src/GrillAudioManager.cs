/*
 * Holds the game's sound clips and plays each one through the shared AS_Sounds source with
 * PlayOneShot, so overlapping effects do not cut each other off. AS_Music is only held here; none
 * of these methods touch it. Clips are assigned in the Inspector.
 */
using UnityEngine;

public class GrillAudioManager : MonoBehaviour
{
    public AudioSource AS_Music;
    public AudioSource AS_Sounds;

    public AudioClip ClickSound;
    public AudioClip BakingSound;
    public AudioClip BakingDone;
    public AudioClip TrayFinish;
    public AudioClip DraggedSound;
    public AudioClip NewTray;
    public AudioClip FinishSound;

    public void Play_Click()
    {
        AS_Sounds.PlayOneShot(ClickSound);
    }
    public void Play_Baking()
    {
        AS_Sounds.PlayOneShot(BakingSound);        
    }
    public void Play_BakingDone()
    {
        AS_Sounds.PlayOneShot(BakingDone);
    }
    public void Play_TrayFinish()
    {
        AS_Sounds.PlayOneShot(TrayFinish);
    }

    public void Play_Dragged()
    {
        AS_Sounds.PlayOneShot(DraggedSound);
    }

    public void Play_NewTray()
    {
        AS_Sounds.PlayOneShot(NewTray);
    }

    public void Play_Finish()
    {
        AS_Sounds.PlayOneShot(FinishSound);
    }

}
