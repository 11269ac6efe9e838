/*
 * Keeps a vertical column of pooled BtnInfoItem units under moveParent, each one 180 units above
 * the last. Start spawns the first 20 at once, Update adds one per frame while moveParent has 10
 * children or fewer, and DestroyAll returns every unit to the pool and rebuilds the column. posY
 * is the shared cursor for the next spawn height, and createBtnList records every unit taken so
 * DestroyAll can return it.
 */
using System.Collections.Generic;
using JalveTia.Comp;
using JalveTia.Pool;
using UnityEngine;
using UnityEngine.Events;

public class BtnParentControl : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so other scripts can reach the last enabled instance.
    /// </summary>
    public static BtnParentControl _instance;
    public GameObject BtnInfo;
    [Tooltip("组件对象池")] private Pool_Comp btnPool;
    [Header("生产的障碍物列表")]
    public List<GameObject> createBtnList;
    public int clickBlackTimes;
    public Transform moveParent;
    public Vector3 startPos;
    /// <summary>
    /// Y of the next unit to spawn; reset to -550 in Start and in DestroyAll before a rebuild.
    /// </summary>
    public float posY = -550;
    private void Awake()
    {
        _instance = this;
    }
    private void OnEnable()
    {
        // OnEnable runs before Start, so the resting position is captured before CreateBtn resets
        // moveParent to it.
        startPos=moveParent.localPosition;
    }

    private void Start()
    {
        clickBlackTimes = 0;
        posY = -550;
        CreateBtn(moveParent);
    }

    private void Update()
    {
        // Tops the column up by one unit per frame until moveParent has more than 10 children.
        if(moveParent.childCount<=10)
        {
            Debug.LogError("创建一个...");
            CreateBtnOne(moveParent, posY);
            return;
        }
    }

    public void DestroyAll()
    {
        // Each recorded unit is given back to its pool; the list is then replaced, so a second
        // DestroyAll does not restore the same units again.
        foreach (var item in createBtnList)
        {
            item.GetComponent<BtnInfoItem>().restore();
            Debug.LogError("释放///");
        }
        createBtnList=new List<GameObject>();
        clickBlackTimes = 0;
        posY = -550;
        moveParent.localPosition = startPos;
        CreateBtn(moveParent);
    }

    public void CreateBtn(Transform target)
    {
        moveParent.localPosition = startPos;
        // With posY at -550, the 20 units land at -550, -370, … up to 2870, and posY ends at 3050.
        for (int i = 0; i < 20; i++)
        {
            string path = "Pool_" + this.BtnInfo.name;
            // The pool is looked up by the name "Pool_" plus the template's name, so every call
            // with the same template shares one pool.
            btnPool = Singletons.Get<Pool_Comp>(path);
            
            btnPool.getList<BtnInfoItem>().setTemplate(this.BtnInfo);
            // The pool object is detached to the scene root with zero position and unit scale
            // before a unit is taken from it.
            btnPool.transform.parent = null;
            btnPool.transform.localPosition = new Vector3(0, 0, 0);
            btnPool.transform.localScale = new Vector3(1, 1, 1);
            BtnInfoItem baowei = btnPool.takeUnit<BtnInfoItem>();

            baowei.GetComponent<BtnInfoItem>().Info();
            baowei.gameObject.SetActive(true);
            baowei.transform.parent = target;
            baowei.transform.localPosition = new Vector3(0, posY, 0);
           
            // Advancing after placement keeps the next spawn 180 units above this one.
            posY += 180f;
            baowei.transform.localRotation = Quaternion.identity;
            createBtnList.Add(baowei.gameObject);
            
        }
        
        
    }

    /// <summary>
    /// Spawns a single unit at the current posY field, using the same pool steps as CreateBtn, and
    /// advances posY by 180.
    /// </summary>
    public void CreateBtnOne(Transform target,float Y)
    {
        
            string path = "Pool_" + this.BtnInfo.name;
            btnPool = Singletons.Get<Pool_Comp>(path);

            btnPool.getList<BtnInfoItem>().setTemplate(this.BtnInfo);
            btnPool.transform.parent = null;
            btnPool.transform.localPosition = new Vector3(0, 0, 0);
            btnPool.transform.localScale = new Vector3(1, 1, 1);
            BtnInfoItem baowei = btnPool.takeUnit<BtnInfoItem>();

            baowei.GetComponent<BtnInfoItem>().Info();
            baowei.gameObject.SetActive(true);
            baowei.transform.parent = target;
            baowei.transform.localPosition = new Vector3(0, posY, 0);
           
            posY += 180f;
            baowei.transform.localRotation = Quaternion.identity;
            createBtnList.Add(baowei.gameObject);


       
    }
}
