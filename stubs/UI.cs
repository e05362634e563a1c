// Stand-in of the Unity engine's UI and TextMesh Pro (not them): the members that src/ calls.
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
    }

    public class Text : Component
    {
        public string text;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text;
    }
}
