// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems) and TextMeshPro's
// text: plain C# holding the values the game sets; a click is the host or a test invoking onClick.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        internal abstract UnityEventBase Copy(Func<object, object> map);
        // A copied listener calls the copy of its target, as Instantiate re-points Unity's persistent listeners.
        internal static T Repoint<T>(T call, Func<object, object> map) where T : Delegate =>
            call.Target is Object o && map(o) != o ? (T)Delegate.CreateDelegate(typeof(T), map(o), call.Method) : call;
        public abstract void RemoveAllListeners();
    }

    public class UnityEvent : UnityEventBase
    {
        List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        public override void RemoveAllListeners() => calls.Clear();
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
        internal override UnityEventBase Copy(Func<object, object> map) { var e = (UnityEvent)MemberwiseClone(); e.calls = calls.ConvertAll(a => Repoint(a, map)); return e; }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => calls.Add(call);
        public override void RemoveAllListeners() => calls.Clear();
        public void Invoke(T0 arg) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg); }
        internal override UnityEventBase Copy(Func<object, object> map) { var e = (UnityEvent<T0>)MemberwiseClone(); e.calls = calls.ConvertAll(a => Repoint(a, map)); return e; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class BaseEventData { }
    public class PointerEventData : BaseEventData { }

    public class UIBehaviour : MonoBehaviour { }

    // Stand-in only: what a finger does on an object, for the host and the tests.
    public static class Pointer
    {
        // A drag by `dx` screen units: ScrollRects move with it, then the handlers hear its end.
        public static void Drag(GameObject target, float dx)
        {
            var data = new PointerEventData();
            foreach (IBeginDragHandler h in target.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
            UI.ScrollRect scroll = target.GetComponent<UI.ScrollRect>();
            if (scroll != null)
                scroll.horizontalNormalizedPosition = Mathf.Clamp01(scroll.horizontalNormalizedPosition - dx / scroll.contentWidth);
            foreach (IEndDragHandler h in target.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }
    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
        public int resizeTextMaxSize { get; set; }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class ToggleGroup : UIBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        bool _isOn;
        ToggleGroup _group;
        public ToggleGroup group { get => _group; set { _group?.toggles.Remove(this); _group = value; value?.toggles.Add(this); } }
        public ToggleEvent onValueChanged { get; private set; } = new ToggleEvent();
        // A change fires onValueChanged; switching on one of a group switches the others off.
        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (value && _group != null)
                    foreach (Toggle t in _group.toggles.ToArray()) if (t != this) t.isOn = false;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    // Lays its active children out in rows of constraintCount cells, as Unity's layout does before drawing.
    public class GridLayoutGroup : UIBehaviour
    {
        public Vector2 cellSize { get; set; } = new Vector2(100, 100);
        public int constraintCount { get; set; } = 4;
        void LateUpdate()
        {
            int i = 0;
            foreach (Transform t in transform)
                if (t.gameObject.activeSelf) { t.localPosition = new Vector3(i % constraintCount * cellSize.x, -(i / constraintCount) * cellSize.y, 0); i++; }
        }
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition { get; set; }
        // Stand-in only: how many screen units a drag takes to cross the whole content.
        public float contentWidth { get; set; } = 1000f;
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.UI.MaskableGraphic
    {
        public string text { get; set; } = "";
    }
    public class TextMeshProUGUI : TMP_Text { }
}
