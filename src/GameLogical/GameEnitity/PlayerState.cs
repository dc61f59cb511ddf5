/*
 * Player message states numbered from zero: normal, hit, die, get, SDK.
 */
namespace GameLogical.GameEnitity
{
    // 玩家状态
    public enum PlayerState
    {
        eEventMessageType_Nornal,
        eEventMessageType_Hit,
        eEventMessageType_Die,
        eEventMessageType_Get,
         eEventMessageType_SDK
    }
}
