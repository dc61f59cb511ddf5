/*
 * AI interfaces: a brain that thinks and receives messages, and a state, generic over its owner
 * type, with enter, execute, exit and message hooks.
 */
using GameEvent;

namespace GameLogical.GameEnitity.AI
{
    public interface CBassBrian
    {
        void ThinkAbout();
        void OnMessage(EventMessageBase message);
    }

    public interface CStateBase<TYPE>
    {
        void Release();
        void Enter(TYPE type);
        void Execute(TYPE type, float time);
        void Exit(TYPE type);
        void OnMessage(TYPE type, EventMessageBase data);
        AIState GetState();
    }
}
