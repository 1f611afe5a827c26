/*
 * Fills one row of a reward list for an alliance GVE rank and sizes it in Unity UI. Binding a
 * MonoSkin looks up the row's child widgets by name, hooks the help button, and unhooks it when
 * the skin is destroyed. SetData hides the row and stores the row's level. It also stores the
 * alliance level and rank level read from the AllianceGveModel singleton, and then calls
 * UpdateView. UpdateView compares those levels to choose arrows, target grade and the stage and
 * energy figures. It then builds pooled award widgets from a drop config and grows the row height
 * by each extra row of five widgets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class AllianceGveAwardItemScript
    {
        /// <summary>
        /// The implicit bool operator tests this reference, so the wrapper counts as false once the
        /// Unity component has been destroyed.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// SetAwardItems rewrites only the height of this rect; the width is kept.
        /// </summary>
        public RectTransform Transform_Item;				//信息
        public GameButton GameButton_Help;				//点击显示奖励规则信息框
        public Image Image_Bg;							//品质背景，用以区分不同段位
        public TextMeshProUGUI Text_Title;						//条目标题
        public Image Image_Icon;						//阶级图标
        public TextMeshProUGUI Text_CurGrade;					//目前成员的阶级文字
        public TextMeshProUGUI Text_TargetGrade;				//结算后的阶级文字
        public Image Image_UpGrade;						//升级箭头图标
        public Image Image_DownGrade;					//降级箭头
        public TextMeshProUGUI Text_StageNum;					//条目图标右侧的关卡奖励文字
        public TextMeshProUGUI Text_EnergyNum;					//条目图标右侧的精力上限文字
        public GameObject EffectLight;					//光效图，用以标识目前所在阶级的条目
        public TextMeshProUGUI Text_RewardTitle;				//显示结算奖励文字
        /// <summary>
        /// Template for award widgets; it is deactivated and then cloned under Rect_AwardContent
        /// for each reward slot.
        /// </summary>
        public GameObject Rect_AwardItem;
        public GameObject Rect_AwardContent;


        /// <summary>
        /// 数据相关
        /// </summary>
        private ConfAllianceActivitiesRank m_RewardItemData;
        private int m_CurItemLevel; //条目所对应的阶级
        /// <summary>
        /// Matched against m_CurItemLevel to decide whether EffectLight highlights this row.
        /// </summary>
        private int m_CurRankLevel; //发奖时的阶级
        /// <summary>
        /// Matched against m_CurItemLevel to pick the no-arrow, down-arrow or up-arrow branch; it
        /// also drives the icon, current grade text and help tip.
        /// </summary>
        private int m_MyAliianceGveLevel; //联盟所对应的阶级
        /// <summary>
        /// Baseline value shown in the energy text, and the value the target level's max energy is
        /// subtracted from.
        /// </summary>
        private int m_CurMaxEnergy;
        /// <summary>
        /// Pool of award widgets keyed by their position in the list, so a refresh reuses widgets
        /// instead of cloning new ones.
        /// </summary>
        private Dictionary<int,AwardItemScript1>  m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();


        public AllianceGveAwardItemScript()
        {
        }

        /// <summary>
        /// If the object has no MonoSkin, every widget field stays null and no listener is added.
        /// </summary>
        public AllianceGveAwardItemScript(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public AllianceGveAwardItemScript(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Widget lookups must finish before AfterSetMonoSkin, because Start hooks the click
        /// listener on GameButton_Help.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing the wrapper on the skin lets GetByComponent return this same instance later
            // instead of building a second one.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
            GameButton_Help = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help");
            Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            Rect_AwardItem = monoSkin.GetGameObject("Rect_AwardItem");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            Image_Icon = monoSkin.GetComponentInMonoSkin<Image>("Image_Icon");
            Text_CurGrade = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_CurGrade");
            Text_TargetGrade = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_TargetGrade");
            Image_UpGrade = monoSkin.GetComponentInMonoSkin<Image>("Image_UpGrade");
            Image_DownGrade = monoSkin.GetComponentInMonoSkin<Image>("Image_DownGrade");
            Text_StageNum = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_StageNum");
            Text_EnergyNum = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_EnergyNum");
            EffectLight = monoSkin.GetGameObject("EffectLight");
            Text_RewardTitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_RewardTitle");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            this.Start();
            // Unhooks the listener and empties the widget pool when the skin is destroyed.
            monoSkin.OnDestoryEvent += this.OnDestroy;
        }

        public static AllianceGveAwardItemScript GetByComponent(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            // Reuses the instance already bound to the skin, so one skin gets one wrapper and one
            // set of listeners.
            if (monoSkin != null && monoSkin.bindData is AllianceGveAwardItemScript)
            {
                return monoSkin.bindData as AllianceGveAwardItemScript;
            }
            var compScript = new AllianceGveAwardItemScript(monoSkin);
            return compScript;
        }

        public static implicit operator bool(AllianceGveAwardItemScript value)
        {
            // Relies on Unity's object truth test, so a destroyed skin also makes the result
            // false.
            return value != null && value.monoSkin;
        }

		private void Start()
		{
			AddListener();
		}

        private void OnDestroy()
        {
            RemoveListener();
            // Only the references are dropped here; the cloned widget objects are not destroyed.
            this.m_AwardItemScriptDict.Clear();
        }

        void AddListener()
        {
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);
        }

        void RemoveListener()
        {
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
        }

        public void SetData(ConfAllianceActivitiesRank itemData, int curItemLevel, int maxEnergy)
        {
            // The row stays hidden until UpdateView reaches Show, so a null itemData leaves it
            // hidden.
            this.Hide();
            this.m_RewardItemData = itemData;
            this.m_CurItemLevel = curItemLevel;
            // Both levels are read from the model at call time; a later change in the model shows
            // up only on the next SetData.
            this.m_CurRankLevel = HotSingleton<AllianceGveModel>.Instance.CurGveRankLevel;
            this.m_MyAliianceGveLevel = HotSingleton<AllianceGveModel>.Instance._allianceGveInfo.GveLevel;
            this.m_CurMaxEnergy = maxEnergy;
            UpdateView();
        }

        void UpdateView()
        {
            // With no config, nothing is refreshed and the row keeps the hidden state set by
            // SetData.
            if (this.m_RewardItemData != null)
            {
                //获取条目标题文字
                Text_Title.text = LanguageManager.Instance.GetLanguageText(m_RewardItemData.rankName);

                // Exactly one branch runs, so the highlight is also cleared on rows reused from a
                // previous refresh.
                if(this.m_CurItemLevel == this.m_CurRankLevel)
                {
                    this.EffectLight.gameObject.SetActive(true);
                }
                else
                {
                    this.EffectLight.gameObject.SetActive(false);
                }

                //获取阶级图标
                ConfAllianceActivitiesRank CurGveRankRankInfo = ConfAllianceActivitiesRank.Get(this.m_MyAliianceGveLevel);
                // The icon comes from the alliance's own level, not from this row's level, so rows
                // filled from the same model state show the same icon.
                Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.ForceGveIcon, CurGveRankRankInfo.rankicon);

                //获取目前阶级文字
                Text_CurGrade.text = GetGveStageLevelName(m_MyAliianceGveLevel);

                if(this.m_MyAliianceGveLevel == m_CurItemLevel)
                {
                    //不显示升降级箭头
                    this.Image_UpGrade.gameObject.SetActive(false);
                    // When the alliance already sits at this row's level, no change is previewed,
                    // so the plain reward count and energy are shown.
                    this.Image_DownGrade.gameObject.SetActive(false);
                    //隐藏掉目标阶级文字信息
                    this.Text_TargetGrade.gameObject.SetActive(false);

                    //获取关卡奖励次数
                    this.Text_StageNum.text = string.Format("{0} : {1}", LanguageManager.Instance.GetLanguageText("alliance_activities_stage_reward_gear"), HotSingleton<AllianceGveModel>.Instance._GveStageRewards.Count);

                    //获取精力上限
                    this.Text_EnergyNum.text = string.Format("{0} : {1}", LanguageManager.Instance.GetLanguageText("alliance_activities_match_max"), m_CurMaxEnergy);
                }
                else if(this.m_MyAliianceGveLevel < m_CurItemLevel)
                {
                    //联盟的阶级比条目低，降级
                    //显示
                    this.Image_UpGrade.gameObject.SetActive(false);
                    // Down arrow when the alliance level is below the row's level, as the existing
                    // branch comment puts it.
                    this.Image_DownGrade.gameObject.SetActive(true);
                    //继续显示目标阶级文字
                    this.Text_TargetGrade.gameObject.SetActive(true);

                    //获取目标阶级文字
                    //目标等级始终是比目前等级高1
                    int targetStageLevel = m_MyAliianceGveLevel + 1;
                    // The target is always the alliance level plus one, whatever the row's level
                    // is; _GveStageRewardNumDic must hold both keys or the lookups throw.
                    this.Text_TargetGrade.text = GetGveStageLevelName(targetStageLevel);

                    //获取关卡奖励次数
                    int subStageRewardNum = Mathf.Abs(HotSingleton<AllianceGveModel>.Instance._GveStageRewardNumDic[targetStageLevel] - HotSingleton<AllianceGveModel>.Instance._GveStageRewardNumDic[m_MyAliianceGveLevel]);
                    // Example: if the counts for levels 2 and 3 are 5 and 8, the difference is 3,
                    // and with 10 stage rewards the text reads 10 and then a red -3. Mathf.Abs
                    // drops the sign, so the minus comes only from the branch.
                    string colorStr = string.Format("{0}<color=#ff0000>-{1}</color>", HotSingleton<AllianceGveModel>.Instance._GveStageRewards.Count, subStageRewardNum);
                    // The label is joined to the value with no separator, unlike the "label :
                    // value" form in the equal-level branch.
                    this.Text_StageNum.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_reward_gear") + colorStr;

                    //红色表示扣分
                    int subEnergy = Mathf.Abs(m_CurMaxEnergy - HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy(targetStageLevel));
                    // Example: current max 100 and 80 at the target level give a red -20. The
                    // value is the absolute gap, whichever side is larger.
                    string colorEnergyStr = string.Format("{0}<color=#ff0000>-{1}</color>", m_CurMaxEnergy, subEnergy);
                    Text_EnergyNum.text = LanguageManager.Instance.GetLanguageText("alliance_activities_match_max") + colorEnergyStr;
                }
                else if(this.m_MyAliianceGveLevel > m_CurItemLevel)
                {
                    //联盟的阶级比条目高，升级
                    //显示
                    this.Image_DownGrade.gameObject.SetActive(false);
                    // Up arrow when the alliance level is above the row's level.
                    this.Image_UpGrade.gameObject.SetActive(true);
                    //继续显示目标阶级文字
                    this.Text_TargetGrade.gameObject.SetActive(true);

                    //获取目标阶级文字
                    //目标等级始终是比目前等级低1
                    int targetStageLevel = m_MyAliianceGveLevel - 1;
                    // The target is always the alliance level minus one, so level 1 looks up key 0
                    // in the dictionaries below.
                    this.Text_TargetGrade.text = GetGveStageLevelName(targetStageLevel);

                    //获取关卡奖励次数
                    int addStageRewardNum = Mathf.Abs(HotSingleton<AllianceGveModel>.Instance._GveStageRewardNumDic[targetStageLevel] - HotSingleton<AllianceGveModel>.Instance._GveStageRewardNumDic[m_MyAliianceGveLevel]);
                    //绿色表示加分
                    string colorStr = string.Format("{0}<color=#51ff51>+{1}</color>", HotSingleton<AllianceGveModel>.Instance._GveStageRewards.Count, addStageRewardNum);
                    // Same Abs difference as in the other branch, but shown as a green plus after
                    // the current stage reward count.
                    this.Text_StageNum.text = LanguageManager.Instance.GetLanguageText("alliance_activities_stage_reward_gear") + colorStr;

                    //绿色表示加分
                    int addEnergy = Mathf.Abs(m_CurMaxEnergy - HotSingleton<AllianceGveModel>.Instance.GetGveMaxEnergy(targetStageLevel));
                    string colorEnergyStr = string.Format("{0}<color=#51ff51>+{1}</color>", m_CurMaxEnergy, addEnergy);
                    // Shows the current max energy followed by a green +gap to the target level's
                    // max energy.
                    Text_EnergyNum.text = LanguageManager.Instance.GetLanguageText("alliance_activities_match_max") + colorEnergyStr;
                }

                //获取奖励题头
                this.Text_RewardTitle.text = LanguageManager.Instance.GetLanguageText("alliance_activities_reward_display");

                int dropId = m_RewardItemData.rewardId;
                // Builds the reward widgets and resizes the row before it is made visible.
                this.SetAwardItems(dropId);

                // Reached only on a non-null config, after every text and widget is filled.
                this.Show();
            }
        }

        /// <summary>
        /// Maps levels 1 to 5 onto the rank name keys in reverse, so level 1 uses rank_name5 and
        /// level 5 uses rank_name1. Any other level gives an empty name.
        /// </summary>
        string GetGveStageLevelName(int GveStageLevel)
        {
            string curGveStageLevelName = "";
            if (GveStageLevel == 1)
            {
                curGveStageLevelName = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name5");
            }
            else if (GveStageLevel == 2)
            {
                curGveStageLevelName = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name4");
            }
            else if (GveStageLevel == 3)
            {
                curGveStageLevelName = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name3");
            }
            else if (GveStageLevel == 4)
            {
                curGveStageLevelName = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name2");
            }
            else if (GveStageLevel == 5)
            {
                curGveStageLevelName = LanguageManager.Instance.GetLanguageText("alliance_activities_task_rank_name1");
            }
            return curGveStageLevelName;
        }

        void SetAwardItems(int dropId)
        {
            int itemNum = 0;
            // Hides the template so it is never shown among its own clones.
            this.Rect_AwardItem.SetActive(false);

            SetAwardItems(this.Rect_AwardContent, dropId, 0.6f, out itemNum);

            // Five widgets per row. Example: 12 items give Ceiling(2.4) = 3 rows.
            int maxRows = (int)Math.Ceiling(itemNum / 5f);
            // Zero items give 0 rows, which is raised to 1 so the base height always applies.
            maxRows = maxRows <= 1 ? 1 : maxRows;

            float height = 546f;

            if (maxRows > 1)
            {
                // Each row beyond the first adds 136. Example: 3 rows give 546 + 2 × 136 = 818.
                height = height + (maxRows - 1) * 136;
            }

            // Only the height changes; the current width is kept.
            this.Transform_Item.sizeDelta = new Vector2(this.Transform_Item.sizeDelta.x, height);
        }

        /// <summary>
        /// 创建奖励列表
        /// </summary>
        /// <param name="content"></param>
        /// <param name="dropId"></param>
        private void SetAwardItems(GameObject content, int dropId, float scale, out int itemNum)
        {
            // Hides every pooled widget first, so widgets beyond this drop's item count stay
            // hidden on reuse.
            foreach (AwardItemScript1 scriptRef in this.m_AwardItemScriptDict.Values)
            {
                scriptRef.Hide();
            }

            // An unknown drop id leaves itemNum at 0, so SetAwardItems keeps the one-row base
            // height.
            ConfDrops confDrop = ConfDrops.Get(dropId);
            itemNum = 0;//初始化奖块个数
            if (confDrop != null)
            {
                // Each amount array is read at the same index as its id array and must be at least
                // as long, or the read throws.
                for (int i = 0; i < confDrop.sureHero.Length; i++)
                {
                    // itemNum doubles as the pool key, so the widget order follows the order of
                    // these blocks.
                    CreateAwardItem(itemNum, content, 3, confDrop.sureHero[i], confDrop.sureHeroNum[i], scale);
                    itemNum = itemNum + 1;
                }
                //专属英雄

                for (int i = 0; i < confDrop.sureTroop.Length; i++)
                {
                    CreateAwardItem(itemNum, content, 4, confDrop.sureTroop[i], confDrop.sureTroopNum[i], scale);
                    itemNum = itemNum + 1;
                }
                //兵种

                for (int i = 0; i < confDrop.avatarDrop.Length; i++)
                {
                    CreateAwardItem(itemNum, content, 5, confDrop.avatarDrop[i], 1, scale);
                    itemNum = itemNum + 1;
                }
                //高级英雄


                if (confDrop.gemMax > 0)
                {
                    // Resource rewards are added only when their amount is positive, each under
                    // type 1 with its own fixed id.
                    CreateAwardItem(itemNum, content, 1, 1, confDrop.gemMax, scale);
                    itemNum = itemNum + 1;
                }
                //钻石

                if (confDrop.foodMax > 0)
                {
                    CreateAwardItem(itemNum, content, 1, 2, confDrop.foodMax, scale);
                    itemNum = itemNum + 1;
                }
                //粮食

                if (confDrop.ironMax > 0)
                {
                    CreateAwardItem(itemNum, content, 1, 3, confDrop.ironMax, scale);
                    itemNum = itemNum + 1;
                }
                //铁矿

                if (confDrop.farmerMax > 0)
                {
                    CreateAwardItem(itemNum, content, 1, 4, confDrop.farmerMax, scale);
                    itemNum = itemNum + 1;
                }
                //人口

                if (confDrop.exp > 0)
                {
                    CreateAwardItem(itemNum, content, 1, 101, confDrop.exp, scale);
                    itemNum = itemNum + 1;
                }
                //经验

                for (int i = 0; i < confDrop.sureItem.Length; i++)
                {
                    // Items come last, so they fill the final slots and rows.
                    CreateAwardItem(itemNum, content, 2, confDrop.sureItem[i], confDrop.itemNum[i], scale);
                    itemNum = itemNum + 1;
                }
                //物品
            }
            // Activated even when no drop config was found.
            content.SetActive(true);
        }

        void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // Unity runs a coroutine's body up to its first yield inside StartCoroutine, so the
            // widget is fetched and filled before this call returns. AppEngine hosts the coroutine
            // because this class is not a MonoBehaviour.
            AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
        }

        IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
        {
            AwardItemScript1 awardItemScript1 = null;
            // The same index reuses the same widget, so an entry is added only the first time an
            // index is seen.
            if (m_AwardItemScriptDict.ContainsKey(index))
            {
                awardItemScript1 = m_AwardItemScriptDict[index];
            }
            else
            {
                // Clones the template under content and keeps its AwardItemScript1 in the pool.
                awardItemScript1 = UGUIHelper.AddChild(content, Rect_AwardItem, true).GetComponent<AwardItemScript1>();
                m_AwardItemScriptDict.Add(index, awardItemScript1);
            }
            awardItemScript1.SetItemData(type, itemId, itemNum, scale, 1, false, -1f);
            // Everything the coroutine does happens before this wait; nothing runs after it
            // resumes.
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
        
        private void OnHelpClick()
        {
            string tipTitle = LanguageManager.Instance.GetLanguageText("alliance_activities_titile3");
            // The tip names the alliance's current grade; this row's own level is not used.
            string name = string.Format(LanguageManager.Instance.GetLanguageText("alliance_activities_reward_desc"), GetGveStageLevelName(m_MyAliianceGveLevel));

            // Places the tip by the button, offset 0.5 to the left and 0.8 down in world units.
            Vector2 TargetVec = new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f);
            TipManager.Instance.ShowCommonTip(tipTitle, name, TargetVec, 0.5f, false);
        }
    }
}
