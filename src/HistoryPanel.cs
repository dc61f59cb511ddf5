/*
 * Each time Show runs, writes the stored top score into the score1/Score label; the Button child
 * returns to the start menu.
 */
using UnityEngine;

public class HistoryPanel :   UIBase {


    // Use this for initialization
    void Start() {
        UIEventListener.Get(transform.FindChild("Button").gameObject).onClick += BackAction;
        
    }
    public override void Show()
    {
        base.Show();
        transform.FindChild("score1/Score").GetComponent<UILabel>().text = Singleton<GameDateMgr>.GetInstance().TopScores.ToString();
    }
    void BackAction(GameObject go) {
        Singleton<UIManager>.GetInstance().ShowStartManu();
        
    }

}
