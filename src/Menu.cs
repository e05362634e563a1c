/*
 * Drives the start menu: Play hides the buttons, shows the loading text and loads the Main scene,
 * Stop quits, and MainMenu reloads Menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    public GameObject loadingText;
    public GameObject playButton;
    public GameObject cancelButton;
    public GameObject nomsterToggle;

    /// <summary>
    /// Static, so the toggle's last value can still be read by other scripts after the scene
    /// changes.
    /// </summary>
    public static bool nomsterEnabled;

    // Start is called before the first frame update
    void Start()
    {
        loadingText.SetActive(false);
        playButton.SetActive(true);
        cancelButton.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        nomsterEnabled = nomsterToggle.GetComponent<Toggle>().isOn;
    }

    public void Play()
    {
        // Read again here so the value is current even if no Update has run since the toggle
        // changed.
        nomsterEnabled = nomsterToggle.GetComponent<Toggle>().isOn;
        loadingText.SetActive(true);
        playButton.SetActive(false);
        cancelButton.SetActive(false);
        nomsterToggle.SetActive(false);
        SceneManager.LoadScene("Main");
    }

    public void Stop()
    {
        Application.Quit();
    }

    public void MainMenu()
    {
        SceneManager.LoadScene("Menu");
    }
}
