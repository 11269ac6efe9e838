/*
 * Pooled effect that returns itself to its pool after 2 s of scaled time. restore clears the
 * timer, so both an early return and the timed one leave a reused unit starting from zero.
 */
using UnityEngine;
using JalveTia.Pool;

public class Effecttem : Pooled_BehaviorUnit
{
    float t = 0;

    //实例未被初始化时执行
    protected override void OnInitFirst()
    {

    }

    //实例化完毕后执行
    protected override void OnInitSecond()
    {

    }

    //每帧执行
    protected override void OnUpdate()
    {
        t += Time.deltaTime;

        if (t >= 2)
        {
            restore();
            t = 0;
        }
    }

    //实例结束时执行
    public override void restore()
    {
        t = 0;
        base.restore();
    }

    public void Info()
    {

    }


}
