// A plain stand-in for the Unity engine's UI, events and event-system types: plain data, no rendering.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { _listeners.Add(call); }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in _listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left, Right }

        public InputButton button;
    }

    public interface ICanvasRaycastFilter
    {
        bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            // Sets color at once and ignores the duration and the flags. Unity's CrossFadeColor
            // leaves the color field unchanged and tweens the rendered tint over the duration.
            color = targetColor;
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
        public TextAnchor alignment;
    }

    public struct ColorBlock
    {
        public Color normalColor;
        public float fadeDuration;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, fadeDuration = 0.1f };
    }

    /// <summary>
    /// The value stays within its range; a changed value invokes onValueChanged.
    /// </summary>
    public class Slider : Behaviour
    {
        private float _value;
        public float minValue;
        public float maxValue = 1f;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Mathf.Clamp(value, minValue, maxValue);
                if (clamped != _value)
                {
                    _value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.Cloud.Analytics
{
    /// <summary>
    /// Analytics: each event is printed with its keys and values.
    /// </summary>
    public static class UnityAnalytics
    {
        public static void StartSDK(string appId)
        {
            Host.Print("Analytics started: " + appId);
        }

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var parts = new List<string>();
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                parts.Add(pair.Key + "=" + System.Convert.ToString(pair.Value, System.Globalization.CultureInfo.InvariantCulture));
            }
            Host.Print("Analytics event: " + customEventName + " " + string.Join(", ", parts));
        }
    }
}
