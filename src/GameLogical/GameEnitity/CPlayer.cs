/*
 * The ball's game-side object, whose Update is called each frame by EnitityMgr. Update ticks the
 * current state (only PlayerInvincibleState is set here) and the shrink timer. Hit and Get change
 * lives and the UI, and Die turns off EnitityMgr's AI, records the score and stars in GameDateMgr
 * and shows the result.
 */
using UnityEngine;
using GameEvent;
using GameLogical.GameEnitity.AI;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// The ball: a hit costs a life, props shrink it, make it invincible or give lives, and when it
    /// dies (lives out, or the level's time is up) the level ends.
    /// </summary>
    public class CPlayer : CCreature
    {
        public PlayerData m_data;
        public GameObject m_object;
        public float m_StateTime;//当前状态剩余时间
        private CStateBase<CPlayer> m_State;
        private float m_SmallTime;//缩小剩余时间

        public CPlayer(PlayerData data)
        {
            m_data = data;
            // data.srcPos is local to UIParent; TransformPoint turns it into the world position
            // that CreateRender expects.
            m_object = Singleton<EnitityMgr>.GetInstance().CreateRender("Player", data.id, Singleton<UIManager>.GetInstance().UIParent.TransformPoint(data.srcPos));
            // The collider radius comes from GameDateMgr.playerR, not from the prefab.
            m_object.transform.FindChild("Sprite").GetComponent<SphereCollider>().radius = Singleton<GameDateMgr>.GetInstance().playerR;
        }

        public void Update(float deltaTime)
        {
            if (m_State != null)
                m_State.Execute(this, deltaTime);
            if (m_SmallTime > 0)
            {
                m_SmallTime -= deltaTime;
                // Taking Ball again while already small resets m_SmallTime to the new cd rather
                // than adding to it; when the timer runs out, the scale goes back to one.
                if (m_SmallTime <= 0)
                    m_object.transform.localScale = Vector3.one;
            }
        }

        public GameObject GetRenderObject()
        {
            return m_object;
        }

        public AIState GetEnitityAiState()
        {
            return m_State == null ? AIState.AI_STATE_NULL : m_State.GetState();
        }

        public void ChangeState(CStateBase<CPlayer> state)
        {
            // The old state exits before the new one enters. Taking Shield while already
            // invincible runs Exit and then Enter on the same instance, with m_StateTime already
            // set to the new cd.
            if (m_State != null)
                m_State.Exit(this);
            m_State = state;
            if (m_State != null)
                m_State.Enter(this);
        }

        public void OnMessage(EventMessageBase message)
        {
            switch ((PlayerState)message.eventMessageAction)
            {
                case PlayerState.eEventMessageType_Hit:
                    Hit();
                    break;
                case PlayerState.eEventMessageType_Get:
                    Get((PlayerGetMessage)message);
                    break;
                case PlayerState.eEventMessageType_Die:
                    Die();
                    break;
            }
        }

        /// <summary>
        /// Hits count only while the level runs and the ball is not invincible.
        /// </summary>
        private void Hit()
        {
            // GetAIState stays false until something calls SetAIState(true), and it turns false
            // again in Die, so hits at those times change nothing.
            if (!Singleton<EnitityMgr>.GetInstance().GetAIState() || GetEnitityAiState() == AIState.AI_STATE_INVINVIBLE)
                return;
            m_data.blood--;
            Singleton<UIManager>.GetInstance().CutLife(m_data.blood);
            m_object.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = "cry";
            // levelWinOrLose must be set to a loss before Die, which reads it to give 0 stars.
            if (m_data.blood <= 0)
            {
                Singleton<GameDateMgr>.GetInstance().levelWinOrLose = false;
                Die();
            }
        }

        private void Get(PlayerGetMessage message)
        {
            switch (message.type)
            {
                case (int)PropTag.Ball:
                    m_object.transform.localScale = Vector3.one * 0.5f;
                    m_SmallTime = message.cd;
                    break;
                case (int)PropTag.Shield:
                    m_StateTime = message.cd;
                    ChangeState(PlayerInvincibleState.getInstance());
                    break;
                case (int)PropTag.HP:
                    // At full lives only the buff text shows. Otherwise up to valu lives are
                    // added, with one AddLife call each, stopping at maxBlood: blood 2, maxBlood 3
                    // and valu 5 add one life and call AddLife(3).
                    if (m_data.blood >= m_data.maxBlood)
                        Singleton<UIManager>.GetInstance().ShowBuffText(0);
                    for (int i = 0; i < message.valu && m_data.blood < m_data.maxBlood; i++)
                    {
                        m_data.blood++;
                        Singleton<UIManager>.GetInstance().AddLife(m_data.blood);
                    }
                    break;
            }
        }

        /// <summary>
        /// Ends the level: stars are 0 on a loss; on a win 3 with the star prop taken, else 2 with no
        /// life lost, else 1.
        /// </summary>
        private void Die()
        {
            GameDateMgr data = Singleton<GameDateMgr>.GetInstance();
            // Turning the AI off first stops EnitityMgr.Update and makes later hits do nothing.
            // For example, a win with isShowStar 1 and blood 2 of 3 gives 1 star; the same win at
            // 3 of 3 gives 2.
            Singleton<EnitityMgr>.GetInstance().SetAIState(false);
            data.ThisScores = m_object.transform.FindChild("Sprite").GetComponent<BallCollidor>().GetScores();
            if (data.ThisScores > data.TopScores)
                data.TopScores = data.ThisScores;
            if (!data.levelWinOrLose)
                data.levelGetStarCount = 0;
            else if (data.isShowStar == 2)
                data.levelGetStarCount = 3;
            else if (m_data.blood == m_data.maxBlood)
                data.levelGetStarCount = 2;
            else
                data.levelGetStarCount = 1;
            Singleton<UIManager>.GetInstance().ShowResult();
        }

        public void Release()
        {
            // Only the render object is destroyed; EnitityMgr keeps holding this player until Init
            // or a new player replaces it.
            GameObject.Destroy(m_object);
        }

        public void CollidorEvent(Transform me, Collider other)
        {
        }
    }
}
