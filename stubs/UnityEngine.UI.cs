// Stand-in for the Unity engine's UI, events and scene loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal object Copy() => MemberwiseClone();
    }

    public class UnityEvent : UnityEventBase
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;

        public void Invoke() => calls?.Invoke();
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;

        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new();
    }

    public class Slider : Behaviour
    {
        public float maxValue = 1;
        public UnityEvent<float> onValueChanged = new();
        float current;

        public float value
        {
            get => current;
            set
            {
                // Clamps between 0 and maxValue, as this stub has no minValue, unlike Unity's
                // Slider, which clamps between minValue and maxValue.
                var v = Math.Clamp(value, 0, maxValue);
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static List<Action> scenes = new();
        internal static int pending = -1;

        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
    }
}
