/*
 * Drives a tilt-controlled test player and its score. Update adds accelerometer x and y times
 * 0.005 to per-axis velocities, moves by them, and clamps the position inside the rectangle
 * spanned by the TopLeft and BotRight sphere markers, zeroing the velocity on any clamped axis.
 * The score is elapsed time times a coefficient that grows by one every 10 seconds, and it is
 * shown once per whole second. Entering a trigger costs a life and swaps the sprite until exit.
 */
using UnityEngine;

public class TestCollidor : MonoBehaviour
{
    /// <summary>
    /// 生命
    /// </summary>
    public int LifeCount=3;
    /// <summary>
    /// 总分数.
    /// </summary>
    private int m_Scores = 0;

    #region 分数系数 和计时器
    /// <summary>
    /// 分数系数
    /// </summary>
    private int m_ScoreCoefficient = 1;
    
    /// <summary>
    /// 时间 
    /// </summary>
    private float m_DeltaTime;

    /// <summary>
    /// 刷新UI时间锁
    /// </summary>
    private int m_tempTime;

    /// <summary>
    /// x 偏移量
    /// </summary>
    private float m_MoveX;

    /// <summary>
    /// y 偏移量
    /// </summary>
    private float m_MoveY;
    #endregion

    #region 追踪物体
    private Transform m_TopLeft;

    private Transform m_BotRight;

    private Transform m_Label;
#endregion

    void Start()
    {
        // Markers and label are found two levels up, so this object must sit under a parent that
        // has a Background child.
        m_TopLeft = transform.parent.parent.FindChild("Background/TopLeft/Sphere");
        m_BotRight = transform.parent.parent.FindChild("Background/BotRight/Sphere");
        m_Label = transform.parent.parent.FindChild("Background/GameObject");
        m_Label.FindChild("X").GetComponent<UILabel>().text = LifeCount+"";

    }
    void Update()
    {
        m_DeltaTime += Time.deltaTime;
        //计算系数
        m_ScoreCoefficient = (int)(m_DeltaTime / 10) + 1;
        m_Scores = (int)(m_ScoreCoefficient * m_DeltaTime);
        //时间1秒刷新一次UI
        if ((int)m_DeltaTime != m_tempTime && (int)m_DeltaTime % 1 == 0)
        {
            // f03 formats the int with three decimals, so 75 shows as 75.000.
            m_Label.FindChild("S").GetComponent<UILabel>().text = m_Scores.ToString("f03");

            m_tempTime = (int)m_DeltaTime;
        }

        //控制
        if (System.Math.Abs(m_MoveX) < 5)
        {
            // Velocity grows only while its magnitude is under 5, so it can pass 5 by at most one
            // frame's step.
            m_MoveX += Input.acceleration.x * 0.005f;
        }
        if (System.Math.Abs(m_MoveY) < 5)
        {
            m_MoveY += Input.acceleration.y * 0.005f;
        }

        //控制人操作
        Vector3 _temp = transform.position + new Vector3(m_MoveX, m_MoveY, 0);
        // TopLeft gives the minimum x and maximum y, and BotRight gives the maximum x and minimum
        // y.
        if (_temp.x < m_TopLeft.position.x)
        {
            _temp.x = m_TopLeft.position.x;
            m_MoveX = 0;
        }
        else if (_temp.x > m_BotRight.position.x)
        {
            _temp.x = m_BotRight.position.x;
            m_MoveX = 0;
        }
        if (_temp.y > m_TopLeft.position.y)
        {
            _temp.y = m_TopLeft.position.y;
            m_MoveY = 0;
        }
        else if (_temp.y < m_BotRight.position.y)
        {
            _temp.y = m_BotRight.position.y;
            m_MoveY = 0;
        }


        transform.position = _temp;
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
        Debug.Log("Collider" + collisionInfo.gameObject.name);
    }

    #region 碰撞检测
    void OnTriggerEnter(Collider other)
    {
        GetComponent<UISprite>().spriteName = "cry";

        // Each trigger costs one life and shows it. At 0 the best score is updated. Lives keep
        // going negative on further hits.
        LifeCount--;
        if (LifeCount > 0)
        {
            ReSetUI();
        }
        else
        {
            ReSetUI();
            if (m_Scores > Singleton<GameDateMgr>.GetInstance().TopScores)
            {
                Singleton<GameDateMgr>.GetInstance().TopScores = m_Scores;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        GetComponent<UISprite>().spriteName = "normal";
    }
    #endregion
    public void ReSetUI()
    {
        m_Label.FindChild("X").GetComponent<UILabel>().text = LifeCount + "";
    }
}
