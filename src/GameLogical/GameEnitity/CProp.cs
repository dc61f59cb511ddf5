/*
 * A prop in the arena. The constructor builds its render object and stores it in m_data.obj, and
 * Update ages the prop. Either the timeout or a destroy message runs Release, which drops the prop
 * from EnitityMgr and destroys the object.
 */
using UnityEngine;
using GameEvent;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// A prop lying in the arena, its sprite named by its type; it is gone after m_Disapear seconds
    /// or when taken.
    /// </summary>
    public class CProp : CCreature
    {
        public PropData m_data;
        private float m_LiveTime;//已存在时间

        public CProp(PropData data)
        {
            m_data = data;
            m_data.obj = Singleton<EnitityMgr>.GetInstance().CreateRender("Prop", data.id, data.m_Position);
            m_data.obj.transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = data.m_Type.ToString();
        }

        public void Update(float deltaTime)
        {
            m_LiveTime += deltaTime;
            // Age accumulates across frames: with m_Disapear 5 and 1-second frames, the prop goes
            // on the fifth frame.
            if (m_LiveTime >= m_data.m_Disapear)
                Release();
        }

        public GameObject GetRenderObject()
        {
            return m_data.obj;
        }

        public void OnMessage(EventMessageBase message)
        {
            if (message.eventMessageAction == (int)PropState.eEventMessageType_Destroy)
                Release();
        }

        public void Release()
        {
            // The prop can be removed from the manager during its own Update because
            // EnitityMgr.Update walks a copied list.
            Singleton<EnitityMgr>.GetInstance().Remove(this);
            GameObject.Destroy(m_data.obj);
        }

        public void CollidorEvent(Transform me, Collider other)
        {
        }
    }
}
