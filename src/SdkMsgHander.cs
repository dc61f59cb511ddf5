/*
 * Concrete SDK bridge whose only active path is pay: it decodes the JSON built by SDKMgr.GoToPay
 * and calls the matching Java static method for the current SDK type. The other hooks do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using AppUtility;
public class SdkMsgHander : SDKCall
{
    public SdkMsgHander() { }


    internal override void InitSDK()
    {
    }

    internal override void Login()
    {

    }
    internal override void GoPay(string json)
    {
        Dictionary<string, object> data = Json.Deserialize(json) as Dictionary<string, object>;
        // JSON that doesn't decode to a dictionary is logged and dropped.
        if (data == null)
        {
            Debug.LogError("GoPay json error");
            return;
        }
        // SDK types without a case make no call.
        switch (Singleton<GameDateMgr>.GetInstance().NowSDK)
        {
            case SDKType.YIJIE:
                // The id-only types expect a string id, which is how GoToPay stores it.
                string id = data[SDKMessage.ID] as string;
                CallSdkApi("GooglePay", id);
                break;
            case SDKType.ZHONGRUN:
            case SDKType.ZHONGRUN_NO_TIPS:
                // Unboxing needs the exact stored types, int for free and bool for the flags, and
                // a missing key throws from the dictionary indexer.
                int free = (int)data["free"];
                string name = data["name"] as string;
                string des = data["des"] as string;
                string outtradeNo = data["outtradeNo"] as string;
                bool isCallOtherPay = (bool)data["isCallOtherPay"];
                bool isShowDefaultLoading = (bool)data["isShowDefaultLoading"];
                bool isUseSmsPay = (bool)data["isUseSmsPay"];
                CallSdkApi("GooglePay", free, name, des, outtradeNo, isCallOtherPay, isShowDefaultLoading, isUseSmsPay);
                break;
            case SDKType.MIGU:
                string id1 = data[SDKMessage.ID] as string;
                CallSdkApi("DoPay", id1);
                break;

        }

    }

    internal override void GoHelp()
    {
    }

    internal override void HandleLogin(string msg)
    {
    }

    internal override void HandleReLogin()
    {
    }

    internal override void HandlePay(string msg)
    {
        
    } 



    internal override void GoPay(string userID, string serverID)
    {
        
    }
}
