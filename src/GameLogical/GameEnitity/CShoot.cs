/*
 * A shooter's game-side object, updated each frame by EnitityMgr. Update works as a small state
 * machine: a closed shooter only counts down m_DeathTime to its Release, and a frozen one only
 * counts down m_StopTime. Otherwise m_FireTime builds toward the next Fire. Messages set these
 * timers or release the shooter outright.
 */
using UnityEngine;
using GameEvent;
using GameLogical.GameEnitity.AI;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// A shooter in a wall: it opens its doors and every second fires a bullet from its Gun at the
    /// ball, at 100 + 20 * lv UI pixels a second, the bullet bouncing lv / 3 times. Frozen, it holds fire;
    /// closed, it is dead at once and gone a second later; cut, it is gone at once.
    /// </summary>
    public class CShoot : CCreature
    {
        public ShootData m_data;
        public GameObject m_object;
        private AIState m_State = AIState.AI_STATE_ACTTACK;
        private float m_FireTime;//距上次发射
        private float m_StopTime;//冰冻剩余时间
        private float m_DeathTime;//关闭后剩余时间

        public CShoot(ShootData data)
        {
            m_data = data;
            m_object = Singleton<EnitityMgr>.GetInstance().CreateRender("Shoot", data.id, data.srcPos);
            m_object.transform.FindChild("Door/DoorLeft").GetComponent<TweenWidth>().PlayForward();
            m_object.transform.FindChild("Door/DoorRight").GetComponent<TweenWidth>().PlayForward();
        }

        public void Update(float deltaTime)
        {
            if (m_State == AIState.AI_STATE_DEATH)
            {
                m_DeathTime -= deltaTime;
                if (m_DeathTime <= 0)
                    Release();
                return;
            }
            // While the shooter is frozen the fire timer does not advance, so shooting picks up
            // where it left off.
            if (m_StopTime > 0)
            {
                m_StopTime -= deltaTime;
                return;
            }
            m_FireTime += deltaTime;
            if (m_FireTime >= 1)
            {
                // Subtracting 1 instead of zeroing keeps the overflow: with 0.4-second frames the
                // timer reaches 1.2 on the third frame and fires, leaving 0.2. At most one shot
                // comes out per frame.
                m_FireTime -= 1;
                Fire();
            }
        }

        private void Fire()
        {
            BulletData bullet = new BulletData();
            Vector3 gun = m_object.transform.FindChild("Gun").position;
            Vector3 ball = Singleton<EnitityMgr>.GetInstance().GetPlayer().m_object.transform.position;
            bullet.m_Shoot = this;
            // The arithmetic on lv is integer: lv 2 gives speed 140 and no bounce, and lv 5 gives
            // speed 200 and one bounce.
            bullet.direct = (ball - gun).normalized * (100 + 20 * m_data.lv);
            bullet.reboundNum = m_data.lv / 3;
            Singleton<EnitityMgr>.GetInstance().CreateEnitity(EnitityType.ENITITY_TYPE_BULLET, bullet);
        }

        public AIState GetEnitityAiState()
        {
            return m_State;
        }

        public void OnMessage(EventMessageBase message)
        {
            switch ((ShootState)message.eventMessageAction)
            {
                case ShootState.eEventMessageType_Stop:
                    // A new freeze replaces the time left rather than adding to it.
                    m_StopTime = ((ShootStopMessage)message).Cdtime;
                    break;
                case ShootState.eEventMessageType_Close:
                    m_State = AIState.AI_STATE_DEATH;
                    // The shooter is marked dead at once, so EnitityMgr.shootNum stops counting
                    // it, while its object stays one second longer.
                    m_DeathTime = 1;
                    break;
                case ShootState.eEventMessageType_Cut:
                    Release();
                    break;
            }
        }

        public GameObject GetRenderObject()
        {
            return m_object;
        }

        public void Release()
        {
            Singleton<EnitityMgr>.GetInstance().Remove(this);
            GameObject.Destroy(m_object);
        }

        public void CollidorEvent(Transform me, Collider other)
        {
        }
    }
}
