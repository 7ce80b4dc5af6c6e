// Stand-in for NGUI: its widgets are MonoBehaviours of the engine stand-in that hold the values the
// screens set and read; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;

    public float alpha
    {
        get => color.a;
        set => color.a = value;
    }

    /// <summary>The widget's corners in its own space: x, y of the lower left, z, w of the upper right.</summary>
    public Vector4 drawingDimensions => new Vector4(-width * 0.5f, -height * 0.5f, width * 0.5f, height * 0.5f);

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text = "";

    /// <summary>Size of the printed text, at one unit per character on one line per text line.</summary>
    public Vector2 printedSize
    {
        get
        {
            string[] lines = (text ?? "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = Mathf.Max(longest, line.Length);
            return new Vector2(longest, lines.Length);
        }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
    public Vector4 border;
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1f;

    public void Refresh() { }

    /// <summary>The panel's four corners in world space, lower left first, clockwise.</summary>
    public Vector3[] worldCorners
    {
        get
        {
            Vector3 p = transform.position;
            return new[] { p, p + Vector3.up, p + Vector3.up + Vector3.right, p + Vector3.right };
        }
    }
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback callback) => this.callback = callback;

    public static bool IsValid(List<EventDelegate> list)
    {
        if (list != null)
            foreach (EventDelegate d in list)
                if (d != null && d.callback != null)
                    return true;
        return false;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
            return;
        foreach (EventDelegate d in list.ToArray())
            d?.callback?.Invoke();
    }
}

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    /// <summary>The input whose submit callbacks are running.</summary>
    public static UIInput current;

    public string value = "";
    public bool isSelected;
    public OnValidate onValidate;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
}

/// <summary>A widget tinted by its state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    /// <summary>Tints the widget for the state; tinting is rendering, so nothing is drawn here.</summary>
    public void SetState(State state, bool immediate) { }
}

public class UIButton : UIButtonColor
{
    public GameObject tweenTarget;

    /// <summary>Whether the button takes clicks: its collider, when it has one, is switched with it.</summary>
    public bool isEnabled
    {
        get { var c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
        set { var c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; }
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UISlider : MonoBehaviour
{
    public float value;

    public void ForceUpdate() { }
}

public class UIScrollView : MonoBehaviour
{
    public void UpdatePosition() { }

    public void UpdateScrollbars() { }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void BoolDelegate(GameObject go, bool state);

    public BoolDelegate onSelect;
}

public static class UICamera
{
    /// <summary>No pointer exists here, so nothing is hovered.</summary>
    public static GameObject hoveredObject;
}

public static class NGUITools
{
    public static bool GetActive(GameObject go) => go != null && go.activeInHierarchy;

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null)
            go.SetActive(state);
    }

    /// <summary>The object's path from the scene root, names joined by '/'.</summary>
    public static string GetHierarchy(GameObject go)
    {
        if (go == null)
            return "";
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return "\"" + path + "\"";
    }
}

namespace AnimationOrTween
{
    public enum Direction { Reverse = -1, Toggle = 0, Forward = 1 }

    public enum EnableCondition { DoNothing = 0, EnableThenPlay, IgnoreDisabledState }

    public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}
