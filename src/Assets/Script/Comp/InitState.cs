namespace JalveTia.Comp
{
    /// <summary>
    /// NothingInited is 0, so it is the default state.
    /// </summary>
    public enum InitState
    {
        NothingInited,//什么都未初始化
        FirstInited,//第一次初始化执行
        SecondInited//第二次初始化执行
    }
}
