/*
 * Holds the game's shared player and level state in one singleton. Most properties read or write
 * PlayerPrefs on every access: top level, money, life, best score, volumes, lottery and energy
 * times, and the comma-separated sign-in and star lists. Energy, the two lists and the clicked
 * level's details are also cached in fields, so call order matters: call GetEnergy before
 * CutEnergy or AddEnergy, and set nowClickLevel before GetLevelDetails. Cycling counters hand out
 * ids for bullets, shooters and props. Other methods refresh labels under the main camera, apply
 * paid gifts and collect the wall shoot points.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameDateMgr : Singleton<GameDateMgr>
{
    //重生次数
    public int rebirthNum = 0;
    //是否是自己的关卡，自己的关卡不同
    public bool gameMode = false;
    public int mostNextPage = 2;
    public int nextpage = 1;

    /*↓用于模式3选关*/
    private int m_pageNum = 0;
    /// <summary>
    /// Derived from Level on each read. Level 3 gives 3/3+1 = 2, Level 4 gives 4/3 = 1, and Level 6
    /// gives 3. Level 0 gives 0/3+1 = 1, and a result of 0 (Level 1 or 2) is raised to 1.
    /// </summary>
    public int mostPage
    {
        get
        {
            int num = Level % 3 == 0 ? Level / 3 + 1 : Level / 3;
            return num == 0 ? 1 : num;
        }
    }
    public int PageNum
    {
        get { return m_pageNum; }
        set { m_pageNum = value; }
    }
    /*↑用于模式3选关*/


    //添加体力
    private System.DateTime lastAddEnergyTime;
    /// <summary>
    /// Measures whole minutes since the stored grant time. The first call ever only stores the
    /// current time and grants nothing.
    /// </summary>
    public void CanAddEnergy()
    {
        string lastTimeStr = PlayerPrefs.GetString(PlayerPrefsString.LastAddEnergy.ToString(), "0");
        if (lastTimeStr == "0")
        {
            PlayerPrefs.SetString(PlayerPrefsString.LastAddEnergy.ToString(), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
        else
        {
            System.DateTime lastTime = System.Convert.ToDateTime(lastTimeStr);
            System.TimeSpan timeSpan = System.DateTime.Now - lastTime;
            // Grants only when the floored minute count is a nonzero multiple of 10 at the moment
            // of the call. For example, 20 minutes gives 20 * 5 = 100 energy, while 21 minutes
            // gives none.
            int minutes = Mathf.FloorToInt((float)timeSpan.TotalMinutes);
            // A grant moves the baseline to now, so the same minutes are not granted again.
            if (minutes % 10 == 0 && minutes != 0)
            {
                // The amount goes through AddEnergy, so it is capped at 150 and starts from the
                // cached Energy value.
                int addNum = minutes * 5;
                AddEnergy(addNum);
                PlayerPrefs.SetString(PlayerPrefsString.LastAddEnergy.ToString(), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
        }
    }
    //体力数值
    private int Energy = 0;


    /* 抽奖 */
    public bool freeLottery
    {
        // True when no time is stored ("0" maps to DateTime.MinValue) or at least 24 hours have
        // passed since the stored time.
        get
        {
            System.DateTime lastClickGetLotterTime;
            string lastTimeStr = PlayerPrefs.GetString(PlayerPrefsString.LastFreeLotteryTime.ToString(), "0");
            if (lastTimeStr == "0")
            {
                lastClickGetLotterTime = System.DateTime.MinValue;
            }
            else
            {
                // Convert.ToDateTime parses with the current culture. The stored text is written
                // in the yyyy-MM-dd HH:mm:ss form by the lastFreeClickTime setter.
                lastClickGetLotterTime = System.Convert.ToDateTime(lastTimeStr);
            }
            if (lastClickGetLotterTime == System.DateTime.MinValue) return true;
            System.TimeSpan timeSpanLotter = System.DateTime.Now - lastClickGetLotterTime;
            if (timeSpanLotter.TotalDays >= 1) return true;
            return false;
        }
        set { }
    }
    private System.DateTime m_lastFreeClickTime;
    /// <summary>
    /// Reads the stored time again on every get and refreshes the field. The setter writes the same
    /// key that freeLottery checks, so setting it restarts the 24-hour wait.
    /// </summary>
    public System.DateTime lastFreeClickTime
    {
        get
        {
            System.DateTime lastClickGetLotterTime;
            string lastTimeStr = PlayerPrefs.GetString(PlayerPrefsString.LastFreeLotteryTime.ToString(), "0");
            if (lastTimeStr == "0")
            {
                lastClickGetLotterTime = System.DateTime.MinValue;
            }
            else
            {
                lastClickGetLotterTime = System.Convert.ToDateTime(lastTimeStr);
            }
            m_lastFreeClickTime = lastClickGetLotterTime;
            return m_lastFreeClickTime;
        }
        set
        {
            m_lastFreeClickTime = value;
            PlayerPrefs.SetString(PlayerPrefsString.LastFreeLotteryTime.ToString(), value.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }
    /// <summary>
    /// Example: a stored time 6 hours ago gives useTime 0.25 days and returns the 18 hours left.
    /// With no stored time (MinValue), or a day or more gone, it returns zero.
    /// </summary>
    public System.TimeSpan lotteryLeftTime
    {
        get
        {
            System.TimeSpan useTime = System.DateTime.Now - lastFreeClickTime;
            System.TimeSpan leftTime = lastFreeClickTime.AddDays(1) - System.DateTime.Now;
            if (useTime.TotalDays < 1) return leftTime;
            return System.TimeSpan.Zero;
        }
    }
    /* 抽奖 */

    //当前点击的关卡
    protected int clickLevel = 0;

    public int isShowStar = 0;

    /// <summary>
    /// Selects which cached value of the clicked level GetLevelDetails returns.
    /// </summary>
    public enum levelDetail
    {
        levelTime,
        starLevel,
        levelType,
        levelCost
    }
    
    //关卡结果，当返回按钮返回选关界面时调用
    public bool levelWinOrLose = false;
    //所获取的星星数目
    public int levelGetStarCount = 0;
    //随机重力条件
    public int maxRandomRange = 0;

    //返回所点击关卡详情
    public int GetLevelDetails(levelDetail des)
    {
        // Returns -1 for a value outside the enum. The values come from fields filled by the
        // nowClickLevel setter, so they are zero until a level has been set and keep older values
        // after a set in gameMode.
        int re = -1;
        switch (des)
        {
            case levelDetail.levelTime:
                re = levelTime;
                break;
            case levelDetail.starLevel:
                re = starLevel;
                break;
            case levelDetail.levelType:
                re = levelType;
                break;
            case levelDetail.levelCost:
                re = levelCost;
                break;
            default:
                Debug.LogError("GetLevelDetails error");
                break;
        }
        return re;
    }

    private int levelTime;
    private int starLevel;
    private int levelType;
    private int levelCost;
    public levelDetail clickLevelDetail;
    
    //关卡内容获取一次
    public int nowClickLevel
    {
        get
        {
            return clickLevel;
        }

        set
        {
            // In normal mode the level's row is loaded from the level CSV on each set, and its
            // time, type and cost are cached together with the stored star count. In gameMode only
            // clickLevel becomes -1 and the type becomes 3; the other cached fields keep their
            // values.
            if (!Singleton<GameDateMgr>.GetInstance().gameMode)
            {
                clickLevel = value;
                GameLogical.LevelMoudleData levelMoudleData = (GameLogical.LevelMoudleData)Singleton<common.fileMgr>.GetInstance().GetData(value, common.CsvType.CSV_TYPE_LEVEL);
                levelTime = levelMoudleData.time;
                // GetStarList returns "0" for a level with no stored entry, so the parse still
                // gets a number.
                starLevel = int.Parse(GetStarList(value));
                levelType = levelMoudleData.type;
                levelCost = levelMoudleData.need;
                // The random range is one below the level time; for example, a time of 60 gives
                // 59.
                maxRandomRange = levelTime - 1;
            }
            else
            {
                clickLevel = -1;
                levelType = 3;
            }
        }
    }


    private int m_Level;
    /// <summary>
    /// 当前关卡
    /// </summary>
    public int Level
    {
        // Reads TopLevel from PlayerPrefs on every get, with 0 as the default; m_Level only keeps
        // a copy.
        get
        {
            m_Level = PlayerPrefs.GetInt(PlayerPrefsString.TopLevel.ToString(), 0);
            return m_Level;
        }
        set
        {
            PlayerPrefs.SetInt(PlayerPrefsString.TopLevel.ToString(), value);
            m_Level = value;
        }
    }
    /// <summary>
    /// Compared with "24" in the NowSDK setter.
    /// </summary>
    public string CPid;


    /* 签到 */
    private int month;
    /// <summary>
    /// Only the month number is compared, and the default is the current month, so a first read
    /// with nothing stored returns false. When the stored month differs, the getter saves the
    /// current month and returns true, so only the first read in that month sees true.
    /// </summary>
    public bool monthFirstLogin //每月是否是第一次登陆
    {
        get
        {
            month = PlayerPrefs.GetInt(PlayerPrefsString.month.ToString(), System.DateTime.Now.Month);
            if (month == System.DateTime.Now.Month) //如果不是本月第一次登陆
            {
                return false;
            }
            else //如果是第一次登陆
            {
                PlayerPrefs.SetInt(PlayerPrefsString.month.ToString(), System.DateTime.Now.Month);
                return true;
            }
        }
    }

    public bool isOpenSign = false;
    /// <summary>
    /// Loaded once when the singleton is created. The default "," splits into two empty entries, so
    /// a fresh list has length 2 and both days read as not signed.
    /// </summary>
    private string[] m_daySignData = PlayerPrefs.GetString(PlayerPrefsString.DaySignData.ToString(), ",").Split(',');
    /// <summary>
    /// index is 1-based. An entry counts as signed unless it is empty or "0".
    /// </summary>
    public bool GetDaySignData(int index)
    {
        index--;
        if (index >= m_daySignData.Length || m_daySignData[index] == null || m_daySignData[index] == string.Empty) return false;
        return m_daySignData[index] != "0";
    }

    public void SetDaySignData(int index, bool isSign)
    {
        index--;
        // Reloads the list from PlayerPrefs before changing it, so the cached array follows the
        // stored string.
        m_daySignData = PlayerPrefs.GetString(PlayerPrefsString.DaySignData.ToString(), ",").Split(',');
        if (index < m_daySignData.Length)
        {
            m_daySignData[index] = isSign ? "1" : "0";
            PlayerPrefs.SetString(PlayerPrefsString.DaySignData.ToString(), string.Join(",", m_daySignData));
        }
        else
        {
            // For an index past the end, missing days are padded with "0" and the new day is
            // written as "1". With length 2 and day 5 (index 4), delta is 2, so ",0,0,1" is
            // appended for a length of 5.
            int deltaLength = index - m_daySignData.Length;
            string _thisString = string.Join(",", m_daySignData);
            for (; deltaLength > 0; deltaLength--)
            {
                _thisString += ",0";
            }
            _thisString += ",1";
            PlayerPrefs.SetString(PlayerPrefsString.DaySignData.ToString(), _thisString);
            m_daySignData = _thisString.Split(',');
        }
    }

    /// <summary>
    /// Counts the cached entries, including the two empty ones of a fresh list.
    /// </summary>
    public int GetDaySignDataLength()
    {
        return m_daySignData.Length;
    }

    private SDKType m_NowSDK;
    public SDKType NowSDK
    {
        get
        {
            return SDKType.MIGU;
        }
        set
        {
            // For CPid "24" the no-tips SDK value is stored as its base value; any other value is
            // stored as given.
            if (Singleton<GameDateMgr>.GetInstance().CPid == "24" && value == SDKType.ZHONGRUN_NO_TIPS)
            {
                m_NowSDK = SDKType.ZHONGRUN;
            }
            else
            {
                m_NowSDK = value;
            }
            // The chosen SDK is persisted under the SdkType key as its integer value.
            PlayerPrefs.SetInt(PlayerPrefsString.SdkType.ToString(), (int)m_NowSDK);
        }
    }

    public SceneManager sceneManager;

    //获取每关星星个数
    private string[] starList = PlayerPrefs.GetString(PlayerPrefsString.StarList.ToString(), ",").Split(',');
    /// <summary>
    /// index is 1-based; a missing or empty entry reads as "0".
    /// </summary>
    public string GetStarList(int index)
    {
        index--;
        if (index >= starList.Length || starList[index] == null || starList[index] == string.Empty) return "0";
        return starList[index];
    }

    public void SetStarList(int index, string s)
    {
        index--;
        // Reloads from PlayerPrefs first, as SetDaySignData does.
        starList = PlayerPrefs.GetString(PlayerPrefsString.StarList.ToString(), ",").Split(',');
        if (index < starList.Length)
        {
            starList[index] = s;
            PlayerPrefs.SetString(PlayerPrefsString.StarList.ToString(), string.Join(",", starList));
        }
        else
        {
            // Pads missing levels with "0" and keeps the cached list in step with the stored one.
            string _tempStr = string.Join(",", starList);
            // Example: a stored list of length 3 and level 6 (index 5) gives delta 2, so ",0,0"
            // and then the new value are appended, making index 5 the last entry.
            for (int deltaLength = index - starList.Length; deltaLength > 0; deltaLength--)
            {
                _tempStr += ",0";
            }
            _tempStr += "," + s;
            PlayerPrefs.SetString(PlayerPrefsString.StarList.ToString(), _tempStr);
            starList = _tempStr.Split(',');
        }
    }

    /// <summary>
    /// 生命值
    /// </summary>
    private int m_MaxLife;
    public int MaxLife
    {
        get
        {
            // Reads the stored life on each get, with 3 when nothing is stored.
            m_MaxLife = PlayerPrefs.GetInt(PlayerPrefsString.Life.ToString(), 3);
            return m_MaxLife;
        }
        set
        {
            m_MaxLife = value;
            PlayerPrefs.SetInt(PlayerPrefsString.Life.ToString(), m_MaxLife);
        }
    }

    /// <summary>
    /// 历史最高分
    /// </summary>
    private int m_TopScores;
    public int TopScores
    {
        get
        {
            // Stored as a float and cast back to int on each read.
            m_TopScores = (int)PlayerPrefs.GetFloat(PlayerPrefsString.m_TopScores.ToString(), 0);
            return m_TopScores;
        }
        set
        {
            m_TopScores = value;
            PlayerPrefs.SetFloat(PlayerPrefsString.m_TopScores.ToString(), m_TopScores);
        }
    }

    private string userID = string.Empty;
    public string userId
    {
        get { return userID; }
        set { userID = value; }
    }
    //签到服务器地址: the setting CONFIG_SERVER ("host:port") gives it, the address below by default
    public string SDKWebLoginIp = ServerSetting()[0];
    public int SDKWebLoginPort = int.Parse(ServerSetting()[1]);
    /// <summary>
    /// Runs once for each of the two field initializers and splits on ':'. Element 0 is the host
    /// and element 1 must parse as an int, so the value needs a colon.
    /// </summary>
    static string[] ServerSetting() { return (System.Environment.GetEnvironmentVariable("CONFIG_SERVER") ?? "203.0.113.10:80").Split(':'); }
    public string SDK_JAVA_CLASS = "com.Dorledex.WGQ.uc.SDKCallBack";

    /// <summary>
    /// 拥有金钱
    /// </summary>
    private int m_AllMoney;
    public int Allmoney
    {
        get
        {
            // Reads the stored amount on every get; AddMoney also writes this key directly.
            m_AllMoney = PlayerPrefs.GetInt(PlayerPrefsString.playermoney.ToString(), 0);
            return m_AllMoney;
        }
        set
        {
            m_AllMoney = value;
            PlayerPrefs.SetInt(PlayerPrefsString.playermoney.ToString(), m_AllMoney);
        }
    }

    private int m_thisGetMoney;
    /// <summary>
    /// 获取金币
    /// CallByResult()中换算，并存储为金币
    /// </summary>
    public int GetMoney
    {
        get
        {
            // ThisScores / 125 is integer division, so the ceiling has no fraction to round. For
            // example, 1000 points gives 8 - 1 = 7 coins, and any score under 250 gives 0 after
            // the clamp.
            m_thisGetMoney = Mathf.CeilToInt((ThisScores / 125) - 1);
            return m_thisGetMoney > 0 ? m_thisGetMoney : 0;
        }
        set
        {
            m_thisGetMoney = value;
            // Setting adds the value to the stored total instead of replacing it; setting 7 with
            // 100 stored leaves 107.
            Allmoney = Allmoney + m_thisGetMoney;
        }
    }

    //获得每次生命的存活时间
    public float liveTime = 0;
    //玩家一次游戏的分数
    public int ThisScores = 0;

    /// <summary>
    /// Hands out 1 to 1000 in turn and then starts again at 1, so ids repeat after 1000 reads. Each
    /// read advances the counter.
    /// </summary>
    public int bulletId
    {
        get
        {
            if (m_tempBulletId > 1000) m_tempBulletId = 1;
            int result = m_tempBulletId;
            m_tempBulletId++;
            return result;
        }
    }

    //给弹幕定号，用于弹幕创建时进入容器，弹幕查找父类
    int m_tempBulletId = 1;

    //给发射器定号
    int m_tempShootId = 1;

    /// <summary>
    /// Same cycle as bulletId, over 1 to 20.
    /// </summary>
    public int shootId
    {
        get
        {
            if (m_tempShootId > 20) m_tempShootId = 1;
            int result = m_tempShootId;
            m_tempShootId++;
            return result;
        }
    }

    //配乐是否播放
    public float m_Sound
    {
        // Both volume settings read and write PlayerPrefs directly and default to 1.
        get { return PlayerPrefs.GetFloat(PlayerPrefsString.Sound.ToString(), 1f); }
        set { PlayerPrefs.SetFloat(PlayerPrefsString.Sound.ToString(), value); }
    }

    public float m_Music
    {
        get { return PlayerPrefs.GetFloat(PlayerPrefsString.Music.ToString(), 1f); }
        set { PlayerPrefs.SetFloat(PlayerPrefsString.Music.ToString(), value); }
    }

    public float m_Gravity
    {
        // Defaults to 5/1000 = 0.005 when nothing is stored.
        get { return PlayerPrefs.GetFloat(PlayerPrefsString.Garity.ToString(), 5f / 1000); }
        set { PlayerPrefs.SetFloat(PlayerPrefsString.Garity.ToString(), value); }
    }

    public float playerR = 47;
    public float bulletR = 14;
    public int maxSkillLv = 10;//道具最大等级均为10级

    /// <summary>
    /// Cycles through 1 to 15 like bulletId.
    /// </summary>
    public int propId
    {
        get
        {
            if (m_tempProId > 15) m_tempProId = 1;
            int result = m_tempProId;
            m_tempProId++;
            return result;
        }
    }

    int m_tempProId = 1;

    /// <summary>
    /// Filled by Init with the stored count of each of the five item skills.
    /// </summary>
    Dictionary<ItemSkillType, int> itemDic = new Dictionary<ItemSkillType, int>();

    //初始化
    public void Init()
    {
        // Checking for addBlood keeps a second Init from adding the keys again, since
        // Dictionary.Add throws on a duplicate key. The counts are read only on the first call.
        if (!itemDic.ContainsKey(ItemSkillType.addBlood))
        {
            itemDic.Add(ItemSkillType.scaleItem, PlayerPrefs.GetInt(PlayerPrefsString.Skill1Num.ToString(), 0));
            itemDic.Add(ItemSkillType.wudi, PlayerPrefs.GetInt(PlayerPrefsString.Skill2Num.ToString(), 0));
            itemDic.Add(ItemSkillType.addBlood, PlayerPrefs.GetInt(PlayerPrefsString.Skill3Num.ToString(), 0));
            itemDic.Add(ItemSkillType.stopShooot, PlayerPrefs.GetInt(PlayerPrefsString.Skill4Num.ToString(), 0));
            itemDic.Add(ItemSkillType.redussShoot, PlayerPrefs.GetInt(PlayerPrefsString.Skill5Num.ToString(), 0));
        }
        // These lines run on every call, clearing isFirstLogin and rewriting the five item
        // descriptions.
        isFirstLogin = false;
        descriptions[0] = "触发缩小后，小球体积缩小";
        descriptions[1] = "触发无敌后，小球拥有无敌效果";
        descriptions[2] = "每次进入关卡，血上限值为";
        descriptions[3] = "触发冰冻后，所有炮塔停止射击";
        descriptions[4] = "触发爆破后，随机爆破掉当前炮塔数量";
    }

    public string[] descriptions = new string[5];

    //是否首次登陆
    public bool isFirstLogin = true;
    public bool firstLogin = true;

    /// <summary>
    /// 每日是不是第一次登陆
    /// </summary>
    public bool dayFirstLogin = true;

    /// <summary>
    /// Fills the ten m_ShootPoint slots from the children of objects tagged Wall, matched by name:
    /// 3 from UpWall, 2 from RightWall, 3 from BotWall and 2 from LeftWall. A wall with another
    /// name is skipped, and a missing child leaves null in its slot.
    /// </summary>
    public void GetWallPoint()
    {
        GameObject[] Walls = GameObject.FindGameObjectsWithTag("Wall");
        for (int i = 0, length = Walls.Length; i < length; i++)
        {
            switch (Walls[i].name)
            {
                case "UpWall":
                    m_ShootPoint[5] = Walls[i].transform.FindChild("ShootPoint1");
                    m_ShootPoint[0] = Walls[i].transform.FindChild("ShootPoint2");
                    m_ShootPoint[8] = Walls[i].transform.FindChild("ShootPoint3");
                    break;
                case "RightWall":
                    m_ShootPoint[3] = Walls[i].transform.FindChild("ShootPoint1");
                    m_ShootPoint[4] = Walls[i].transform.FindChild("ShootPoint2");
                    break;
                case "BotWall":
                    m_ShootPoint[1] = Walls[i].transform.FindChild("ShootPoint3");
                    m_ShootPoint[6] = Walls[i].transform.FindChild("ShootPoint2");
                    m_ShootPoint[7] = Walls[i].transform.FindChild("ShootPoint1");
                    break;
                case "LeftWall":
                    m_ShootPoint[2] = Walls[i].transform.FindChild("ShootPoint2");
                    m_ShootPoint[9] = Walls[i].transform.FindChild("ShootPoint1");
                    break;
            }
        }
    }

    /// <summary>
    /// Reads the key built from the enum's numeric value each time, not the itemDic counts.
    /// </summary>
    public int GetOriginalItemNum(ItemSkillType type)
    {
        return PlayerPrefs.GetInt("Skill" + (int)type + "Num", 0);
    }

    /// <summary>
    /// Keeps the higher of the stored best and the new score.
    /// </summary>
    public void SetScoreSort(int score)
    {
        if (score > TopScores)
        {
            TopScores = score;
        }
    }

    public int GetSkillCost(int index)
    {
        // Item 3 costs 1400 per level, item 5 costs 2000, and items 1, 2 and 4 cost 1200, from
        // 1000 + i * 200.
        if (index < 1 || index > 5) return 0;
        int i;
        if (index == 3)
        {
            i = 2;
        }
        else if (index == 5)
        {
            i = 5;
        }
        else
        {
            i = 1;
        }
        // The multiplier applies to the stored value under "Skill" + index, which is 0 if unset.
        // For example, a stored 2 for item 3 gives 2 * 1400 = 2800.
        return PlayerPrefs.GetInt("Skill" + index) * (1000 + i * 200);
    }

    public void CancelGift()
    {
        Debug.LogError("pay cancel: " + giftID);
    }

    public string giftID = string.Empty;

    /// <summary>
    /// giftID must be set before the call. Each matching id applies its own grant, and an id that
    /// matches none only logs.
    /// </summary>
    public void ReceiveGift()
    {    //玩家付款后立即执行该方法
        Debug.Log("receive ID: " + giftID);
        if (giftID == GiftNum.dayLogin)
        {
            // AddEnergy starts from the cached Energy field. ResetMainUI then calls GetEnergy,
            // which reloads it from the value just saved.
            AddEnergy(10);
            AddMoney(1000);
            Singleton<UIManager>.GetInstance().HideGift();
            Singleton<GameDateMgr>.GetInstance().ResetMainUI();
        }
        if (giftID == GiftNum.gold)
        {
            AddMoney(10000);
            Singleton<GameDateMgr>.GetInstance().ResetMainUI();
        }
        if (giftID == GiftNum.energy)
        {
            AddEnergy(30);
            Singleton<GameDateMgr>.GetInstance().ResetMainUI();
        }
        if (giftID == GiftNum.reward)
        {
            // The lottery runs only when its panel exists.
            if (Singleton<UIManager>.GetInstance().lottery != null)
            {
                Singleton<UIManager>.GetInstance().lottery.GoLottery();
            }
        }
        if (giftID == GiftNum.sign)
        {
            Singleton<UIManager>.GetInstance().signPanel.ReSign();
        }
    }

    public string GetGiftDes()
    {
        return "成功获得:\n";
    }

    public string GetGiftFail()
    {
        return "获取失败";
    }



    //返回体力
    public int GetEnergy()
    {
        int num = PlayerPrefs.GetInt(PlayerPrefsString.Energy.ToString(), -1);
        // -1 means nothing is stored. New players start at 50, which is only saved by the next
        // CutEnergy or AddEnergy.
        if (num == -1)
        {
            Energy = 50;
        }
        else
        {
            Energy = num;
        }
        return Energy;
    }

    //扣除体力
    public void CutEnergy(int num)
    {
        // Works on the cached Energy field, which only GetEnergy loads. Call GetEnergy first or the
        // change starts from the field's initial 0.
        Energy -= num;
        PlayerPrefs.SetInt(PlayerPrefsString.Energy.ToString(), Energy);
    }

    //增加体力
    public void AddEnergy(int num)
    {
        // Caps the total at 150; with 130 cached and 30 added, the result is 150. Like CutEnergy
        // it starts from the cached field, so GetEnergy should have run first.
        if (Energy + num > 150)
        {
            Energy = 150;
        }
        else
        {
            Energy += num;
        }
        PlayerPrefs.SetInt(PlayerPrefsString.Energy.ToString(), Energy);
    }

    //增加金币
    public void AddMoney(int num)
    {
        // Works on the stored amount rather than m_AllMoney, so it does not depend on Allmoney
        // having been read.
        num = PlayerPrefs.GetInt(PlayerPrefsString.playermoney.ToString(), 0) + num;
        PlayerPrefs.SetInt(PlayerPrefsString.playermoney.ToString(), num);
        //刷新商店金额
        if (Camera.main.transform.FindChild("Skill").gameObject.activeSelf == true)
        {
            // The label is refreshed only while the object named Skill under the main camera is
            // active. That child must exist, since FindChild returns null otherwise.
            Camera.main.transform.FindChild("Skill/TopAnchor/AddMoneyBtn/Label").GetComponent<UILabel>().text = Singleton<GameDateMgr>.GetInstance().Allmoney.ToString();
        }
    }

    public void ResetMainUI()
    {
        // Needs these label paths under the main camera. The energy read also reloads the cached
        // Energy field.
        Camera.main.transform.FindChild("Panel/AddMoneyBtn/Label").GetComponent<UILabel>().text = Allmoney.ToString();
        Camera.main.transform.FindChild("Panel/AddEnergyBtn/Label").GetComponent<UILabel>().text = GetEnergy().ToString();
    }

    /// <summary>
    /// Ten slots, indexed as GetWallPoint assigns them.
    /// </summary>
    public Transform[] m_ShootPoint = new Transform[10];
}
