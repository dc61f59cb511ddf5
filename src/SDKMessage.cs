/*
 * String codes the native side sends to SDKMgr.OnSDKMessage, in a lowercase set and an uppercase
 * set that the switch treats as distinct cases. ID is the key for the item id in pay JSON.
 */
using UnityEngine;

public class SDKMessage
{
    public const string SET_SDK_TYPE = "SetSdkType";
    /// <summary>
    /// 缃戒悆銆佹垚鍔熴?
    /// </summary>
    public const string SUCCESS = "success";
    /// <summary>
    /// 缃戒悆銆佸け璐?
    /// </summary>
    public const string FAILED = "failed";
    /// <summary>
    /// 缃戒悆銆佹搷浣滃ぉ浜?
    /// </summary>
    public const string CANCEL = "cancel";
    /// <summary>
    /// 鍔ㄦ极銆佹垚鍔熴?
    /// </summary>
    public const string MM_SUCCESS = "SUCCESS";
    /// <summary>
    /// 鍔ㄦ极銆佸け璐?
    /// </summary>
    public const string MM_FAILED = "FAILED";
    /// <summary>
    /// 鍔ㄦ极銆佹搷浣滃ぉ浜?
    /// </summary>
    public const string MM_CANCEL = "CANCEL";
    public const string ID = "id";
}
