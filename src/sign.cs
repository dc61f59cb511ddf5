/*
 * Attaches a string id to a GameObject, set in the inspector.
 */
using UnityEngine;

public class sign : MonoBehaviour {

    public string id;
}
