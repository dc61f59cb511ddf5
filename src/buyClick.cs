/*
 * Wires the money and energy buttons under this object to one handler that opens the sibling Shop
 * panel. It sets shopType 1 for the money button and 2 for any other sender before calling Show.
 */
using UnityEngine;

public class buyClick : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    if (transform.FindChild("AddMoneyBtn").gameObject.GetComponent<UIEventListener>() == null)
	        UIEventListener.Get(transform.FindChild("AddMoneyBtn").gameObject).onClick += ButtonAction;
        if(transform.FindChild("AddEnergyBtn").gameObject.GetComponent<UIEventListener>()==null)
            UIEventListener.Get(transform.FindChild("AddEnergyBtn").gameObject).onClick += ButtonAction;
	}
    public void ButtonAction(GameObject go)
    {
        if (go.name.Equals("AddMoneyBtn"))
        {
            transform.parent.FindChild("Shop").GetComponent<Shop>().shopType = 1;
        }
        else
        {            
            // Only AddEnergyBtn is wired besides AddMoneyBtn, so this branch serves the energy
            // button.
            transform.parent.FindChild("Shop").GetComponent<Shop>().shopType = 2;
        }
        transform.parent.FindChild("Shop").GetComponent<Shop>().Show();
    }

}
