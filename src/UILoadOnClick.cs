/*
 * LoadScene loads a scene by build index, and StopMusic destroys every active AudioSource
 * component rather than just stopping it.
 */
using UnityEngine;

public class UILoadOnClick : MonoBehaviour {
    public AudioClip clip;
    AudioSource aud;
    public void LoadScene (int screen)
    {
        Application.LoadLevel(screen);
    }

    public void StopMusic()
    {
        AudioSource[] allAudioSources;
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources)
        {
            Destroy(audioS);
        }
    }
}
