/*
 * Contract for a game creature: per-frame update, render object, release and trigger collision
 * handling.
 */
using UnityEngine;
using common;

public interface CCreature
{
    void Update(float deltaTime);
    GameObject GetRenderObject();
    void Release();
    void CollidorEvent(Transform me,Collider other);
}
