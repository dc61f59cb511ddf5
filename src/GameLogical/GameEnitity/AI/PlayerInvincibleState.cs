/*
 * A shield state for the ball that only counts down the ball's m_StateTime and then clears the
 * ball's state; Enter, Exit and OnMessage do nothing.
 */
using GameEvent;

namespace GameLogical.GameEnitity.AI
{
    /// <summary>
    /// The ball takes no hits until its state time (CPlayer.m_StateTime) runs out.
    /// </summary>
    public class PlayerInvincibleState : CStateBase<CPlayer>
    {
        private static PlayerInvincibleState instance;

        /// <summary>
        /// One shared instance serves every ball, so the remaining time lives on CPlayer, not here.
        /// </summary>
        public static PlayerInvincibleState getInstance()
        {
            if (instance == null)
            {
                instance = new PlayerInvincibleState();
            }
            return instance;
        }

        public void Release()
        {
        }

        public void Enter(CPlayer type)
        {
        }

        public void Execute(CPlayer type, float time)
        {
            type.m_StateTime -= time;
            // ChangeState(null) calls Exit on this state and leaves the ball with no state, so
            // GetEnitityAiState reports AI_STATE_NULL.
            if (type.m_StateTime <= 0)
                type.ChangeState(null);
        }

        public void Exit(CPlayer type)
        {
        }

        public void OnMessage(CPlayer type, EventMessageBase data)
        {
        }

        public AIState GetState()
        {
            return AIState.AI_STATE_INVINVIBLE;
        }
    }
}
