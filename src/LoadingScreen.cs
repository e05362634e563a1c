/*
 * Shows a loading view until enough objects carrying a given tag exist, then hands control to the
 * player. Start hides the player and shows the loading camera and light; Update counts tagged
 * objects each frame and swaps them back once the count reaches the target.
 */
using TMPro;
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public string objectTag;

    [Space(20)]
    public GameObject player;

    [Space(20)]
    public GameObject loadingCamera;

    public GameObject loadingLight;

    public string generatingTextFormat = "{0}/{1}";
    public string finishedMessage = "Generated!";

    [Space(20)]
    public TextMeshProUGUI statusText;
    public TextMeshProUGUI loadingText;
    public GameObject loadingScreen;

    [Space(20)]
    public int requiredObjects = 100;
    public int minimumClearence = 5;

    // Start is called before the first frame update
    void Start()
    {
        player.SetActive(false);
        loadingCamera.SetActive(true);
        loadingLight.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        statusText.text = string.Format(generatingTextFormat, GameObject.FindGameObjectsWithTag(objectTag).Length, requiredObjects);

        // Drifts the loading camera 0.5 units along x per frame, not per second.
        loadingCamera.transform.position = loadingCamera.transform.position + new Vector3(0.5f, 0, 0);
        // Uses >= so a count that overshoots the target, say 103 of 100, still finishes loading.
        if (GameObject.FindGameObjectsWithTag(objectTag).Length >= requiredObjects)
        {
            loadingText.text = finishedMessage;
            player.SetActive(true);
            loadingCamera.SetActive(false);
            loadingLight.SetActive(false);
            loadingScreen.SetActive(false);
        }
    }
}
