/*
 * Defines the data a bullet carries: its source, target, direction, health, rebound count and
 * owning shooter. Two event messages are tagged with the bullet model and a normal or die state. A
 * separate component holds a wall's area type and has empty trigger handlers.
 */
using UnityEngine;

namespace GameLogical.GameEnitity
{
    public class BulletData : CreatetureData
    {
        public int destID;//目标ID
        public int scrID;//来源ID

        public string audioPath;//声音的路径。

        public Vector3 direct;//方向；

        public int maxBlood;//最大血量

        public int blood;// 血量
        public GameObject obj;

        //变加速
        public float levelTime;//水平分速度运动时间
        public CShoot m_Shoot;//属于哪一个炮
        public int reboundNum;//可被反弹次数

        public string bulletSpriteName;

        /// <summary>
        /// Starts with no source or target (-1) and a small downward direction. Its id comes from
        /// GameDateMgr.bulletId, which advances a counter that repeats after 1000.
        /// </summary>
        public BulletData()
        {
            destID = -1;
            scrID = -1;
            direct = new Vector3(0, -0.1f, 0);
            id = Singleton<GameDateMgr>.GetInstance().bulletId.ToString();
        }
    }

    public class BulletNormalMessage : GameEvent.EventMessageBase
    {
        public BulletNormalMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Bullet;
            eventMessageAction = (int)BulletState.eEventMessageType_Nornal;
        }
    }

    public class BulletDieMessage : GameEvent.EventMessageBase//消息 导弹爆炸了
    {
        public BulletDieMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Bullet;
            eventMessageAction = (int)BulletState.eEventMessageType_Die;
        }
    }

    public class EnitityColliderEventFun : MonoBehaviour
    {
        public AreaType type;//如果是墙的话，他的作用领域类型
        void OnTriggerEnter(Collider collision)
        {
        }


        void OnTriggerExit(Collider collision)
        {
        }
    }

}
