// Stand-in for the Unity engine's UI and events: values that raise their events as the engine's do.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        Sprite overrideSpriteValue;
        /// <summary>Reads back the sprite while no override is set.</summary>
        public Sprite overrideSprite { get => overrideSpriteValue ?? sprite; set => overrideSpriteValue = value; }
        public Color color = new Color(1, 1, 1, 1);
        public bool raycastTarget = true;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Behaviour
    {
        bool isOnValue;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>Raises onValueChanged only when the value changes.</summary>
        public bool isOn
        {
            get => isOnValue;
            set
            {
                if (isOnValue == value) return;
                isOnValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class Slider : Behaviour
    {
        float sliderValue;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept to 0..1; raises onValueChanged only when the value changes.</summary>
        public float value
        {
            get => sliderValue;
            set
            {
                value = Math.Clamp(value, 0f, 1f);
                if (sliderValue == value) return;
                sliderValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public abstract class UnityEventBase<TCall> where TCall : Delegate
    {
        protected readonly List<TCall> calls = new List<TCall>();
        public void AddListener(TCall call) => calls.Add(call);
        public void RemoveListener(TCall call) => calls.Remove(call);
        public void RemoveAllListeners() => calls.Clear();

        // There is no inspector here, so no listener is persistent.
        public int GetPersistentEventCount() => 0;
        public string GetPersistentMethodName(int index) => throw new ArgumentOutOfRangeException(nameof(index));
    }

    public class UnityEvent : UnityEventBase<Action>
    {
        public void Invoke()
        {
            foreach (Action call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase<Action<T0>>
    {
        public void Invoke(T0 arg0)
        {
            foreach (Action<T0> call in calls.ToArray()) call(arg0);
        }
    }
}
