/*
 * Shows the rewards of a gem summon in a looping scroll list, then closes back to the summon info
 * window. OnInit binds the child components and the confirm button, and OnData fetches the bonus
 * list from SummonGemsModel. OnOpen sizes the scroll view from that list, creates up to six item
 * copies and ties the confirm button to three guide steps. UpdateHeroItemInfo fills each slot.
 * Confirming runs OnBack, which notifies the model, hides Window_SummonGemsShow, closes this
 * window and then either advances the guide or opens the info window.
 */
using Hot_Project;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

//召唤之宝结果展示界面
public class Window_SummonGemsShowList : UIWindow
{
    GameButton GameButton_Confirm;
    bool isInit = false;
    int totalLen;
    ScrollViewLoop ScrollViewLoop;
    SummonHeroItemScript BuildTrainHeroItemScript;

    TextMeshProUGUI title_text;
    List<HotMsg.DBonus> bonusList;
    protected override void OnInit()
    {
        base.OnInit();
        this.GameButton_Confirm = base.FindChildComponent<GameButton>("GameButton_Confirm");
        this.title_text = FindChildComponent<TextMeshProUGUI>("Content/Rect_Top/Text_Title");
        this.ScrollViewLoop = base.FindChildComponent<ScrollViewLoop>("Content/ScrollViewLoop", null);
        // The Item child is the template that OnOpen hides and copies into the scroll content.
        this.BuildTrainHeroItemScript = FindChildComponent<SummonHeroItemScript>("Content/ScrollViewLoop/Item");

        this.GameButton_Confirm.AddListener((obj) =>
        {
            OnBack();
        }, null);
    }

    protected override void OnData()
    {
        base.OnData();
        // OnOpen reads this list's Count, so it depends on OnData having filled the list first.
        bonusList = Hot_Project.HotSingleton<SummonGemsModel>.Instance.GetBonusList();
    }

    protected override void OnOpen()
    {
        base.OnOpen();

        title_text.text = LanguageManager.Instance.GetLanguageText("training_finished_claim_title_001");

        totalLen = bonusList.Count;

        // The template itself is hidden, so only its copies show in the list.
        BuildTrainHeroItemScript.Hide();

        ScrollViewLoop.LoopState = true;
        ScrollViewLoop.Spacing = 5;
        ScrollViewLoop.ChildSize = new Vector2(300, 710);
        this.ScrollViewLoop.MaxCount = totalLen;
        // At most six item objects are prepared, however many bonuses exist: 10 bonuses give 6,
        // and 3 give 3. Children already under content are kept, and only the missing ones up to
        // that count are added.
        int activageCount = 6 > totalLen ? totalLen : 6;
        for (int i = 0; i < activageCount; i++)
        {
            if (i >= ScrollViewLoop.content.childCount)
            {
                UGUIHelper.AddChild(ScrollViewLoop.content.gameObject, BuildTrainHeroItemScript.gameObject);
            }
            else
            {
                var tmp = ScrollViewLoop.content.GetChild(i).gameObject;
            }
        }

        // The update callback is assigned before InitScrollView is called.
        ScrollViewLoop.OnUpdateItem = this.UpdateHeroItemInfo;
        ScrollViewLoop.InitScrollView(0, true, false);

        Hot_Project.HotSingleton<SummonGemsModel>.Instance.SendCSGemSummonInit();

        Singleton<GuideManager>.Instance.Add(120005, GameButton_Confirm.GetComponent<RectTransform>());
        Singleton<GuideManager>.Instance.Add(160005, GameButton_Confirm.GetComponent<RectTransform>());
        Singleton<GuideManager>.Instance.Add(1051005, GameButton_Confirm.GetComponent<RectTransform>());
    }

    private void UpdateHeroItemInfo(int index, GameObject item)
    {
        // Slots past the end of the bonus list are hidden instead of filled.
        if (index >= totalLen)
        {
            item.SetActive(false);
            return;
        }
        else
        {
            item.SetActive(true);
        }
        var script = item.GetComponent<SummonHeroItemScript>();
        // Bonus type 2 is shown as an item looked up by amountType, with amount as its count; any
        // other type is shown as the hero whose id is amountType. If the item config lookup fails,
        // the slot keeps whatever it showed before.
        if (bonusList[index].type == 2)
        {
            bool isDrop = bonusList[index].type == 4;
            if (ConfItem.GetConfig(bonusList[index].amountType, out ConfItem confItem))
            {
                int count = bonusList[index].amount;
                script.SetItemData(confItem, count, isDrop);
            }
        }
        else
        {
            if (script != null)
            {
                ConfHero hero = ConfHero.Get(bonusList[index].amountType);
                script.SetData(hero);
            }
        }
    }
    public override void OnBack()
    {
        base.OnBack();
        // The model receives the same request that OnOpen sent, this time as the window is left.
        HotSingleton<SummonGemsModel>.Instance.SendCSGemSummonInit();
        WindowManager.HideWindow(HotWindowType.Window_SummonGemsShow);
        OnClose();
        // While a guide is running, the guide advances and UIFaceManager is shown instead of the
        // info window being reopened.
        if(Singleton<GuideManager>.Instance.IsGuide)
        {
            Singleton<GuideManager>.Instance.Next();
            UIFaceManager.Show();
            return;
        }
        //第二次打开展示ui
        WindowManager.ShowWindow(HotWindowType.Window_SummonGemsInfo);
    }


    protected override void OnClose()
    {
        base.OnClose();
        // These remove the three guide registrations made in OnOpen, so the button is no longer
        // tied to those steps after the window closes.
        Singleton<GuideManager>.Instance.Remove(120005);
        Singleton<GuideManager>.Instance.Remove(160005);
        Singleton<GuideManager>.Instance.Remove(1051005);
        // After this, the cleared fields stay null until OnInit assigns them again.
        GameButton_Confirm = null;
        ScrollViewLoop = null;
        BuildTrainHeroItemScript = null;
        Dispose();
    }
}
