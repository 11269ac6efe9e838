/*
 * Pool states, plus the contract for reporting state, owner assignment and restore.
 */
using UnityEngine;

namespace JalveTia.Pool
{
    public enum Pool_Type
    {
        Idle,
        Work
    }

    public interface Pool_Unit
    {
        Pool_UnitState state();
        void setParentList(object parentList);
        void restore();
    }
}
