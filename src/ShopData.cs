/*
 * Shop item record filled from a dictionary by the base parseData, plus fixed three-digit string
 * ids for gift kinds.
 */
using UnityEngine;
using common;
using System.Collections.Generic;
public class ShopData: AppUtility.BassStruct
{
    public string id;
    public float money;
    /// <summary>
    /// A null dictionary leaves id and money at their defaults.
    /// </summary>
    public ShopData(Dictionary<string, object> dic)
    {
        if (dic != null)
            parseData(dic);
    }
}
public class GiftNum
{

    public static string dayLogin = "001";
    public static string gold = "002";
    public static string energy = "003";
    public static string reward = "004"; public static string sign = "005";
}
