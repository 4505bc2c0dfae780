// Plain stand-in of Unity's UI package (UnityEngine.UI) written for this project; not the real package.
using System;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public float minValue = 0f;
        public float maxValue = 1f;
        [SerializeField] float m_Value;
        public float value { get => m_Value; set => m_Value = Math.Min(Math.Max(value, minValue), maxValue); }
    }

    public class Text : MonoBehaviour
    {
        public string text;
    }

    public class Image : MonoBehaviour
    {
        [SerializeField] float m_FillAmount = 1f;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Math.Min(Math.Max(value, 0f), 1f); }
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}
