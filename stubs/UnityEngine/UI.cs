// Stands in for the Unity engine's UnityEngine.UI: only what the scripts in src/ and the example host call.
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

    /// <summary>
    /// onClick is a plain Action here; Unity's Button holds a UnityEvent.
    /// </summary>
    public class Button : Component
    {
        public bool interactable = true;
        // what the scene wired to a click
        public Action onClick;
    }
}
