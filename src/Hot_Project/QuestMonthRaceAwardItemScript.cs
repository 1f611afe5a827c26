/*
 * Fills one reward row of a monthly race reward list from a MonthRewardInfo. It picks a title, a
 * frame sprite and whether the help button shows, based on the reward type and on whether the
 * player's current rank falls inside the row's rank range. It then lays out the rewards of the
 * row's drop and resizes the row to fit them. SetMonoSkin binds the class to a MonoSkin, caches
 * the named child controls and registers listeners, and the skin's OnDestoryEvent undoes them.
 * SetData is the entry point and may be called again; award views are cached by slot index and
 * reused, and the help click reads the same fields SetData stored.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project {
    public class QuestMonthRaceAwardItemScript {
        /// <summary>
        /// 挂在节点上的monoskin
        /// </summary>
        public MonoSkin monoSkin;
        /// <summary>
        /// 绑定的游戏物体
        /// </summary>
        public GameObject gameObject;
        /// <summary>
        /// gameobject的transform，即节点自身的位置
        /// </summary>
        public Transform transform;
        public RectTransform Transform_Item;
        public GameButton GameButton_Help;
        public Image Image_Bg;
        public TMPro.TextMeshProUGUI Text_Title;
        public GameObject Rect_AwardItem;
        public GameObject Rect_AwardContent;

        private QuestInfo m_QuestInfo;
        private int m_CurRank;
        private MonthRewardInfo m_MonthRewardInfo;
        /// <summary>
        /// Award item views keyed by their position in the drop list. A slot is created once by
        /// copying the Rect_AwardItem template and is reused on later SetData calls; OnDestroy
        /// clears it.
        /// </summary>
        private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();

        public QuestMonthRaceAwardItemScript() {
        }
        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise every field stays null and the
        /// instance is left unbound.
        /// </summary>
        public QuestMonthRaceAwardItemScript(GameObject go) {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
                SetMonoSkin(monoSkin);
        }
        public QuestMonthRaceAwardItemScript(MonoSkin monoSkin) {
            SetMonoSkin(monoSkin);
        }
        /// <summary>
        /// Must run before any other member. It sets the bindData back-reference that
        /// GetByComponent uses to return this same instance, caches the controls that UpdateView
        /// writes to, and then starts the listeners.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin) {
            // 将自身绑定到monoskin中，方便下次用
            monoSkin.bindData = this;
            // 记录数据
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            // 获取控件
            Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
            GameButton_Help = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help");
            Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            Text_Title = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Title");
            Rect_AwardItem = monoSkin.GetGameObject("Rect_AwardItem");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");

            // 后续处理
            AfterSetMonoSkin();
        }
        /// <summary>
        /// Listeners are added here and are removed by OnDestroy when the skin raises
        /// OnDestoryEvent, so adding and removing stay paired across the bind and destroy cycle.
        /// </summary>
        public void AfterSetMonoSkin() {
            Start();

            // 添加节点删除后的事件
            monoSkin.OnDestoryEvent += OnDestroy;
        }
        /// <summary>
        /// Returns the instance already bound to the object's MonoSkin, so repeated lookups share
        /// state such as the award cache; otherwise it creates and binds a new instance.
        /// </summary>
        public static QuestMonthRaceAwardItemScript GetByComponent(GameObject go) {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is QuestMonthRaceAwardItemScript)
                return skin.bindData as QuestMonthRaceAwardItemScript;
            return new QuestMonthRaceAwardItemScript(skin);
        }
        /// <summary>
        /// Lets callers write if (item). The result is false for a null reference and, through
        /// UnityEngine.Object's bool conversion, also false once the bound MonoSkin has been
        /// destroyed.
        /// </summary>
        public static implicit operator bool(QuestMonthRaceAwardItemScript value) {
            return value != null && value.monoSkin;
        }
        private void Start() {
            AddListener();
        }
        /// <summary>
        /// Clearing the dictionary drops only the cached references; the child objects created
        /// under Rect_AwardContent are not destroyed here.
        /// </summary>
        private void OnDestroy() {
            RemoveListener();
            m_AwardItemScriptDict.Clear();
        }


        /// <summary>
        /// UI组件绑定监听。
        /// </summary>
        private void AddListener() {
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);

            // 监听语言改变
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }
        /// <summary>
        ///  UI组件解除绑定监听。
        /// </summary>
        private void RemoveListener() {
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);

            // 监听语言改变
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", OnSettingLanguageChange);
        }

        private void Update() {

        }

        /// <summary>
        /// Hides the row first, so it stays hidden when monthRewardInfo is null, because UpdateView
        /// shows it only for non-null data.
        /// </summary>
        public void SetData(QuestInfo questInfo, MonthRewardInfo monthRewardInfo, int curRank, Action callback = null) {
            Hide();
            m_QuestInfo = questInfo;
            m_CurRank = curRank;
            m_MonthRewardInfo = monthRewardInfo;
            UpdateView();
        }

        private void UpdateView() {
            if (m_MonthRewardInfo != null) {
                string title = "";
                Sprite bg = null;
                // The help button starts hidden on every refresh and only the branches below turn
                // it on, so a reused row never keeps an earlier state. A RewardType other than 1,
                // 2 or 3 leaves an empty title and a null sprite.
                GameButton_Help.gameObject.SetActive(false);

                // Rank-range rewards. RankMax holds the smaller rank number and RankMin the larger
                // one, and a RankMin of 0 means the range has no upper end. With RankMin 0 the
                // title shows RankMax followed by a suffix text; equal bounds show the single
                // rank; otherwise, for example, RankMax 4 and RankMin 10 produce "4-10".
                if (m_MonthRewardInfo.RewardType == 1) {
                    if (m_MonthRewardInfo.RankMin == 0) {
                        title = string.Format("{0}\n{1} {2}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"),
                            m_MonthRewardInfo.RankMax, LanguageManager.Instance.GetLanguageText("event_quest_ranks_002"));
                    }
                    else if (m_MonthRewardInfo.RankMin == m_MonthRewardInfo.RankMax) {
                        title = string.Format("{0}\n{1}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"), m_MonthRewardInfo.RankMax);
                    }
                    else {
                        title = string.Format("{0}\n{1}-{2}",
                            LanguageManager.Instance.GetLanguageText("event_quest_ranks_001"), m_MonthRewardInfo.RankMax, m_MonthRewardInfo.RankMin);
                    }

                    // True when the current rank lies in the row's range. With RankMax 4 and
                    // RankMin 10, rank 7 matches and rank 11 does not; with RankMin 0, any rank of
                    // 4 or more matches. && binds tighter than ||, so each side is a complete
                    // condition. OnHelpClick repeats this test.
                    if (m_CurRank >= m_MonthRewardInfo.RankMax && m_MonthRewardInfo.RankMin == 0
                        || m_CurRank >= m_MonthRewardInfo.RankMax && m_CurRank <= m_MonthRewardInfo.RankMin) {
                        GameButton_Help.gameObject.SetActive(true);
                        bg = ReplaceAssetManager.LoadSprite(IconType.IconType_SingleIcon, "Ui_Monthly-contest_frame_013");
                    }
                    else {
                        bg = ReplaceAssetManager.LoadSprite(IconType.IconType_SingleIcon, "Ui_Monthly-contest_frame_006");
                    }
                }
                else if (m_MonthRewardInfo.RewardType == 2) {
                    GameButton_Help.gameObject.SetActive(true);
                    title = LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_001");
                    bg = ReplaceAssetManager.LoadSprite(IconType.IconType_SingleIcon, "Ui_Monthly-contest_frame_014");
                }
                else if (m_MonthRewardInfo.RewardType == 3) {
                    GameButton_Help.gameObject.SetActive(true);
                    // The title text is formatted with SpecialStage; OnHelpClick uses the same key
                    // and argument for the tip title.
                    title = LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_002", m_MonthRewardInfo.SpecialStage);
                    bg = ReplaceAssetManager.LoadSprite(IconType.IconType_SingleIcon, "Ui_Monthly-contest_frame_014");
                }

                Text_Title.text = title;
                Image_Bg.sprite = bg;

                // Both the rewards and the row height come from the drop config named by DropId.
                int dropId = m_MonthRewardInfo.DropId;
                SetAwardItems(dropId);
                Show();
            }
        }

        /// <summary>
        /// Lays out the rewards and resizes the row at 7 items per line: a base height of 224 plus
        /// 136 for each extra line. For example, 15 items give ceil(15/7) = 3 lines and a height of
        /// 224 + 2*136 = 496, while 0 to 7 items give 224.
        /// </summary>
        private void SetAwardItems(int dropId) {
            // 根据奖品数量刷UI大小
            int itemNum = 0;
            // The template itself stays inactive; only its copies are shown.
            Rect_AwardItem.SetActive(false);
            SetAwardItems(Rect_AwardContent, dropId, 0.6f, out itemNum);
            int row = (int)Math.Ceiling(itemNum / 7.0f);
            // Zero items make Ceiling return 0, so this floor of one line keeps the base height.
            row = row <= 1 ? 1 : row;
            float height = 224f;
            if (row > 1) {
                height += (row - 1) * 136;
            }
            // Only the height changes; the current width is kept.
            Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, height);
        }


        /// <summary>
        /// 设置奖品内容
        /// </summary>
        private void SetAwardItems(GameObject content, int dropId, float scale, out int itemNum) {
            // Every cached slot is hidden first. Slots past the new item count are not touched
            // again, so a shorter drop list shown after a longer one leaves no stale items
            // visible.
            foreach (var item in m_AwardItemScriptDict.Values) {
                item.Hide();
            }

            // 设置奖品及奖品
            ConfDrops confDrops = ConfDrops.Get(dropId);
            // itemNum serves both as the running slot index passed to CreateAwardItem and as the
            // final count the caller uses for the height. A missing drop config yields 0.
            itemNum = 0;
            if (confDrops != null) {
                // The order of the groups below fixes the display order and the slot indices:
                // heroes, troops, avatars, the resource amounts, then items. Each count array is
                // read at the same index as its id array, so the paired arrays need matching
                // lengths.
                for (int i = 0; i < confDrops.sureHero.Length; i++) {
                    CreateAwardItem(itemNum, content, 3, confDrops.sureHero[i], confDrops.sureHeroNum[i], scale);
                    itemNum += 1;
                }

                for (int i = 0; i < confDrops.sureTroop.Length; i++) {
                    CreateAwardItem(itemNum, content, 4, confDrops.sureTroop[i], confDrops.sureTroopNum[i], scale);
                    itemNum += 1;
                }

                for (int i = 0; i < confDrops.avatarDrop.Length; i++) {
                    // Avatar drops have no count array, so each one shows a count of 1.
                    CreateAwardItem(itemNum, content, 5, confDrops.avatarDrop[i], 1, scale);
                    itemNum += 1;
                }

                // Each resource field adds a slot only when its value is positive. The slot uses
                // type 1, a fixed id for that field, and the field's value as the amount.
                if (confDrops.gemMax > 0) {
                    CreateAwardItem(itemNum, content, 1, 1, confDrops.gemMax, scale);
                    itemNum += 1;
                }
                if (confDrops.foodMax > 0) {
                    CreateAwardItem(itemNum, content, 1, 2, confDrops.foodMax, scale);
                    itemNum += 1;
                }
                if (confDrops.ironMax > 0) {
                    CreateAwardItem(itemNum, content, 1, 3, confDrops.ironMax, scale);
                    itemNum += 1;
                }
                if (confDrops.farmerMax > 0) {
                    CreateAwardItem(itemNum, content, 1, 4, confDrops.farmerMax, scale);
                    itemNum += 1;
                }
                if (confDrops.exp > 0) {
                    CreateAwardItem(itemNum, content, 1, 101, confDrops.exp, scale);
                    itemNum += 1;
                }

                for (int i = 0; i < confDrops.sureItem.Length; i++) {
                    CreateAwardItem(itemNum, content, 2, confDrops.sureItem[i], confDrops.itemNum[i], scale);
                    itemNum += 1;
                }
            }
            // The container is shown even when the drop config is missing, which leaves it empty.
            content.SetActive(true);
        }

        /// <summary>
        /// Unity runs a newly started coroutine synchronously up to its first yield, so the slot is
        /// created and filled before this call returns; the wait that follows does nothing further.
        /// </summary>
        private void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale) {
            AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
        }
        private IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale) {
            AwardItemScript1 item = null;
            // Reuses the slot for this index if one exists; otherwise it copies the Rect_AwardItem
            // template under content and caches the copy under the index.
            if (m_AwardItemScriptDict.ContainsKey(index)) {
                item = m_AwardItemScriptDict[index];
            }
            else {
                item = UGUIHelper.AddChild(content, Rect_AwardItem).GetComponent<AwardItemScript1>();
                m_AwardItemScriptDict.Add(index, item);
            }
            item.SetItemData(type, itemId, itemNum, scale);
            yield return new WaitForEndOfFrame();
        }

        public void Show() {
            gameObject.SetActive(true);
        }
        public void Hide() {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Chooses the tip in the same order UpdateView used for the help button: RewardType 2,
        /// then 3, then the rank-range test. Each tip is placed 0.5 left of and 0.8 below the
        /// button's world position.
        /// </summary>
        private void OnHelpClick() {
            if (m_MonthRewardInfo.RewardType == 2) {
                LogUtil.LogFormat("#zero# 通关奖励提示");
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_001"),
                    LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_desc_001"),
                    new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f));
            }
            else if (m_MonthRewardInfo.RewardType == 3) {
                LogUtil.LogFormat("#zero# 完成特殊关卡奖励提示");
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_002", m_MonthRewardInfo.SpecialStage),
                    LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_desc_002"),
                    new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f));
            }
            else if (m_CurRank >= m_MonthRewardInfo.RankMax && m_MonthRewardInfo.RankMin == 0
                || m_CurRank >= m_MonthRewardInfo.RankMax && m_CurRank <= m_MonthRewardInfo.RankMin) {
                LogUtil.LogFormat("#zero# 当前排名奖励提示");
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_001"),
                    LanguageManager.Instance.GetLanguageText("event_quest_challenge_result_desc_002"),
                    new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f));
            }
        }

        private void OnSettingLanguageChange() {
        }
    }
}
