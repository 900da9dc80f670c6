/*
 * Escape shows the pauseMenu object and the next Escape hides it; isEnabled records which state
 * the menu is in.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour {

    public GameObject pauseMenu;
    private bool isEnabled;
	
	// Update is called once per frame
	void Update () {
	    if (Input.GetKeyDown(KeyCode.Escape) && isEnabled == false)
        {
            pauseMenu.SetActive(true);
            isEnabled = true;
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && isEnabled == true)
        {
            pauseMenu.SetActive(false);
            isEnabled = false;
        }
	}
}
