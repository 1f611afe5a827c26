/*
 * Shows the rewards from a championship box or from the global reward. On open it reads a Param
 * from Data, sets the title by reward source, moves bonuses of type 5 to the front and starts
 * BoxRewardScript's content coroutine. A full-screen effect button cuts the reveal short by
 * stopping coroutines and handing the same drop info back to BoxRewardScript. Close and Ok both
 * just hide the window.
 */
using System;
using System.Collections.Generic;
using msg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Window_ChampionShipBoxGetRewardScript : UIWindow
{
    public struct Param
    {
        //是否来源盒子奖励还是总奖励
        public FromRewardType FromRewardType;
        //发送请求获得的一堆奖励
        public DDropInfo DDropInfo;

        public string TitleText;
        public string SubTitleText;
        public Action Ok;
    }

    private GameButton GameButton_Close;

    private GameButton GameButton_Ok;

    private GameButton GameButton_EffectBg;

    private GameObject Rect_Rewards;

    private GameObject Rect_RewardsContent;

    private RectTransform Rect_RewardsContentRect;

    private ScrollViewLoop Scroll_Rewards;

    private GameObject TroopItem;

    private GameObject HeroItem;

    private GameObject MatetialItem;

    private GameObject TokenItem;

    private GridLayoutGroup ContentGrid;

    private TextMeshProUGUI titleText;
    private TextMeshProUGUI subTitleText;

    private DG.Tweening.Sequence mScoreSequence;

    private DDropInfo dropInfo;
    private FromRewardType fromRewardType;

    protected override void OnClose()
    {
        base.OnClose();
        Dispose();
    }

    protected override void OnData()
    {
        base.OnData();
    }

    protected override void OnDispose()
    {
        base.OnDispose();
    }

    /// <summary>
    /// Caches controls once; OnOpen relies on Rect_Rewards, titleText and GameButton_EffectBg found
    /// here.
    /// </summary>
    protected override void OnInit()
    {
        base.OnInit();
        Effect = new ScaleBackEffect();
        GameButton_Close = FindChildComponent<GameButton>($"Rect_Top/GameButton_Close");
        GameButton_Close.AddListener(OnClickButtonClose);
        GameButton_Ok = FindChildComponent<GameButton>($"GameButton_Ok");
        GameButton_Ok.AddListener(OnClickButtonOk);
        Rect_Rewards = FindChild($"Rect_Rewards");
        rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
        Rect_RewardsContent = FindChild($"Content", Rect_Rewards);
        Rect_RewardsContentRect = Rect_RewardsContent.GetComponent<RectTransform>();
        Scroll_Rewards = Rect_Rewards.GetComponent<ScrollViewLoop>();
        titleText = FindChildComponent<TextMeshProUGUI>($"Rect_Top/Text_Title");
        subTitleText = FindChildComponent<TextMeshProUGUI>($"Rect_Top/Text");
        TroopItem = FindChild($"TroopItem", Rect_Rewards);
        HeroItem = FindChild($"HeroItem", Rect_Rewards);
        MatetialItem = FindChild($"MatetialItem", Rect_Rewards);
        TokenItem = FindChild($"TokenItem", Rect_Rewards);
        ContentGrid = Rect_RewardsContent.GetComponent<GridLayoutGroup>();

        GameButton_EffectBg = FindChildComponent<GameButton>($"GameButton_EffectBg");
        GameButton_EffectBg.AddListener(OnClickButtonEffectBg);

        mScoreSequence = DOTween.Sequence();
        mScoreSequence.SetAutoKill(false);
    }

    BoxRewardScript rewardScript;
    protected override void OnOpen()
    {
        base.OnOpen();
        SoundManager.Instance.PlaySound(2003);
        // Fetched again on every open so the null check below sees the component currently on
        // Rect_Rewards.
        rewardScript = Rect_Rewards.GetComponent<BoxRewardScript>();
        // Data that is not a Param hides the window at once.
        if (this.Data is Param)
        {
            dropInfo = ((Param)Data).DDropInfo;
            fromRewardType = ((Param)Data).FromRewardType;
            // FromRewardType values other than these two leave the title text as it was.
            if (fromRewardType == FromRewardType.FromBoxReward)
            {
                titleText.text = LanguageManager.Instance.GetLanguageText("championship_text_recent_reward_points");
            }
            else if (fromRewardType == FromRewardType.FromGlobalReward)
            {
                titleText.text = LanguageManager.Instance.GetLanguageText("championship_text_recent_reward_global");
            }
            // Re-shown on each open because OnClickButtonEffectBg hides it.
            GameButton_EffectBg.gameObject.SetActive(true);
            if (rewardScript == null || dropInfo == null)
            {
                WindowManager.HideWindow(Hot_Project.HotWindowType.Window_ChampionShipBoxGetReward);
                return;
            }
            // Replaces dropInfo.bonus with the reordered list before dropInfo is handed to the
            // coroutine.
            dropInfo.bonus = GetBonusList();
            this.StartCoroutine(rewardScript.RefreshAllContent(dropInfo));
        }
        else
        {
            WindowManager.HideWindow(Hot_Project.HotWindowType.Window_ChampionShipBoxGetReward);
        }
        // Runs on every path except the early return for a null rewardScript or dropInfo.
        GameButton_Ok.SetMusicIndex(1);
    }

    /// <summary>
    /// Stable partition: type 5 entries first, then the rest, each group keeping its original
    /// order; types [2, 5, 1, 5] give [5, 5, 2, 1]. Needs dropInfo and its bonus list set.
    /// </summary>
    List<DBonus> GetBonusList()
    {
        List<DBonus> list = new List<DBonus>();
        for (int i = 0; i < dropInfo.bonus.Count; i++)
        {
            if (dropInfo.bonus[i].type == 5)
            {
                list.Add(dropInfo.bonus[i]);
            }
        }
        for (int i = 0; i < dropInfo.bonus.Count; i++)
        {
            if (dropInfo.bonus[i].type != 5)
            {
                list.Add(dropInfo.bonus[i]);
            }
        }
        return list;
    }

    protected override void OnPrepare()
    {
        base.OnPrepare();
    }

    void OnClickButtonClose(object obj)
    {
        WindowManager.HideWindow(Hot_Project.HotWindowType.Window_ChampionShipBoxGetReward);
    }

    void OnClickButtonOk(object obj)
    {
        WindowManager.HideWindow(Hot_Project.HotWindowType.Window_ChampionShipBoxGetReward);
    }

    /// <summary>
    /// Hides itself so it acts once per open, calls StopAllCoroutine, then passes the same dropInfo
    /// to rewardScript when both exist.
    /// </summary>
    void OnClickButtonEffectBg(object obj)
    {
        GameButton_EffectBg.gameObject.SetActive(false);
        StopAllCoroutine();
        if(dropInfo!=null && rewardScript != null)
        {
            rewardScript.OnClickButtonEffectBg(dropInfo);
        }
    }
}
