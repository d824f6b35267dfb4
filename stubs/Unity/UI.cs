// Stand-in for Unity's UI (UnityEngine.UI: Graphic, Image, Text, Selectable, Button, ScrollRect;
// CanvasGroup) and events (UnityEngine.Events: UnityAction, UnityEvent). Nothing is drawn: the text
// screen of the player loop (Player.Look) reads these components.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        /// <summary>Calls the listeners in order; one that throws is logged and the rest still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) Engine.Safe(() => call());
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool interactable { get; set; } = true;
        public bool blocksRaycasts { get; set; } = true;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        private Material mat;
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;

        public Material material
        {
            get => mat ?? (mat = new Material { name = name + " material" });
            set => mat = value;
        }

        public virtual void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1;

        public override void SetNativeSize()
        {
            if (sprite != null) rectTransform.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : Behaviour
    {
        private RectTransform contentTransform;

        /// <summary>Its own content: a child made on first use.</summary>
        public RectTransform content
        {
            get => contentTransform ?? (contentTransform = (RectTransform)transform.Find("Content"));
            set => contentTransform = value;
        }
    }
}
