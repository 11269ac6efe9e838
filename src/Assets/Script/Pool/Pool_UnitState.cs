namespace JalveTia.Pool
{
    /// <summary>
    /// 对象池单元的状态：闲置在池中还是正在使用
    /// </summary>
    public class Pool_UnitState
    {
        /// <summary>
        /// takeUnit sets this to Work; restore sets it back to Idle.
        /// </summary>
        public Pool_Type InPool = Pool_Type.Idle;
    }
}
