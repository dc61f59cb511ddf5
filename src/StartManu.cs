/*
 * Runs the main menu. Start routes clicks from the menu's named children to Click, which picks an
 * action by the clicked GameObject's name. Most buttons open another UIManager screen and hide
 * this menu, help shows the Help child, clicking its bg hides it again, and Login calls the native
 * SDK class. An exit panel, toggled by Escape in Update, quits through the SDK's ExitGame call on
 * yes or closes on no.
 */
using UnityEngine;

public class StartManu : UIBase
{
    private Transform help;
    private Transform ExitTran;
    void Start()
    {
        // FindChild and GameObject names are case-sensitive, so the help button and the Help panel
        // are separate children. Click depends on these exact names.
        UIEventListener.Get(transform.FindChild("Start").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Skill").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("setting").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("history").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("help").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Sign").gameObject).onClick += Click;
        help = transform.FindChild("Help");
        UIEventListener.Get(transform.FindChild("Help/bg").gameObject).onClick += Click;
        UIEventListener.Get(transform.FindChild("Login").gameObject).onClick += Click;


        // Main UI state is reset after the buttons are wired, each time this menu starts.
        Singleton<GameDateMgr>.GetInstance().ResetMainUI();
        ExitTran = transform.FindChild("ExitPanel");
        UIEventListener.Get(ExitTran.FindChild("yes").gameObject).onClick += ExitClick;
        UIEventListener.Get(ExitTran.FindChild("no").gameObject).onClick += ExitClick;
        // The exit panel starts hidden.
        ExitTran.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if(!ExitTran.gameObject.activeSelf)
            {
                ExitTran.gameObject.SetActive(true);
            }
            else
            {
                ExitTran.gameObject.SetActive(false);
            }
        }
    }

    //关闭 点击
    private void ExitClick(GameObject go)
    {
        if (go.name.Equals("yes"))
        {
            // On yes, the native side handles quitting through the SDK class named in GameDateMgr,
            // and this menu is left as it is.
            AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
            jo.CallStatic("ExitGame");
            Debug.LogError("ExitGame");
            Debug.LogError("ExitGame finish");
        }
        if (go.name.Equals("no"))
        {
            ExitTran.gameObject.SetActive(false);
        }
    }
    private void Click(GameObject go)
    {
        if (go.name == "Start")
        {
            Singleton<UIManager>.GetInstance().ShowLevelManu();
            // The menu hides after the next screen has been asked to show, the same pattern as
            // Sign, Skill and setting.
            gameObject.SetActive(false);
        }
        else if(go.name.Equals("Sign"))
        {
            Singleton<UIManager>.GetInstance().ShowSignIn();
            gameObject.SetActive(false);
        }
        else if (go.name == "Exit")
        {
            Application.Quit();
        }
        else if (go.name == "Skill")
        {
            Singleton<UIManager>.GetInstance().ShowSkillUpgrade();
            gameObject.SetActive(false);
        }
        else if (go.name == "setting")
        {
            Singleton<UIManager>.GetInstance().ShowSetting();
            gameObject.SetActive(false);
        }
        else if (go.name == "history")
        {
            // history switches GameDateMgr's gameMode on and clears the chosen level to -1 before
            // playing media.
            Singleton<GameDateMgr>.GetInstance().gameMode = true;
            Singleton<GameDateMgr>.GetInstance().nowClickLevel = -1;
            Singleton<UIManager>.GetInstance().PlayMedia();
            gameObject.SetActive(false);
        }
        else if (go.name == "help")
        {
            //开启说明
            help.gameObject.SetActive(true);
        }
        else if (go.name == "bg")
        {
            //关闭说明
            help.gameObject.SetActive(false);
        }
        else if (go.name == "Login")
        {
            // Each click creates a new AndroidJavaClass for the SDK class name and calls its
            // static Login.
            AndroidJavaClass jo = new AndroidJavaClass(Singleton<GameDateMgr>.GetInstance().SDK_JAVA_CLASS);
            jo.CallStatic("Login");
        }
    }

}
