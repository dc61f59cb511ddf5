/*
 * Base for native SDK bridges: it holds session fields and the current SDK type, and it calls
 * static methods on the Java class named by GameDateMgr.SDK_JAVA_CLASS, appending notes to log.
 * Subclasses supply the abstract init, login, pay and help hooks.
 */
using UnityEngine;
public abstract class SDKCall 
{
    public string mSessionKey;
    public string mUserID;
    public string mSdkKey;
    public uint mServerId;
    public SDKType mSdkType;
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
    public string log = string.Empty;
    /// <summary>
    /// Any exception is swallowed. In the Windows editor, where no Java class exists, success goes
    /// to the SDKMgr on the GameObject named sdk instead, so pay flows can be tried without a
    /// device.
    /// </summary>
    public void CallSdkApi(string apiName, params object[] args)
    {
        try
        {
            AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
            if (jo == null)
            {
                this.log += "AndroidJavaClass is failed /n";
                return;
            }
            else
            {
                jo.CallStatic(apiName, args);
                this.log += "\n";
            }
        }
        catch
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                GameObject.Find("sdk").GetComponent<SDKMgr>().OnSDKMessage("success");
            }
        }
      
    }
    /// <summary>
    /// Reads the type as an int from Java, casts it to SDKType and stores it both here and in
    /// GameDateMgr.NowSDK; the using block disposes the Java class.
    /// </summary>
    public void GetSdkType()
    {

        using (var javaClass = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS))
        {
            if (javaClass == null)
            {
                this.log += "AndroidJavaClass is failed \n";
                return;
            }
            int type = javaClass.CallStatic<int>("getSdktype");
            this.sdkType = (SDKType)type;
            Singleton<GameDateMgr>.GetInstance().NowSDK = sdkType;
            this.log = this.log + "sdkType is " + this.sdkType.ToString() + "\n";
        }
    }
    internal abstract void InitSDK();
    internal abstract void Login();
    internal abstract void GoPay(string userID, string serverID);
    internal abstract void GoPay(string json);
    internal abstract void GoHelp();

    internal abstract void HandleLogin(string msg);
    internal abstract void HandleReLogin();
    internal abstract void HandlePay(string msg);
}
