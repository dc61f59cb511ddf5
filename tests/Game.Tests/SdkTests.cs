/*
 * Drives SDKMgr directly. A payment pauses time and is answered as cancelled unless
 * AnswerPaymentsForTest says success. Only a success grants the gift that giftID names.
 */
using System.Collections.Generic;
using AppUtility;
using UnityEngine;
using Xunit;

/// <summary>The SDK calls, with the billing stand-in answering unpaid unless a test says.</summary>
public class SdkTests : GameTest
{
    [Fact]
    public void PaymentsPauseUntilAnsweredAndGrantOnlyOnSuccess()
    {
        BootSeenToday();
        SDKMgr sdk = GameObject.Find("sdk").GetComponent<SDKMgr>();
        sdk.GoToPay(GiftNum.energy);
        // Paying for the energy pack, code 003, sets giftID and pauses time until the answer
        // arrives.
        Assert.Equal((0f, "003"), (Time.timeScale, Data.giftID));
        Do("wait 0.1");
        Assert.Equal((1f, 50), (Time.timeScale, Data.GetEnergy()));
        Assert.Contains("Error: pay cancel: 003", log);
        sdk.OnSDKMessage(SDKMessage.CANCEL);
        Assert.Equal(2, log.FindAll(l => l == "Error: pay cancel: 003").Count);
        // A GoPay argument that is not JSON is only logged as an error.
        sdk.GoPay("not json");
        Assert.Contains("Error: GoPay json error", log);

        AndroidJavaClass.AnswerPaymentsForTest(SDKMessage.SUCCESS);
        // A success for ID 003 grants 30 energy, taking it from 50 to 80.
        sdk.GoPay(Json.Serialize(new Dictionary<string, object> { { SDKMessage.ID, "003" } }));
        Do("wait 0.1");
        Assert.Equal(("80", 80), (Text("Panel/AddEnergyBtn/Label"), Data.GetEnergy()));
    }

    [Fact]
    public void SdkQueriesAndTheRebirthPanel()
    {
        BootSeenToday();
        SDKMgr sdk = GameObject.Find("sdk").GetComponent<SDKMgr>();
        PlayerPrefs.SetInt("SdkType", 0);
        // A stored SdkType of 0 is read as MIGU and stored back as 6.
        SDKMgr.mSDKCall.GetSdkType();
        Assert.Equal((SDKType.MIGU, 6), (SDKMgr.mSDKCall.sdkType, PlayerPrefs.GetInt("SdkType")));

        sdk.SDKPanelShow(3);
        // Showing panel 3 sets rebirthNum to 1 and giftID to "3", and the panel's sprite is "04".
        Assert.Equal((1, "3", "04"), (Data.rebirthNum, Data.giftID, Sprite("3/contain")));
    }
}
