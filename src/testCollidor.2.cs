/*
 * Forwards trigger entries on this GameObject to its assigned CCreature with its own transform;
 * collision and exit events do nothing.
 */
using GameLogical.GameEnitity;
using UnityEngine;

public class testCollidor : MonoBehaviour
{
    public CCreature creature;

    void OnCollisionEnter(Collision other)
    {
    }

    void OnTriggerEnter(Collider other)
    {
        if (creature != null)
        {
            creature.CollidorEvent(transform, other);
        }
    }

    void OnTriggerExit(Collider other)
    {
    }
}
