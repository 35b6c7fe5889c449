// Part of the host (Unity's part, not the game's): helpers that make scene objects in code, as the
// Unity editor would from a scene file, and fill the references a scene leaves unassigned.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;

static class Build
{
    static readonly List<Component> made = new List<Component>();

    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        return go;
    }

    public static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        made.Add(c);
        return c;
    }

    public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null) where T : Component
    {
        return Add<T>(Obj(name, parent, x, y, z, tag));
    }

    public static GameObject Off(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    public static UILabel Label(string name, Transform parent, string text = "")
    {
        UILabel label = Add<UILabel>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A tween, stopped, from the object's present value; when it ends it calls onEnd.</summary>
    public static T Tween<T>(GameObject go, float duration, UnityAction onEnd = null) where T : UITweener
    {
        T tween = Add<T>(go);
        tween.enabled = false;
        tween.duration = duration;
        if (tween is TweenPosition p) p.from = p.to = go.transform.localPosition;
        if (onEnd != null) tween.onFinished.AddListener(onEnd);
        return tween;
    }

    public static BoxCollider Box(GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.isTrigger = trigger;
        return box;
    }

    public static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>
    /// Gives every public reference of the game's scripts that the scene left empty a blank
    /// placeholder under its component:
    /// an object, a widget, a clip; an empty array gets three.
    /// </summary>
    public static void FillUnassigned()
    {
        foreach (Component c in made.ToArray())
        {
            if (c.GetType().Assembly != typeof(Player).Assembly) continue;
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.FieldType.IsArray && Placeable(f.FieldType.GetElementType()))
                {
                    var items = (Array)f.GetValue(c) ?? Array.CreateInstance(f.FieldType.GetElementType(), 3);
                    for (int i = 0; i < items.Length; i++)
                        if (items.GetValue(i) as UnityEngine.Object == null) items.SetValue(Placeholder(f.FieldType.GetElementType(), f.Name + i, c.transform), i);
                    f.SetValue(c, items);
                }
                else if (Placeable(f.FieldType) && f.GetValue(c) as UnityEngine.Object == null)
                {
                    f.SetValue(c, Placeholder(f.FieldType, f.Name, c.transform));
                }
            }
        }
        made.Clear();
    }

    static bool Placeable(Type t) { return t == typeof(GameObject) || t == typeof(AudioClip) || typeof(Component).IsAssignableFrom(t); }

    static object Placeholder(Type t, string name, Transform parent)
    {
        if (t == typeof(AudioClip)) return Clip(name);
        GameObject go = Obj(name, parent);
        if (t == typeof(GameObject)) return go;
        if (t == typeof(Transform)) return go.transform;
        Component c = go.AddComponent(t);
        if (c is UITweener tween) tween.enabled = false;
        return c;
    }
}
