/*
 * Shooter message states numbered from zero: open, close, cut, stop.
 */
namespace GameLogical.GameEnitity
{
    public enum ShootState
    {
        eEventMessageType_Open,
        eEventMessageType_Close,
        eEventMessageType_Cut,
        eEventMessageType_Stop
    }  
}
