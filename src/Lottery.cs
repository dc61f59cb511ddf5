/*
 * Prize wheel panel. Init wires the Get and close buttons, zeroes the wheel rotation, sets the
 * free and cost buttons, and shows the panel. After that, Update keeps those buttons in step with
 * lotteryLeftTime every frame. A Get click either starts a payment or, when a free draw is
 * available, calls GoLottery. GoLottery rolls the prize, credits it at once and sets turnState to
 * 2. While turnState is 2, Update turns the wheel by a shrinking step each frame until the next
 * step would pass the stop angle; TweenOver then shows the prize label and resets the spin state.
 */
using System;
using UnityEngine;

public class Lottery :   UIBase {
    /// <summary>
    /// Degrees added per frame while spinning. It starts at 45, drops by 0.5 each frame to 0.5,
    /// then stays at 0.1 until TweenOver sets it back to 45.
    /// </summary>
    private float stepDegree = 45;
    /// <summary>
    /// Angle of the prize sector: one of 0, 45, ..., 315.
    /// </summary>
    private int turnDegree;
    private TweenRotation roundTween;
    private Transform Turn;
    private int turnState;//0表化未开始，1表化开始转，2表示转动次数已够
    private string prizeText;
    private bool isGold;//表示获得的是金币
    private float nowdegree;
    private float nextdegree;
    private float stopTurnDegree;
    Transform m_TweenLabel;
    // Use this for initialization
    public void Init()
    {
        roundTween = transform.FindChild("Round").GetComponent<TweenRotation>();
        m_TweenLabel = transform.FindChild("Label");
        Turn = transform.FindChild("Round");
        #region  获取按钮事件
        if (transform.FindChild("bot/Get").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("bot/Get").gameObject).onClick += LotteryClick;
        }
        if (transform.FindChild("close").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("close").gameObject).onClick += Close;
        }
        #endregion
        // Resets the wheel "Round" that spins rotate.
        transform.FindChild("Round").localRotation = Quaternion.Euler(Vector3.zero);
        bool free = Singleton<GameDateMgr>.GetInstance().freeLottery;
        transform.FindChild("bot/Free").gameObject.SetActive(free);
        transform.FindChild("bot/Cost").gameObject.SetActive(!free);
        Show();
    }
    public void Show()
    {
        base.Show();
    }
    // Update is called once per frame
    void Update()
    {
        TimeSpan leftTime=Singleton<GameDateMgr> .GetInstance ().lotteryLeftTime ;
        
        // A nonzero remaining time shows the Cost button with an H:M:S countdown. The fields are
        // not zero-padded, so the label reads like 1:5:9.
        if (leftTime != TimeSpan.Zero)
        {
            transform.FindChild("bot/Free").gameObject.SetActive ( false );
            transform.FindChild ( "bot/Cost" ).gameObject.SetActive( true );
            transform.FindChild ( "bot/Cost/Time" ).GetComponent<UILabel> ().text = leftTime.Hours + ":" + leftTime.Minutes + ":" + leftTime.Seconds;
        }
        else 
        {
            transform.FindChild ( "bot/Free" ).gameObject.SetActive ( true );
            transform.FindChild ( "bot/Cost" ).gameObject.SetActive ( false);
        }
        
        if (turnState == 2)
        {
            // The stop angle is the sector angle plus five full turns. For example, sector 90
            // stops at 1890 degrees.
            stopTurnDegree = turnDegree + 1800;
            nextdegree=nowdegree+stepDegree;
            if (stepDegree > 0.5f)
            {
                stepDegree -= 0.5f;
            }
            else
                stepDegree = 0.1f;
            if (stopTurnDegree < nowdegree && nextdegree > stopTurnDegree)
            {
                nextdegree = stopTurnDegree + 1800;
            }
            // The spin ends at the last angle drawn, so the wheel rests up to one step short of
            // the stop angle. The wheel is rotated about z by the negative of the accumulated
            // degrees.
            if (nextdegree > stopTurnDegree)
            {
                TweenOver();
            }
            else
            {
                Turn.localRotation = Quaternion.Euler(new Vector3(0, 0, -nextdegree));
                nowdegree = nextdegree;
            }
        }
    }
    public void LotteryClick(GameObject go )
    {
        // Without a free draw, this only asks the SDKMgr on the "sdk" object to start the
        // purchase; the wheel does not move here.
        if (!Singleton<GameDateMgr>.GetInstance().freeLottery)
        {
            GameObject.Find("sdk").GetComponent<SDKMgr>().GoToPay(GiftNum.reward);
        }
        else
        {
            // Stores the time of the free click in GameDateMgr before spinning.
            Singleton<GameDateMgr>.GetInstance().lastFreeClickTime = DateTime.Now;
            GoLottery();
        }
    }
    //成功付款后，转轮运动
    public void GoLottery()
    {

        transform.FindChild("Round").localRotation = Quaternion.Euler(Vector3.zero);
        turnState = 1;
        // Random.Range with ints excludes its maximum, so range is 1 to 1000. Odds: 50 gold 28%,
        // 10 energy 40%, 100 gold 7%, 30 energy 10%, 1000 gold 5%, 50 energy 6%, 5000 gold 1%, 80
        // energy 3%.
        int range = UnityEngine.Random.Range(1, 1001);
        if (range <= 280)
        {
            Singleton<GameDateMgr>.GetInstance().Allmoney += 50;
            // Sectors step by 45 degrees and alternate between gold and energy prizes.
            turnDegree = 0;
            prizeText = "x50";
            isGold = true;
            
        }
        else if (280 < range && range <= 680)
        {
            Singleton<GameDateMgr>.GetInstance().AddEnergy(10);
            turnDegree = 45;
            prizeText = "x10";
            isGold = false;
        
        }
        else if (680 < range && range <= 750)
        {
            Singleton<GameDateMgr>.GetInstance().Allmoney += 100;
            turnDegree =90;
            prizeText = "x100";
            isGold = true;
            
           
        }
        else if (750 < range && range <= 850)
        {
            Singleton<GameDateMgr>.GetInstance().AddEnergy(30);
            turnDegree = 135;
            prizeText = "x30";
            isGold = false;
           
        }
        else if (850 < range && range <= 900)
        {
            Singleton<GameDateMgr>.GetInstance().Allmoney += 1000;
            turnDegree = 180;
            prizeText = "x1000";
            isGold = true;
            
        }
        else if (900 < range && range <= 960)
        {
            Singleton<GameDateMgr>.GetInstance().AddEnergy(50);
            turnDegree = 225;
            prizeText = "x50";
            isGold = false;
            
        }
        else if (960 < range && range <= 970)
        {
            Singleton<GameDateMgr>.GetInstance().Allmoney += 5000;
            turnDegree = 270;
            prizeText = "x5000";
            isGold = true;
            
        }
        else
        {
            Singleton<GameDateMgr>.GetInstance().AddEnergy(80);
            turnDegree = 315;
            prizeText = "x80";
            isGold = false;
        }
        // The prize is already credited before the wheel moves. turnState 1 is replaced within
        // this same call, so Update sees 2 and animates the spin.
        turnState = 2;
    }
    private void TweenOver()
    {
        TweenLabel(prizeText, isGold);
        // Resets the spin so the next one counts from 0 at 45 degrees per frame. The wheel
        // transform keeps its angle until GoLottery or Init zeroes it.
        turnState = 0;
        nowdegree = 0;
        stepDegree = 45;
        
    }
    public void Close(GameObject go)
    {
        gameObject.SetActive(false);
    }
    private void TweenLabel(string s)
    {
        TweenLabel(s, false);
    }
    private void TweenLabel(string s,bool b )
    {
      
        // b set to true shows the gold icon; false shows the blood icon. The one-argument overload
        // always passes false.
        m_TweenLabel.FindChild("blood").gameObject.SetActive(!b);
        m_TweenLabel.FindChild("gold").gameObject.SetActive(b);
        m_TweenLabel.FindChild("Label").GetComponent<UILabel>().text = s;
        m_TweenLabel.GetComponent<TweenAlpha>().ResetToBeginning();
        m_TweenLabel.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(WaitForTweenLabel(1));
    }
    private System.Collections.IEnumerator WaitForTweenLabel(float t)
    {
        
        yield return new WaitForSeconds(t);
        // Once the wait ends, the label is hidden by forcing its alpha to 0.
        m_TweenLabel.GetComponent<UILabel>().alpha = 0;
    }
  
}
