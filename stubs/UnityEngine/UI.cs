// Stand-in for Unity's UI and event-system types (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Events) and for the services the device would provide: Unity Analytics, Unity Ads
// and the Android Java bridge, each traced instead of reaching a service.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
    // A list of calls set up in the scene: a target object, a method name and its argument.
    public class UnityEvent
    {
        List<(Object target, string method, object[] args)> calls = new List<(Object, string, object[])>();

        public void AddListener(Object target, string method, params object[] args) => calls.Add((target, method, args));

        public void Invoke()
        {
            foreach (var (target, method, args) in calls.ToArray())
                if (target != null) Engine.Guard(() => Engine.FindMethod(target.GetType(), method).Invoke(target, args));
        }

        internal UnityEvent Remap(Dictionary<Object, Object> map)
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.calls = calls.Select(c => ((Object)Engine.Remap(c.target, map), c.method, c.args)).ToList();
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    // Enabling it lays its children out in a row from its origin.
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        internal override void OnEnabledChanged()
        {
            if (!enabled) return;
            for (int i = 0; i < transform.childCount; i++) transform.GetChild(i).localPosition = new Vector3(i, 0, 0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public GameObject pointerDrag { get; set; }
        public Vector2 position { get; set; }
        public Camera pressEventCamera { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        // Screen point to the rectangle's local plane, through the camera (the main one when null).
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint((cam ?? Camera.main).ScreenToWorldPoint(screenPoint));
            return true;
        }
    }

    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Engine.Trace("android new " + className + Args(args));
        }
        protected static string Args(object[] args) => "(" + string.Join(", ", args.Select(a => a?.ToString())) + ")";

        public void Call(string methodName, params object[] args) => Engine.Trace("android " + className + "." + methodName + Args(args));
        // Object results stand for the returned Java object; other results are their defaults.
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return typeof(ReturnType) == typeof(AndroidJavaObject) ? (ReturnType)(object)new AndroidJavaObject(className + "." + methodName + "()") : default;
        }
        public override string ToString() => className;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
        // A static field reads as its qualified name: a Java object or the constant's name.
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            string qualified = className + "." + fieldName;
            return (FieldType)(typeof(FieldType) == typeof(string) ? qualified : (object)new AndroidJavaClass(qualified));
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Engine.Trace("analytics " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Engine.Trace("ad unity video shown");
    }
}

namespace UnityEngine.SceneManagement
{
    // Imported by scripts that use nothing in it.
    public static class SceneManager { }
}
