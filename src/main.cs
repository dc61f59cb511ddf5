/*
 * Unity entry behaviour: on first login it loads all prefabs, initializes the UI and game data
 * managers and shows a gift, then sets the camera size and fetches the SDK choice over HTTP. Each
 * frame it advances the entity manager by the frame time, and OnGUI draws the gyro update
 * interval.
 */
using UnityEngine;
using System.Collections;
using common;
using GameLogical.GameEnitity;

public class main : MonoBehaviour
{
    void Start()
    {
        if (Singleton<GameDateMgr>.GetInstance().isFirstLogin)
        {
            // Fills the prefab cache that resourcesMgr.GetGameObject reads from.
            Singleton<resourcesMgr>.GetInstance().LoadAllAssets();
            Singleton<UIManager>.GetInstance().Init();
            Singleton<GameDateMgr>.GetInstance().Init();
            Singleton<UIManager>.GetInstance().ShowGift();
        }
        ScreenAdaption();
        StartCoroutine(CreateGetHttpResponse());
    }

    public IEnumerator CreateGetHttpResponse()
    {
        WWW www = new WWW("http://" + Singleton<GameDateMgr>.GetInstance().SDKWebLoginIp + ":" + Singleton<GameDateMgr>.GetInstance().SDKWebLoginPort + "/config.txt");
        yield return www;
        string text = www.text;
        if (!string.IsNullOrEmpty(text))
        {
            // The response must hold an integer or int.Parse throws; "3" becomes APP_STORE_PAY,
            // and an empty response leaves NowSDK unchanged.
            Singleton<GameDateMgr>.GetInstance().NowSDK = (SDKType)int.Parse(text);
        }
        Debug.Log(Singleton<GameDateMgr>.GetInstance().NowSDK.ToString());
    }

    // Update is called once per frame
    void Update()
    {
        Singleton<EnitityMgr>.GetInstance().Update(Time.deltaTime);
    }

    void OnGUI()
    {
        GUI.Label(new Rect(10, 10, 500, 200), "Gyro" + Input.gyro.updateInterval);
    }

    void ScreenAdaption()
    {
        const float tWidthResolution = 1f;
        // An orthographic size of 1 shows two world units of height.
        Camera.main.orthographicSize = tWidthResolution;
    }
}
