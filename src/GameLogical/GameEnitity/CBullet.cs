using UnityEngine;
using GameEvent;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// A bullet: it leaves its shooter's Gun along direct (UI pixels a second) and bounces off a wall
    /// while it has rebounds left; otherwise a wall, or the ball, ends it.
    /// </summary>
    public class CBullet : CCreature
    {
        public BulletData m_data;
        public GameObject m_object;

        public CBullet(BulletData data)
        {
            m_data = data;
            m_object = Singleton<EnitityMgr>.GetInstance().CreateRender("ShootBullet", data.id, data.m_Shoot.m_object.transform.FindChild("Gun").position);
            m_data.obj = m_object;
            Transform sprite = m_object.transform.FindChild("Sprite");
            sprite.GetComponent<SphereCollider>().radius = Singleton<GameDateMgr>.GetInstance().bulletR;
            sprite.GetComponent<testCollidor>().creature = this;
        }

        public void Update(float deltaTime)
        {
            m_object.transform.localPosition += m_data.direct * deltaTime;
        }

        public GameObject GetRenderObject()
        {
            return m_object;
        }

        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageAction == (int)BulletState.eEventMessageType_Die)
                Release();
        }

        /// <summary>
        /// A wall wider than it is high turns the bullet up or down, any other wall left or right.
        /// </summary>
        public void CollidorEvent(Transform me, Collider other)
        {
            if (other.tag != "Wall")
                return;
            if (m_data.reboundNum <= 0)
            {
                Release();
                return;
            }
            m_data.reboundNum--;
            Vector3 size = ((BoxCollider)other).size;
            if (size.x > size.y)
                m_data.direct.y = -m_data.direct.y;
            else
                m_data.direct.x = -m_data.direct.x;
        }

        public void Release()
        {
            Singleton<EnitityMgr>.GetInstance().Remove(this);
            GameObject.Destroy(m_object);
        }
    }
}
