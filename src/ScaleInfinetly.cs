/*
 * Grows a subject's scale by a fixed step each frame, optionally stopping at end sizes, and keeps
 * its material tiling in step with the x and z scale so the texture repeats rather than stretches.
 * Start resets the scale to the begin values and gives the subject its own material copy before
 * growth starts.
 */
using UnityEngine;

public class ScaleInfinetly : MonoBehaviour
{
    public float scaleByX;
    public float scaleByY;
    public float scaleByZ;

    public float scaleTextureMultiplier;

    public float beginScaleX;
    public float beginScaleY;
    public float beginScaleZ;

    public bool ends;

    public float endScaleX;
    public float endScaleY;
    public float endScaleZ;

    public GameObject subject;
    public Transform subjectTransform;
    public Material subjectTexture;

    private Vector3 scaleBy = Vector3.zero;

    private Vector3 startLocation = Vector3.zero;
    private Vector3 scaleDirection = Vector3.zero;

    // Start is called before the first frame update
    void Start()
    {
        // Position minus half the original scale: position (10,0,10) with scale (4,2,4) gives
        // (8,-1,8), where the gizmo ray starts.
        startLocation = subjectTransform.position - (subjectTransform.localScale / 2);
        scaleDirection = subjectTransform.localScale.normalized;
        subjectTransform.localScale = new Vector3(beginScaleX, beginScaleY, beginScaleZ);

        scaleBy.x = scaleByX;
        scaleBy.y = scaleByY;
        scaleBy.z = scaleByZ;

        // A copy for this subject, so the shared material asset keeps its tiling.
        subjectTexture = Instantiate(subjectTexture);
        subject.GetComponent<Renderer>().material = subjectTexture;
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps growing while any axis is still below its end value, or on every frame when ends
        // is false.
        if (subjectTransform.localScale.x < endScaleX || subjectTransform.localScale.y < endScaleY || subjectTransform.localScale.z < endScaleZ || !ends)
        {
            subjectTransform.localScale += scaleBy;
            subjectTexture.mainTextureScale = new Vector3(subjectTransform.localScale.x, subjectTransform.localScale.z) * scaleTextureMultiplier;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawRay(new Ray(startLocation, scaleBy));
    }
}
