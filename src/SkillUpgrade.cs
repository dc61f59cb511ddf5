/*
 * Shows five upgradeable skills and lets the player buy level-ups with coins. Levels are kept in
 * PlayerPrefs under Skill1 to Skill5, with counts under Skill1Num and so on. Costs, descriptions
 * and the level cap come from GameDateMgr. Init must run before Show, because SetSkillList reads
 * the cached grid. Show fills every row. A click on a row's Button goes to UpgradeSkill, which
 * either opens the shop or pays, raises the level and redraws only that row through ResetUI and
 * SetDesNext.
 */
using UnityEngine;

public class SkillUpgrade : UIBase
{
    private Transform skillGrid;
    private Transform Charge;
    public void Init()
    {
        if (transform.FindChild("TopAnchor/backBtn").gameObject.GetComponent<UIEventListener>() == null)
            UIEventListener.Get(transform.FindChild("TopAnchor/backBtn").gameObject).onClick += ButtonAction;
        skillGrid = transform.FindChild("TopAnchor/skillList/grid");
    }
    public void Show()
    {
        base.Show();
        SetSkillList();
    }
    private void SetSkillList()
    {
        // Rows are children skillItem1 to skillItem5, and i is both the row number and the skill
        // index passed to GameDateMgr.
        for (int i = 1; i < 6; i++)
        {
            UILabel lv = skillGrid.FindChild("skillItem" + i + "/lv").GetComponent<UILabel>();
            UILabel num = skillGrid.FindChild("skillItem" + i + "/Num").GetComponent<UILabel>();
            UILabel cost = skillGrid.FindChild("skillItem" + i + "/Cost").GetComponent<UILabel>();
            UILabel des = skillGrid.FindChild("skillItem" + i + "/Des").GetComponent<UILabel>();
            UILabel next = skillGrid.FindChild("skillItem" + i + "/nextlv").GetComponent<UILabel>();
            // A missing or zero level is stored as 1, so each skill starts at level 1.
            if (PlayerPrefs.GetInt("Skill" + i, 0) == 0)
            {
                PlayerPrefs.SetInt("Skill" + i, 1);
            }
            if (PlayerPrefs.GetInt("Skill" + i + "Num", 0) == 0)
            {
                PlayerPrefs.SetInt("Skill" + i + "Num", 0);
            }
            int lvU = PlayerPrefs.GetInt("Skill" + i);
            lv.text = "lv" + lvU;
            num.text ="X:"+ PlayerPrefs.GetInt("Skill" + i + "Num");
            cost.text = Singleton<GameDateMgr>.GetInstance().GetSkillCost(i).ToString();
            SetDesNext(ref des, ref next, lvU, i);
            // Rows at or above maxSkillLv lose their Button; the others show it.
            if (PlayerPrefs.GetInt("Skill" + i) >= Singleton<GameDateMgr>.GetInstance().maxSkillLv)
            {
                skillGrid.FindChild("skillItem" + i + "/Button").gameObject.SetActive(false);
            }
            else
            {
                skillGrid.FindChild("skillItem" + i + "/Button").gameObject.SetActive(true);
                UIButton button = skillGrid.FindChild("skillItem" + i + "/Button").GetComponent<UIButton>();
                // The listener check keeps repeated Show calls from stacking UpgradeSkill on the
                // same button.
                if (button.GetComponent<UIEventListener>() == null)
                {
                    UIEventListener.Get(button.gameObject).onClick += UpgradeSkill;
                }
            }
        }
    }

    private void UpgradeSkill(GameObject go)
    {
        // The skill index is the last character of the row name; skillItem3 gives 3. This depends
        // on row numbers having a single digit.
        string s = go.transform.parent.name;
        int index = int.Parse(s.Substring(s.Length - 1));
        // When the cost is more than Allmoney, the sibling Shop panel opens with shopType 1 and
        // nothing is bought.
        if (Singleton<GameDateMgr>.GetInstance().GetSkillCost(index) > Singleton<GameDateMgr>.GetInstance().Allmoney)
        {
            transform.parent.FindChild("Shop").GetComponent<Shop>().shopType = 1;
            transform.parent.FindChild("Shop").GetComponent<Shop>().Show();
        }
        else
        {
            int lv = PlayerPrefs.GetInt("Skill" + index);
            // At or past the cap the stored level is pinned to maxSkillLv and an error is logged,
            // with no charge.
            if (lv >= Singleton<GameDateMgr>.GetInstance().maxSkillLv)
            {
                PlayerPrefs.SetInt("Skill" + index, Singleton<GameDateMgr>.GetInstance().maxSkillLv);
                Debug.LogError("max skill Lv");
            }
            else
            {
                // Coins are taken at the current level's cost before the level is raised, and the
                // stored level goes up by one.
                Singleton<GameDateMgr>.GetInstance().Allmoney -= Singleton<GameDateMgr>.GetInstance().GetSkillCost(index);
                PlayerPrefs.SetInt("Skill" + index, (lv + 1));
                // The upgrade sound plays on the main camera's AudioSource at the sound-effect
                // volume.
                AudioSource main = Camera.main.GetComponent<AudioSource>();
                main.clip = Resources.Load("Music/skillup") as AudioClip;
                main.volume = Singleton<GameDateMgr>.GetInstance().m_Sound;
                main.Play();
                ResetUI(go, index);
            }
        }
    }
    private void ResetUI(GameObject go, int index)
    {
        UILabel lv = go.transform.parent.FindChild("lv").GetComponent<UILabel>();
        UILabel num = go.transform.parent.FindChild("Num").GetComponent<UILabel>();
        UILabel cost = go.transform.parent.FindChild("Cost").GetComponent<UILabel>();
        UILabel des = go.transform.parent.FindChild("Des").GetComponent<UILabel>();
        UILabel next = go.transform.parent.FindChild("nextlv").GetComponent<UILabel>();
        int lvU = PlayerPrefs.GetInt("Skill" + index);
        lv.text = "lv" + lvU;
        num.text = "X：" + PlayerPrefs.GetInt("Skill" + index + "Num");
        cost.text = Singleton<GameDateMgr>.GetInstance().GetSkillCost(index).ToString();
        SetDesNext(ref des, ref next, lvU, index);
        // The Button hides itself once the new level reaches the cap. The main UI is refreshed
        // after the coin change.
        go.SetActive(lvU < Singleton<GameDateMgr>.GetInstance().maxSkillLv);
        Singleton<GameDateMgr>.GetInstance().ResetMainUI();
    }
    private void ButtonAction(GameObject go)
    {
        if(go.name.Equals("backBtn"))
        {
            Singleton<UIManager>.GetInstance().ShowStartManu();
        }
        else if(go.name.Equals("AddMoneyBtn"))
        {

        }
    }
    private void BuyClick(GameObject go)
    {

    }
    /// <summary>
    /// Builds the current-effect text and, below the cap, a current--&gt;next preview. Skills 1 to
    /// 4 show 2 + lv, so at lv 1 skill 1 reads its description + 3秒 and 3秒--&gt;4秒. Skill 5 shows
    /// lv itself, so lv 2 gives 2个--&gt;3个. At the cap Next is not written.
    /// </summary>
    private void SetDesNext(ref UILabel Des, ref UILabel Next, int lv, int index)
    {
        switch (index)
        {
            case 1:
                Des.text = Singleton<GameDateMgr>.GetInstance().descriptions[0] + (2 + lv).ToString() + "秒";
                if (lv < Singleton<GameDateMgr>.GetInstance().maxSkillLv)
                    Next.text = (2 + lv).ToString() + "秒-->" + (3 + lv).ToString() + "秒";
                break;
            case 2:
                Des.text = Singleton<GameDateMgr>.GetInstance().descriptions[1] + (2 + lv).ToString() + "秒";
                if (lv < Singleton<GameDateMgr>.GetInstance().maxSkillLv)
                    Next.text = (2 + lv).ToString() + "秒-->" + (3 + lv).ToString() + "秒";
                break;
            case 3:
                Des.text = Singleton<GameDateMgr>.GetInstance().descriptions[2] + (2 + lv).ToString() + "点";
                if (lv < Singleton<GameDateMgr>.GetInstance().maxSkillLv)
                    Next.text = (2 + lv).ToString() + "点-->" + (3 + lv).ToString() + "点";
                break;
            case 4:
                Des.text = Singleton<GameDateMgr>.GetInstance().descriptions[3] + (2 + lv).ToString() + "秒";
                if (lv < Singleton<GameDateMgr>.GetInstance().maxSkillLv)
                    Next.text = (2 + lv).ToString() + "秒-->" + (3 + lv).ToString() + "秒";
                break;
            case 5:
                Des.text = Singleton<GameDateMgr>.GetInstance().descriptions[4] + lv.ToString() + "个";
                if (lv < Singleton<GameDateMgr>.GetInstance().maxSkillLv)
                    Next.text = lv.ToString() + "个-->" + (1 + lv).ToString() + "个";
                break;
        }
    }
    /// <summary>
    /// Escape returns to the start menu while this component is active, and ShowStartManu then
    /// hides this panel.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<UIManager>.GetInstance().ShowStartManu();
        }
    }

}
