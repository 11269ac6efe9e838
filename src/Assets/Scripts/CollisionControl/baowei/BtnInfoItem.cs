/*
 * Pooled unit whose lifecycle hooks are empty; restore defers to the base pool logic and then logs
 * the release.
 */
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.UI;

public class BtnInfoItem : Pooled_BehaviorUnit
{
    protected override void OnInitFirst()
    {
    }

    protected override void OnInitSecond()
    {
    }

    protected override void OnUpdate()
    {
    }

    public override void restore()
    {
        base.restore();
        Debug.Log("释放...");
    }

    public void Info()
    {
       
    }
}
