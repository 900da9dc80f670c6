/*
 * Eases the camera's orthographic size toward camSize after PlayerScript sends retSize. Each
 * physics step advances t and applies SmoothStep from the starting size, stopping once camSize is
 * reached.
 */
using UnityEngine;

public class camChange : MonoBehaviour {
    public float camSize;
    public Camera mainCam;
    float curSize;
    float t = 0;
    public bool interpolate = false;
    public void Start()
    {
        mainCam = FindObjectOfType<Camera>();
        curSize = mainCam.orthographicSize;
    }
    void FixedUpdate()
    {
        if(interpolate)
        {
            // Going from 3.61 to 5, t of 0.5 gives about 4.31, and the end is reached after one
            // second.
            t += Time.deltaTime;
            mainCam.orthographicSize = Mathf.SmoothStep(curSize, camSize, t);
            if(mainCam.orthographicSize == camSize)
            {
                interpolate = false;
            }
        }
    }

    public void retSize()
    {
        // Each trigger eases again from the camera's current size.
        t = 0;
        curSize = mainCam.orthographicSize;
        interpolate = true;
    }
}
