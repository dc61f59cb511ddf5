/*
 * Creates the GameMain prefab from Resources on wake, unless a clone of it already exists in the
 * scene.
 */
using UnityEngine;

public class Gamemain : MonoBehaviour {

    void Awake()
    {
        GameObject go = GameObject.Find("GameMain(Clone)");
        if (!go)
        {
            GameObject.Instantiate(Resources.Load("Prefab/GameMain"));
        }
    }
}
