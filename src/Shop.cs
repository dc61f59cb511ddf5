/*
 * Purchase dialog with two variants. shopType 1 shows shop1 and buys gold; any other value buys
 * energy, but only 2 also shows shop2. Show wires Sure and Close once and activates the dialog.
 * Sure starts a payment through the SDKMgr on the "sdk" object, and Close only hides the dialog.
 */
using System;
using UnityEngine;

public class Shop :   MonoBehaviour {
    public int shopType;
	// Use this for initialization
	
	public void Show () {
        transform.FindChild("shop1").gameObject.SetActive(shopType == 1);
        transform.FindChild("shop2").gameObject.SetActive(shopType == 2);
        if (transform.FindChild("Sure").gameObject.GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Sure").gameObject).onClick += ButtonAction;
        }
        if (transform.FindChild("Close").gameObject.GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Close").gameObject).onClick += ButtonAction;
        }
        this.gameObject.SetActive(true);
	}
    public void ButtonAction(GameObject go)
    {
        // Both buttons share this handler; any name other than Sure acts as close.
        if (go.name.Equals("Sure"))
        {
            if (shopType == 1) //金币
            {
                GameObject.Find("sdk").GetComponent<SDKMgr>().GoToPay(GiftNum.gold);
            }
            else
            {
                GameObject.Find("sdk").GetComponent<SDKMgr>().GoToPay(GiftNum.energy);
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
