/*
 * Bullet message states, normal at zero then die; distinct from AI.BulletState.
 */
using UnityEngine;
using common;
using GameLogical.GameEnitity.AI;
using GameEvent;

namespace GameLogical.GameEnitity
{
    public enum BulletState
    {
        eEventMessageType_Nornal = 0,
        eEventMessageType_Die,
    };
}
