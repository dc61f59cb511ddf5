/*
 * Removes its own GameObject from the scene when DestroyItSelf is called.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

    public void DestroyItSelf()
    {
        GameObject.Destroy(this.gameObject);
    }
}
