// The host's input and output: clicks, typing and the printed screen.
using System;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    /// <summary>
    /// Finds an active object by a path of names from a root object; where several match (stacked
    /// dialogs), the last one, drawn on top.
    /// </summary>
    public static GameObject Find(string path)
    {
        var matches = UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects().Select(r => r.transform);
        string[] names = path.Split('/');
        for (int i = 0; i < names.Length; i++)
        {
            string name = names[i];
            matches = (i == 0 ? matches : matches.SelectMany(t => t.Cast<Transform>()))
                .Where(t => t.name == name && t.gameObject.activeInHierarchy).ToList();
        }
        return matches.LastOrDefault()?.gameObject;
    }

    /// <summary>Runs an input handler as the event system does: an exception is logged, the game goes on.</summary>
    static void Deliver(System.Action handler)
    {
        try { handler(); }
        catch (Exception ex) { Debug.LogException(ex); }
    }

    public static bool Click(string path)
    {
        GameObject go = Find(path);
        if (go == null) { Console.WriteLine("not found: " + path); return false; }
        var data = new PointerEventData(EventSystem.current) { pointerPress = go, pointerEnter = go, selectedObject = go };
        var handlers = go.GetComponents<IPointerClickHandler>();
        foreach (var h in go.GetComponents<IPointerDownHandler>()) Deliver(() => h.OnPointerDown(data));
        foreach (var h in go.GetComponents<IPointerUpHandler>()) Deliver(() => h.OnPointerUp(data));
        foreach (var h in handlers) Deliver(() => h.OnPointerClick(data));
        if (handlers.Length == 0 && go.GetComponents<IPointerDownHandler>().Length == 0) Console.WriteLine("nothing to click at " + path);
        return true;
    }

    /// <summary>
    /// Drags FROM onto TO as the event system does: the drag handler at or above FROM gets OnBeginDrag,
    /// OnDrag over TO and OnEndDrag; pointerEnter is the object hit at TO, an object whose CanvasGroup
    /// stops blocking raycasts letting the hit through to its parent.
    /// </summary>
    public static bool Drag(string from, string to)
    {
        GameObject press = Find(from), over = Find(to);
        if (press == null || over == null) { Console.WriteLine("not found: " + (press == null ? from : to)); return false; }
        Transform t = press.transform;
        while (t != null && t.GetComponents<IDragHandler>().Length == 0) t = t.parent;
        if (t == null) { Console.WriteLine("nothing to drag at " + from); return false; }
        GameObject drag = t.gameObject;
        var data = new PointerEventData(EventSystem.current) { pointerPress = press, pointerEnter = press, pointerDrag = drag, dragging = true };
        foreach (var h in drag.GetComponents<IBeginDragHandler>()) Deliver(() => h.OnBeginDrag(data));
        for (int i = 0; i < 2; i++)
        {
            data.pointerEnter = Hit(over);
            foreach (var h in drag.GetComponents<IDragHandler>()) Deliver(() => h.OnDrag(data));
        }
        data.pointerEnter = Hit(over);
        data.dragging = false;
        foreach (var h in drag.GetComponents<IEndDragHandler>()) Deliver(() => h.OnEndDrag(data));
        return true;
    }

    static GameObject Hit(GameObject go)
    {
        while (go != null && go.GetComponentsInParent<CanvasGroup>().Any(g => !g.blocksRaycasts)) go = go.transform.parent?.gameObject;
        return go;
    }

    public static bool Type(string path, string text)
    {
        GameObject go = Find(path);
        InputField input = go != null ? go.GetComponent<InputField>() : null;
        Slider slider = go != null ? go.GetComponent<Slider>() : null;
        // A slider is dragged to the typed value.
        if (input == null && slider != null && float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v)) { Deliver(() => slider.value = v); return true; }
        if (input == null) { Console.WriteLine("no input field at " + path); return false; }
        Deliver(() => { input.text = text; input.EndEdit(); });
        return true;
    }

    /// <summary>Prints every active object that shows something: its path and what it shows.</summary>
    public static void Screen()
    {
        var sb = new StringBuilder();
        foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects())
            Print(root, root.name, sb);
        Console.Write(sb.ToString());
    }

    static void Print(GameObject go, string path, StringBuilder sb)
    {
        if (!go.activeInHierarchy) return;
        string shown = Shows(go);
        if (shown != null) sb.Append(path).Append(shown).Append('\n');
        foreach (Transform child in go.transform) Print(child.gameObject, path + "/" + child.name, sb);
    }

    static string Shows(GameObject go)
    {
        var parts = new StringBuilder();
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Behaviour b && !b.enabled) continue;
            switch (c)
            {
                case Text t when t.text.Length > 0: parts.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"'); break;
                case TextMeshProUGUI t when !string.IsNullOrEmpty(t.text): parts.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"'); break;
                case InputField f: parts.Append(" [input \"").Append(f.text).Append("\"]"); break;
                case Slider s: parts.Append(" [slider ").Append(s.value.ToString("0.##")).Append(']'); break;
                case Toggle t: parts.Append(t.isOn ? " [toggle on]" : " [toggle off]"); break;
                case Button btn: parts.Append(btn.interactable ? " [button]" : " [button disabled]"); break;
            }
        }
        return parts.Length > 0 ? parts.ToString() : null;
    }
}
