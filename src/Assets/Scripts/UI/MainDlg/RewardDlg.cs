/*
 * Shows a seven-day login reward panel and lets the player claim today's reward once. OnEnable
 * reads the persisted login count and claim flag from GameData, maps the count to a slot in a
 * seven-day cycle, and sets each day's three state objects. If CheckLastLogIn reports a new login,
 * it bumps the count and clears the claim flag first. GetReward then sets the flag, marks today's
 * slot as claimed, fills in OpenBoxTip for that day and returns to the main dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardDlg : MonoBehaviour
{
    public GameObject buttonList;
    public GameObject CoinObj;
    public GameObject GetBtn;
    /// <summary>
    /// Parallel per-day lists of state objects; current and notyet must hold at least as many
    /// entries as yiling, since every loop indexes all three by the same i.
    /// </summary>
    public List<GameObject> yiling;
    public List<GameObject> current;
    public List<GameObject> notyet;
    string lastLogIn;
    /// <summary>
    /// Persisted login counter under "logInNum"; it grows by one on each new login and is never
    /// reset here, so the cycle comes only from the modulo.
    /// </summary>
    int _logInNum;
    /// <summary>
    /// Zero-based index of today's slot within the seven-day cycle, shared between OnEnable and
    /// GetReward.
    /// </summary>
    int currentNum;
    /// <summary>
    /// Persisted claim flag under "getReward": 0 means today's reward is still open, 1 means it has
    /// been claimed.
    /// </summary>
    int getReward;
    private void Start()
    {
       
    }
    private void OnEnable()
    {
        UIControl._instance.rankBtn.enabled = false;
        lastLogIn = UserData._instance.lastLogIn;
        getReward = GameData._instance.GetInt("getReward", 0);
        GetBtn.SetActive(false);
        _logInNum =GameData._instance.GetInt("logInNum", 0);
        // C# remainder keeps the sign: a count of 8 gives 7 % 7 = 0 (day one again), while a count
        // of 0 gives -1 and leaves every slot on notyet.
        currentNum = (_logInNum - 1) % 7;
        for (int i = 0; i < yiling.Count; i++)
        {
            
            if (i <= currentNum)
            {
                yiling[i].SetActive(true);
                current[i].SetActive(false);
                notyet[i].SetActive(false);
            }
            else
            {
                yiling[i].SetActive(false);
                current[i].SetActive(false);
                notyet[i].SetActive(true);
            }
        }

        // A new login increments the counter before the layout is rebuilt, so currentNum moves to
        // the next day; for example, a count of 3 becomes 4 and currentNum goes from 2 to 3.
        if (UserData._instance.CheckLastLogIn() == 1)
        {
            getReward = 0;
            GameData._instance.SetInt("getReward", getReward);
            Debug.LogError("今天第一次登陆..." + _logInNum);
            _logInNum++;
            GameData._instance.SetInt("logInNum", _logInNum);
            // The date is written as yyyyMMdd with the dashes removed, under the key held in
            // lastLogIn rather than a fixed key.
            GameData._instance.SetString(lastLogIn, System.DateTime.Now.ToString("yyyy-MM-dd").Replace("-",string.Empty));

            currentNum = (_logInNum - 1) % 7;
            for (int i = 0; i < yiling.Count; i++)
            {
                // Days before today show yiling, today shows current, and later days show notyet.
                if (i < currentNum)
                {
                    yiling[i].SetActive(true);
                    current[i].SetActive(false);
                    notyet[i].SetActive(false);
                }
                else if (i == currentNum)
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(true);
                    notyet[i].SetActive(false);
                }
                else
                {
                    yiling[i].SetActive(false);
                    current[i].SetActive(false);
                    notyet[i].SetActive(true);
                }
            }
            GetBtn.SetActive(true);
        }
        else
        {
            // Same login day but not yet claimed, so the current-day layout is rebuilt without
            // touching the counter.
            if (getReward == 0)
            {
                currentNum = (_logInNum - 1) % 7;
                for (int i = 0; i < yiling.Count; i++)
                {
                    if (i < currentNum)
                    {
                        yiling[i].SetActive(true);
                        current[i].SetActive(false);
                        notyet[i].SetActive(false);
                    }
                    else if (i == currentNum)
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(true);
                        notyet[i].SetActive(false);
                    }
                    else
                    {
                        yiling[i].SetActive(false);
                        current[i].SetActive(false);
                        notyet[i].SetActive(true);
                    }
                }
                GetBtn.SetActive(true);
            }
            else
            {
                // Already claimed today, so only buttonList and CoinObj are shown and the claim
                // button stays hidden.
                buttonList.SetActive(true);
                CoinObj.SetActive(true);
                GetBtn.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Runs from the claim button; it relies on currentNum set by the latest OnEnable.
    /// </summary>
    public void GetReward()
    {
        // The flag is saved before the popup opens, so reopening the dialog the same day takes the
        // already-claimed branch.
        getReward = 1;
        GameData._instance.SetInt("getReward", getReward);
        buttonList.SetActive(true);
        CoinObj.SetActive(true);
        yiling[currentNum].SetActive(true);
        current[currentNum].SetActive(false);
        notyet[currentNum].SetActive(false);

        // Maps the zero-based slot to day 1–7. Each case opens OpenBoxTip and sets addNum, RewardT
        // and which reward visual is active.
        switch (currentNum + 1)
        {
            
            case 1:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 50;
                OpenBoxTip._instance.RewardT.text = "金币50";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                break;
            case 2:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 100;
                OpenBoxTip._instance.RewardT.text = "金币100";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                break;
            case 3:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                // Days 3 and 7 switch the popup to the Skin visual, and their addNum values are 2
                // and 5. The other days use the Coin visual with amounts of 50 to 300.
                OpenBoxTip._instance.addNum = 2;
                OpenBoxTip._instance.RewardT.text = "皮肤碎片2";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(true);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                break;
            case 4:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 150;
                OpenBoxTip._instance.RewardT.text = "金币150";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);

                break;
            case 5:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 200;
                OpenBoxTip._instance.RewardT.text = "金币200";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                break;
            case 6:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 300;
                OpenBoxTip._instance.RewardT.text = "金币300";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(false);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(true);
                break;
            case 7:
                UIControl._instance.ShowTips(TipsId.OpenBoxTip);
                OpenBoxTip._instance.addNum = 5;
                OpenBoxTip._instance.RewardT.text = "皮肤碎片5";
                OpenBoxTip._instance.isThree = true;
                OpenBoxTip._instance.Skin.SetActive(true);
                OpenBoxTip._instance.Ball.SetActive(false);
                OpenBoxTip._instance.Coin.SetActive(false);
                break;
        }
        // The button is hidden after the popup is set up, and control then passes back to the main
        // dialog.
        GetBtn.SetActive(false);
        UIControl._instance.ShowDlg(DlgId.mainDlg);
    }
}
