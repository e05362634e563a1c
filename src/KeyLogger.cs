using UnityEngine;
using UnityEngine.SceneManagement;

public class KeyLogger : MonoBehaviour
{
    [SerializeField]
    private GameObject info;
    private bool paused;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.M))
        {
            // Unlocks the cursor so the menu can be used after mouse look locked it, and unpauses
            // so the next game is not frozen.
            Cursor.lockState = CursorLockMode.None;
            Time.timeScale = 1;
            SceneManager.LoadScene("Menu");
        }
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Application.Quit();
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            info.SetActive(!info.activeSelf);
        }
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Pausing sets timeScale to zero, but Update still runs, so these keys keep working
            // while paused.
            paused = !paused;
            if (!paused)
            {
                Time.timeScale = 1;
            }
            else
            {
                Time.timeScale = 0;
            }
        }
    }
}
