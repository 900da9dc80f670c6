/*
 * Plays a given clip once at 0.7 volume on this object's AudioSource and keeps it in clip.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {
    public AudioClip clip;
    AudioSource aud;
    public void playAudio (AudioClip animClip)
    {
        clip = animClip;
        GetComponent<AudioSource>().PlayOneShot(clip, 0.7f);
    }
}
