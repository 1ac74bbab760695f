// Stand-in for Unity's UI components (UnityEngine.UI) and its pointer events
// (UnityEngine.EventSystems): plain holders of what the scripts set and read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Button : Component
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();

            public void AddListener(Action call) => calls.Add(call);

            public void Invoke()
            {
                foreach (var call in calls.ToList()) call();
            }
        }

        /// <summary>
        /// Button has no interactable flag here, so Engine.Tap fires every listener, where Unity
        /// skips a button that is not interactable.
        /// </summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class Image : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Component
    {
        public Material material = new Material();
        public Color color = Color.white;
        public Rect uvRect = new Rect(0, 0, 1, 1);
    }

    public class AspectRatioFitter : Component
    {
        public float aspectRatio;
    }

    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
