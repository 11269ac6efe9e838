/*
 * Effect spawner reached through _instance, which is set in OnInitFirst. CreateOne takes an
 * Effecttem from a pool named after the chosen prefab, places it at the target, and records it in
 * createEffectList. DesObjAll returns every recorded effect to its pool and starts a new empty
 * list.
 */
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using System.Collections.Generic;

public class EffectControl : BaseBehavior
{
    public static EffectControl _instance;
    [Header("特效预制")]
    public List<GameObject> effectList;

    [Tooltip("组件对象池")]
    Pool_Comp effectPool;


    [Header("生产的特效列表")]
    public  List<GameObject> createEffectList;

    private void OnEnable()
    {
    }

    //实例未被初始化时执行
    protected override void OnInitFirst()
    {
        _instance = this;
    }

    //实例化完毕后执行
    protected override void OnInitSecond()
    {

    }

    //每帧执行
    protected override void OnUpdate()
    {

    }

    /// <summary>
    /// 销毁所有特效
    /// </summary>
    public void DesObjAll()
    {
        // Each recorded object needs an Effecttem component, because GetComponent is called on it
        // without a check.
        for (int i = 0; i < createEffectList.Count; i++)
        {
            createEffectList[i].GetComponent<Effecttem>().restore();
        }
        createEffectList = new List<GameObject>();
    }

    /// <summary>
    /// 创建一个特效
    /// </summary>
    /// <param name="index"></param>
    public Effecttem CreateOne(Transform target, int index)
    {
        // index must lie inside effectList. Each prefab gets its own pool, for example a prefab
        // named Spark uses "Pool_Spark".
        string poolname = "Pool_" + effectList[index].name;
        effectPool = Singletons.Get<JalveTia.Pool.Pool_Comp>(poolname);
        effectPool.getList<Effecttem>().setTemplate(effectList[index]);

        effectPool.transform.parent = this.transform;
        effectPool.transform.localPosition = new Vector3(0f, 0f, 0f);
        // The pool object sits at the manager's origin with unit scale, so spawned effects do not
        // inherit an offset.
        effectPool.transform.localScale = new Vector3(1f, 1f, 1f);

        Effecttem tuhao = effectPool.takeUnit<Effecttem>();
        tuhao.GetComponent<Effecttem>().Info();
        tuhao.gameObject.SetActive(true);
        // Set after activation and in world space, so the effect appears exactly at the target's
        // position.
        tuhao.transform.position = target.position;
        tuhao.transform.localScale = new Vector3(1f, 1f, 1f);
        // Pools reuse objects, and the check keeps a reused effect from being listed twice.
        if (!createEffectList.Contains(tuhao.gameObject)) createEffectList.Add(tuhao.gameObject);
        return tuhao;
    }
}
