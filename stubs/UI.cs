// Stand-in for Unity's UI (UnityEngine.UI: buttons, texts, sliders) and scene manager; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        /// <summary>
        /// Unlike Unity's Slider, value is never clamped to a range.
        /// </summary>
        public ButtonClickedEvent onClick = new();
        public bool interactable = true;

        public class ButtonClickedEvent
        {
            List<Action> calls = new();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }

    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame.
        public static void LoadScene(string name) => Host.next = name;
    }
}
