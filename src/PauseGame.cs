/*
 * Runs the in-game pause and game-over overlays. A touch that begins on this object's GUITexture
 * starts PauseMe, which toggles pause: it sets Time.timeScale, pauses or resumes the
 * AudioListener, and sends PauseMe with the new state upward from the main camera. GameOver takes
 * a score and enters the same paused state but selects the game-over screen. OnGUI draws whichever
 * screen screen_number picks, using MainMenu's shared titles. Leaving for the menu sends
 * SaveHighScore, plus SaveGame when saving, then waits a second and loads the "first" scene.
 */
using UnityEngine;
using System.Collections;


public class PauseGame : MonoBehaviour
{
    //GUI skins
    public GUISkin guiski;
    //AudioClip
    public AudioClip audiofile;
    //Game over GUI skins
    public GUISkin guiskiGameOver;

    //for pause system
    private bool paused = false;
    private bool GuiOn = false;
    /// <summary>
    /// 0 selects the pause menu and 1 the game-over screen.
    /// </summary>
    private int screen_number = 0;
    private int yourscore = 0;

    void Update()
    {
        int touchCount = Input.touchCount;
        for (int i = 0; i < touchCount; i++)
        {
            Touch touch = Input.GetTouch(i);
            
                // Only TouchPhase.Began counts, so a finger held on the button toggles pause once
                // rather than every frame.
                if (touch.phase == TouchPhase.Began && guiTexture.HitTest(touch.position))
            {
                StartCoroutine("PauseMe");
            }
        }
    }

    IEnumerator PauseMe()
    {
        AudioSource.PlayClipAtPoint(audiofile, transform.position);
        if (!paused)
        {
            paused = true;
            Camera.main.SendMessageUpwards("PauseMe", paused);
            // WaitForSeconds uses scaled time, so with timeScale at 0 the wait below does not
            // finish until play resumes.
            Time.timeScale = 0;
            AudioListener.pause = true;
            screen_number = 0;
            GuiOn = true;
            yield return new WaitForSeconds(2.0f);

        }
        else
        {
            paused = false;
            Camera.main.SendMessageUpwards("PauseMe", paused);
            Time.timeScale = 1;
            AudioListener.pause = false;
            GuiOn = false;
            yield return new WaitForSeconds(2.0f);
        }
    }

    IEnumerator GameOver(int score)
    {
        AudioSource.PlayClipAtPoint(audiofile, transform.position);
        // paused is forced to true whatever its earlier value, so the next PauseMe call from a
        // game-over button resumes play.
        paused = true;
        Camera.main.SendMessageUpwards("PauseMe", paused);
        Time.timeScale = 0;
        AudioListener.pause = true;
        yourscore = score;
        screen_number = 1;
        GuiOn = true;
        yield return new WaitForSeconds(2.0f);

    }


    void OnGUI()
    {
        if (GuiOn && screen_number == 0) //Pause
        {

            GUI.skin = guiski;
            GUI.Box(new Rect(0, Screen.height / 10f, Screen.width, Screen.height - Screen.height / 8f), MainMenu.Titles_array[MainMenu.Current_Language, 12]);
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 4.5f, Screen.width / 1.3f, Screen.height / 10), MainMenu.Titles_array[MainMenu.Current_Language, 13]))
            {
                StartCoroutine("PauseMe");
            }
            // For Restart, loadgame false asks for a new game, and PauseMe then unpauses because
            // paused is true here.
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5f + 1.5f * Screen.height / 10f, Screen.width / 1.3f, Screen.height / 10), MainMenu.Titles_array[MainMenu.Current_Language, 14]))
            {
                Basement.loadgame = false;
                Camera.main.SendMessageUpwards("StartGame", false); //Start game
                StartCoroutine("PauseMe");
            }
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 5.5f + 3 * Screen.height / 10f, Screen.width / 1.3f, Screen.height / 10), MainMenu.Titles_array[MainMenu.Current_Language, 15]))
            {
                // PauseMe runs first to restore timeScale to 1; otherwise the 1-second wait in
                // ExitToMainMenu would never elapse.
                StartCoroutine("PauseMe");
                StartCoroutine("ExitToMainMenu");
            }
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 6f + 4.5f * Screen.height / 10f, Screen.width / 1.3f, Screen.height / 10), MainMenu.Titles_array[MainMenu.Current_Language, 28]))
            {
                StartCoroutine("PauseMe");
                StartCoroutine("SaveExitToMainMenu");
            }
           

        }

        if (GuiOn && screen_number == 1)
        {
            GUI.skin = guiskiGameOver;
            GUI.Box(new Rect(0, Screen.height / 10f, Screen.width, Screen.height - Screen.height / 8f), MainMenu.Titles_array[MainMenu.Current_Language, 16]);
            GUI.Label(new Rect(0, Screen.height / 3f, Screen.width, Screen.height / 8), MainMenu.Titles_array[MainMenu.Current_Language, 17] + yourscore);
            // The game-over Restart works the same way: paused was set by GameOver, so PauseMe
            // resumes play after StartGame is sent.
            if (GUI.Button(new Rect(Screen.width / 8, Screen.height / 3.5f + 1.5f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 8), MainMenu.Titles_array[MainMenu.Current_Language,14]))
            {
                Basement.loadgame = false;
                Camera.main.SendMessageUpwards("StartGame", false);
                StartCoroutine("PauseMe");
            }
            if (GUI.Button(new Rect(Screen.width / 8, 2 * Screen.height / 4.5f + 1.5f * Screen.height / 8, Screen.width / 1.3f, Screen.height / 8), MainMenu.Titles_array[MainMenu.Current_Language, 15]))
            {
                StartCoroutine("PauseMe");
                StartCoroutine("ExitToMainMenu");
            }
        }
    }
    IEnumerator ExitToMainMenu()
    {
        // DontRequireReceiver lets the message go out without an error when nothing handles it.
        Camera.main.SendMessageUpwards("SaveHighScore", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("first");
        yield return 0;
    }
    IEnumerator SaveExitToMainMenu()
    {
        // SaveGame is sent before SaveHighScore, and both go out before the wait and the scene
        // load.
        Camera.main.SendMessageUpwards("SaveGame", SendMessageOptions.DontRequireReceiver);
        Camera.main.SendMessageUpwards("SaveHighScore", SendMessageOptions.DontRequireReceiver);
        yield return new WaitForSeconds(1.0f);
        Application.LoadLevel("first");
        yield return 0;
    }

}
