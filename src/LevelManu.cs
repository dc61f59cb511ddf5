/*
 * Level-select panel: ten level slots per page, a row of three page buttons, and Up and Down
 * buttons that step through groups of three pages. Page state lives in GameDateMgr. PageNum picks
 * which ten levels fill the slots, nextpage picks which three page numbers the page buttons show,
 * and mostNextPage caps nextpage. A level stays locked until the level before it has a nonzero
 * GetStarList entry; the level id is (PageNum - 1) * 10 + slot. Init must run before Show, because
 * ResetUI reads the slot transforms that Init stores in item.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogical;

public class LevelManu:   UIBase {
	static Dictionary<string, int> dic;
    /// <summary>
    /// Slot transforms list/1 to list/10, stored at indexes 0 to 9 by Init and read by ResetUI.
    /// </summary>
    private Transform []item = new Transform[10];

    public void Init() {
        // A handler is added only when the object has no UIEventListener yet. UIEventListener.Get
        // adds that component on first use, so calling Init again does not stack duplicate Click
        // handlers.
        if (transform.FindChild("Up").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Up").gameObject).onClick += Click;
        }
        if (transform.FindChild("Down").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Down").gameObject).onClick += Click;
        }
        if (transform.FindChild("Page/Page1").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Page/Page1").gameObject).onClick += Click;
        }
        if (transform.FindChild("Page/Page2").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Page/Page2").gameObject).onClick += Click;
        }
        if (transform.FindChild("Page/Page3").GetComponent<UIEventListener>() == null)
        {
            UIEventListener.Get(transform.FindChild("Page/Page3").gameObject).onClick += Click;
        }
        // Slots are named 1 to 10, and Click parses that name as the slot number.
        for (int i = 1; i <= 10; i++)
        {
            if (transform.FindChild("list/" + i).GetComponent<UIEventListener>() == null)
            {
                UIEventListener.Get(transform.FindChild("list/" + i).gameObject).onClick += Click;
            }
        }
        for (int i = 0; i < 10; i++)
        {
            item[i]= transform.FindChild("list/" + (i + 1));
            
        }
    }
    public void Show()
    {
        // Show always opens on page 1. nextpage is left as it was, so the page buttons keep the
        // group of three shown last.
        Singleton<GameDateMgr>.GetInstance().PageNum=1;
        ResetUI();
        SetPageNum();
        base.Show();
    }
    void Update()
    {
        // Escape hides this panel and returns to the start menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            gameObject.SetActive(false);
            Singleton<UIManager>.GetInstance().ShowStartManu();
        }
    }
    /// <summary>
    /// Dispatches on the clicked object's name: Up, Down, a Page button, or otherwise a numeric
    /// slot name.
    /// </summary>
    public void Click(GameObject go)
    {
        if (go.name.Equals("Up"))
        {
            // Up stops at group 1 and Down stops at mostNextPage. Each step only relabels the page
            // buttons through SetPageNum; PageNum and the slots stay unchanged.
            if( Singleton<GameDateMgr>.GetInstance().nextpage==1)
            {
                return;
            }
            Singleton<GameDateMgr>.GetInstance().nextpage-- ;
            SetPageNum();
        }
        else if (go.name.Equals("Down"))
        {
            if (Singleton<GameDateMgr>.GetInstance().nextpage == Singleton<GameDateMgr>.GetInstance().mostNextPage)
            {
                return;
            }
            Singleton<GameDateMgr>.GetInstance().nextpage++;
            SetPageNum();
        }
        else if (go.name.Contains("Page"))
        {
            // The page number is the digit after "Page" plus 3 for each earlier group. Example:
            // Page2 with nextpage 3 gives 2 + 3 * 2 = 8.
            int i = int.Parse (go.name.Remove(0, 4))+ 3 * (Singleton<GameDateMgr>.GetInstance ().nextpage - 1);
            // A page opens if it is page 1 or if the last level of the previous page, id (i - 1) *
            // 10, has stars. For example, page 8 checks level 70. Otherwise the hint label is
            // flashed.
            if (i == 1 || Singleton<GameDateMgr>.GetInstance().GetStarList((i- 1) * 10)  != "0" )
            {
                Singleton<GameDateMgr>.GetInstance().PageNum = i;
                ResetUI();
            }
            else
            {
                TweenLabelAlpha(transform.FindChild("Label"), "需要通关前置关卡");
            }
        }
        else
        {
            // Level 1 skips the unlock checks. Every other level needs stars on the level just
            // before it.
            if (int.Parse(go.name) + (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10 != 1)
            {
                if (Singleton<GameDateMgr>.GetInstance().GetStarList(int.Parse(go.name) + (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10 - 1) == "0")
                {
                    TweenLabelAlpha(transform.FindChild("Label"), "需通关前置关卡");
                    return;
                }//当前关卡是金币关卡
                else if (int.Parse(go.name) % 5 == 0 && Singleton<GameDateMgr>.GetInstance().GetStarList(int.Parse(go.name) + (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10) != "0")
                {
                    // Reached for slots 5 and 10 when that level already has stars, so such a
                    // level cannot be entered again once cleared.
                    TweenLabelAlpha(transform.FindChild("Label"), "金币关卡不能重复进入");
                    return;
                }
                else if (Singleton<GameDateMgr>.GetInstance().GetEnergy() >= 5)
                {
                    // Entering costs a flat 5 energy. gameMode is cleared, the level id is stored,
                    // PlayMedia runs, and then the energy is cut. With less than 5 energy, only a
                    // message is shown.
                    Singleton<GameDateMgr>.GetInstance().gameMode = false;
                    // nowClickLevel stores the level id: the slot number plus the page's offset.
                    Singleton<GameDateMgr>.GetInstance().nowClickLevel = int.Parse(go.name) + (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10;
                    Singleton<UIManager>.GetInstance().PlayMedia();
                    Singleton<GameDateMgr>.GetInstance().CutEnergy(5);
                }
                else
                {
                    TweenLabelAlpha(transform.FindChild("Label"), "体力不足");
                    return;
                }
            }
            else if (Singleton<GameDateMgr>.GetInstance().GetEnergy() >= 5)
            {
                // Level 1 follows the same entry steps and the same 5-energy requirement, without
                // the unlock checks.
                Singleton<GameDateMgr>.GetInstance().gameMode = false;
                Singleton<GameDateMgr>.GetInstance().nowClickLevel = int.Parse(go.name) + (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10;
                Singleton<UIManager>.GetInstance().PlayMedia();
                Singleton<GameDateMgr>.GetInstance().CutEnergy(5);
            }
            else
            {
                TweenLabelAlpha(transform.FindChild("Label"), "体力不足");
                return;
            }
        }
    }
    /// <summary>
    /// Sets the text and restarts the label's TweenAlpha from its beginning. One second later,
    /// SetLabelAlpha forces the alpha to 0.
    /// </summary>
    public void TweenLabelAlpha(Transform t,string s)
    {
        t.GetComponent<UILabel>().text = s;
        t.GetComponent<TweenAlpha>().ResetToBeginning();
        t.GetComponent<TweenAlpha>().PlayForward();
        StartCoroutine(SetLabelAlpha(1.0f));
    }
    public System.Collections.IEnumerator SetLabelAlpha(float t)
    {
        yield return new WaitForSeconds(t);
        // This looks up this panel's Label again instead of using the transform passed to
        // TweenLabelAlpha.
        transform.FindChild("Label").GetComponent<UILabel>().alpha=0;
    }
    public void SetPageNum()
    {
        int i = Singleton<GameDateMgr>.GetInstance().nextpage;
        // Group i labels pages 3i-2, 3i-1 and 3i. For example, nextpage 2 shows 4, 5 and 6.
        int j = (i - 1) * 3 + 1;
        transform.FindChild("Page/Page1").GetComponent<UILabel>().text = j.ToString();
        // Page 1 is never locked. Any other page is locked while level (j - 1) * 10 has no stars;
        // for example, page 4 checks level 30.
        if (j != 1 )
        {
            if (Singleton<GameDateMgr>.GetInstance().GetStarList((j- 1) * 10) == "0")
            {
                transform.FindChild("Page/Page1/lock").gameObject.SetActive(true);
            }
            else
            {
                transform.FindChild("Page/Page1/lock").gameObject.SetActive(false);
            }
        }
        else
        {
            transform.FindChild("Page/Page1/lock").gameObject.SetActive(false);
        }
        j = (i - 1) * 3 + 2;
        transform.FindChild("Page/Page2").GetComponent<UILabel>().text = j.ToString();
        // Page2 and Page3 are always numbered 2 or higher, so they have no page-1 exception.
        if (Singleton<GameDateMgr>.GetInstance().GetStarList((j- 1) * 10) == "0")
        {
            transform.FindChild("Page/Page2/lock").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("Page/Page2/lock").gameObject.SetActive(false);
        }
        j = (i - 1) * 3 + 3;
        transform.FindChild("Page/Page3").GetComponent<UILabel>().text = j.ToString();
        if (Singleton<GameDateMgr>.GetInstance().GetStarList((j- 1) * 10) == "0")
        {
            transform.FindChild("Page/Page3/lock").gameObject.SetActive(true);
        }
        else
        {
            transform.FindChild("Page/Page3/lock").gameObject.SetActive(false);
        }
    }
    public void ResetUI()
    {
        // Slot i shows level (PageNum - 1) * 10 + i + 1. For example, PageNum 3 shows levels 21 to
        // 30.
        for(int i=0;i<10;i++)
        {
            SetItem(item[i], (Singleton<GameDateMgr>.GetInstance().PageNum - 1) * 10 + i + 1);
        }
    }
    public void SetItem(Transform item,int id)
    {
        // Reads the level's row from the level CSV. A null result hides the slot, so a page past
        // the last level shows fewer than ten slots.
        LevelMoudleData data =(LevelMoudleData) Singleton<common.fileMgr> .GetInstance().GetData(id, common.CsvType.CSV_TYPE_LEVEL);
        if (data != null)
        {
            item.gameObject.SetActive(true);
            // Shows the level's time in seconds, its energy need, and its reward3 gold, which
            // ResultUI pays for three stars.
            item.transform.FindChild("Time").GetComponent<UILabel>().text=data.time.ToString()+"s";
            item.transform.FindChild("Power").GetComponent<UILabel>().text = "x"+ data.need.ToString();
            item.transform.FindChild("Gold").GetComponent<UILabel>().text = "x"+data.reward3.ToString();
            // A star entry of 0 to 3 lights that many stars, using sprite sing for lit and sing2
            // for unlit. Any other value only logs an error and leaves the sprites and lock
            // unchanged.
            switch (Singleton<GameDateMgr>.GetInstance().GetStarList(id))
            {
                case "0":
                    {
                        item.transform.FindChild("star1").GetComponent<UISprite>().spriteName = "sing2";
                        item.transform.FindChild("star2").GetComponent<UISprite>().spriteName = "sing2";
                        item.transform.FindChild("star3").GetComponent<UISprite>().spriteName = "sing2";
                        // With zero stars, the slot is locked unless it is the first on its page
                        // (id % 10 == 1) or the previous level has stars. For example, level 11 is
                        // never locked here.
                        if (id % 10 != 1 && Singleton<GameDateMgr>.GetInstance().GetStarList(id - 1) == "0")
                        {
                            item.FindChild("lock").gameObject.SetActive(true);
                        }
                        else
                        {
                            item.FindChild("lock").gameObject.SetActive(false);
                        }
                    }
                    break;
                case "1":
                    {
                        item.transform.FindChild("star1").GetComponent<UISprite>().spriteName = "sing";
                        item.transform.FindChild("star2").GetComponent<UISprite>().spriteName = "sing2";
                        item.transform.FindChild("star3").GetComponent<UISprite>().spriteName = "sing2";
                        item.FindChild("lock").gameObject.SetActive(false);
                    }
                    break;
                case "2":
                    {
                        item.transform.FindChild("star1").GetComponent<UISprite>().spriteName = "sing";
                        item.transform.FindChild("star2").GetComponent<UISprite>().spriteName = "sing";
                        item.transform.FindChild("star3").GetComponent<UISprite>().spriteName = "sing2";
                        item.FindChild("lock").gameObject.SetActive(false);
                    }
                    break;
                case "3":
                    {
                        item.transform.FindChild("star1").GetComponent<UISprite>().spriteName = "sing";
                        item.transform.FindChild("star2").GetComponent<UISprite>().spriteName = "sing";
                        item.transform.FindChild("star3").GetComponent<UISprite>().spriteName = "sing";
                        item.FindChild("lock").gameObject.SetActive(false);
                    }
                    break;
                default:
                    {
                        Debug.LogError("id-1,velue error");
                    }
                     break;
            }
        }
        else
            item.gameObject.SetActive(false);

    }
}
