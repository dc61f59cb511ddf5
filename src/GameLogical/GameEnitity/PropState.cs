/*
 * Prop message states in lifecycle order: create, hit, destroy.
 */
namespace GameLogical.GameEnitity
{
    public enum PropState
    {
        eEventMessageType_Creat,
        eEventMessageType_Hit,
        eEventMessageType_Destroy,
    }
}
