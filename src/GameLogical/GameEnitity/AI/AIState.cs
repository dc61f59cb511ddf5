/*
 * AI states for game entities, with AI_STATE_NULL at zero as the value before any state is set.
 */
using common;
using UnityEngine;
using AppUtility;
using GameEvent;

namespace GameLogical.GameEnitity.AI
{
    public enum AIState
    {
        AI_STATE_NULL = 0,
        AI_STATE_STAND,
        AI_STATE_PATRAL,
        AI_STATE_MOVE,
        AI_STATE_ACTTACK,
        AI_STATE_WEAK,
        AI_STATE_SMALL,
        AI_STATE_DEATH,
        AI_STATE_INVINVIBLE
    }
}
