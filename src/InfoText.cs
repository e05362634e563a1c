/*
 * Each frame writes a tracked transform's world position, local Euler rotation and the local time
 * into three UI text fields, the first two through one shared format string.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class InfoText : MonoBehaviour
{
    public Text position;
    public Text rotation;

    public Text dateTime;
    public Transform tracked;

    [Space(20)]
    public string format = "{0}: X: {1} Y: {2} Z: {3}";

    private DateTime time = DateTime.Now;

    // Start is called before the first frame update
    void Start()
    {
        position.text = format;
        rotation.text = format;
    }

    // Update is called once per frame
    void Update()
    {
        time = DateTime.Now;
        // A malformed format, or one naming a placeholder past {3}, makes string.Format throw; the
        // exception text then fills the field and the rotation line still updates.
        try
        {
            position.text = string.Format(format, "POS", tracked.position.x, tracked.position.y, tracked.position.z);
        }
        catch (Exception e)
        {
            position.text = e.ToString();
        }
        try
        {
            rotation.text = string.Format(format, "ROT", tracked.localEulerAngles.x, tracked.localEulerAngles.y, tracked.localEulerAngles.z);
        }
        catch (Exception e)
        {
            rotation.text = e.ToString();
        }

        dateTime.text = time.ToString();
    }
}
