/*
 * Plays the MovieTexture on this object's material with its audio track through the AudioSource,
 * then loads the next scene in build order once the movie stops.
 */
using UnityEngine;

public class MovieScript : MonoBehaviour
{

    private MovieTexture movie;
    private AudioSource aud;

    // Use this for initialization
    void Start()
    {
        movie = (MovieTexture)GetComponent<Renderer>().material.mainTexture;
        aud = GetComponent<AudioSource>();
        aud.clip = movie.audioClip;
        movie.Play();
        aud.Play();
    }

    // Update is called once per frame
    void Update()
    {
        if(!movie.isPlaying)
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
	}
}
