// Stand-in for Unity's UI package (UnityEngine.UI) and its events (UnityEngine.Events): only what the
// scripts call, and the events that the scene wires and the host fires. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        internal List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray())
            {
                Engine.Guard(() => call());
            }
        }
    }

    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls.ToArray())
            {
                Engine.Guard(() => call(arg0));
            }
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = "";
        public Font font;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    public class Button : Component
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public bool IsInteractable()
        {
            return interactable;
        }

        internal override Component CopyTo(GameObject go)
        {
            Button copy = (Button)base.CopyTo(go);
            copy.onClick = new ButtonClickedEvent();
            // Listeners added with AddListener are copied to the clone here, whereas Unity's
            // Instantiate carries over only listeners set up in the scene.
            copy.onClick.calls.AddRange(onClick.calls);
            return copy;
        }
    }

    public class Toggle : Component
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool on;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return on; }
            set
            {
                if (on != value)
                {
                    on = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}
