// Stand-in for Unity's UI, events, TextMeshPro, Cinemachine and 2D lights (not their code), written
// from how the game's scripts call them and from the documented behaviour. Nothing is drawn: each type
// holds the values the scripts set and read back; Text and TextMeshProUGUI announce each change of
// their text so the host can print what a player would read.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    // Listeners run in the order added; one whose target is a destroyed Object is skipped.
    [Serializable]
    public abstract class UnityEventBase
    {
        readonly List<Delegate> listeners = new List<Delegate>();

        protected void Add(Delegate call) { if (call != null) listeners.Add(call); }
        protected void Remove(Delegate call) { listeners.RemoveAll(d => d.Equals(call)); }
        public void RemoveAllListeners() { listeners.Clear(); }
        protected IEnumerable<T> Calls<T>() where T : Delegate
        {
            foreach (Delegate d in listeners.ToList())
            {
                if (d.Target is Object o && o == null) continue;
                yield return (T)d;
            }
        }
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) { Add(call); }
        public void RemoveListener(UnityAction call) { Remove(call); }
        public void Invoke() { foreach (UnityAction a in Calls<UnityAction>()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) { Add(call); }
        public void RemoveListener(UnityAction<T0> call) { Remove(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls<UnityAction<T0>>()) a(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        public void AddListener(UnityAction<T0, T1> call) { Add(call); }
        public void RemoveListener(UnityAction<T0, T1> call) { Remove(call); }
        public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in Calls<UnityAction<T0, T1>>()) a(arg0, arg1); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        float groupAlpha = 1f;
        public float alpha { get { return groupAlpha; } set { groupAlpha = Mathf.Clamp01(value); } }
        public bool interactable = true, blocksRaycasts = true;
    }

    // Holds the alpha a UI element is drawn with; a cross-fade moves it linearly from where it was to
    // the target over the fade's duration, in scaled or unscaled time.
    public class CanvasRenderer : Component
    {
        float fromAlpha = 1f, toAlpha = 1f, fadeStart, fadeDuration;
        bool unscaled;

        float Now { get { return unscaled ? Time.unscaledTime : Time.time; } }
        public float GetAlpha()
        {
            if (fadeDuration <= 0f) return toAlpha;
            return Mathf.Lerp(fromAlpha, toAlpha, (Now - fadeStart) / fadeDuration);
        }
        public void SetAlpha(float alpha) { fromAlpha = toAlpha = alpha; fadeDuration = 0f; }
        internal void FadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fromAlpha = GetAlpha();
            toAlpha = alpha;
            unscaled = ignoreTimeScale;
            fadeStart = Now;
            fadeDuration = Math.Max(0f, duration);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;

        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            canvasRenderer.FadeAlpha(alpha, duration, ignoreTimeScale);
        }
    }

    public class Text : Graphic
    {
        // The host subscribes to print each change of a Text active in the hierarchy.
        public static event Action<Text> textChanged;

        string content = "";
        public int fontSize = 14;
        public virtual string text
        {
            get { return content; }
            set
            {
                value = value ?? "";
                if (value == content) return;
                content = value;
                textChanged?.Invoke(this);
            }
        }
        // A text that comes on screen is read as if it had just changed.
        void OnEnable() { if (content != "") textChanged?.Invoke(this); }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
    }

    // A left click on an active, interactable button invokes onClick.
    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsInteractable()) return;
            onClick.Invoke();
        }
    }

    // The value stays within minValue..maxValue (whole when wholeNumbers); changing the bounds re-clamps
    // it, and each change of the value invokes onValueChanged.
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float min, max = 1f, current;
        bool whole;

        public float minValue { get { return min; } set { min = value; Set(current); } }
        public float maxValue { get { return max; } set { max = value; Set(current); } }
        public bool wholeNumbers { get { return whole; } set { whole = value; Set(current); } }
        public float value { get { return current; } set { Set(value); } }
        public float normalizedValue
        {
            get { return Mathf.Approximately(min, max) ? 0f : Mathf.InverseLerp(min, max, current); }
            set { Set(Mathf.Lerp(min, max, value)); }
        }

        void Set(float input)
        {
            float v = Mathf.Clamp(input, Math.Min(min, max), Math.Max(min, max));
            if (whole) v = Mathf.Round(v);
            if (v == current) return;
            current = v;
            onValueChanged.Invoke(v);
        }
    }

    public class Scrollbar : Selectable
    {
        float current, handleSize = 0.2f;
        public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
        public float size { get { return handleSize; } set { handleSize = Mathf.Clamp01(value); } }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        float h, v = 1f;
        public float horizontalNormalizedPosition { get { return h; } set { h = Mathf.Clamp01(value); } }
        public float verticalNormalizedPosition { get { return v; } set { v = Mathf.Clamp01(value); } }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    // The current EventSystem is the one most recently enabled.
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        GameObject selected;
        public GameObject currentSelectedGameObject { get { return selected; } }
        public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }

        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }

        // The pointer's part, fed by the host or a test: the event reaches the topmost graphic that takes
        // raycasts on the named object and bubbles up to the first handler of its kind.
        static GameObject pointed;
        static GameObject Hit(GameObject target)
        {
            GameObject hit = target;
            foreach (UI.Graphic g in target.GetComponentsInChildren<UI.Graphic>())
                if (g.raycastTarget && g.GetComponentsInParent<CanvasGroup>().All(cg => cg.blocksRaycasts)) hit = g.gameObject;
            Input.mousePosition = target.transform.position;
            return hit;
        }
        static bool Send<T>(GameObject hit, PointerEventData data, Action<T, PointerEventData> call) where T : class
        {
            for (Transform t = hit.transform; t != null; t = t.parent)
            {
                T handler = t.GetComponents<T>().FirstOrDefault(h => !(h is Behaviour b) || b.isActiveAndEnabled);
                if (handler == null) continue;
                try { call(handler, data); } catch (Exception e) { Debug.LogException(e); }
                return true;
            }
            return false;
        }
        static PointerEventData Data(PointerEventData.InputButton button) { return new PointerEventData(current) { button = button, position = Input.mousePosition }; }

        public static void Click(GameObject target, PointerEventData.InputButton button)
        {
            Send<IPointerClickHandler>(Hit(target), Data(button), (h, d) => h.OnPointerClick(d));
        }
        public static void Point(GameObject target)
        {
            var data = Data(PointerEventData.InputButton.Left);
            if (pointed) Send<IPointerExitHandler>(pointed, data, (h, d) => h.OnPointerExit(d));
            pointed = target == null ? null : Hit(target);
            if (pointed) Send<IPointerEnterHandler>(pointed, data, (h, d) => h.OnPointerEnter(d));
        }
        public static void Drag(GameObject from, GameObject to)
        {
            var data = Data(PointerEventData.InputButton.Left);
            GameObject start = Hit(from);
            for (Transform t = start.transform; t != null && data.pointerDrag == null; t = t.parent)
                if (t.GetComponent<IBeginDragHandler>() != null || t.GetComponent<IDragHandler>() != null) data.pointerDrag = t.gameObject;
            if (data.pointerDrag == null) return;
            Send<IBeginDragHandler>(data.pointerDrag, data, (h, d) => h.OnBeginDrag(d));
            GameObject drop = Hit(to);
            Send<IDragHandler>(data.pointerDrag, data, (h, d) => h.OnDrag(d));
            Send<IDropHandler>(drop, data, (h, d) => h.OnDrop(d));
            Send<IEndDragHandler>(data.pointerDrag, data, (h, d) => h.OnEndDrag(d));
        }
    }

    public class BaseEventData
    {
        protected readonly EventSystem eventSystem;
        public BaseEventData(EventSystem eventSystem) { this.eventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

        public InputButton button;
        public Vector2 position, delta;
        public GameObject pointerEnter, pointerDrag;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        // The host subscribes to print each change of a text active in the hierarchy.
        public static event Action<TextMeshProUGUI> textChanged;

        string content = "";
        public float fontSize = 36f;
        public string text
        {
            get { return content; }
            set
            {
                value = value ?? "";
                if (value == content) return;
                content = value;
                textChanged?.Invoke(this);
            }
        }
        // A text that comes on screen is read as if it had just changed.
        void OnEnable() { if (content != "") textChanged?.Invoke(this); }
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
        public static LensSettings Default { get { return new LensSettings { OrthographicSize = 10f }; } }
    }

    public abstract class CinemachineComponentBase : MonoBehaviour { }

    public class CinemachineBasicMultiChannelPerlin : CinemachineComponentBase
    {
        public float m_AmplitudeGain = 1f, m_FrequencyGain = 1f;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow, LookAt;
        public LensSettings m_Lens = LensSettings.Default;

        // The pipeline is the components set on the virtual camera (here on its own object); null when it
        // holds none of the type, as in Cinemachine.
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase { return GetComponent<T>(); }
    }
}

namespace Cinemachine
{
    // On the Unity camera, it puts that camera each LateUpdate where the live virtual camera is (the
    // first enabled one), after moving that virtual camera onto its Follow target in x and y with no
    // damping, and gives the camera the lens's orthographic size. A scene without a brain leaves its
    // camera where it is, as in Unity.
    public class CinemachineBrain : MonoBehaviour
    {
        void LateUpdate()
        {
            Camera cam = GetComponent<Camera>();
            CinemachineVirtualCamera vcam = FindObjectsOfType<CinemachineVirtualCamera>().FirstOrDefault();
            if (cam == null || vcam == null) return;
            Vector3 at = vcam.transform.position;
            if (vcam.Follow != null) at = new Vector3(vcam.Follow.position.x, vcam.Follow.position.y, at.z);
            cam.transform.position = new Vector3(at.x, at.y, cam.transform.position.z);
            vcam.transform.position = at;
            cam.orthographicSize = vcam.m_Lens.OrthographicSize;
        }
    }
}

namespace UnityEngine.Experimental.Rendering.LWRP
{
    public class Light2D : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
        public float pointLightInnerRadius = 0f, pointLightOuterRadius = 1f;
    }
}
