/*
 * Creates game objects and components in code and fills their serialized fields through
 * reflection. Obj makes a positioned object, and Add attaches a component and passes an anonymous
 * object to Set, which copies each property onto the same-named field or property. The collider,
 * sprite, animator and UI helpers are built on those two. Each helper returns what it made, so
 * calls can be chained.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// What the editor's inspector does: makes objects and sets their serialized fields (by reflection, here alone).
/// </summary>
public static class Build
{
    /// <summary>
    /// These layer numbers serve both as layer indices and, shifted, as masks; Game.Start and the
    /// enemy setup in Scenes rely on these values.
    /// </summary>
    public const int Ground = 6, Pushable = 7, PlayerLayer = 8, EnemyLayer = 9, EnemyBounds = 10, Projectile = 11;

    public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool ui = false, string tag = null, int layer = 0)
    {
        // UI objects need a RectTransform, so it is given at creation.
        var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (tag != null) go.tag = tag;
        go.layer = layer;
        // With false, the local values are kept instead of the world pose, so x and y below are
        // relative to the parent; with no parent they are world coordinates.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    public static T Add<T>(this GameObject go, object fields = null) where T : Component => go.AddComponent<T>().Set(fields);

    /// <summary>Sets each named field (or property) of obj, private and inherited ones included.</summary>
    public static T Set<T>(this T obj, object fields)
    {
        if (fields == null) return obj;
        foreach (PropertyInfo value in fields.GetType().GetProperties())
        {
            object v = value.GetValue(fields);
            // Walks from the runtime type up to object with DeclaredOnly, so private fields
            // declared on base classes are found too.
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(value.Name, all);
                // A field is tried before a property of the same name; an int is converted when
                // the field is a LayerMask, so 1 << 8 becomes a mask of 256.
                if (f != null) { f.SetValue(obj, f.FieldType == typeof(LayerMask) && v is int mask ? (LayerMask)mask : v); break; }
                PropertyInfo p = t.GetProperty(value.Name, all);
                // A property without a setter is passed over, and the search goes on to the base
                // type.
                if (p != null && p.CanWrite) { p.SetValue(obj, v); break; }
                // Reached at the top of the chain, so a misspelled name throws rather than being
                // ignored.
                if (t.BaseType == null) throw new ArgumentException($"{obj.GetType().Name} has no field {value.Name}");
            }
        }
        return obj;
    }

    /// <summary>A [Serializable] class the inspector fills in.</summary>
    public static T New<T>(object fields) => ((T)Activator.CreateInstance(typeof(T), true)).Set(fields);

    public static BoxCollider2D Box(this GameObject go, float w, float h, bool trigger = false, float ox = 0, float oy = 0) =>
        go.Add<BoxCollider2D>(new { size = new Vector2(w, h), isTrigger = trigger, offset = new Vector2(ox, oy) });

    public static CircleCollider2D Circle(this GameObject go, float r, bool trigger = false) =>
        go.Add<CircleCollider2D>(new { radius = r, isTrigger = trigger });

    public static Animator Anim(this GameObject go, params (string parameter, float seconds, string method)[] events)
    {
        var animator = go.Add<Animator>();
        // Events are added in the order given; Anim() with no tuples gives a bare Animator.
        foreach (var e in events) animator.AddEvent(e.parameter, e.seconds, e.method);
        return animator;
    }

    public static SpriteRenderer Sprite(this GameObject go, string sprite) => go.Add<SpriteRenderer>(new { sprite = new Sprite(sprite) });

    public static Button Btn(string name, Transform parent, UnityAction onClick, float x = 0, float y = 0)
    {
        GameObject go = Obj(name, x, y, parent, ui: true);
        // The image sprite is named after the button plus "Button".
        go.Add<Image>(new { sprite = new Sprite(name + "Button") });
        var button = go.Add<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    public static TextMeshProUGUI Text(string name, Transform parent, string text = "", float x = 0, float y = 0) =>
        Obj(name, x, y, parent, ui: true).Add<TextMeshProUGUI>(new { text });

    public static Image Img(string name, Transform parent, string sprite, float x = 0, float y = 0) =>
        Obj(name, x, y, parent, ui: true).Add<Image>(new { sprite = new Sprite(sprite) });
}
