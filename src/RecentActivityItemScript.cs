/*
 * Binds one row of the recent-activity list to its UI skin and fills it from a single reward
 * record. SetMonoSkin stores this object in the skin's bindData and caches the child widgets, so
 * GetByComponent returns the same instance for that GameObject later. SetData hides the row, maps
 * the record's reward type to a localization key, writes the time, name and title, lays out one
 * award icon per bonus, resizes the row, then shows it. Award icons are cloned from a template
 * once per slot index and reused across records.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using System.Collections.Generic;

public class RecentActivityItemScript
{
    #region member variables
    public MonoSkin monoSkin;
    public GameObject gameObject;
    public Transform transform;

    public RectTransform Transform_Item;
    public TextMeshProUGUI Text_Time;
    public TextMeshProUGUI Text_Name;
    public TextMeshProUGUI Text_Title;
    public GameObject Rect_AwardItem;
    public GameObject Rect_AwardContent;

    private msg.DRewardRecord m_DRewardRecord;
    /// <summary>
    /// Award slots keyed by their position in the reward list; a slot made for one record is
    /// refilled for the same position in later records, and the cache is only cleared when the skin
    /// is destroyed.
    /// </summary>
    private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();

    /// <summary>
    /// Localization keys indexed by reward type minus one, so inserting or reordering entries
    /// changes the text shown for every later reward type.
    /// </summary>
    private string[] RewardTypeString = new string[]
    {
        "setting_reward_show_panel_titan_reward_desc", //	泰坦机甲赛季奖励
        "setting_reward_show_panel_reward_desc_002", // 世界任务
        "setting_reward_show_panel_reward_desc_001", // 联盟任务
        "setting_reward_show_panel_reward_desc_003", // 师门任务
        "setting_reward_show_panel_reward_desc_004", // 盟战赛季奖励
        "setting_reward_show_panel_reward_desc_006", // 联盟战（引用(framework.intl)defeated_panel_btn_001）
        "setting_reward_show_panel_reward_desc_005", // 塔防赛季奖励
        "defeated_panel_btn_001", // 战力挑战
        "setting_reward_show_panel_reward_desc_007", // T台赛季奖励
        "summon_artifact_name_001", // 召唤礼包
        "setting_reward_show_panel_reward_desc_008", // 神话BOSS赛季奖励
        "recent_activity_source_receivedpvpeventrewards",  // 领取竞技场补偿
        "setting_reward_show_mythic_titan_reward_desc",   // 神话泰坦赛季奖励
        "Ranking_list_Recent_tips",                       // 显示值就是策划填的
        "balance_match_recent_activity_source_receivedpvpeventrewards",         // 被动竞技场补偿
        "raids_balance_match_bonus_points_title",       // 荣耀竞技场
        "new_setting_reward_show_panel_reward_desc_008",  // 神话boss战
        "quests_month_Recent_tips",                       // 月度任务
        "championship_text_recent_reward_global",       // 跨服联赛赛季奖励
        "championship_text_recent_reward_points",       // 跨服联赛积分奖励
        "alliance_activities_titile3",       // 联盟活动促进人口增长奖励
        "alliance_activities_titile1",      // 联盟经济活动奖励
        "alliance_activities_titile2",      // 联盟军力活动奖励 (策划填的值)
        "new_battlepass_reward1",       // Nexus Prime Season Rewards（策划填的值）
        "new_battlepass_reward2",       // 超凡奇点赛季奖励（策划填的值）
        "infinite_tower_UI_023",        // "无尽之塔赛季奖励"
        "hero_exchange_title",          // 将领转换奖励
        "quest_mission_name_052",   // 兰德尔予命名
        "WildQuest26",      // 周年庆破产任务奖励
        "WildQuest25",   // 周年庆回炉再造任务
        "anniversary_quest_recent_reward_title",   // 周年庆累计充值任务累计奖励
        "summon_gems_recent_reward_title",   // 周年庆珠宝累计奖励
    };
    #endregion

    #region unity function

    #endregion

    #region init & close

    public RecentActivityItemScript()
    {
    }

    /// <summary>
    /// Binds only when the GameObject carries a MonoSkin; otherwise every widget field stays null.
    /// </summary>
    public RecentActivityItemScript(GameObject go)
    {
        MonoSkin monoSkin = go.GetComponent<MonoSkin>();
        if (monoSkin != null)
        {
            SetMonoSkin(monoSkin);
        }
    }

    public RecentActivityItemScript(MonoSkin monoSkin)
    {
        SetMonoSkin(monoSkin);
    }

    public void SetMonoSkin(MonoSkin monoSkin)
    {
        // Storing this in bindData is what lets GetByComponent hand back this same instance when
        // the row's GameObject is reused.
        monoSkin.bindData = this;
        this.monoSkin = monoSkin;
        this.gameObject = monoSkin.gameObject;
        this.transform = monoSkin.transform;

        Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
        Text_Time = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Time");
        Text_Name = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Name");
        Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
        Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
        Rect_AwardItem = monoSkin.GetGameObject("Rect_AwardItem");

        AfterSetMonoSkin();
    }

    // 设置皮肤数据成功以后调用
    public void AfterSetMonoSkin()
    {
        monoSkin.OnDestoryEvent += OnDestroy;
    }
    #endregion

    #region static function

    // 通过挂组件获取ItemComponent
    public static RecentActivityItemScript GetByComponent(GameObject go)
    {
        MonoSkin monoSkin = go.GetComponent<MonoSkin>();
        // Reuses the instance already bound to the skin, so a recycled list item keeps its cached
        // award slots; a skin bound to some other type gets a new instance, which replaces its
        // bindData.
        if (monoSkin != null && monoSkin.bindData is RecentActivityItemScript)
        {
            return monoSkin.bindData as RecentActivityItemScript;
        }

        return new RecentActivityItemScript(monoSkin);
    }
    #endregion

    #region event function
    private void OnDestroy()
    {
        m_AwardItemScriptDict.Clear();
    }

    #endregion

    #region private function

    public void SetData(msg.DRewardRecord rewardRecord)
    {
        // Hiding first lets UpdateView make Show its last step, so a null record also leaves the
        // row hidden.
        Hide();

        m_DRewardRecord = rewardRecord;
        UpdateView();
    }

    private void UpdateView()
    {
        Rect_AwardItem.SetActive(false);

        if (m_DRewardRecord != null)
        {
            string key = GetStringKeyByRewardType(m_DRewardRecord.rewardType);
            // An unknown reward type leaves the row hidden, so no earlier record's content is shown.
            if (!string.IsNullOrEmpty(key))
            {
                Text_Time.text = TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(m_DRewardRecord.rewardTime));
                Text_Name.text = LanguageManager.Instance.GetLanguageText(key);
                Text_Title.text = string.Format("<color=#adff31>{0}</color>", LanguageManager.Instance.GetLanguageText("setting_reward_show_panel_gained_txt"));

                // A null or empty reward list still goes through SetAwardItems with an empty list,
                // so old icons are hidden and the row drops to its base height.
                if (m_DRewardRecord.rewards != null && m_DRewardRecord.rewards.Count > 0)
                {
                    SetAwardItems(m_DRewardRecord.rewards);
                }
                else
                {
                    SetAwardItems(new List<msg.DBonus>());
                }

                Show();
            }
        }
    }

    private string GetStringKeyByRewardType(int rewardType)
    {
        // Example: rewardType 3 reads index 2; a rewardType of 0, a negative one or one past the
        // array's end gives an empty key.
        int index = rewardType - 1;
        if (index < 0 || index >= RewardTypeString.Length)
        {
            return string.Empty;
        }

        return RewardTypeString[index];
    }

    private void SetAwardItems(List<msg.DBonus> rewards)
    {
        // Hides every cached slot first, so a record with fewer rewards than the previous one
        // leaves none of the earlier icons showing.
        foreach (var itemScript in m_AwardItemScriptDict.Values)
        {
            itemScript.Hide();
        }

        for (int i = 0; i < rewards.Count; i++)
        {
            SetAwardItems(i, Rect_AwardContent, rewards[i], 0.55f);
        }

        // Rewards are grouped ten to a line, and each line after the first adds 120 + 18 to a base
        // height of 290. Example: 25 rewards gives ceil(2.5) = 3, so 290 + 2 × 138 = 566; zero
        // rewards gives 0, clamped to 1, so 290.
        int step = (int)System.Math.Ceiling(rewards.Count / 10f);
        step = step <= 1 ? 1 : step;
        float height = 290;
        if(step > 1)
        {
            height += (step - 1) * (120 + 18);
        }
        
        Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, height);
    }

    private void SetAwardItems(int index, GameObject content, msg.DBonus bonus, float scale)
    {
        CreateAwardItem(index, content, bonus.type, bonus.amountType, bonus.amount, scale);
        // The container is only activated here, so an empty reward list leaves its active state
        // unchanged.
        content.SetActive(true);
    }

    private void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
    {
        // Unity runs a coroutine synchronously up to its first yield, so the slot is created and
        // filled before this returns; only the end-of-frame wait is deferred.
        AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
    }

    private IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
    {
        AwardItemScript1 itemScript = null;

        // A missing slot is cloned from Rect_AwardItem under the content container and cached
        // under the same index.
        if (m_AwardItemScriptDict.ContainsKey(index))
        {
            itemScript = m_AwardItemScriptDict[index];
        }
        else
        {
            GameObject goItem = UGUIHelper.AddChild(content, Rect_AwardItem, true);
            itemScript = goItem.GetComponent<AwardItemScript1>();

            m_AwardItemScriptDict.Add(index, itemScript);
        }

        itemScript.SetItemData(type, itemId, itemNum, scale, 1);

        yield return new WaitForEndOfFrame();
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #endregion
}
