/*
 * Shows the results of a summon as a scrolling list of cards, then hands control back to the
 * harvest screen or to the running guide. OnInit looks up the child widgets once, and OnOpen fills
 * the list from SummonModel. OnOpen also sizes a looping scroll view whose UpdateHeroItemInfo
 * callback draws each card by index. Normal results come first, followed by any additional
 * results, and the count of normal results marks where the extra cards begin. OnBack and OnClose
 * undo the guide registrations and clear the widget references.
 */
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;

public class Window_SummonShowListHarvest : UIWindow
{
    private GameButton GameButton_Confirm;
    private bool isInit;
    private int totalLenNormal;
    private int totalLenExtra;
    private List<DBonus> SummonResultList;
    private ScrollViewLoop ScrollViewLoop;
    private SummonHeroItemScript BuildTrainHeroItemScript;
    private TextMeshProUGUI title_text;

    protected override void OnInit()
    {
        base.OnInit();
        GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
        title_text = FindChildComponent<TextMeshProUGUI>("Content/Rect_Top/Text_Title");
        ScrollViewLoop = FindChildComponent<ScrollViewLoop>("Content/ScrollViewLoop");
        BuildTrainHeroItemScript = FindChildComponent<SummonHeroItemScript>("Content/ScrollViewLoop/Item");
        // The confirm button is the only exit path wired here, and it runs the full OnBack
        // sequence.
        GameButton_Confirm.AddListener((x) => OnBack());
        totalLenNormal = 0;
        totalLenExtra = 0;
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        if (Singleton<SummonModel>.Instance.CurSummonType == SummonTypeEnum.ArtifactSummon)
        {
            title_text.text = LanguageManager.Instance.GetLanguageText("artifact_summon_finished_claim_title_001");
        }
        else
        {
            title_text.text = LanguageManager.Instance.GetLanguageText("training_finished_claim_title_001");
        }

        // This stores a reference to the model's own list rather than a copy, so the AddRange
        // below appends the additional results to SummonResultList inside SummonModel itself.
        SummonResultList = Singleton<SummonModel>.Instance.SummonResultList;
        // The count is read before the extras are appended, so it marks the first index that
        // belongs to an extra result.
        totalLenNormal = Singleton<SummonModel>.Instance.SummonResultList.Count;
        if (Singleton<SummonModel>.Instance.AdditionalSummonShowList != null && Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count > 0)
        {
            SummonResultList.AddRange(Singleton<SummonModel>.Instance.AdditionalSummonShowList);
            totalLenExtra = Singleton<SummonModel>.Instance.AdditionalSummonShowList.Count;
        }

        // The template item is hidden so that only the cloned copies show up in the list.
        BuildTrainHeroItemScript.Hide();
        ScrollViewLoop.LoopState = true;
        ScrollViewLoop.Spacing = 5;
        ScrollViewLoop.ChildSize = new Vector2(300, 710);
        ScrollViewLoop.MaxCount = totalLenNormal + totalLenExtra;
        
        // At most six item objects are created, and the scroll view recycles them. With 10 results
        // it builds 6 items, and with 3 results it builds 3.
        int loopCount = totalLenNormal + totalLenExtra >= 6 ? 6 : totalLenNormal + totalLenExtra;
        
        for (int i = 0; i < loopCount; i++)
        {
            // Children that already exist under content are reused, and a clone is added only when
            // content has fewer than i+1 children.
            if (i >= ScrollViewLoop.content.childCount)
                UGUIHelper.AddChild(ScrollViewLoop.content.gameObject, BuildTrainHeroItemScript.gameObject);
            else
                _ = ScrollViewLoop.content.GetChild(i).gameObject;
        }
        
        ScrollViewLoop.OnUpdateItem = UpdateHeroItemInfo;
        ScrollViewLoop.InitScrollView();
        Singleton<SummonModel>.Instance.RequestSummonInfo();
        Singleton<GuideManager>.Instance.Add(120005, GameButton_Confirm.GetComponent<RectTransform>());
        Singleton<GuideManager>.Instance.Add(160005, GameButton_Confirm.GetComponent<RectTransform>());
        Singleton<GuideManager>.Instance.Add(1051005, GameButton_Confirm.GetComponent<RectTransform>());
    }

    /// <summary>
    /// 刷新列表信息
    /// </summary>
    private void UpdateHeroItemInfo(int index, GameObject item)
    {
        // The looping view can ask for indices past the data, so those slots are hidden instead of
        // drawn.
        if (index >= totalLenNormal + totalLenExtra)
        {
            item.SetActive(false);
            return;
        }
        
        item.SetActive(true);
        SummonHeroItemScript script = item.GetComponent<SummonHeroItemScript>();
        // The result's type picks the config table, and amountType is used as the id in that
        // table.
        if (Singleton<SummonModel>.Instance.SummonResultList[index].type == (int)ItemType.ItemTypeSoldier)//城防
        {
            ConfTroops conf = ConfTroops.Get(Singleton<SummonModel>.Instance.SummonResultList[index].amountType);
            script.SetTroopData(conf);
        }
        else if (Singleton<SummonModel>.Instance.SummonResultList[index].type == (int)ItemType.ItemTypeArtifact)//宝物
        {
            if (script != null)
            {
                ConfArtifacts conf = ConfArtifacts.Get(Singleton<SummonModel>.Instance.SummonResultList[index].amountType);
                script.SetArtifactData(conf);
            }
        }
        else//英雄
        {
            if (script != null)
            {
                ConfHero conf = ConfHero.Get(Singleton<SummonModel>.Instance.SummonResultList[index].amountType);
                script.SetData(conf);
            }
        }
        // Indices from totalLenNormal onward are the appended extras. For example, with 10 normal
        // results and 2 extras, only indices 10 and 11 get the extra label.
        script.SetExtraSummonText(index >= totalLenNormal);
    }

    public override void OnBack()
    {
        base.OnBack();
        
        // Summon info is requested again before this window hides and closes.
        Singleton<SummonModel>.Instance.RequestSummonInfo();
        WindowManager.HideWindow(Hot_Project.HotWindowType.Window_SummonShowHarvest);
        OnClose();
        
        // While a guide is active, the guide advances and the main UI is shown; otherwise the
        // harvest window opens.
        if (Singleton<GuideManager>.Instance.IsGuide)
        {
            Singleton<GuideManager>.Instance.Next();
            UIFaceManager.Show();
        }
        else
        {
            WindowManager.ShowWindow(WindowID.WindowID_Harvest);
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        // These ids match the guide targets registered in OnOpen, so the button is no longer
        // referenced once the window closes.
        Singleton<GuideManager>.Instance.Remove(120005);
        Singleton<GuideManager>.Instance.Remove(160005);
        Singleton<GuideManager>.Instance.Remove(1051005);
        GameButton_Confirm = null;
        ScrollViewLoop = null;
        BuildTrainHeroItemScript = null;
        Dispose();
    }
}
