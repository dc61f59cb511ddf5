/*
 * Bullet phases in order: start, move, end; distinct from GameEnitity.BulletState.
 */
namespace GameLogical.GameEnitity.AI
{
    public enum BulletState
    {
        STATE_BULLET_START=0,
        STATE_BULLET_MOVE,
        STATE_BULLET_END,
    }
}
