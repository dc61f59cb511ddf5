/*
 * Base panel: Show and hide switch this GameObject's active state.
 */
using UnityEngine;

public class UIBase : MonoBehaviour {
    public virtual void Show()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void hide()
    {
        this.gameObject.SetActive(false);
    }
}
