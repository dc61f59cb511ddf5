/*
 * Switches between the game's UI panels and drives HUD helpers. Each Show method looks up a named
 * child of the main camera, stores it in a field, shows it and hides the start menu; ShowStartManu
 * reverses this for the panels it has stored. SetData caches the scene's corner markers, life
 * grid, timer label and buff label, and must run before ResetLife, CutLife, AddLife, InsideRange
 * or ShowBuffText use them. InsideRange pushes a position back inside a play field whose slanted
 * corners run between pairs of sphere markers. PlayMedia decides whether the intro guide plays
 * before the main scene loads.
 */
using GameLogical.GameEnitity;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{

    public Transform UIParent;
    public Transform m_Show;
    public Transform camera;
    /// <summary>
    /// Each corner holds Sphere1 and Sphere2, which form a slanted edge in InsideRange. Index 0
    /// bounds the middle strip vertically, and index 1 bounds the sides horizontally.
    /// </summary>
    public Transform[] m_TopLeft = new Transform[2];
    public Transform[] m_TopRight = new Transform[2];
    public Transform[] m_BotLeft = new Transform[2];
    public Transform[] m_BotRight = new Transform[2];
    public SceneManager scenePanel;
    public Transform m_LifeGride;
    public UILabel m_time;

    public SkillUpgrade skillPanel;

    public StartManu startPanel;

    public SettingPanel settingPanel;

    public HistoryPanel historyPanel;

    public Gift giftPanel;

    public ResultUI resultPanel;

    public LevelManu levelPanel;

    public SingIn signPanel;
    public Lottery lottery;
    public void Init()
    {

    }

    public void SetData()
    {
        // Every lookup uses a full path from UI Root, so these objects must exist when this runs.
        // The buff label starts hidden.
        camera = GameObject.Find("UI Root/Camera").transform;
        m_TopLeft[0] = GameObject.Find("UI Root/Camera/Scence/Background/TopLeft/Sphere1").transform;
        m_TopLeft[1] = GameObject.Find("UI Root/Camera/Scence/Background/TopLeft/Sphere2").transform;
        m_TopRight[0] = GameObject.Find("UI Root/Camera/Scence/Background/TopRight/Sphere1").transform;
        m_TopRight[1] = GameObject.Find("UI Root/Camera/Scence/Background/TopRight/Sphere2").transform;
        m_BotLeft[0] = GameObject.Find("UI Root/Camera/Scence/Background/BotLeft/Sphere1").transform;
        m_BotLeft[1] = GameObject.Find("UI Root/Camera/Scence/Background/BotLeft/Sphere2").transform;
        m_BotRight[0] = GameObject.Find("UI Root/Camera/Scence/Background/BotRight/Sphere1").transform;
        m_BotRight[1] = GameObject.Find("UI Root/Camera/Scence/Background/BotRight/Sphere2").transform;
        UIParent = GameObject.Find("UI Root/Camera/Scence").transform;
        m_Show = UIParent.FindChild("Background/GameObject/M");
        m_Show.gameObject.SetActive(false);
        m_LifeGride = UIParent.FindChild("Background/TopLeft/Life/Gride");
        m_time = UIParent.FindChild("Background/TopRight/Time/Seconds").GetComponent<UILabel>();
    }
    /// <summary>
    /// Looks up the sdk object on every access instead of caching it.
    /// </summary>
    public SDKMgr SdkPanel
    {
        get
        {
            return GameObject.Find("sdk").GetComponent<SDKMgr>();
        }
    }
    public void SoundVolumeSet()
    {

    }

    public void ShowSkillUpgrade()
    {
        // Panels are fetched from the main camera each time, so the field holds the latest
        // instance. Init runs before Show to wire the buttons and cache children.
        skillPanel = Camera.main.transform.FindChild("Skill").GetComponent<SkillUpgrade>();
        if(skillPanel!=null)
        {
            skillPanel.Init();
            skillPanel.Show();
            if (startPanel != null)
            {
                startPanel.hide();
            }
        }

    }
    public void ShowLevelManu()
    {
        levelPanel = Camera.main.transform.FindChild("Level").GetComponent<LevelManu>();
        if(levelPanel!=null)
        {
            levelPanel.Init();
            levelPanel.Show();
            if (startPanel != null)
            {
                startPanel.hide();
            }
        }
    }
    public void ShowSignIn()
    {
        signPanel = Camera.main.transform.FindChild("SignIn").GetComponent<SingIn>();
        if(signPanel!=null)
        {
            signPanel.init();
            signPanel.Show();
            if (startPanel != null)
            {
                startPanel.hide();
            }
        }
    }
    public void ShowStartManu()
    {
        // Only panels opened through their Show methods are hidden here, because those fields stay
        // null until then. Other panels close themselves, as the sign-in panel does before it
        // calls this.
        startPanel = Camera.main.transform.FindChild("Main").GetComponent<StartManu>();
        if (startPanel != null)
        {
            startPanel.Show();
            if (skillPanel != null)
            {
                skillPanel.hide();
            }
            if (settingPanel != null)
            {
                settingPanel.hide();
            }
            if (historyPanel != null)
            {
                historyPanel.hide();
            }

        }
    }
    public void ShowSetting()
    {
        settingPanel = Camera.main.transform.FindChild("Setting").GetComponent<SettingPanel>();
        if (settingPanel != null)
        {
            settingPanel.Show();
            if (startPanel != null)
            {
                startPanel.hide();
            }
        }
    }
    public void ShowHistory()
    {
        historyPanel = Camera.main.transform.FindChild("history").GetComponent<HistoryPanel>();
        if (historyPanel != null)
        {
            historyPanel.Show();
            if (startPanel != null)
            {
                startPanel.hide();
            }
        }
    }
    /// <summary>
    /// The gift panel is shown and hidden without touching the start menu.
    /// </summary>
    public void ShowGift()
    {
        giftPanel = Camera.main.transform.FindChild("Gift").GetComponent<Gift>();
        if (giftPanel != null)
        {
            giftPanel.Show();
        }
    }
    public void HideGift()
    {
        giftPanel = Camera.main.transform.FindChild("Gift").GetComponent<Gift>();
        if (giftPanel != null)
        {
            giftPanel.hide();
        }
    }

    public void ShowResult()
    {
        resultPanel = Camera.main.transform.FindChild("resultUI").GetComponent<ResultUI>();
        if(resultPanel!=null)
        {
            resultPanel.Show();
            // The lose clip plays once on the Scence child's AudioSource at music volume, with
            // looping turned off.
            AudioSource main = Camera.main.transform.FindChild("Scence").GetComponent<AudioSource>();
            main.clip = Resources.Load("Music/lose") as AudioClip;
            main.volume = Singleton<GameDateMgr>.GetInstance().m_Music;
            main.loop = false;
            main.Play();
        }

    }
    /// <summary>
    /// Life icons are children named 1 to MaxLife. Extras above the cap are destroyed from the
    /// highest name down, missing ones are made from the Life prefab, and each icon is reset to
    /// full. The player's blood is then set to MaxLife.
    /// </summary>
    public void ResetLife()
    {
        if (m_LifeGride.childCount > Singleton<GameDateMgr>.GetInstance().MaxLife)
        {
            for (int index = m_LifeGride.childCount; index > Singleton<GameDateMgr>.GetInstance().MaxLife; index--)
            {
                Transform extra = m_LifeGride.FindChild(index.ToString());
                if (extra != null)
                    Destroy(extra.gameObject);
            }
        }
        for (int i = 1; i <= Singleton<GameDateMgr>.GetInstance().MaxLife; i++)
        {
            if (m_LifeGride.FindChild(i.ToString()) == null)
            {
                GameObject go = Singleton<resourcesMgr>.GetInstance().GetGameObject("Life");
                GameObject tm = GameObject.Instantiate(go);
                tm.transform.parent = m_LifeGride;
                tm.transform.localScale = Vector3.one;
                // Icons sit 8 to a row, 50 apart across and 40 down per row, so icon 10 goes to
                // (50, -40).
                tm.transform.localPosition = new Vector3((i - 1) % 8 * 50, (i - 1) / 8 * -40, 0);
                tm.GetComponent<UISprite>().spriteName = "blood";
                tm.name = i.ToString();
            }
            else
            {
                m_LifeGride.FindChild(i.ToString()).GetComponent<UISprite>().spriteName = "blood";
            }
        }
        Singleton<EnitityMgr>.GetInstance().GetPlayer().m_data.blood = Singleton<GameDateMgr>.GetInstance().MaxLife;

    }
    /// <summary>
    /// index here is zero-based, so CutLife(2) empties icon 3. AddLife takes the icon's own
    /// one-based name.
    /// </summary>
    public void CutLife(int index)
    {
        m_LifeGride.FindChild((index + 1).ToString()).GetComponent<UISprite>().spriteName = "no blood";
    }
    public void AddLife(int index)
    {
        m_LifeGride.FindChild(index.ToString()).GetComponent<UISprite>().spriteName = "blood";
    }
    /// <summary>
    /// Returns true after moving pos back inside when it has crossed an edge. Left of BotLeft[0]
    /// and right of BotRight[0], the outer vertical edge or the slanted corner edges are checked;
    /// between them only the top and bottom are checked. MoveX or MoveY is zeroed on straight edges
    /// only, and slanted corrections leave both unchanged.
    /// </summary>
    public bool InsideRange(ref Vector3 pos, ref float MoveX, ref float MoveY)
    {
        if (pos.x < m_BotLeft[0].position.x)
        {
            if (pos.y < m_BotLeft[1].position.y)
            {
                return OnLineRight(ref pos, m_BotLeft[0].position, m_BotLeft[1].position, false, ref MoveX, ref MoveY);
            }
            else if (pos.y > m_TopLeft[1].position.y)
            {
                return OnLineRight(ref pos, m_TopLeft[0].position, m_TopLeft[1].position, true, ref MoveX, ref MoveY);
            }
            else if (pos.x < m_BotLeft[1].position.x)
            {
                pos.x = m_BotLeft[1].position.x;
                MoveX = 0;
                return true;
            }
        }
        else if (pos.x >= m_BotLeft[0].position.x && pos.x <= m_BotRight[0].position.x)
        {
            if (pos.y > m_TopLeft[0].position.y)
            {
                pos.y = m_TopLeft[0].position.y;
                MoveY = 0;
                return true;
            }
            else if (pos.y < m_BotLeft[0].position.y)
            {
                pos.y = m_BotLeft[0].position.y;
                MoveY = 0;
                return true;
            }
        }
        else
        {
            if (pos.y < m_BotRight[1].position.y)
            {
                return OnLineRight(ref pos, m_BotRight[0].position, m_BotRight[1].position, true, ref MoveX, ref MoveY);
            }
            else if (pos.y > m_TopRight[1].position.y)
            {
                return OnLineRight(ref pos, m_TopRight[0].position, m_TopRight[1].position, false, ref MoveX, ref MoveY);
            }
            else if (pos.x > m_BotRight[1].position.x)
            {
                pos.x = m_BotRight[1].position.x;
                MoveX = 0;
                return true;
            }
        }
        return false;
    }
    private bool OnLineRight(ref Vector3 p, Vector3 p1, Vector3 p2, bool onRight, ref float MoveX, ref float MoveY)
    {

        // Twice the signed area of p1, p2 and p: negative when p is right of the line from p1 to
        // p2, positive when left. With p1 (0,0), p2 (2,2) and p (1,0) the area is -2, so with
        // onRight true p.y is moved onto the line at 1.
        float area = (p.y - p1.y) * (p2.x - p1.x) - (p2.y - p1.y) * (p.x - p1.x);
        if (onRight)
        {
            if (area < 0)
            {
                p.y = (p.x - p1.x) * (p2.y - p1.y) / (p2.x - p1.x) + p1.y;
                return true;
            }
            return false;
        }
        else
        {
            if (area > 0)
            {
                p.y = (p.x - p1.x) * (p2.y - p1.y) / (p2.x - p1.x) + p1.y;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// type is a PropTag value, or 0 for the life-at-cap notice; an unmatched type leaves the
    /// previous text. The label fades in, and Finish hides it when the tween ends.
    /// </summary>
    public void ShowBuffText(int type)
    {
        m_Show.gameObject.SetActive(true);
        switch (type)
        {
            case (int)PropTag.Ball:
                m_Show.GetComponent<UILabel>().text = "缩小";
                break;
            case (int)PropTag.Shield:
                m_Show.GetComponent<UILabel>().text = "无敌";
                break;
            case (int)PropTag.HP:
                m_Show.GetComponent<UILabel>().text = "生命+1"; 
                break;
            case (int)PropTag.Ice:
                m_Show.GetComponent<UILabel>().text = "停止射击";
                break;
            case (int)PropTag.Cut:
                m_Show.GetComponent<UILabel>().text = "减少炮塔"; 
                break;
            case (int)PropTag.Money:
                m_Show.GetComponent<UILabel>().text = "获得金币";
                break;
            case (int)PropTag.ShowAllStar:
                m_Show.GetComponent<UILabel>().text = "获得通关星星";
                break;
            case 0:
                m_Show.GetComponent<UILabel>().text = "已达生命上限";
                break;
        }
        m_Show.gameObject.SetActive(true);
        TweenAlpha ta = m_Show.GetComponent<TweenAlpha>();
       
        ta.PlayForward();
        // The callback is added on every call, so ta.onFinished can pile up duplicate Finish
        // entries.
        EventDelegate.Add(ta.onFinished, Finish);
    }
    /// <summary>
    /// Hides the label and rewinds its tween, so the next ShowBuffText fades in from the start.
    /// </summary>
    public void Finish()
    {
        m_Show.gameObject.SetActive(false);
        m_Show.GetComponent<UILabel>().alpha = 0;
        m_Show.GetComponent<TweenAlpha>().ResetToBeginning();
    }
    /// <summary>
    /// The firstTime flag is written before the guide appears, so later calls go straight to
    /// loading main. The guide's finish callback loads the same scene.
    /// </summary>
    public void PlayMedia()
    {
        if(PlayerPrefs.GetInt(PlayerPrefsString.firstTime.ToString(),0)==0)
        {
            PlayerPrefs.SetInt(PlayerPrefsString.firstTime.ToString(), 1);
            Guide desPanel = Camera.main.transform.FindChild("Media").GetComponent<Guide>();
            desPanel.descriptFinish = DescriptFinish;
            desPanel.gameObject.SetActive(true);
        }
        else
        {
           
            Application.LoadLevel("main");
        }
    }
    public void DescriptFinish()
    {
        Application.LoadLevel("main");
    }

    /// <summary>
    /// An empty userId leaves the label's text as it is, and a missing label is only logged.
    /// </summary>
    public void ReSetId()
    {
        if (Camera.main.transform.FindChild("Main/id") != null)
        {
            if (string.IsNullOrEmpty(Singleton<GameDateMgr>.GetInstance().userId))
            {
            }
            else
            {
                Camera.main.transform.FindChild("Main/id").GetComponent<UILabel>().text = Singleton<GameDateMgr>.GetInstance().userId;
            }

        }
        else
        {
            Debug.Log("Error no id Lable");
        }
    }
}
