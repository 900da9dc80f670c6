using UnityEngine;

public class LoadLevelNext : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Any collider entering, not only the player, advances to the next scene in build order.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collide)
    {
        Application.LoadLevel(Application.loadedLevel + 1);
    }

}
