/*
 * When this object starts, destroys every active AudioSource component found, including any on its
 * own object, so none of them plays further.
 */
using UnityEngine;

public class PlayAudioGame : MonoBehaviour {

    private static PlayAudioGame instance;
    AudioSource[] allAudioSources;

    public static PlayAudioGame Instance
    {
        get
        {
            return instance;
        }
    }

    private void Start()
    {
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        foreach (AudioSource audioS in allAudioSources)
        {
            Destroy(audioS);
        }
    }
}
