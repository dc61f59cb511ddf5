/*
 * Lists the modules that event messages belong to and the IEvent contract for objects that receive
 * an EventMessageBase through OnMessage.
 */
namespace GameEvent
{
    public enum EventMessageModel
    {
        /// <summary>
        /// Zero, so an unset field reads as Null.
        /// </summary>
        eEventMessageModel_Null = 0,
        eEVentMessageModel_Wall,
        eEventMessageModel_Enitity,
        eEventMessageModel_Skill,
        eEventMessageModel_Guide,
        eEventMessageModel_Player,
        eEventMessageModel_Bullet,
        eEventMessageModel_Shoot,
        eEventMessageModel_Prop,
        eEventMessageModel_SDK
    }
    public interface IEvent
    {
        void OnMessage(EventMessageBase message);
    }
}
