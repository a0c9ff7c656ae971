// Stand-in for the Unity engine: the UI widgets that the scripts use, and the namespaces that they
// name in using lines.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    /// <summary>
    /// The value is kept within 0 and maxValue, which is 1 until set.
    /// </summary>
    public class Slider : Behaviour
    {
        float m_Value;

        public float maxValue { get; set; } = 1;

        public float value
        {
            get { return m_Value; }
            set { m_Value = Math.Clamp(value, 0, maxValue); }
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Nothing of this namespace is used; it only has to exist.
    /// </summary>
    class Placeholder
    {
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Nothing of this namespace is used; it only has to exist.
    /// </summary>
    class Placeholder
    {
    }
}
