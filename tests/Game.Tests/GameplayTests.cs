/*
 * Plays levels in the running game. Each test boots to the Start scene and opens a level, and most
 * tests then call Quiet. A test then spawns shooters, props or bullets through the entity manager.
 * Last, it checks the ball, the HUD and the stored data. The static helpers reach the manager and
 * the player through singletons, so they work only once a level has loaded. Quiet must run after
 * the level starts and before a test creates its own entities, so that the scene's waves do not
 * mix with them.
 */
using System;
using System.Linq;
using System.Reflection;
using GameLogical.GameEnitity;
using GameLogical.GameEnitity.AI;
using UnityEngine;
using Xunit;

/// <summary>A level started from the menu, its rules, its result and the prize wheel.</summary>
public class GameplayTests : GameTest
{
    /// <summary>
    /// Lives is a path prefix. Adding a number such as "10" names one life icon, whose sprite is
    /// "blood" while that life remains and "no blood" once it is lost.
    /// </summary>
    const string Lives = "Scence/Background/TopLeft/Life/Gride/", Clock = "Scence/Background/TopRight/Time/Seconds";
    static EnitityMgr Mgr { get { return Singleton<EnitityMgr>.GetInstance(); } }
    static CPlayer Ball { get { return Mgr.GetPlayer(); } }
    static Vector3 At() { return Host.UIPosition(Ball.m_object.transform); }
    /// <summary>
    /// Turns UI coordinates into a world point through the UI root, so entities can be placed by UI
    /// position.
    /// </summary>
    static Vector3 World(float x, float y) { return Singleton<UIManager>.GetInstance().UIParent.TransformPoint(new Vector3(x, y, 0)); }

    void StartLevelOne() { BootSeenToday("click Main/Start", "click Level/list/1", "wait 0.1"); }

    /// <summary>Stops the waves and props and empties the arena, so one rule can be tried alone.</summary>
    void Quiet()
    {
        Get<SceneManager>("Scence").enabled = false;
        foreach (CShoot s in Mgr.GetShootyList().ToArray()) s.Release();
        Mgr.DestroyAllBullet();
        Do("wait 0.1");
    }

    static CShoot Shooter(int lv, Vector3 at)
    {
        return (CShoot)Mgr.CreateEnitity(EnitityType.ENITITY_TYPE_SHOOT, new ShootData { lv = lv, srcPos = at });
    }

    /// <summary>A prop of that type appears under the ball, which takes it.</summary>
    void Take(PropTag type)
    {
        // The prop is placed at the ball's own position, so the ball takes it during the following
        // wait.
        Mgr.CreateEnitity(EnitityType.ENITITY_TYPE_ITEM, new PropData { m_Type = (int)type, m_Position = Ball.m_object.transform.position, m_Disapear = 5 });
        Do("wait 0.1");
    }

    void WaitUntil(Func<bool> done, float seconds)
    {
        // Polls in 0.1-second steps and stops early once the condition holds; the final assert
        // fails the test if it never held in time.
        for (float t = 0; t < seconds && !done(); t += 0.1f) Do("wait 0.1");
        Assert.True(done());
    }

    [Fact]
    public void ShootersOpenAtTheWallPointsAndTheirBulletsCostLives()
    {
        PlayerPrefs.SetInt("Life", 10);
        StartLevelOne();
        Assert.Equal(10, Host.Find("Scence/Background/TopLeft/Life/Gride").transform.childCount);
        Assert.Equal("blood", Sprite(Lives + "10"));
        Assert.True(Get<AudioSource>("Scence").isPlaying);
        Vector3[] points = Data.m_ShootPoint.Select(p => p.position).ToArray();
        Do("wait 1");
        // Reads the SceneManager's private m_ShootNum by reflection and expects the manager to
        // hold that many shooters after one second.
        Assert.Equal(typeof(SceneManager).GetField("m_ShootNum", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Get<SceneManager>("Scence")), Mgr.GetShootyList().Count);
        WaitUntil(() => Mgr.GetShootyList().Count > 0, 15);
        Assert.All(Mgr.GetShootyList(), s => Assert.Contains(s.m_object.transform.position, points));
        WaitUntil(() => Ball.m_data.blood < 10, 15);
        // A lost life turns the ball's face to "cry" and empties the tenth, highest icon.
        Assert.Equal(("cry", "no blood"), (Sprite("Scence/Player/Sprite"), Sprite(Lives + "10")));
        Assert.True(int.Parse(Text(Clock).Replace("\"", "")) < 3000);

        // Tilting 0.3 right for one second moves the ball at least 100 UI units. Tilting left
        // moves it back. A full tilt right and then up parks it at the (400, 230) corner.
        float x = At().x;
        Do("tilt 0.3 0", "wait 1");
        Assert.True(At().x >= x + 100);
        x = At().x;
        Do("tilt -0.3 0", "wait 0.5");
        Assert.True(At().x < x);
        Do("tilt 1 0", "wait 2", "tilt 0 1", "wait 2");
        Assert.Equal((400, 230), ((int)Math.Round(At().x), (int)Math.Round(At().y)));
        // On a Windows player the A key steers. Holding it one second moves the ball 150 units
        // left, and holding it five seconds pins the ball at the left edge, -400.
        Application.platform = RuntimePlatform.WindowsPlayer;
        Do("tilt 0 0", "wait 1");
        x = At().x;
        Do("hold A 1");
        Assert.Equal(x - 150, At().x, 2);
        Do("hold A 5");
        Assert.Equal(-400, At().x, 2);

        Do("key Escape");
        Assert.True(Shown("Scence/ExitPanel"));
        Do("click Scence/ExitPanel/no");
        Assert.False(Shown("Scence/ExitPanel"));
    }

    [Fact]
    public void TakenPropsShowTheirTextAndApplyIt()
    {
        StartLevelOne();
        Quiet();
        Take(PropTag.Ball);
        Assert.Equal(("缩小", 0.5f), (Text("Scence/Background/GameObject/M"), Ball.m_object.transform.localScale.x));
        Do("wait 3.1");
        Assert.Equal(1f, Ball.m_object.transform.localScale.x);

        Take(PropTag.Shield);
        // While the shield lasts, a hit only makes the ball invincible and costs no life. After
        // 3.1 seconds the next hit costs one life, leaving 2.
        Ball.OnMessage(new PlayerHitMessage());
        Assert.Equal((AIState.AI_STATE_INVINVIBLE, 3), (Ball.GetEnitityAiState(), Ball.m_data.blood));
        Do("wait 3.1");
        Ball.OnMessage(new PlayerHitMessage());
        Assert.Equal((AIState.AI_STATE_NULL, 2, "no blood"), (Ball.GetEnitityAiState(), Ball.m_data.blood, Sprite(Lives + "3")));

        Take(PropTag.HP);
        Assert.Equal((3, "blood"), (Ball.m_data.blood, Sprite(Lives + "3")));
        // A second HP prop at full health only shows the limit message, and blood stays at 3.
        Take(PropTag.HP);
        Assert.Equal(("已达生命上限", 3), (Text("Scence/Background/GameObject/M"), Ball.m_data.blood));

        Take(PropTag.Money);
        Take(PropTag.ShowAllStar);
        Assert.Equal((1, 2), (Data.Allmoney, Data.isShowStar));
        Do("wait 1.1");
        Assert.False(Shown("Scence/Background/GameObject/M"));

        // A prop away from the ball is not taken. Its sprite is still "1" at 4.9 seconds, and by
        // 5.1 seconds it is gone, matching m_Disapear 5.
        Mgr.CreateEnitity(EnitityType.ENITITY_TYPE_ITEM, new PropData { m_Type = 1, m_Position = World(300, 200), m_Disapear = 5 });
        Do("wait 4.9");
        Assert.Equal("1", Sprite("Scence/" + GameObject.FindGameObjectsWithTag("Prop")[0].transform.parent.name + "/Sprite"));
        Do("wait 0.2");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Prop"));
    }

    [Fact]
    public void FrozenShootersHoldFireCutOnesGoAndClosedOnesStopCounting()
    {
        StartLevelOne();
        Quiet();
        CShoot first = Shooter(1, Data.m_ShootPoint[0].position);
        Shooter(1, Data.m_ShootPoint[1].position);
        // The ice prop stops both shooters from firing for at least 2.5 seconds; by 4 seconds they
        // fire again.
        Take(PropTag.Ice);
        Do("wait 2.5");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Bullet"));
        Do("wait 1.5");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Bullet"));

        // The cut prop removes one shooter, and that shooter is the first one created.
        Take(PropTag.Cut);
        Do("wait 0.6");
        Assert.Single(Mgr.GetShootyList());
        Assert.DoesNotContain(first, Mgr.GetShootyList());

        // Closing a shooter drops the manager's count to 0 at once, but the shooter leaves the
        // list only about a second later.
        Mgr.GetShootyList()[0].OnMessage(new ShootCloseMessage());
        Assert.Equal((0, 1), (Mgr.shootNum, Mgr.GetShootyList().Count));
        Do("wait 1.1");
        Assert.Empty(Mgr.GetShootyList());
    }

    [Fact]
    public void ABulletBouncesOffAWallReboundNumTimesThenGoes()
    {
        StartLevelOne();
        Quiet();
        CShoot shooter = Shooter(3, World(200, 0));
        // Stopping the shooter for 10 seconds keeps its own fire away, so only the hand-made
        // bullet moves.
        shooter.OnMessage(new ShootStopMessage { Cdtime = 10 });
        // The bullet flies up at 300. After hitting the top wall, reboundNum falls from 1 to 0 and
        // direct.y turns negative; the next wall removes the bullet.
        BulletData data = new BulletData { m_Shoot = shooter, direct = new Vector3(0, 300, 0), reboundNum = 1 };
        Mgr.CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, data);
        Do("wait 1");
        Assert.Equal((0, true), (data.reboundNum, data.direct.y < 0));
        Assert.NotNull(Mgr.GetBulletByID(data.id));
        Do("wait 2");
        Assert.Null(Mgr.GetBulletByID(data.id));
    }

    [Fact]
    public void SurvivingTheTimeWinsStarsAndCoinsAndUnlocksTheNextLevel()
    {
        StartLevelOne();
        Take(PropTag.ShowAllStar);
        Do("key Escape", "click Scence/ExitPanel/yes", "wait 0.1", "click Main/Start", "click Level/list/1", "wait 0.1");
        Quiet();
        // Level 1 lasts 30 seconds, so surviving that long wins.
        Do("wait 30");
        Assert.True(Shown("resultUI/win") && !Shown("resultUI/lose"));
        // Coins are 20 plus one for every 125 points past the first 125. For example, a score of
        // 3000 gives 20 + (24 - 1) = 43.
        int coins = 20 + (Data.ThisScores / 125 - 1);
        Assert.Equal(("30s", coins.ToString(), "sing", "sing2"), (Text("resultUI/win/time"), Text("resultUI/win/money"), Sprite("resultUI/win/star2"), Sprite("resultUI/win/star3")));
        Assert.Equal((coins, "2", 1), (Data.Allmoney, Data.GetStarList(1), Data.Level));
        Assert.True(Data.TopScores >= 3000);

        // "again" after a win opens level 2, which lasts 35 seconds, so its clock reads 34 after
        // the first tick.
        Do("click resultUI/win/again", "wait 0.1");
        Assert.Equal((2, "main"), (Data.nowClickLevel, Application.loadedLevelName));
        Assert.StartsWith("34\"", Text(Clock));
    }

    [Fact]
    public void WinningALevelPastTheStoredStarsUnlocksTheNext()
    {
        // Levels 1 and 2 are stored with one star each, so level 3 is the first one not yet won;
        // it lasts 40 seconds.
        PlayerPrefs.SetString("StarList", "1,1");
        BootSeenToday("click Main/Start", "click Level/list/3", "wait 0.1");
        Quiet();
        Do("wait 40", "click resultUI/win/Button", "wait 0.1", "click Main/Start");
        Assert.Equal(("2", false), (Data.GetStarList(3), Shown("Level/list/4/lock")));
    }

    [Fact]
    public void LosingAllLivesShowsTheTimePlayed()
    {
        StartLevelOne();
        Quiet();
        Do("wait 2");
        // Three hits use up the default three lives. The lose panel then shows its retry button
        // and no share button.
        for (int i = 0; i < 3; i++) Ball.OnMessage(new PlayerHitMessage());
        Assert.True(Shown("resultUI/lose") && Shown("resultUI/lose/again") && !Shown("resultUI/lose/shair"));
        Assert.StartsWith("2\"", Text("resultUI/lose/time"));
        Assert.Equal(("0", 0), (Data.GetStarList(1), Data.Allmoney));

        // Retrying reloads the main scene with full lives. A die message shows the lose panel
        // again, and its Button returns to the Start scene.
        Do("click resultUI/lose/again", "wait 2");
        Assert.Equal(("main", "blood"), (Application.loadedLevelName, Sprite(Lives + "3")));
        Ball.OnMessage(new PlayerDieMessage());
        Do("click resultUI/lose/Button", "wait 0.1");
        Assert.Equal("Start", Application.loadedLevelName);
    }

    [Fact]
    public void EndlessModeCountsUpUntilTheLivesRunOut()
    {
        PlayerPrefs.SetInt("Life", 1);
        // The history button starts endless mode, whose clock counts up. With one stored life, the
        // first hit ends the run, and the score becomes the best score.
        BootSeenToday("click Main/history", "wait 2.1");
        Assert.True(Data.gameMode);
        Assert.StartsWith("02\"", Text(Clock));
        WaitUntil(() => Shown("resultUI/lose"), 60);
        Assert.True(Shown("resultUI/lose/shair") && !Shown("resultUI/lose/again"));
        Assert.Equal(Text(Clock), Text("resultUI/lose/time"));
        Assert.Equal(Data.ThisScores, Data.TopScores);
    }

    [Fact]
    public void ThePrizeWheelSpinsFreeOnceADayThenForPay()
    {
        StartLevelOne();
        Quiet();
        // Dying opens the prize wheel, and the first spin is free.
        Ball.OnMessage(new PlayerDieMessage());
        Do("wait 0.6");
        Assert.True(Shown("Lottery/bot/Free"));
        Do("click Lottery/bot/Get", "wait 0.1");
        Assert.True(Data.Allmoney > 0 || Data.GetEnergy() > 50);
        Assert.NotEqual(0f, Host.Find("Lottery/Round").transform.localRotation.eulerAngles.z);
        Do("wait 3");
        // When the wheel stops, the label shows the prize, and the paid button replaces the free
        // one with a countdown just under 24 hours.
        Assert.StartsWith("x", Text("Lottery/Label/Label"));
        Assert.True(Shown("Lottery/bot/Cost") && !Shown("Lottery/bot/Free"));
        Assert.StartsWith("23:59:", Text("Lottery/bot/Cost/Time"));

        int coins = Data.Allmoney, energy = Data.GetEnergy();
        Do("click Lottery/bot/Get", "wait 0.1");
        // The paid spin asks for payment with code 004. A cancel pays nothing; a success pays a
        // prize.
        Assert.Contains("Error: pay cancel: 004", log);
        AndroidJavaClass.AnswerPaymentsForTest("success");
        Do("click Lottery/bot/Get", "wait 0.1");
        Assert.True(Data.Allmoney > coins || Data.GetEnergy() > energy);
        Do("click Lottery/close");
        Assert.False(Shown("Lottery"));
    }
}
