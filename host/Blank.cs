// Scene-building helpers: objects at a place, and blank placeholders for serialized fields left unset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Every helper here builds on Obj, so each object it makes gets a name, a position with z at 0 and
/// its active state set before it is returned.
/// </summary>
public static class Blank
{
    public static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // The false argument keeps local values, so x and y below are measured from the parent;
        // with no parent they are world coordinates.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    // A visible object: a sprite with a 2-D box collider of the given size.
    public static GameObject Sprite(string name, float x = 0, float y = 0, Transform parent = null, float size = 1, bool active = true)
    {
        var go = Obj(name, x, y, parent, active);
        // The sprite carries the object's name, and GameHost's show command prints that name.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        go.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        return go;
    }

    /// <summary>
    /// Camera.main finds this camera through the MainCamera tag; it sits at z -10 so objects made
    /// at z 0 lie in front of it.
    /// </summary>
    public static Camera Camera(float size = 5)
    {
        var go = Obj("Main Camera", 0, 0);
        go.tag = "MainCamera";
        go.transform.position = new Vector3(0, 0, -10);
        var cam = go.AddComponent<Camera>();
        cam.orthographic = true;
        cam.orthographicSize = size;
        return cam;
    }

    /// <summary>
    /// Adds the component, then gives every unset serialized field a blank placeholder through
    /// Fill.
    /// </summary>
    public static T With<T>(this GameObject go) where T : Component
    {
        return Fill(go.AddComponent<T>());
    }

    public static T Child<T>(this Component owner, string name, float x = 0, float y = 0) where T : Component
    {
        return Obj(name, x, y, owner.transform).AddComponent<T>();
    }

    // Fills every unset serialized field of a component with a blank child object of that name.
    public static T Fill<T>(T c) where T : Component
    {
        // The loop climbs from the concrete type through its base types and stops at the first
        // type from Unity's own assembly, so Unity's own fields are never filled; DeclaredOnly
        // visits each field at its own level only once.
        for (var t = c.GetType(); t != null && t.Assembly != typeof(GameObject).Assembly; t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                // A Unity object that converts to false, such as a destroyed one, counts as unset
                // and is replaced like a null.
                if (f.GetValue(c) != null && !(f.GetValue(c) is UnityEngine.Object o && !o)) continue;
                // Make returns null for types it cannot build, such as string, and the field then
                // stays as it was.
                var v = Make(f.FieldType, f.Name, c.transform);
                if (v != null) f.SetValue(c, v);
            }
        return c;
    }

    static object Make(Type type, string name, Transform parent)
    {
        // Placeholder objects become children of the component, named after the field.
        if (type == typeof(GameObject)) return Obj(name, 0, 0, parent);
        if (type == typeof(Transform)) return Obj(name, 0, 0, parent).transform;
        if (type == typeof(AudioClip)) return AudioClip.Create(name, 2f);
        if (type == typeof(Sprite)) return new Sprite { name = name };
        // Abstract component types are skipped here because AddComponent cannot create them, so
        // they fall through to null.
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            return Obj(name, 0, 0, parent).AddComponent(type);
        // Arrays and List<> fields get empty instances instead of null.
        if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        return null;
    }
}
