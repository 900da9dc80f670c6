/*
 * Keeps a single instance: in Awake the first copy records itself in the static field, and any
 * later copy destroys its whole GameObject and returns.
 */
using UnityEngine;

public class PlayAudioMenu : MonoBehaviour
{
    private static PlayAudioMenu instance;

    public static PlayAudioMenu Instance
    {
        get
        {
            return instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            instance = this;
        }
    }
}
