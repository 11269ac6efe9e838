/*
 * Abstract base that runs OnInitFirst from Awake and OnInitSecond from Start, and passes Update on
 * to OnUpdate only after Start has finished; subclasses put their code in these three methods.
 */
using UnityEngine;

namespace JalveTia.Comp
{
    /// <summary>
    /// 组件基类：Awake时第一次初始化，Start时第二次初始化，两次都完成后每帧执行OnUpdate
    /// </summary>
    public abstract class BaseBehavior : MonoBehaviour
    {
        InitState initState = InitState.NothingInited;

        void Awake()
        {
            OnInitFirst();
            initState = InitState.FirstInited;
        }

        void Start()
        {
            OnInitSecond();
            // Set after OnInitSecond returns, so if it throws, OnUpdate never runs.
            initState = InitState.SecondInited;
        }

        void Update()
        {
            if (initState == InitState.SecondInited)
            {
                OnUpdate();
            }
        }

        //实例未被初始化时执行
        protected abstract void OnInitFirst();
        //实例化完毕后执行
        protected abstract void OnInitSecond();
        //每帧执行
        protected abstract void OnUpdate();
    }
}
