using UnityEngine;

/// <summary>
/// Stops all playing audio and starts this object's own music, keeping one instance across scenes.
/// </summary>
public class StopMusic : MonoBehaviour
{
    //Used for Singleton
    private static StopMusic instance;
    AudioSource[] allAudioSources;
    //Singleton
    public static StopMusic Instance
    {
        get
        {
            return instance;
        }
    }

    private void Start()
    {
        // A copy is destroyed before it touches any audio, so the persistent music plays on.
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource audioS in allAudioSources)
        {
            audioS.Stop();
        }
        GetComponent<AudioSource>().Play();

        // Only the surviving first instance reaches this line.
        DontDestroyOnLoad(this.gameObject);
    }
}
