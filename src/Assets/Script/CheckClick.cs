/*
 * Turns a set of buttons into a one-black, rest-white choice each time the object is enabled, and
 * wires their clicks into the shared BtnParentControl instance. A black click consumes the oldest
 * created button and shifts the moving parent down. A white click tears everything down through
 * DestroyAll.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckClick : MonoBehaviour
{
    public List<BtnInfo> btnInfos;

    /// <summary>
    /// Runs on every enable, so colours and listeners are rebuilt each time. btnInfos must hold at
    /// least one entry for the random pick to index.
    /// </summary>
    private void OnEnable()
    {
        for (int i = 0; i < btnInfos.Count; i++)
        {
            btnInfos[i].btnType = BtnType.white;
        }

        // The int overload of Random.Range excludes the upper bound, so with 4 buttons r is 0 to
        // 3.
        int r = Random.Range(0, btnInfos.Count);
        btnInfos[r].btnType = BtnType.black;

        for (int i = 0; i < btnInfos.Count; i++)
        {
            if(btnInfos[i].btnType == BtnType.white)
            {
                btnInfos[i].GetComponent<UnityEngine.UI.Image>().color = Color.white;
                // Clearing first keeps repeated enables from stacking handlers, which would run a
                // click's effect more than once.
                btnInfos[i].GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                btnInfos[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ClickWhite);
            }
            else if(btnInfos[i].btnType == BtnType.black)
            {
                btnInfos[i].GetComponent<UnityEngine.UI.Image>().color = Color.black;
                btnInfos[i].GetComponent<UnityEngine.UI.Button>().onClick.RemoveAllListeners();
                btnInfos[i].GetComponent<UnityEngine.UI.Button>().onClick.AddListener(ClickBlack);
            }
        }
    }

    private void ClickBlack()
    {
        Debug.LogError("点击黑色...");
        // Restore must come before Remove, because both act on whichever item currently sits at
        // index 0.
        BtnParentControl._instance.createBtnList[0].GetComponent<BtnInfoItem>().restore();
        BtnParentControl._instance.createBtnList.Remove(BtnParentControl._instance.createBtnList[0]);
        // Logged before the increment, so this shows the count prior to this click.
        Debug.LogError("释放./././" + BtnParentControl._instance.clickBlackTimes);
        BtnParentControl._instance.moveParent.localPosition = new Vector3(BtnParentControl._instance.moveParent.localPosition.x, BtnParentControl._instance.moveParent.localPosition.y - 180,BtnParentControl._instance.moveParent.localPosition.z);
        BtnParentControl._instance.clickBlackTimes++;
    }

    private void ClickWhite()
    {
        Debug.LogError("点击白色...");        
        BtnParentControl._instance.DestroyAll();
    }

    
    void Update()
    {

    }
}
