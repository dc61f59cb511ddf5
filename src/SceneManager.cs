/*
 * Runs a level scene. Start registers this manager with the data and UI singletons, sets up the
 * entity manager and the player, and wires the exit panel. While the AI state is on, each Update
 * advances sceneTime, forwards movement keys and drives three timers keyed to whole seconds of
 * sceneTime: shooter waves every 7 seconds in level types 1 and 3, prop spawns at a fixed
 * interval, and prop spawns at a re-rolled random interval. SkillClick applies a prop the player
 * uses, and reads its level from PlayerPrefs through SetProp. Cut messages reach shooters only
 * when their tweened effect finishes.
 */
using UnityEngine;
using GameLogical.GameEnitity;
using GameLogical.GameEnitity.AI;
using System;
public class SceneManager : MonoBehaviour
{
    /// <summary>
    /// Last whole second in which a wave started. Starting at -1 lets second 0 start the first
    /// wave, and the check stops a wave from restarting on later frames of the same second.
    /// </summary>
    int tmpTime = -1;

    //随机时间
    int RandomTime = 5;

    //当前时间
    private float cdTime;

    //关卡时间
    public float sceneTime = 0f;

    //静态道具时间间隔
    private int StaticPropLockTime = 0;

    //随机道具时间间隔
    private int RandomPropLockTime = 0;

    //发射结束
    private bool m_LockShootTime;

    //每波次发射数量
    private int m_ShootNum;

    //发射时间计时
    private float m_ShootCD;

    //当前发射数量
    private int m_NowShootNum;

    //用于 循环冲冻结使用
    private int tempIceIndex;

    //活动用礼包
    private bool isAddBloodGift = false;
    //退出 界面
    private Transform ExitTran;

    //关卡难度
    int diff
    {
        get
        {
            // Base difficulty steps up every 21 seconds and is capped at 7. The integer Range
            // excludes its upper bound, so the result runs from base to base+3. Example: sceneTime
            // 30 gives ceil(1.43) = 2, so 2 to 5. This value is the shooter count of a wave, so
            // m_ShootPoint needs up to 10 entries once the cap is reached.
            int tempdiff = Mathf.CeilToInt(sceneTime / 21f);
            if (tempdiff > 7)
                tempdiff = 7;
            return UnityEngine.Random.Range(tempdiff, tempdiff + 4);
        }
    }
    //关卡等级
    int level
    {
        get
        {
            // The upper bound grows by 2 every 5 seconds and the result is capped at 6. Example:
            // sceneTime 7 gives ceil(1.4) = 2, so Range(1, 5) yields a level from 1 to 4.
            int i = UnityEngine.Random.Range(1, Mathf.CeilToInt(sceneTime / 5f) * 2 + 1);
            return i > 6 ? 6 : i;
        }
    }

    public void Start()
    {
        // Other code reaches this scene through GameDateMgr. Resetting isShowStar to 0 lets
        // CreatProp offer the star prop again in this scene.
        Singleton<GameDateMgr>.GetInstance().sceneManager = this;
        Singleton<GameDateMgr>.GetInstance().isShowStar = 0;
        //天数 推送权限控制 进过游戏的
        if (PlayerPrefs.GetInt(PlayerPrefsString.Day.ToString(), 0) != System.DateTime.Now.Day)
        {
            PlayerPrefs.SetInt(PlayerPrefsString.Day.ToString(), System.DateTime.Now.Day);
        }
        // Update does nothing until this AI state is on.
        Singleton<EnitityMgr>.GetInstance().SetAIState(true);
        Singleton<UIManager>.GetInstance().scenePanel = this;
        Singleton<UIManager>.GetInstance().SetData();

        //初始化 敌人管理器
        Singleton<EnitityMgr>.GetInstance().Init();

        //发射器 发射点 与敌人射击口 目标
        //初始化角色
        CreatPlayer();
        Singleton<GameDateMgr>.GetInstance().GetWallPoint();
        // Both buttons go to ExitClick, which tells them apart by GameObject name. The panel
        // starts hidden, and Escape in Update toggles it.
        ExitTran = transform.FindChild("ExitPanel");
        UIEventListener.Get(ExitTran.FindChild("yes").gameObject).onClick += ExitClick;
        UIEventListener.Get(ExitTran.FindChild("no").gameObject).onClick += ExitClick;
        ExitTran.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击道具
    /// </summary>
    /// <param name="type"></param>
    public void SkillClick(int type)
    {
        // SetProp also writes level 1 to PlayerPrefs the first time a prop type is used.
        PropData data = SetProp(type);
        switch (type)
        {
            // 雪球
            case (int)PropTag.HP:
            case (int)PropTag.Shield:
            case (int)PropTag.Ball:
                // The player entity handles HP, Shield and Ball. The message carries duration and
                // value from SetProp: for example, a level 2 Shield arrives with cd 4 and valu 0.
                PlayerGetMessage sendMsg = new PlayerGetMessage();
                sendMsg.type = data.m_Type;
                sendMsg.cd = data.m_Duration;
                sendMsg.valu = data.m_Valu;
                Singleton<EnitityMgr>.GetInstance().GetPlayer().OnMessage(sendMsg);
                break;
            // 冰冻
            case (int)PropTag.Ice:
                ShootStopMessage iceMessage = new ShootStopMessage();
                // One stop message is shared by every shooter, and each one is frozen for the
                // prop's duration right at the click. The ice effect spawned below is visual only.
                iceMessage.Cdtime = data.m_Duration;
                //创建冰冻动画
                for (int i = 0; i < Singleton<EnitityMgr>.GetInstance().GetShootyList().Count; i++)
                {
                    GameObject fog = Singleton<resourcesMgr>.GetInstance().GetGameObject("ice");
                    GameObject go1 = GameObject.Instantiate(fog);
                    go1.transform.parent = Singleton<UIManager>.GetInstance().UIParent;
                    go1.transform.localScale = Vector3.one;
                    go1.transform.localPosition = Singleton<EnitityMgr>.GetInstance().GetPlayer().GetRenderObject().transform.position;
                    TweenPosition tween = go1.GetComponent<TweenPosition>();
                    //角度
                    Vector3 srcDir = go1.transform.up;
                    // Vector3.Angle is unsigned, so the z sign of the cross product picks the
                    // turning direction. This gives a signed z rotation from the effect's up axis
                    // toward the shooter-to-player vector.
                    Vector3 toDir = Singleton<EnitityMgr>.GetInstance().GetPlayer().GetRenderObject().transform.position - Singleton<EnitityMgr>.GetInstance().GetShootyList()[i].m_object.transform.position;
                    Vector3 dir1 = Vector3.Cross(srcDir, toDir);
                    float angle1 = Vector3.Angle(srcDir, toDir);
                    if (dir1.z < 0)
                        angle1 = -angle1;
                    go1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, angle1));
                    // Tween endpoints are in this manager's local space and run from the player to
                    // the shooter's Gun child.
                    tween.from = transform.InverseTransformPoint(Singleton<EnitityMgr>.GetInstance().GetPlayer().m_object.transform.position);
                    tween.to = transform.InverseTransformPoint(Singleton<EnitityMgr>.GetInstance().GetShootyList()[i].m_object.transform.FindChild("Gun").position);
                    tween.ResetToBeginning();
                    tween.PlayForward();

                    Singleton<EnitityMgr>.GetInstance().GetShootyList()[i].OnMessage(iceMessage);
                }
                break;

            //修剪
            case (int)PropTag.Cut:
                // The number of cut effects is the prop value capped by the shooter count, so
                // value 3 with 2 shooters gives 2. With no shooters the loop is skipped and index
                // 0 is never read.
                int pruningNum = data.m_Valu > Singleton<EnitityMgr>.GetInstance().GetShootyList().Count ? Singleton<EnitityMgr>.GetInstance().GetShootyList().Count : data.m_Valu;

                ShootCloseMessage pruningMessage = new ShootCloseMessage();
                for (int i = 0; i < pruningNum; i++)
                {
                    GameObject cutFog = Singleton<resourcesMgr>.GetInstance().GetGameObject("cut");
                    GameObject go1 = GameObject.Instantiate(cutFog);
                    go1.transform.parent = Singleton<UIManager>.GetInstance().UIParent;
                    go1.transform.localScale = Vector3.one;
                    go1.transform.position = Singleton<EnitityMgr>.GetInstance().GetPlayer().m_object.transform.position;
                    TweenPosition tween = go1.GetComponent<TweenPosition>();
                    tween.from = transform.InverseTransformPoint(Singleton<EnitityMgr>.GetInstance().GetPlayer().m_object.transform.position);
                    // Every effect flies toward the shooter at index 0 as it is now. The cut
                    // itself happens in CallBackCloseSendMessage when each tween finishes, and it
                    // hits whichever shooter is at index 0 at that moment.
                    tween.to = transform.InverseTransformPoint(Singleton<EnitityMgr>.GetInstance().GetShootyList()[0].m_object.transform.FindChild("Gun").position);
                    tween.ResetToBeginning();
                    tween.PlayForward();
                    EventDelegate.Add(tween.onFinished, CallBackCloseSendMessage);
                }
                break;

            //更多的钱
            case (int)PropTag.Money:
                // Each use raises this GameDateMgr counter by one.
                Singleton<GameDateMgr>.GetInstance().GetMoney++;
                break;

            //显示每个关卡所有的星星
            case (int)PropTag.ShowAllStar:
                // 2 marks the stars as shown by the prop. CreatProp only rolls for the star prop
                // while isShowStar is 0.
                Singleton<GameDateMgr>.GetInstance().isShowStar = 2;
                break;
            default:

                break;
        }

    }

    //裁剪代理 补发裁剪消息
    public void CallBackCloseSendMessage()
    {
        ShootCutMessage cutMessage = new ShootCutMessage();
        // The list may have shrunk since the tween started, so it is checked before index 0 is
        // used.
        if (Singleton<EnitityMgr>.GetInstance().GetShootyList().Count > 0)
        {
            Singleton<EnitityMgr>.GetInstance().GetShootyList()[0].OnMessage(cutMessage);
        }
    }

    //冻结代理  循环发射器 发消息
    public void CallBackFreezeSendMessage(int index)
    {
        // index must be a valid position in the shooter list. The message is sent without setting
        // Cdtime here.
        ShootStopMessage StopMessage = new ShootStopMessage();
        Singleton<EnitityMgr>.GetInstance().GetShootyList()[index].OnMessage(StopMessage);
    }

    /// <summary>
    /// 初始化 道具
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public PropData SetProp(int type)
    {
        PropData data = new PropData();
        data.m_Type = type;
        // 0 means this prop type has never been used. Level 1 is stored so that later calls read
        // it back.
        if (PlayerPrefs.GetInt("Skill" + type, 0) == 0)
        {
            PlayerPrefs.SetInt("Skill" + type, 1);
            data.m_Leve = 1;
        }
        else
        {
            data.m_Leve = PlayerPrefs.GetInt("Skill" + type);
        }

        //时间
        //调整最大血量
        if (type == (int)PropTag.HP || type == (int)PropTag.Cut)
        {

            // HP and Cut act at once, and their value equals the level.
            data.m_Duration = 0;
            data.m_Valu = data.m_Leve;

        }
        else
        {
            // Timed props last level + 2: level 1 gives 3 and level 3 gives 5.
            data.m_Duration = 3 + data.m_Leve - 1;
            data.m_Valu = 0;
        }

        return data;
    }

    /// <summary>
    /// 初始化角色
    /// </summary>
    public void CreatPlayer()
    {
        PlayerData playerData = new PlayerData();
        // The player starts with full blood, taken from GameDateMgr.MaxLife.
        playerData.srcPos = new Vector3(-50, 0, 0);
        playerData.maxBlood = Singleton<GameDateMgr>.GetInstance().MaxLife;
        playerData.blood = playerData.maxBlood;
        Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_PLAYER, playerData);
        AudioSource au = Camera.main.transform.FindChild("Scence").GetComponent<AudioSource>();

        au.clip = Resources.Load("Music/bg") as AudioClip;
        // Gift sets m_Music to 0 or 1, so the looping background track is either silent or at full
        // volume.
        au.volume = Singleton<GameDateMgr>.GetInstance().m_Music;
        au.loop = true;
        au.Play();

        //初始化血量
        Singleton<UIManager>.GetInstance().ResetLife();
    }

    private int diff2 = 3;
    public void Update()
    {

        // While the AI state is off nothing below runs, so sceneTime and every timer stop.
        if (!Singleton<EnitityMgr>.GetInstance().GetAIState())
        {
            return;
        }
        sceneTime += Time.deltaTime;
        // Each key pair is checked on its own, so two directions can be sent in the same frame.
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A))
        {
            Singleton<EnitityMgr>.GetInstance().PlayerMove(KeyCode.A);
        }
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D))
        {
            Singleton<EnitityMgr>.GetInstance().PlayerMove(KeyCode.D);
        }
        if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.W))
        {
            Singleton<EnitityMgr>.GetInstance().PlayerMove(KeyCode.W);
        }
        if (Input.GetKey(KeyCode.DownArrow) || Input.GetKey(KeyCode.S))
        {
            Singleton<EnitityMgr>.GetInstance().PlayerMove(KeyCode.S);
        }
        // Shooter waves run only in level types 1 and 3.
        if (Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) == 1 || Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) == 3)
        {
            int shootNum = Singleton<EnitityMgr>.GetInstance().shootNum;
            // A wave starts on each whole second divisible by 7 (0, 7, 14 and so on), and tmpTime
            // limits it to one start per second.
            if (tmpTime != (int)sceneTime && (int)sceneTime % 7 == 0)
            {
                tmpTime = (int)sceneTime;
                m_NowShootNum = 0;
                ShootCloseMessage closeMessage = new ShootCloseMessage();

                //发关闭口消息
                int index = 0;
                // Close messages go out until shootNum have been sent, each to the first shooter
                // that is not null and not dead. index returns to 0 after each send, so every scan
                // restarts at the front of the list.
                for (int i = 0; i < shootNum; )
                {
                    if (index < Singleton<EnitityMgr>.GetInstance().GetShootyList().Count && Singleton<EnitityMgr>.GetInstance().GetShootyList()[index] != null && Singleton<EnitityMgr>.GetInstance().GetShootyList()[index].GetEnitityAiState() != AIState.AI_STATE_DEATH)
                    {
                        Singleton<EnitityMgr>.GetInstance().GetShootyList()[index].OnMessage(closeMessage);
                        i++;
                        index = 0;
                    }
                    else
                    {
                        index++;
                    }
                }

                //射线
                m_LockShootTime = true;
                // This arms spawning: m_ShootNum new shooters will be created, one every 0.1
                // seconds.
                m_ShootNum = diff;

            }
            // Counting stops once the wave's m_ShootNum shooters are out.
            if (m_NowShootNum == m_ShootNum)
            {
                m_LockShootTime = false;
            }

            if (m_LockShootTime)
            {
                m_ShootCD += Time.deltaTime;
            }
            // Example: with m_ShootNum 4, shooters appear at m_ShootPoint 0 to 3 about 0.1 seconds
            // apart, each with a random level. If diff gives 0, the lock clears at once and none
            // spawn. Resetting m_ShootCD keeps the next spawn a full 0.1 seconds away.
            if (m_ShootCD >= 100 * 0.001f)
            {
                ShootData data = new ShootData();
                data.lv = level;
                data.srcPos = Singleton<GameDateMgr>.GetInstance().m_ShootPoint[m_NowShootNum].position;
                Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_SHOOT, data);
                m_NowShootNum++;
                m_ShootCD = 0;
            }

        }
        //道具怪难度
        int _tmpValu1 = 0;

        // Fixed prop interval in seconds: 5 in type 2 levels and 20 otherwise.
        if (Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) == 2)
        {
            _tmpValu1 = 5;
        }
        else if(Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType)==3)
        {
            _tmpValu1 = 20;
        }
        else
        {
            _tmpValu1 = 20;
        }
        // StaticPropLockTime starts at 0, so second 0 never spawns. After that a prop appears at
        // each multiple of the interval, such as 5, 10 and 15 in type 2 levels.
        if ((int)sceneTime % _tmpValu1 == 0 && StaticPropLockTime != (int)sceneTime)
        {
            StaticPropLockTime = (int)sceneTime;
            CreatProp();
        }
        ////随机创建道具
        if ((int)sceneTime % RandomTime == 0 && RandomPropLockTime != (int)sceneTime)
        {
            RandomPropLockTime = (int)sceneTime;
            // The new interval is tested against total sceneTime, not the time since this spawn.
            // Re-rolling 4 at second 10 makes the next random prop come at second 12.
            CreatProp();
            // Type 2 levels roll 1 to 6 seconds and other types roll 1 to 34, because the int
            // Range excludes its upper bound.
            if (Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) == 2)
                RandomTime = UnityEngine.Random.Range(1, 7);
            else if(Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType)==3)
            {
                RandomTime = UnityEngine.Random.Range(1, 35);
            }
            else
            {
                RandomTime = UnityEngine.Random.Range(1, 35);
            }

        }

        // Escape shows the exit panel if it is hidden and hides it if it is shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!ExitTran.gameObject.activeSelf)
            {
                ExitTran.gameObject.SetActive(true);
            }
            else
            {
                ExitTran.gameObject.SetActive(false);
            }
        }
    }

    //关闭 点击
    private void ExitClick(GameObject go)
    {
        // yes leaves for the Start scene, and no only hides the panel.
        if (go.name.Equals("yes"))
        {
            Application.LoadLevel("Start");
        }
        if (go.name.Equals("no"))
        {
            ExitTran.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 创建 1-6 随机道具 去掉大冰冻
    /// </summary>
    private void CreatProp()
    {
        //随机限制
        int random=0 ;
        //1-6 不包含 7 道具

        int _propCount;

        //随机X轴
        float randomX = UnityEngine.Random.Range(Singleton<UIManager>.GetInstance().m_TopLeft[0].position.x, Singleton<UIManager>.GetInstance().m_TopRight[0].position.x);

        //随机y轴
        float randomY = UnityEngine.Random.Range(Singleton<UIManager>.GetInstance().m_TopLeft[1].position.y, Singleton<UIManager>.GetInstance().m_BotRight[1].position.y);


        //创建道具
        if (Singleton<GameDateMgr>.GetInstance().isShowStar == 0 && Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) == 1)
        {
            // Only in type 1 levels, and only while no star prop has been shown. A roll of 1 out
            // of [1, maxRandomRange) forces the star prop, type 7, and marks it shown.
            random = UnityEngine.Random.Range(1, Singleton<GameDateMgr>.GetInstance().maxRandomRange);
        }
        // random stays 0 unless the star roll ran, so otherwise the type is picked from 1 to 6.
        if (random == 1)
        {
            _propCount = (int)PropTag.ShowAllStar;
            Singleton<GameDateMgr>.GetInstance().isShowStar = 1;
        }
        else
        {
            _propCount = UnityEngine.Random.Range(1, 7);
        }
        PropData propData = new PropData();
        // Type 2 levels always spawn Money. _propCount is still rolled and drives the level,
        // duration and value below.
        if(Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType)==2)
        {
            propData.m_Type = (int)PropTag.Money;
        }
        else
        {
            propData.m_Type = _propCount;
        }
        propData.m_Position = new Vector3(randomX, randomY, 0);
        // In type 2 levels m_Type is always Money, so this test is false there and m_Leve keeps
        // PropData's default. In other levels the level comes from the same Skill pref that
        // SetProp uses.
        if (Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType) != 2 || propData.m_Type != (int)PropTag.Money)
        {
            if (PlayerPrefs.GetInt("Skill" + _propCount, 0) == 0)
            {
                PlayerPrefs.SetInt("Skill" + _propCount, 1);
                propData.m_Leve = 1;
            }
            else
            {
                propData.m_Leve = PlayerPrefs.GetInt("Skill" + _propCount);
            }
        }
        //时间
        //调整最大血量
        if (_propCount == (int)PropTag.HP || _propCount == (int)PropTag.Cut)
        {

            // Duration and value follow SetProp's rules for the rolled type.
            propData.m_Duration = 0;
            propData.m_Valu = propData.m_Leve;

        }
        else if (_propCount == (int)PropTag.Ball || _propCount == (int)PropTag.Shield || _propCount == (int)PropTag.Ice)
        {
            propData.m_Duration = 3 + propData.m_Leve - 1;
            propData.m_Valu = 0;
        }

        // Types that match neither branch above, such as ShowAllStar, keep the default duration
        // and value. Every prop gets a disappear value of 5.
        propData.m_Disapear = 5;
        Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_ITEM, propData);
    }
}
