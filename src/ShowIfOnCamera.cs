using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Makes this wall's material transparent while its renderer is not visible to any camera.
/// </summary>
public class ShowIfOnCamera : MonoBehaviour
{
    [SerializeField]
    private GameObject wall;

    [SerializeField]
    private Renderer render;

    [SerializeField]
    private Material material;

    private Collider coll;

    private Color color;

    // Start is called before the first frame update
    void Start()
    {
        // A copy is made so fading one wall leaves others with the same material unchanged.
        material = Instantiate(material);
        render.material = material;

        color = material.color;
    }

    // Update is called once per frame
    void Update()
    {
        if (render.isVisible)
        {
            color.a = 1f;
        } else {
            color.a = 0;
        }

        material.color = color;
    }
}
