/*
 * Data and messages for shooters. ShootData feeds CShoot's constructor, and each message carries
 * the shoot model and a ShootState action that CShoot.OnMessage switches on.
 */
using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// A shooter's state. Each new shooter takes the next GameDateMgr.shootId.
    /// </summary>
    public class ShootData : CreatetureData
    {
        public int lv;//等级
        public Vector3 srcPos;//发射器位置

        public ShootData()
        {
            // The constructor reads shootId as it is now; it does not change it.
            id = Singleton<GameDateMgr>.GetInstance().shootId.ToString();
        }
    }

    public class ShootCloseMessage : GameEvent.EventMessageBase//消息 关闭发射口
    {
        public ShootCloseMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Shoot;
            eventMessageAction = (int)ShootState.eEventMessageType_Close;
        }
    }

    public class ShootStopMessage : GameEvent.EventMessageBase//消息 冰冻
    {
        /// <summary>
        /// Cdtime is in seconds; CShoot sets its frozen time to this value, replacing whatever time
        /// was left.
        /// </summary>
        public float Cdtime;//冰冻时间

        public ShootStopMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Shoot;
            eventMessageAction = (int)ShootState.eEventMessageType_Stop;
        }
    }

    public class ShootCutMessage : GameEvent.EventMessageBase//消息 爆破
    {
        public ShootCutMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Shoot;
            // Cut releases the shooter at once, whereas Close leaves it in place for one more
            // second.
            eventMessageAction = (int)ShootState.eEventMessageType_Cut;
        }
    }
}
