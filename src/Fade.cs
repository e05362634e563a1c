using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tints the image to the fields' colour with alpha from the start field; the colour fields are
/// never set, so they stay zero.
/// </summary>
public class Fade : MonoBehaviour
{
    [SerializeField]
    private Image image;

    private float red;
    private float green;
    private float blue;

    private float end = 255;
    private float fade = 1;
    private float start;

    // Start is called before the first frame update
    void Start()
    {
        image.color = new Color(red, green, blue, start);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void FadeIn(float from, float to, float fadeBy)
    {
        start = from;
        end = to;
        fade = fadeBy;
        image.color = new Color(red, green, blue, start);
    }
}
