/*
 * Keeps one component per name across calls, creating a new GameObject with it on first use or
 * once the stored one is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Comp
{
    public static class Singletons
    {
        static Dictionary<string, Component> comps = new Dictionary<string, Component>();

        /// <summary>
        /// 按名字取组件：第一次取（或对象已被销毁）时新建一个同名的对象并挂上该组件
        /// </summary>
        public static T Get<T>(string name) where T : Component
        {
            Component comp;
            if (comps.TryGetValue(name, out comp) && comp != null)
            {
                // The cast throws if the name was first used with another component type.
                return (T)comp;
            }
            T created = new GameObject(name).AddComponent<T>();
            comps[name] = created;
            return created;
        }
    }
}
