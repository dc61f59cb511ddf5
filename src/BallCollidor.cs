/*
 * Drives the player ball each frame while the AI state is on. It counts elapsed time into a score
 * and an on-screen clock, and it ends a timed level when its countdown runs out. It moves the
 * ball's parent by queued offsets and by accelerometer tilt, and UIManager.InsideRange clamps each
 * move. Touching a bullet or prop sends messages to the player and to the touched entity, and
 * leaving a trigger restores the normal sprite after half a second. All timing keys off
 * m_DeltaTime, so work tied to a new whole second or a new hundredth of a second runs at most once
 * per step.
 */
using UnityEngine;
using System.Collections;
using GameLogical;
using GameLogical.GameEnitity;
using common;
public class BallCollidor : MonoBehaviour
{
    /// <summary>
    /// Elapsed play time in hundredths of a second, recomputed every active frame; GetScores
    /// returns it.
    /// </summary>
    private int m_Scores = 0;
    private int m_ScoreCoefficient = 1;
    /// <summary>
    /// Accumulated play time in seconds; it only grows while the AI state is on, so turning the AI
    /// off freezes both score and clock.
    /// </summary>
    private float m_DeltaTime;

    private int m_tempTime = 0;
    /// <summary>
    /// Current per-tick speeds along x and y, kept between ticks and also rewritten by InsideRange
    /// through ref.
    /// </summary>
    private float m_MoveX = 0;
    private float m_MoveY = 0;
    /// <summary>
    /// Offset queued by MoveBall; the next Windows frame applies it once and clears it.
    /// </summary>
    private Vector3 m_MoveOff=Vector3.zero;
    private Transform m_Label;

    /// <summary>
    /// tempTime, tempInputGravity and tempRandom remember the last hundredth or whole second
    /// already handled, so each step runs once even when several frames fall within it.
    /// </summary>
    private int tempTime = 0;
    private int tempInputGravity = 0;
    private int tempRandom;
    void Start()
    {
        m_Label = transform.parent.parent.FindChild("Background/GameObject");
    }


    public int GetScores()
    {
        return this.m_Scores;
    }

    /// <summary>
    /// Calls made before the next frame overwrite each other rather than add up, and only Windows
    /// editor and player builds read the offset.
    /// </summary>
    public void MoveBall(Vector3 offpos)
    {
        m_MoveOff = offpos;
    }
    public void Update()
    {
        if (Singleton<EnitityMgr>.GetInstance().GetAIState() == false)
            return;

        this.m_DeltaTime += Time.deltaTime;
        this.m_Scores = (int)(this.m_DeltaTime * 100);

        // Once per whole second, lower maxRandomRange by one, stopping at 2 and never in levels
        // whose type is 2; starting from 5 it reaches 2 after three seconds.
        if (tempRandom != (int)m_DeltaTime)
        {
            tempRandom = (int)m_DeltaTime;
            if (Singleton<GameDateMgr>.GetInstance().maxRandomRange > 2 && Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelType)!=2)
            {
                Singleton<GameDateMgr>.GetInstance().maxRandomRange--;
             
            }
        }
        if (this.tempTime != (int)(this.m_DeltaTime * 100))
        {
            this.tempTime = (int)(m_DeltaTime*100);
            int tmpInt = tempTime;
            // When gameMode is false the clock counts down from the level time: levelTime 30 with
            // 12.34 s elapsed gives 3000 - 1234 = 1766. Otherwise it shows elapsed hundredths.
            if (Singleton<GameDateMgr>.GetInstance().gameMode == false)
            {
                tmpInt = Singleton<GameDateMgr>.GetInstance().GetLevelDetails(GameDateMgr.levelDetail.levelTime) * 100 - tempTime;
                // At zero the level ends: the result flag is set, the clicked level recorded, the
                // player sent a die message and the clock pinned at zero; returning skips movement
                // this frame.
                if (tmpInt <= 0)
                {
                   
                    Singleton<GameDateMgr>.GetInstance().levelWinOrLose = true;
                    PlayerDieMessage dieMessage = new PlayerDieMessage();
                    Singleton<GameDateMgr>.GetInstance().Level = Singleton<GameDateMgr>.GetInstance().nowClickLevel;
                    Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().GetPlayer().OnMessage(dieMessage);
                    Singleton<UIManager>.GetInstance().m_time.text = "00\"00";
                   
                    return;
                }
            }
           
            // Pad to four digits and put a quote before the last two: 7 becomes 0007 and shows
            // 00"07, and 1766 shows 17"66. Longer values keep all their leading digits.
            string tempStr = tmpInt.ToString();
            if (tempStr.Length == 1)
            {
                tempStr = "000"+tempStr;
            }
            if (tempStr.Length == 2)
            {
                tempStr = "00" + tempStr;
            }
            else if (tempStr.Length == 3)
            {
                tempStr = "0" + tempStr;
            }
            
            Singleton<UIManager>.GetInstance().m_time.text = tempStr.Substring(0, tempStr.Length - 2) + "\"" + tempStr.Substring(tempStr.Length - 2, 2);
        }

        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.WindowsPlayer)
        {
		
			// The queued offset is scaled by timeScale, so a paused game (timeScale 0) discards
			// it; InsideRange may pull the position back inside the play area.
			Vector3 tempp=transform.parent.position+m_MoveOff*Time.timeScale;
			m_MoveOff=Vector3.zero;
			
			if (Singleton<UIManager>.GetInstance().InsideRange(ref tempp, ref m_MoveX, ref m_MoveY))
			{
				m_MoveOff = Vector3.zero;
			}
			transform.parent.position = tempp;
        }

        // Tilt steering runs once per new hundredth of a second rather than once per frame.
        if (tempInputGravity != (int)(this.m_DeltaTime * 100))
        {
            tempInputGravity = (int)(this.m_DeltaTime * 100);
           
            // Tilt only changes the speed while it is under 0.7 either way; above that the speed
            // is left as it is.
            if (m_MoveX < 0.7f && m_MoveX > -0.7f)
            {
                float tmpf = m_MoveX;
                m_MoveX += Input.acceleration.x * Singleton<GameDateMgr>.GetInstance().m_Gravity;
                // With a positive previous speed, a new speed strictly between its negative and
                // itself is replaced by a small opposite value: 0.2 dropping to 0.1 becomes
                // -0.003.
                if (m_MoveX < tmpf && m_MoveX > -tmpf)
                {
                    if (tmpf < 0)
                    {
                        m_MoveX = 0.003f;
                    }
                    else
                    {
                        m_MoveX = -0.003f;
                    }
                }
            }
          
            
            // Same rule for the y axis, driven by the accelerometer's y.
            if (m_MoveY < 0.7f && m_MoveY > -0.7f)
            {
                float tmpf = m_MoveY;
                m_MoveY += Input.acceleration.y * Singleton<GameDateMgr>.GetInstance().m_Gravity;
                if (m_MoveY < tmpf && m_MoveY > -tmpf)
                {
                    if (tmpf < 0)
                    {
                        m_MoveY = 0.003f;
                    }
                    else
                    {
                        m_MoveY = -0.003f;
                    }
                }
            }

			// Speeds are scaled by timeScale before moving, so a timeScale of 0 zeroes them.
			m_MoveX*=Time.timeScale;
			m_MoveY*=Time.timeScale;
			
			
			// Move the parent by the speeds, then let InsideRange clamp the position and adjust
			// the speeds by ref before storing it.
			Vector3 tmppos = this.transform.parent.position + new Vector3( m_MoveX, m_MoveY, 0);
            Singleton<UIManager>.GetInstance().InsideRange(ref tmppos, ref m_MoveX, ref m_MoveY);
            this.transform.parent.position = tmppos;
        }
       
    }
    void OnCollisionEnter(Collision collisionInfo)
    {
    }
    /// <summary>
    /// The touched collider's parent name is the entity ID used to look up the bullet or prop.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Bullet")
        {
            // The player gets the hit message first; the bullet gets its die message only if the
            // manager still knows its ID.
            PlayerHitMessage hitMessage = new PlayerHitMessage();
            Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().GetPlayer().OnMessage(hitMessage); //杩欓噷闇€瑕佽瀹㈡埛绔鐞嗘憾姣佷綘鐨勬秷鎭?
            CBullet bullet = Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().GetBulletByID(other.transform.parent.name);
            if (bullet != null)
            {
                BulletDieMessage msg = new BulletDieMessage();
                bullet.OnMessage(msg); //杩欓噷闇€瑕佽瀹㈡埛绔鐞嗘憾姣佷綘鐨勬秷鎭?
            }
        }
        else if (other.tag == "Prop")
        {
            CProp prop = Singleton<GameLogical.GameEnitity.EnitityMgr>.GetInstance().GetPropByID(other.transform.parent.name);
            // A prop the manager doesn't know is just removed from the scene, with no effect and
            // no sound.
            if (prop == null)
            {
                Destroy(other.gameObject);
                return;
            }
            // The prop's sphere collider is turned off at once so it can't trigger again before
            // the destroy message takes effect; then the buff text shows, the skill of the same
            // type applies and the pickup sound plays at the saved volume.
            prop.m_data.obj.transform.FindChild("Sprite").GetComponent<SphereCollider>().enabled = false;
            Singleton<UIManager>.GetInstance().ShowBuffText(prop.m_data.m_Type);
            Singleton<GameDateMgr>.GetInstance().sceneManager.SkillClick(prop.m_data.m_Type);
            AudioSource m_AudioSource = Camera.main.GetComponent<AudioSource>();
            m_AudioSource.clip = Resources.Load("Music/Get") as AudioClip;
            m_AudioSource.volume = Singleton<GameDateMgr>.GetInstance().m_Sound;
            m_AudioSource.Play();
            prop.OnMessage(new PropDestroyMessage());
        }
    }
    void OnTriggerExit(Collider other)
    {
        // The sprite reset is scheduled only while the AI is on and the player isn't in the
        // invincible state.
        if (Singleton<EnitityMgr>.GetInstance().GetAIState() && Singleton<EnitityMgr>.GetInstance().GetPlayer().GetEnitityAiState() != GameLogical.GameEnitity.AI.PlayerInvincibleState.getInstance().GetState())
        {
            
            StartCoroutine(ResetBallNormal(0.5f));
        }
    }


    IEnumerator ResetBallNormal(float t)
    {
        // WaitForSeconds uses scaled time, so with timeScale 0 the reset waits until time runs
        // again.
        yield return new WaitForSeconds(t);

        this.GetComponent<UISprite>().spriteName = "normal";
    }

}
