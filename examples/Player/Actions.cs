// Turns the player's typed actions into the clicks, holds, touches and drags that Unity's input
// and event system would deliver, and prints the screen for "show".
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Every action finds its objects by name through Find and turns their world positions into screen
/// points with the main camera. UI objects get their handlers called directly through Send, while
/// world objects get fed touches, each followed by a frame.
/// </summary>
public static class Actions
{
    const int DragSteps = 5;

    public static void Do(string line)
    {
        // RemoveEmptyEntries lets words be split by several spaces, so a line of only spaces gives
        // no words and is ignored. A missing argument makes a[1] or a[2] throw, which Program
        // reports as a "? " line.
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            // A click is a hold of zero seconds, which Press raises to one frame step.
            case "click": Press(Find(a[1]), 0f); break;
            case "hold": Press(Find(a[1]), Number(a[2])); break;
            case "touch":
                // Any third word makes the first two read as world coordinates, so "touch 2 3"
                // touches world point (2, 3) and "touch Monkey" touches Monkey's position.
                Vector2 p = a.Length > 2 ? Screen(new Vector3(Number(a[1]), Number(a[2]))) : Screen(Find(a[1]));
                Touch(TouchPhase.Began, p);
                Touch(TouchPhase.Ended, p);
                break;
            case "drag": Drag(Find(a[1]), Find(a[2])); break;
            case "wait": Engine.Run(Number(a[1])); break;
            case "seed": UnityEngine.Random.InitState(int.Parse(a[1])); break;
            case "show": Show(a.Length > 1 ? Find(a[1]) : null); break;
            default: throw new ArgumentException("unknown action " + a[0]);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    // The first active object of that name, in hierarchy order.
    public static GameObject Find(string name) =>
        Engine.AllObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new ArgumentException("no active " + name);

    static Vector2 Screen(GameObject g) => Screen(g.transform.position);
    /// <summary>
    /// Camera.main is the camera tagged MainCamera, which Scene.Build sets up; the depth the
    /// conversion returns is dropped by the conversion to Vector2.
    /// </summary>
    static Vector2 Screen(Vector3 world) => Camera.main.WorldToScreenPoint(world);

    static void Touch(TouchPhase phase, Vector2 p)
    {
        // The frame after each fed touch lets the game see that phase before the next one is fed.
        Input.FeedTouch(phase, p);
        Engine.Frame();
    }

    // Runs the handlers of the first object, from g upwards, that has any, as the event system does.
    static GameObject Send<T>(GameObject g, Action<T> call)
    {
        // The walk goes from g up through its parents, so an event sent to a button's Text label
        // reaches the button when the label has no handler of its own.
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            T[] handlers = t.gameObject.GetComponents<T>();
            if (handlers.Length == 0) continue;
            // Every handler of that type on this one object runs, each through Engine.Guard, and
            // objects higher up get none.
            foreach (T h in handlers) Engine.Guard(() => call(h));
            // The object that handled the event is returned, and Drag uses it as the drag object;
            // null means no object in the chain had such a handler.
            return t.gameObject;
        }
        return null;
    }

    static PointerEventData Pointer(GameObject g) => new PointerEventData { position = Screen(g), pressEventCamera = Camera.main };

    // Pointer down, the time held, pointer up, the button's click, then the pointer leaves.
    static void Press(GameObject g, float seconds)
    {
        // One event data instance is passed to down, up and exit, so all three handlers see the
        // same object.
        PointerEventData data = Pointer(g);
        Send<IPointerDownHandler>(g, h => h.OnPointerDown(data));
        // The hold is never shorter than Engine.FrameStep, so even a click lets time pass between
        // down and up.
        Engine.Run(Math.Max(seconds, Engine.FrameStep));
        Send<IPointerUpHandler>(g, h => h.OnPointerUp(data));
        Button b = g.GetComponent<Button>();
        // Only a Button on g itself is clicked, and not while that button or its object is
        // inactive or disabled.
        if (b != null && b.isActiveAndEnabled) b.onClick.Invoke();
        Send<IPointerExitHandler>(g, h => h.OnPointerExit(data));
        Engine.Frame();
    }

    static void Drag(GameObject g, GameObject target)
    {
        // Both end points are taken before any frame runs, so movement during the drag does not
        // change them.
        Vector2 from = Screen(g), to = Screen(target);
        PointerEventData data = Pointer(g);
        // The empty call only finds the first object, from g upward, that has a drag handler.
        data.pointerDrag = Send<IDragHandler>(g, h => { });
        if (data.pointerDrag == null)
        {
            // A world object: a touch that begins on it, moves to the target and ends there.
            Touch(TouchPhase.Began, from);
            // With five steps from (0, 0) to (100, 50) the moves land at (20, 10), (40, 20), (60,
            // 30), (80, 40) and (100, 50).
            for (int i = 1; i <= DragSteps; i++) Touch(TouchPhase.Moved, Lerp(from, to, (float)i / DragSteps));
            Touch(TouchPhase.Ended, to);
            return;
        }
        Send<IPointerDownHandler>(g, h => h.OnPointerDown(data));
        Engine.Frame();
        for (int i = 1; i <= DragSteps; i++)
        {
            data.position = Lerp(from, to, (float)i / DragSteps);
            Send<IDragHandler>(data.pointerDrag, h => h.OnDrag(data));
            Engine.Frame();
        }
        Send<IPointerUpHandler>(g, h => h.OnPointerUp(data));
        // The drop goes up the target's chain, and nothing happens if no object in it has a drop
        // handler.
        Send<IDropHandler>(target, h => h.OnDrop(data));
        Send<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
        Send<IPointerExitHandler>(g, h => h.OnPointerExit(data));
        Engine.Frame();
    }

    static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);

    // The screen of this headless player: each active object with what it shows.
    public static void Show(GameObject under)
    {
        // With no object named, every root is printed in AllObjects' order, each with its subtree.
        foreach (GameObject r in under != null ? new[] { under } : Engine.AllObjects().Where(g => g.transform.parent == null).ToArray())
            Show(r, 0);
    }

    static void Show(GameObject g, int depth)
    {
        // An inactive object ends its branch, since its children are not active in the hierarchy
        // either.
        if (!g.activeInHierarchy) return;
        string s = new string(' ', depth * 2) + g.name;
        foreach (Component c in g.GetComponents<Component>())
            switch (c)
            {
                // Each known component adds its part in the order the object holds its components;
                // a disabled renderer adds " hidden".
                case SpriteRenderer r: s += $" sprite={r.sprite?.name} color={r.color}" + (r.enabled ? "" : " hidden"); break;
                case Image i: s += $" image={i.sprite?.name} color={i.color}" + (i.enabled ? "" : " off"); break;
                case Text t: s += $" text=\"{t.text}\" color={t.color}"; break;
                case Collider2D col: s += col.enabled ? " collider" : " collider-off"; break;
                case Animator an: s += an.enabled ? "" : " still"; break;
            }
        Vector3 p = g.transform.position;
        // Positions print with two decimals and a dot, such as "at (-7.50, 3.00)". With no Output
        // nothing is written, but the children are still walked.
        Engine.Output?.WriteLine(s + string.Format(CultureInfo.InvariantCulture, " at ({0:F2}, {1:F2})", p.x, p.y));
        for (int i = 0; i < g.transform.childCount; i++) Show(g.transform.GetChild(i).gameObject, depth + 1);
    }
}
