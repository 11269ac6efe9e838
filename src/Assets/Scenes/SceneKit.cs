/*
 * Helpers that create scene objects in code: plain and RectTransform objects, components on new
 * children, buttons wired to click handlers, and blank assets. Wire fills an object's empty
 * serialized fields by reflection, and Child looks children up by name. The names given to fields
 * and buttons are therefore how later calls find the same objects again.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 场景搭建工具：代码里搭出Unity场景文件里的对象（本项目没有场景和美术资源）。
/// Inspector里拖的引用由Wire按字段名建子物体填上；图片、贴图、材质、音效都是空白占位。
/// </summary>
public static class SceneKit
{
    public static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // An object created with active false stays hidden whatever its parent's state.
        go.SetActive(active);
        go.transform.SetParent(parent, false);
        return go;
    }

    // UI物体：带RectTransform
    public static RectTransform Rect(string name, Transform parent)
    {
        // Created with a RectTransform from the start, so the cast below holds.
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        return (RectTransform)go.transform;
    }

    public static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// 子物体里按名字找组件，没有就建一个（先于Wire建好的按钮、文本直接复用）
    /// </summary>
    public static T Child<T>(Transform parent, string name) where T : Component
    {
        // Only direct children are searched, and the first match wins; later objects with the same
        // name are never returned.
        foreach (Transform t in parent)
        {
            // An existing child without a T gets one added, so a Wire-made child can become a
            // button.
            if (t.gameObject.name == name) return t.gameObject.GetComponent<T>() != null ? t.gameObject.GetComponent<T>() : t.gameObject.AddComponent<T>();
        }
        return Add<T>(name, parent);
    }

    /// <summary>
    /// 按钮：名字就是处理方法switch里的case，onClick接到处理方法并传入按钮自己
    /// </summary>
    public static void Buttons(Transform parent, Action<Button> handler, params string[] names)
    {
        foreach (string name in names)
        {
            Button btn = Child<Button>(parent, name);
            // Each iteration declares its own btn, so every listener passes its own button.
            btn.onClick.AddListener(() => handler(btn));
        }
    }

    /// <summary>
    /// 只有Inspector按钮会调用的公开方法：按钮以方法名命名
    /// </summary>
    public static Button Button(Transform parent, string name, UnityAction call)
    {
        Button btn = Child<Button>(parent, name);
        btn.onClick.AddListener(call);
        return btn;
    }

    /// <summary>
    /// 把还空着的Inspector引用按字段名填上：GameObject、组件建成子物体，资源用空白占位
    /// </summary>
    public static T Wire<T>(T c) where T : Component
    {
        // Walks from the runtime type through its base classes, stopping before MonoBehaviour, so
        // inherited fields are filled too.
        for (Type type = c.GetType(); type != typeof(MonoBehaviour) && type != null; type = type.BaseType)
        {
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                // Only public fields or fields marked SerializeField are considered.
                if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                Type ft = f.FieldType;
                // Fields that already hold an object are skipped, which is why callers set fields
                // before Wire to keep their own objects.
                if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || f.GetValue(c) as UnityEngine.Object != null) continue;
                object value = null;
                if (ft == typeof(GameObject)) value = Obj(f.Name, c.transform);
                else if (ft == typeof(Transform)) value = Obj(f.Name, c.transform).transform;
                else if (ft == typeof(RectTransform)) value = Rect(f.Name, c.transform);
                else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly != typeof(SceneKit).Assembly) value = Obj(f.Name, c.transform).AddComponent(ft);
                else if (!typeof(Component).IsAssignableFrom(ft) && ft != typeof(UnityEngine.Object)) value = Blank(ft, f.Name);
                if (value != null) f.SetValue(c, value);
            }
        }
        return c;
    }

    /// <summary>
    /// 空白占位资源（图片、贴图、材质、音效）
    /// </summary>
    public static UnityEngine.Object Blank(Type type, string name)
    {
        // Activator needs a public parameterless constructor; the new asset only gets a name.
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }

    public static List<T> Blanks<T>(string name, int count) where T : UnityEngine.Object
    {
        List<T> list = new List<T>();
        // Each name is the prefix plus the index; for example, Blanks<Sprite>("num", 10) gives
        // num0 to num9.
        for (int i = 0; i < count; i++) list.Add((T)Blank(typeof(T), name + i));
        return list;
    }

    public static List<GameObject> Objs(string name, Transform parent, int count)
    {
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < count; i++) list.Add(Obj(name + i, parent));
        return list;
    }
}
