/*
 * Two area kinds, attack and eye shot, numbered from zero.
 */
using GameLogical.GameEnitity;
using UnityEngine;

namespace GameLogical.GameEnitity
{
    public enum AreaType
    {
        AREA_TYPE_ATTACK,
        AREA_TYPE_EYE_SHOT,
    }
}
