/*
 * Pools reusable components. Pool_Comp keeps one Pool_List per unit type, created on first request
 * with the pool object as its root. Each Pool_List hands out an idle unit, or instantiates its
 * template when none is idle.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// 对象池组件：每种单元类型一个列表
    /// </summary>
    public class Pool_Comp : MonoBehaviour
    {
        Dictionary<Type, Pool_List> lists = new Dictionary<Type, Pool_List>();

        public Pool_List getList<T>() where T : Pooled_BehaviorUnit
        {
            Pool_List list;
            if (!lists.TryGetValue(typeof(T), out list))
            {
                list = new Pool_List { root = transform };
                lists[typeof(T)] = list;
            }
            return list;
        }

        public T takeUnit<T>() where T : Pooled_BehaviorUnit
        {
            return getList<T>().takeUnit<T>();
        }
    }

    public class Pool_List
    {
        public Transform root;//闲置的单元挂在这个节点下
        GameObject template;
        List<Pooled_BehaviorUnit> units = new List<Pooled_BehaviorUnit>();

        public void setTemplate(GameObject template)
        {
            this.template = template;
        }

        //取一个闲置的单元，没有就按模板新建一个
        public T takeUnit<T>() where T : Pooled_BehaviorUnit
        {
            // Finds the first idle unit by a linear search. A reused unit is neither reactivated
            // nor reparented here, so the caller does that after restore has hidden it.
            Pooled_BehaviorUnit unit = units.Find(u => u.state().InPool == Pool_Type.Idle);
            if (unit == null)
            {
                // The template must be set and must carry a T, or this call fails.
                unit = UnityEngine.Object.Instantiate(template).GetComponent<T>();
                unit.setParentList(this);
                units.Add(unit);
            }
            unit.state().InPool = Pool_Type.Work;
            return (T)unit;
        }
    }
}
