/*
 * Editor-side helpers that Assets and Scenes use to create objects and UI controls, add
 * components, attach persistent event listeners and save prefabs under Assets/Resources.
 */
using UnityEditor;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the editor does by hand: objects, UI controls, wired events and saved prefabs.
/// </summary>
public static class Build
{
    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or world
    /// coordinates when parent is null.
    /// </summary>
    public static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Object(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// SetParent with false keeps the new RectTransform's local values instead of preserving its
    /// world position.
    /// </summary>
    public static GameObject UI(string name, Transform parent)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = UI(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Picture(string name, Transform parent, Sprite sprite = null)
    {
        Image i = UI(name, parent).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    /// <summary>
    /// A null click leaves the button without a listener, for callers that wire it only after
    /// adding other components to it.
    /// </summary>
    public static Button Button(string name, Transform parent, UnityAction click)
    {
        Button b = UI(name, parent).AddComponent<Button>();
        if (click != null)
            On(b.onClick, click);
        return b;
    }

    public static Canvas Canvas(string name = "Canvas")
    {
        return UI(name, null).AddComponent<Canvas>();
    }

    /// <summary>
    /// UnityEventTools adds a persistent listener, which is serialized with the scene or prefab
    /// rather than existing only at runtime.
    /// </summary>
    public static void On(UnityEvent e, UnityAction call)
    {
        UnityEventTools.AddPersistentListener(e, call);
    }

    public static GameObject Prefab(GameObject go)
    {
        // The path comes from the object's name, so two objects sharing a name save to, and
        // overwrite, the same asset.
        return PrefabUtility.SaveAsPrefabAsset(go, "Assets/Resources/" + go.name + ".prefab");
    }

    public static Sprite Sprite(string name)
    {
        return new Sprite { name = name };
    }

    public static SphereCollider Sphere(GameObject go, float radius, bool trigger)
    {
        SphereCollider c = go.AddComponent<SphereCollider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }
}
