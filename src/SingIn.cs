/*
 * Builds a calendar grid for the current month, then routes all of its buttons through one handler
 * that chooses between free signing for today, hints, and a paid make-up sign for earlier days.
 * init must run before Show, because it caches the feedback label, wires Close, Sign, SginMore and
 * each day slot to SignClick, and lays out the grid. SignClick and ReSign both record a day
 * through GameDateMgr, tick that slot with ReSetUI, add energy and refresh the main UI. Messages
 * to the player go through TweenLabel's fading label.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Monthly check-in panel: one free sign per day grants 20 energy, and past unsigned days can be
/// signed after a paid purchase completes.
/// </summary>
public class SingIn : UIBase
{
    private int signInIndex=-1;
    private int DaysCount;
    private static DateTime day;
    private int FirstDayInWeek;
    /// <summary>
    /// Today's day of the month, taken when the grid is built; it is the cut-off between today,
    /// past days and future days in SignClick.
    /// </summary>
    private int DayInMonth;
    private Transform m_TweenLabel;
    // Use this for initialization
    public void init()
    {
        m_TweenLabel = transform.FindChild("Sign/Label");
        // UIEventListener.Get adds the listener component when it is missing, so checking for it
        // first keeps repeated init calls from subscribing SignClick twice.
        if (transform.FindChild("Sign/Close").GetComponent<UIEventListener>() == null)
            UIEventListener.Get(transform.FindChild("Sign/Close").gameObject).onClick += SignClick;
        if (transform.FindChild("Sign/Right/Sign").GetComponent<UIEventListener>() == null)
            UIEventListener.Get(transform.FindChild("Sign/Right/Sign").gameObject).onClick += SignClick;
        if (transform.FindChild("Sign/Right/SginMore").GetComponent<UIEventListener>() == null)
            UIEventListener.Get(transform.FindChild("Sign/Right/SginMore").gameObject).onClick += SignClick;
        // At the first login of a month the DaySignData preference is emptied before the grid
        // reads its ticks, so the new month starts from an empty stored record.
        if (!Singleton<GameDateMgr>.GetInstance().monthFirstLogin)
        {
            SetDayData();
        }
        else
        {
            PlayerPrefs.SetString(PlayerPrefsString.DaySignData.ToString(), string.Empty);
            SetDayData();
        }
    }
    public void Show()
    {
        base.Show();
    }
    private void SetDayData()
    {
        // Example: a month starting on a Wednesday gives FirstDayInWeek 3, so day 1 sits in column
        // 3 of row 0 and day 5 wraps to column 0 of row 1.
        DaysCount = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);
        DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        FirstDayInWeek = (int)first.DayOfWeek;
        DayInMonth = DateTime.Now.Day;
        int index = 0;
        for (; index < DaysCount; index++)
        {
            // Slots are children named 1 to 31. Each one shows its number and a tick when
            // GameDateMgr reports that day signed, and an inactive slot is switched back on.
            if (transform.FindChild("Sign/DayList/" + (index + 1).ToString()).GetComponent<UIEventListener>() == null)
                UIEventListener.Get(transform.FindChild("Sign/DayList/" + (index + 1).ToString()).gameObject).onClick += SignClick;
            // Column is (FirstDayInWeek + index) % 7, at 80 units apart from x -409. Row is the
            // same sum / 7, at 50 units down from y 110. For a Wednesday start, day 5 lands at
            // (-409, 60).
            transform.FindChild("Sign/DayList/" + (index + 1).ToString()).localPosition = new Vector3(-409 + 80 * ((FirstDayInWeek + index) % 7), 110 - 50 * ((FirstDayInWeek + index) / 7), 0);
            transform.FindChild("Sign/DayList/" + (index + 1).ToString() + "/Label").GetComponent<UILabel>().text = (index + 1).ToString();
            transform.FindChild("Sign/DayList/" + (index + 1).ToString() + "/Tick").gameObject.SetActive(Singleton<GameDateMgr>.GetInstance().GetDaySignData(index + 1));
            if (!transform.FindChild("Sign/DayList/" + (index + 1).ToString()).gameObject.activeSelf)
            {
                transform.FindChild("Sign/DayList/" + (index + 1).ToString()).gameObject.SetActive(true);
            }
        }
        // index carries over from the first loop, so the slots past this month's length, up to 31,
        // are hidden.
        for (; index < 31; index++)
        {
            if (transform.FindChild("Sign/DayList/" + (index + 1).ToString()).gameObject.activeSelf)
                transform.FindChild("Sign/DayList/" + (index + 1).ToString()).gameObject.SetActive(false);
        }
    }
    private void SignClick(GameObject go)
    {
        // Dispatches on the sender's name. Anything not named Close, Sign or SginMore is a day
        // slot, and its name is parsed as the day number.
        if (go.name.Equals("Close"))
        {
            this.gameObject.SetActive(false);
            Singleton<UIManager>.GetInstance().ShowStartManu();
        }
        else if (go.name.Equals("Sign"))
        {
            // A free sign is only for today: it is marked, ticked, grants 20 energy and shows x20
            // with the child icon on. Otherwise a notice says today is already signed.
            if (Singleton<GameDateMgr>.GetInstance().GetDaySignData(DayInMonth) == false)
            {
                Singleton<GameDateMgr>.GetInstance().SetDaySignData(DayInMonth, true);

                ReSetUI(DayInMonth);
                Singleton<GameDateMgr>.GetInstance().AddEnergy(20);
                Singleton<GameDateMgr>.GetInstance().ResetMainUI();
                TweenLabel("x20", true);
            }
            else
            {
                TweenLabel("今天已签到");
            }
        }
        else if (go.name.Equals("SginMore"))
        {
            //提示补签
            TweenLabel("点击对应日期补签");
        }
        else if (int.Parse(go.name) == DayInMonth)
        {
            // Clicking today's slot only points to the Sign button; the reward is not given from
            // the grid.
            TweenLabel("点击‘签到’领取奖励");
        }
        else if (int.Parse(go.name) < DayInMonth)
        {
            // A past day that is already signed just gets a notice. An unsigned one is remembered,
            // and the sign gift purchase starts through the SDKMgr on the sdk object.
            if (Singleton<GameDateMgr>.GetInstance().GetDaySignData(int.Parse(go.name)))
            {
                TweenLabel("当天已签到，不能补签");
            }
            else
            {
                // The chosen day is kept until the purchase callback calls ReSign; signInIndex
                // stays -1 until a past day is clicked.
                signInIndex = int.Parse(go.name);
                //Money-Gift
                GameObject.Find("sdk").GetComponent<SDKMgr>().GoToPay(GiftNum.sign);
            }
        }
        else
        {
            // Days after today cannot be signed from the grid.
            TweenLabel("没到的日期不能补签");
        }
    }
    /// <summary>
    /// Called after a make-up purchase; it marks the remembered day, takes 1000 coins and grants
    /// the same 20 energy as a normal sign.
    /// </summary>
    public void ReSign()
    {
        Singleton<GameDateMgr>.GetInstance().SetDaySignData(signInIndex, true);
        TweenLabel("x20", true);
        ReSetUI(signInIndex);
        Singleton<GameDateMgr>.GetInstance().Allmoney -= 1000;
        Singleton<GameDateMgr>.GetInstance().AddEnergy(20);
        Singleton<GameDateMgr>.GetInstance().ResetMainUI();
    }
    /// <summary>
    /// Shorthand for a plain message with the child icon hidden.
    /// </summary>
    private void TweenLabel(string s)
    {
        TweenLabel(s, false);
    }
    private void TweenLabel(string s, bool b)
    {

        // Child 0 is shown next to the text only for reward messages, when b is true.
        m_TweenLabel.GetChild(0).gameObject.SetActive(b);
        m_TweenLabel.GetComponent<UILabel>().text = s;
        // Resetting before PlayForward restarts the fade-in even if an earlier message is still
        // showing. The coroutine then sets alpha to zero one second later.
        m_TweenLabel.GetComponent<TweenAlpha>().ResetToBeginning();
        m_TweenLabel.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(WaitForTweenLabel(1f));
    }
    private IEnumerator WaitForTweenLabel(float t)
    {
        yield return new WaitForSeconds(t);
        m_TweenLabel.GetComponent<UILabel>().alpha = 0;
    }
    /// <summary>
    /// index is a one-based day, matching the slot names.
    /// </summary>
    private void ReSetUI(int index)
    {
        transform.FindChild("Sign/DayList/" + index.ToString() + "/Tick").gameObject.SetActive(true);
    }

}
