/*
 * End-of-level result screen. Show finds the Lottery panel under the main camera and hands it to
 * UIManager, stops the AI and clears bullets, and wires the four buttons once. It then fills
 * either the win view (time, stars, money) or the lose view (time). Afterwards it writes the money
 * back to GetMoney, clears isShowStar, saves a better star count for a level-mode run, and opens
 * the lottery half a second later.
 */
using UnityEngine;
using System.Collections;


public class ResultUI :   UIBase
{

    // Use this for initialization
    public void Show()
    {

        // This must be set before ShowLottery runs, because that coroutine reads the lottery
        // reference from UIManager.
        Singleton<UIManager>.GetInstance().lottery = Camera.main.transform.FindChild("Lottery").GetComponent<Lottery>();
        base.Show();
        Transform win = transform.FindChild("win");
        Transform lose = transform.FindChild("lose");
        win.gameObject.SetActive(false);
        lose.gameObject.SetActive(false);
        Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().SetAIState(false);
        Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().DestroyAllBullet();

        #region 按钮事件
        Transform loseBackButton = transform.FindChild("lose/Button");
        Transform loseAgainButton = transform.FindChild("lose/again");
        Transform winBackButton = transform.FindChild("win/Button");
        Transform winAgainButton = transform.FindChild("win/again");
        if (loseBackButton.GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(loseBackButton.gameObject).onClick += Back;
        }
        if (loseAgainButton.GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(loseAgainButton.gameObject).onClick += Again;

        }
        if (winBackButton.GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(winBackButton.gameObject).onClick += Back;

        }
        if (winAgainButton.GetComponent<UIEventListener>() == null)
        {
            // The win "again" button moves to the next level id before reloading main. The lose
            // one reloads main with the same level.
            UIEventListener.Get(winAgainButton.gameObject).onClick += Next;

        }
        #endregion
        int money = 0;
        if (Singleton<GameDateMgr>.GetInstance().levelWinOrLose)
        {
            win.FindChild("time").GetComponent<UILabel>().text = Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelTime).ToString() + "s";

            GameLogical.LevelMoudleData assetData = (GameLogical.LevelMoudleData)Singleton<common.fileMgr>.GetInstance().GetData(Singleton<GameDateMgr>.GetInstance().nowClickLevel, common.CsvType.CSV_TYPE_LEVEL);
            // The star count picks the reward: 1 gives reward1, 2 gives reward2, and any other
            // count gives reward3. star1's sprite is never changed here.
            if (Singleton<GameDateMgr>.GetInstance().levelGetStarCount == 1)
            {
                money = assetData.reward1;
                win.FindChild("star2").GetComponent<UISprite>().spriteName = "sing2";
                win.FindChild("star3").GetComponent<UISprite>().spriteName = "sing2";
            }
            else if (Singleton<GameDateMgr>.GetInstance().levelGetStarCount == 2)
            {
                money = assetData.reward2;
                win.FindChild("star2").GetComponent<UISprite>().spriteName = "sing";
                win.FindChild("star3").GetComponent<UISprite>().spriteName = "sing2";
            }
            else
            {
                money = assetData.reward3;
                win.FindChild("star2").GetComponent<UISprite>().spriteName = "sing";
                win.FindChild("star3").GetComponent<UISprite>().spriteName = "sing";
            }
            // Adds the money already held in GetMoney. For example, 20 collected plus a reward2 of
            // 30 shows 50, and that total is then written back to GetMoney.
            money = Singleton<GameDateMgr>.GetInstance().GetMoney + money;
            win.FindChild("money").GetComponent<UILabel>().text = money.ToString();
            win.gameObject.SetActive(true);
        }
        else
        {
            string time = Singleton<UIManager>.GetInstance().m_time.text;
            // Only in level mode (gameMode false) is the clock text converted; in the other mode,
            // the label text is shown unchanged.
            if (!Singleton<GameDateMgr>.GetInstance().gameMode)
            {
                // Drops the separator three characters from the end to get hundredths: "12:34"
                // becomes 1234. Subtracting that from level time * 100 gives the time used. With
                // 60 s, 6000 - 1234 = 4766, which is shown as 47"66.
                int mytime = int.Parse(time.Substring(0, time.Length - 3) + time.Substring(time.Length - 2, 2));
                mytime = Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelTime) * 100 - mytime;
                time = mytime.ToString();
                time = time.Substring(0, time.Length - 2) + "\"" + time.Substring(time.Length - 2, 2);
            }
            // Level mode shows the retry button; the other mode shows the shair object instead.
            lose.FindChild("again").gameObject.SetActive(!Singleton<GameDateMgr>.GetInstance().gameMode);
            lose.FindChild("shair").gameObject.SetActive(Singleton<GameDateMgr>.GetInstance().gameMode);
            lose.FindChild("time").GetComponent<UILabel>().text = time;
            lose.gameObject.SetActive(true);
        }
        // On a loss money is still 0, so GetMoney is cleared.
        Singleton<GameDateMgr>.GetInstance().GetMoney = money;
        Singleton<GameDateMgr>.GetInstance().isShowStar = 0;
        // Stars are saved only in level mode, and only when higher than the stored entry, so a
        // weaker run never lowers the record.
        if (!Singleton<GameDateMgr>.GetInstance().gameMode && Singleton<GameDateMgr>.GetInstance().levelGetStarCount > int.Parse(Singleton<GameDateMgr>.GetInstance().GetStarList(Singleton<GameDateMgr>.GetInstance().nowClickLevel)))
        {
            Singleton<GameDateMgr>.GetInstance().SetStarList(Singleton<GameDateMgr>.GetInstance().nowClickLevel, Singleton<GameDateMgr>.GetInstance().levelGetStarCount.ToString());
        }
        StartCoroutine(ShowLottery(0.5f));
    }
    private void Back(GameObject go)
    {
        Application.LoadLevel("Start");
    }
    private void Again(GameObject go)
    {
        Application.LoadLevel("main");
    }
    private void Next(GameObject go)
    {
        Singleton<GameDateMgr>.GetInstance().nowClickLevel++;
        Application.LoadLevel("main");
    }

    /// <summary>
    /// After t seconds, calls Lottery.Init, which wires its buttons only where they have no
    /// listener yet and shows the panel.
    /// </summary>
    public IEnumerator ShowLottery(float t)
    {
        yield return new WaitForSeconds(t);
        Singleton<UIManager>.GetInstance().lottery.Init();
    }

}
