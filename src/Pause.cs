/*
 * Escape toggles isPause, which freezes time and pauses this object's AudioSource, or restores
 * both. While paused, OnGUI draws a window whose exit game button destroys every GameObject and
 * loads the Main Menu scene.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{

    public bool isPause;
    public GUISkin skin;

    public Rect windowRect16 = new Rect(335, 120, 770, 350);

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            isPause = !isPause;
            if (isPause)
            {
                Time.timeScale = 0;
                GetComponent<AudioSource>().Pause();
            }
            else
            {
                Time.timeScale = 1;
                GetComponent<AudioSource>().Play();
            }
        }
    }

    public void OnGUI()
    {
        GUI.skin = skin;
        if (isPause)
        {
            GUI.Window(0, windowRect16, TheMainMenu, "PAUSE");
        }
    }

    private void TheMainMenu(int id)
    {
        if (GUILayout.Button("exit game"))
        {
            GameObject[] go = FindObjectsOfType<GameObject>();
            foreach(var game_object in go)
            {
                Destroy(game_object);
            }
            // The time scale is global and survives scene loads, so it is reset first, or the menu
            // would start frozen.
            Time.timeScale = 1;
            Application.LoadLevel("Main Menu");
        }
    }
}
