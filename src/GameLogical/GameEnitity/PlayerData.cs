/*
 * Data and messages for the ball. PlayerData is what EnitityMgr passes to CPlayer, and each
 * message sets the player model and a PlayerState action that CPlayer.OnMessage switches on.
 */
using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// The ball's state: where it starts and its lives.
    /// </summary>
    public class PlayerData : CreatetureData
    {
        public Vector3 srcPos;//出生位置
        public int maxBlood;//最大血量
        public int blood;// 血量

        public PlayerData()
        {
            // This is a fixed id, which CreateRender uses as the name of the ball's object.
            id = "Player";
        }
    }

    public class PlayerHitMessage : GameEvent.EventMessageBase//消息 被子弹击中
    {
        public PlayerHitMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Player;
            eventMessageAction = (int)PlayerState.eEventMessageType_Hit;
        }
    }

    public class PlayerDieMessage : GameEvent.EventMessageBase//消息 关卡结束
    {
        public PlayerDieMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Player;
            eventMessageAction = (int)PlayerState.eEventMessageType_Die;
        }
    }

    public class PlayerGetMessage : GameEvent.EventMessageBase//消息 获得道具
    {
        /// <summary>
        /// type is compared against PropTag values; cd is used by Ball and Shield, and valu by HP
        /// as the most lives to add.
        /// </summary>
        public int type;//道具类型
        public float cd;//持续时间
        public int valu;//数值

        public PlayerGetMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Player;
            eventMessageAction = (int)PlayerState.eEventMessageType_Get;
        }
    }
}
