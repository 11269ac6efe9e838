/*
 * Base for pooled components: keeps the unit's Idle or Work state and the Pool_List that created
 * it, and restore gives the unit back.
 */
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// 可放进对象池的组件
    /// </summary>
    public abstract class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit
    {
        Pool_UnitState unitState = new Pool_UnitState();
        Pool_List parentList;

        public Pool_UnitState state()
        {
            return unitState;
        }

        public void setParentList(object parentList)
        {
            this.parentList = (Pool_List)parentList;
        }

        //还回对象池：闲置、隐藏，挂回对象池下
        public virtual void restore()
        {
            unitState.InPool = Pool_Type.Idle;
            gameObject.SetActive(false);
            // parentList is set only by Pool_List.takeUnit, so a unit made some other way fails
            // here.
            transform.parent = parentList.root;
        }
    }
}
