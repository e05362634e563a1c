using UnityEngine;

/// <summary>
/// Draws a sphere gizmo of the given radius in the editor; nothing is drawn in play.
/// </summary>
public class MakeYourselfKnown : MonoBehaviour
{
    public string name = "Name";
    public int radius;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawSphere(transform.position, radius);
    }
}
