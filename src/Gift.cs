/*
 * Shows a gift panel at most once per calendar day, and first syncs the music and sound flags from
 * the native SDK class on every Show. Show compares today's day of month with the stored "day"
 * pref and returns early if they match. Otherwise it stores the day, opens the panel, wires OK and
 * close, and pauses the game with timeScale 0. OK either reveals a tweened gift description that
 * destroys the panel when the tween ends, or passes the day-login gift to SDKMgr for payment.
 * Destroy removes the panel and sets timeScale back to 1.
 */
using UnityEngine;
using System;

public class Gift : UIBase
{
    public override void Show()
    {
        AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);

        //voice
        // Music and sound both follow one native flag: 1 if on, 0 if off.
        if (jo.CallStatic<bool>("GetMusic"))
        {
            
            Singleton<GameDateMgr>.GetInstance().m_Music = 1;
            Singleton<GameDateMgr>.GetInstance().m_Sound = 1;
        }
        else
        {
            
            Singleton<GameDateMgr>.GetInstance().m_Music =0;
            Singleton<GameDateMgr>.GetInstance().m_Sound = 0;
        }
        Debug.LogError("music: "+Singleton<GameDateMgr>.GetInstance().m_Music+" sound: "+Singleton<GameDateMgr>.GetInstance().m_Sound);

        // Only the day of month is stored, so day 5 saved in one month matches day 5 of the next
        // month if no other show happened in between.
        int day = System.DateTime.Now.Day;
        int d = PlayerPrefs.GetInt("day",0);
        if (day == d) return;

        PlayerPrefs.SetInt("day", day);
        base.Show();

        UIEventListener.Get(transform.FindChild("OK").gameObject).onClick += OKButtonClick;
        UIEventListener.Get(transform.FindChild("close").gameObject).onClick += CloseButtonClick;
        Time.timeScale = 0;
    }

    public void OKButtonClick(GameObject go)
    {
        
        if (Singleton<GameDateMgr>.GetInstance().NowSDK == SDKType.ZHONGRUN_NO_TIPS)
        {
            TweenGiftDes();
        }
        else
        {
            GameObject.Find("sdk").GetComponent<SDKMgr>().GoToPay(GiftNum.dayLogin);
        }
        
    }

    public void CloseButtonClick(GameObject go)
    {
        Destroy();
    }

    public void Destroy()
    {
        gameObject.SetActive(false);
        UnityEngine.Object.Destroy(gameObject);
        Time.timeScale = 1;
    }

    public void TweenGiftDes()
    {
        transform.FindChild("Label").GetComponent<UILabel>().text = Singleton<GameDateMgr>.GetInstance().GetGiftDes();
        TweenPosition tp = transform.FindChild("Label").GetComponent<TweenPosition>();

        // Destroy runs when the label's tween finishes, which closes the panel and resumes time.
        EventDelegate.Add(tp.onFinished, Destroy);
        transform.FindChild("Label").gameObject.SetActive(true);
    }
}
