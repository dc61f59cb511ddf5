/*
 * Owns every creature of a level. CreateEnitity builds a player, shooter, bullet or prop and files
 * it in its own field or list, and Update ticks them all each frame while m_AIState is on. Remove
 * takes shooters, bullets and props out again. Creatures build their render objects through
 * CreateRender and find each other through the getters here; the ball's Die turns the AI flag off,
 * which freezes everything.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// Holds the level's creatures and updates them each frame while the AI is on. A creature whose
    /// render object is gone (its scene was unloaded) is dropped.
    /// </summary>
    public class EnitityMgr : Singleton<EnitityMgr>
    {
        /// <summary>
        /// This flag is false until SetAIState(true) is called, and Update does nothing while it is
        /// false.
        /// </summary>
        private bool m_AIState;
        private CPlayer m_Player;
        private List<CShoot> m_ShootList = new List<CShoot>();
        private List<CBullet> m_BulletList = new List<CBullet>();
        private List<CProp> m_PropList = new List<CProp>();
        private float m_MoveStep = 5;//键盘每帧移动距离 (UI pixels)

        /// <summary>
        /// Init forgets the creatures without destroying their objects, and it leaves m_AIState as
        /// it was.
        /// </summary>
        public void Init()
        {
            m_Player = null;
            m_ShootList.Clear();
            m_BulletList.Clear();
            m_PropList.Clear();
        }

        public void Update(float deltaTime)
        {
            if (!m_AIState)
                return;
            // The creatures are gathered into a snapshot because a creature's Update can call
            // Remove, which would break a foreach over the live lists.
            List<CCreature> all = new List<CCreature>();
            if (m_Player != null)
                all.Add(m_Player);
            foreach (CShoot shoot in m_ShootList)
                all.Add(shoot);
            foreach (CBullet bullet in m_BulletList)
                all.Add(bullet);
            foreach (CProp prop in m_PropList)
                all.Add(prop);
            foreach (CCreature creature in all)
            {
                // A destroyed GameObject compares equal to null under Unity's ==, so creatures
                // whose object is gone are dropped. Remove ignores the player, so a player whose
                // object is gone is checked again each frame but never updated.
                if (creature.GetRenderObject() == null)
                    Remove(creature);
                else
                    creature.Update(deltaTime);
            }
        }

        public void SetAIState(bool state)
        {
            m_AIState = state;
        }

        public bool GetAIState()
        {
            return m_AIState;
        }

        public CCreature CreateEnitity(EnitityType type, CreatetureData data)
        {
            switch (type)
            {
                case EnitityType.ENITITY_TYPE_PLAYER:
                    // A second player replaces the first without releasing it.
                    m_Player = new CPlayer((PlayerData)data);
                    return m_Player;
                case EnitityType.ENITITY_TYPE_SHOOT:
                    CShoot shoot = new CShoot((ShootData)data);
                    m_ShootList.Add(shoot);
                    return shoot;
                case EnitityType.ENITITY_TYPE_BULLET:
                    CBullet bullet = new CBullet((BulletData)data);
                    m_BulletList.Add(bullet);
                    return bullet;
                case EnitityType.ENITITY_TYPE_ITEM:
                    CProp prop = new CProp((PropData)data);
                    m_PropList.Add(prop);
                    return prop;
            }
            return null;
        }

        /// <summary>
        /// A creature's render object: a copy of the named prefab under UIManager.UIParent, named by
        /// the creature's id.
        /// </summary>
        public GameObject CreateRender(string prefab, string id, Vector3 position)
        {
            GameObject obj = GameObject.Instantiate(Singleton<resourcesMgr>.GetInstance().GetGameObject(prefab));
            obj.name = id;
            // Setting the parent keeps the world scale, so localScale is reset to one to take on
            // UIParent's scale. The position is given in world space.
            obj.transform.parent = Singleton<UIManager>.GetInstance().UIParent;
            obj.transform.localScale = Vector3.one;
            obj.transform.position = position;
            return obj;
        }

        public void Remove(CCreature creature)
        {
            // Each "as" gives null for the other types, and removing null from a list that holds
            // no nulls changes nothing, so one call works for any creature.
            m_ShootList.Remove(creature as CShoot);
            m_BulletList.Remove(creature as CBullet);
            m_PropList.Remove(creature as CProp);
        }

        public CPlayer GetPlayer()
        {
            return m_Player;
        }

        /// <summary>
        /// This returns the live list, not a copy.
        /// </summary>
        public List<CShoot> GetShootyList()
        {
            return m_ShootList;
        }

        /// <summary>
        /// Shooters still open: a closed one stops counting at once.
        /// </summary>
        public int shootNum
        {
            get
            {
                int num = 0;
                foreach (CShoot shoot in m_ShootList)
                {
                    if (shoot.GetEnitityAiState() != AI.AIState.AI_STATE_DEATH)
                        num++;
                }
                return num;
            }
        }

        /// <summary>
        /// Moves the ball one step that way (A, D, W or S).
        /// </summary>
        public void PlayerMove(KeyCode key)
        {
            Vector3 off = Vector3.zero;
            switch (key)
            {
                case KeyCode.A:
                    off = new Vector3(-m_MoveStep, 0, 0);
                    break;
                case KeyCode.D:
                    off = new Vector3(m_MoveStep, 0, 0);
                    break;
                case KeyCode.W:
                    off = new Vector3(0, m_MoveStep, 0);
                    break;
                case KeyCode.S:
                    off = new Vector3(0, -m_MoveStep, 0);
                    break;
            }
            // Steps are in UI pixels; scaling by UIParent's lossyScale.x turns them into world
            // units, so with a scale of 0.01 a 5-pixel step moves 0.05. Other keys move nothing.
            off *= Singleton<UIManager>.GetInstance().UIParent.lossyScale.x;
            m_Player.m_object.transform.FindChild("Sprite").GetComponent<BallCollidor>().MoveBall(off);
        }

        public void DestroyAllBullet()
        {
            // The loop walks a copy, so it still holds if Release removes the bullet from
            // m_BulletList.
            foreach (CBullet bullet in m_BulletList.ToArray())
            {
                bullet.Release();
            }
        }

        public CBullet GetBulletByID(string id)
        {
            foreach (CBullet bullet in m_BulletList)
            {
                // Names are the ids set in CreateRender. The first match wins, and the result is
                // null when nothing matches.
                if (bullet.m_object.name == id)
                    return bullet;
            }
            return null;
        }

        public CProp GetPropByID(string id)
        {
            foreach (CProp prop in m_PropList)
            {
                if (prop.m_data.obj.name == id)
                    return prop;
            }
            return null;
        }
    }
}
