// Stand-in for Unity UI (UnityEngine.UI) and TextMesh Pro (TMPro): plain holders of what the
// scripts set. A Button's onClick is the action the host runs when it is tapped.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public bool interactable = true;
        public Action onClick;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;

        public void SetText(string sourceText) => text = sourceText;
    }
}
