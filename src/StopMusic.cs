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
        allAudioSources = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        foreach (AudioSource audioS in allAudioSources)
        {
            // This runs before the duplicate check, so even a copy about to be destroyed stops the
            // current music and plays its own once.
            audioS.Stop();
        }
        GetComponent<AudioSource>().Play();
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }

        // Only the surviving first instance reaches this line.
        DontDestroyOnLoad(this.gameObject);
    }
}
