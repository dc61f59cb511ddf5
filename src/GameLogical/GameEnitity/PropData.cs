using UnityEngine;

namespace GameLogical.GameEnitity
{
    /// <summary>
    /// Prop kinds, numbered as ShowBuffText and ItemSkillType number them.
    /// </summary>
    public enum PropTag
    {
        Ball = 1,
        Shield,
        HP,
        Ice,
        Cut,
        Money,
        ShowAllStar,
    }

    /// <summary>
    /// A prop's state. Each new prop takes the next GameDateMgr.propId.
    /// </summary>
    public class PropData : CreatetureData
    {
        public int m_Type;//道具类型
        public int m_Leve;//等级
        public float m_Duration;//持续时间
        public int m_Valu;//数值
        public Vector3 m_Position;//位置
        public float m_Disapear;//消失时间
        public GameObject obj;

        public PropData()
        {
            id = Singleton<GameDateMgr>.GetInstance().propId.ToString();
        }
    }

    public class PropDestroyMessage : GameEvent.EventMessageBase//消息 道具消失
    {
        public PropDestroyMessage()
        {
            eventMessageModel = GameEvent.EventMessageModel.eEventMessageModel_Prop;
            eventMessageAction = (int)PropState.eEventMessageType_Destroy;
        }
    }
}
