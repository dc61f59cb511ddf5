/*
 * Scene-persistent bridge between the game and the native SDK. On wake it records the SDK type
 * reported by Java, then pushes its own type into the shared SdkMsgHander and initialises it.
 * GoToPay builds a pay JSON for the current SDK type and hands it to the handler. The native side
 * answers through OnSDKMessage, which resumes time and grants or cancels the gift stored in
 * GameDateMgr.giftID.
 */
using UnityEngine;
using System.Collections.Generic;
using common;
using AppUtility;
using GameLogical;
public class SDKMgr : MonoBehaviour 
{
  


    /// <summary>
    /// A single static handler shared by every SDKMgr; Init must run before pay calls reach it.
    /// </summary>
    public static SdkMsgHander  mSDKCall=new SdkMsgHander();
    public  string s = string.Empty;
    public SDKType mSdkType;
    public SDKType mShopPaySDKType;
    public   SDKType sdkType
    {
        get
        {
            return this.mSdkType;
        }
        set
        {
            this.mSdkType = value;
        }
    }

    /// <summary>
    /// Set in Awake to the latest instance.
    /// </summary>
    public static SDKMgr ME;
    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
        Debug.Log("SDKMgr Awake");
        SDKMgr.ME = this;
        
        AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
        // The Java result is a string parsed as an int, so a non-numeric value makes int.Parse
        // throw.
        Singleton<GameDateMgr>.GetInstance().NowSDK = (SDKType)int.Parse(jo.CallStatic<string>("GetSdktype"));
    }
    public void Start()
    {
        Debug.Log("SDKMgr Start");
        gameObject.SetActive(true);
        Init();
    }
    public void Init()
    {
        Debug.Log("SDKMgr Init");
        gameObject.SetActive(true);
        // This copies the component's own sdkType into the handler, not the NowSDK read in Awake.
        SDKMgr.mSDKCall.sdkType = this.sdkType;
        SDKMgr.mSDKCall.InitSDK();
    }
    public Dictionary<string, string> payData;
    public List<int> payList;
    public void OnSDKMessage(string args)
    {
        // Time resumes for every message, undoing the pause that some GoToPay branches set;
        // strings other than the four cases do nothing else.
        Time.timeScale = 1;
       
        switch (args)
        {
            case SDKMessage.SUCCESS:
                this.s = args;
                Singleton<GameDateMgr>.GetInstance().ReceiveGift();
                break;
            case SDKMessage.FAILED:
                this.s = args;
                Singleton<GameDateMgr>.GetInstance().CancelGift();
                break;
            case SDKMessage.CANCEL:
                this.s = args;
              
                Singleton<GameDateMgr>.GetInstance().CancelGift();

                break;
            case SDKMessage.MM_SUCCESS:
                this.s = args;
                Singleton<GameDateMgr>.GetInstance().ReceiveGift();
              
                break;
        }
    }

    /// <summary>
    /// Builds the JSON that SdkMsgHander.GoPay unpacks, so keys and value types must match what it
    /// reads. When no branch matches, an empty string is passed on.
    /// </summary>
    public void GoToPay(string id)
    {
        string  json = string.Empty;
        // A local dictionary, separate from the payData field.
        Dictionary<string,object> payData = new Dictionary<string,object>();
        if (Singleton<GameDateMgr>.GetInstance().NowSDK == SDKType.YIJIE)
        {
            payData[SDKMessage.ID] = id;
            json = Json.Serialize(payData);
            // Time stays stopped until OnSDKMessage resets it.
            Time.timeScale = 0;
            Singleton<GameDateMgr>.GetInstance().giftID = id;
        }
        else if (Singleton<GameDateMgr>.GetInstance().NowSDK == SDKType.ZHONGRUN || Singleton<GameDateMgr>.GetInstance().NowSDK == SDKType.ZHONGRUN_NO_TIPS)
        {
            // The id is parsed as an int row key into the pay CSV; a missing row is logged and the
            // pay is aborted.
            GameLogical.PayMoudleData moudleData = (GameLogical.PayMoudleData)Singleton<fileMgr>.GetInstance().GetData(int.Parse(id), CsvType.CSV_TYPE_PAY);

            if (moudleData == null)
            {
                Debug.LogError("payNull");
                return;
            }


            payData[SDKMessage.ID] = moudleData.id;
            // free is sent multiplied by 100, so 6 becomes 600.
            payData["free"] = moudleData.free * 100;
            payData["name"] = moudleData.name;
            payData["des"] = moudleData.des;
            payData["outtradeNo"] = string.Empty;
            payData["isCallOtherPay"] = false;
            payData["isShowDefaultLoading"] = true;
            payData["isUseSmsPay"] = true;
            json = Json.Serialize(payData);
            Singleton<GameDateMgr>.GetInstance().giftID = id;
        }
        else if (Singleton<GameDateMgr>.GetInstance().NowSDK == SDKType.MIGU)
        {
            payData[SDKMessage.ID] = id;
            json = Json.Serialize(payData);
            Time.timeScale = 0;
            Singleton<GameDateMgr>.GetInstance().giftID = id;
        }




        SDKMgr.mSDKCall.GoPay(json);
    }
    /// <summary>
    /// Both getters query the Java class directly on every call.
    /// </summary>
    public string SendGetUserID()
    {
        AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
        return jo.CallStatic<string>("GetUserID");
    }
    public string SendGetCPID()
    {
        AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
       
       
        return jo.CallStatic<string>("GetCPID");
    }
    /// <summary>
    /// 杩欎釜寰楃粰璧勮垂瀹氫箟濂界殑
    /// </summary>
    /// <param name="json"></param>
    public void GoPay(string json)
    {
        mSDKCall.GoPay(json);
    }
    public void GoHelp()
    {
        mSDKCall.GoHelp();
    }

    public void OnGUI()
    {
    }

    /// <summary>
    /// Counts a rebirth, records id as the gift, and shows a Gift prefab named by id under the main
    /// camera. Its contain sprite is "0" plus id+1, so id 2 shows sprite 03.
    /// </summary>
    public void SDKPanelShow(int id)
    {
        Singleton<GameDateMgr>.GetInstance().rebirthNum++;
        Singleton<GameDateMgr>.GetInstance().giftID = id.ToString();
        Debug.LogError("inside inist");
        GameObject ob = Resources.Load("Prefab/Gift") as GameObject;

        GameObject prefabG = GameObject.Instantiate(ob);
        prefabG.name = id.ToString();
        prefabG.transform.parent = Camera.main.transform;
        prefabG.transform.localScale = Vector3.one;
        prefabG.transform.localPosition = Vector3.zero;

        prefabG.transform.FindChild("contain").GetComponent<UISprite>().spriteName = "0" + (id + 1).ToString();

        Debug.LogError("inside  inist over,spritename = 0" + (id + 1).ToString());
    }



}
