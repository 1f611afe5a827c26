/*
 * Shows one rank tier of a tower reward list. SetData stores the tier and the player's rank.
 * UpdateView builds the rank title, picks a highlighted or normal background depending on whether
 * the player's rank falls inside the tier, and fills the reward icons. Reward entries are cloned
 * from the Rect_AwardItem template into Rect_AwardContent and cached by position for reuse on the
 * next fill. The item's height then grows by one step for each row of seven rewards. SetMonoSkin
 * calls Start to attach the listeners, and hooks OnDestroy to the skin's destroy event, where the
 * listeners are removed, the cache is cleared and the atlas is unloaded.
 */
using HotMsg;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BabylonTowerNewAwardItemScript  
    {
        public RectTransform Transform_Item;
        public GameButton GameButton_Help;
        public Image Image_Bg;
        public TMPro.TextMeshProUGUI Text_Title;
        public GameObject Rect_AwardItem;
        public GameObject Rect_AwardContent;

        private QuestInfo m_QuestInfo;
        /// <summary>
        /// The player's current rank, compared against the tier bounds in UpdateView and
        /// OnHelpClick.
        /// </summary>
        private int m_CurRank = 0;
        /// <summary>
        /// Tier bounds run from rankEnd up to rankBegin. A rankBegin of 0 means the tier has no
        /// upper bound.
        /// </summary>
        private HotMsg.DNewRankRewardInfo m_BTRewardInfo;

        /// <summary>
        /// Reward entry wrappers keyed by display position, so a refill reuses existing clones
        /// instead of adding new children.
        /// </summary>
        private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        // Use this for initialization
        void Start()
        {
            // This class is not a MonoBehaviour, so Start runs only because AfterSetMonoSkin calls
            // it.
            AddListener();
        }

        /// <summary>
        /// Called through monoSkin.OnDestoryEvent. It detaches both listeners, forgets the cached
        /// entries, and releases and nulls the unload table.
        /// </summary>
        void OnDestroy()
        {
            RemoveListener();

            m_AwardItemScriptDict.Clear();

            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        void OnDisable()
        {
            // Releases the atlas but keeps the table so UpdateView can record into it again.
            ReplaceAssetManager.UnloadAll(_needUnload);
        }


        private void AddListener()
        {
            GameButton_Help.onEnableClick.AddListener(this.OnHelpClick);

            // The language handler is registered under a string key. RemoveListener must pass the
            // same key and delegate to detach it.
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", this.OnSettingLanguageChange);
        }

        private void RemoveListener()
        {
            GameButton_Help.onEnableClick.RemoveListener(this.OnHelpClick);

            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", this.OnSettingLanguageChange);
        }

        void Update()
        {

        }

        /// <summary>
        /// When btRankRewardInfo is null, UpdateView changes nothing and the item keeps its
        /// previous contents.
        /// </summary>
        public void SetData(QuestInfo questInfo, HotMsg.DNewRankRewardInfo btRankRewardInfo, int curRank, System.Action callback = null)
        {
            m_QuestInfo = questInfo;
            m_CurRank = curRank;
            m_BTRewardInfo = btRankRewardInfo;

            UpdateView();
        }


        private void UpdateView()
        {
            // Rebuilds the table if OnDestroy has already nulled it.
            if (_needUnload == null)
            {
                _needUnload = new RecordUnloadAssetsTable();
            }
            if (m_BTRewardInfo != null)
            {
                string rankText = "";
                Sprite title = null;
                // The help button is hidden by default and turned back on only when the player is
                // in this tier.
                GameButton_Help.gameObject.SetActive(false);
                // Three title formats. With rankBegin 0 and rankEnd 51 it shows 51 followed by a
                // suffix label. With both bounds 3 it shows just 3. With rankEnd 4 and rankBegin
                // 10 it shows 4-10 under a plural label.
                if (m_BTRewardInfo.rankBegin == 0)
                {
                    rankText = string.Format("{0}\n{1} {2}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"), m_BTRewardInfo.rankEnd, LanguageManager.Instance.GetLanguageText("event_quest_ranks_002"));
                }
                else if (m_BTRewardInfo.rankBegin == m_BTRewardInfo.rankEnd)
                {
                    rankText = string.Format("{0}\n{1}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"), m_BTRewardInfo.rankEnd);
                }
                else
                {
                    rankText = string.Format("{0}\n{1}-{2}", LanguageManager.Instance.GetLanguageText("event_quest_ranks_001"), m_BTRewardInfo.rankEnd, m_BTRewardInfo.rankBegin);
                }

                // && binds tighter than ||. A rank of 60 matches an open tier starting at 51, and
                // a rank of 7 matches the tier 4-10. Either match shows the help button and the
                // highlighted frame.
                if (m_CurRank >= m_BTRewardInfo.rankEnd && m_BTRewardInfo.rankBegin == 0 || (m_CurRank >= m_BTRewardInfo.rankEnd && m_CurRank <= m_BTRewardInfo.rankBegin))
                {
                    this.GameButton_Help.gameObject.SetActive(true);
                    title = ReplaceAssetManager.LoadSprite(IconType.Ui_Monthly_contest, "Ui_Monthly-contest_frame_013");
                }
                else
                {
                    title = ReplaceAssetManager.LoadSprite(IconType.Ui_Monthly_contest, "Ui_Monthly-contest_frame_006");
                }

                Text_Title.text = rankText;
                Image_Bg.sprite = title;

               
                // Both candidate frames come from the same atlas, so one record covers either
                // choice.
                _needUnload.AddUnloadSprite(IconType.Ui_Monthly_contest);

                DDropInfo dropInfo = m_BTRewardInfo.reward;
                SetAwardItems(dropInfo);
                this.Show();
            }
        }

        //奖励物体
        private void SetAwardItems(DDropInfo dropInfo)
        {
            int itemNum = 0;
            // The template stays hidden; only clones of it are shown as rewards.
            this.Rect_AwardItem.SetActive(false);

            SetAwardItems(Rect_AwardContent, dropInfo, 0.6f, out itemNum);
            // Seven rewards fit per row. For 9 rewards, ceil(9/7.0) = 2 rows, giving 224 + 136 =
            // 360. Zero rewards give 0 rows, which is clamped to 1, giving 224.
            int line = (int)System.Math.Ceiling((itemNum / 7.0f));
            line = line <= 1 ? 1 : line;
            float height = 124.0f + 100.0f;
            if (line > 1)
            {
                height += (line - 1) * 136.0f;
            }
            // Only the height changes; the current width is kept.
            Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, height);
        }

        private void SetAwardItems(GameObject content, DDropInfo dropInfo, float scale, out int itemNum)
        {
            // Every cached entry is hidden first, so entries past the new reward count stay
            // hidden.
            foreach (var script in m_AwardItemScriptDict.Values)
            {
                script.Hide();
            }

            // itemNum is both the running count and the next display index, so entries fill
            // positions 0 to n-1 in a fixed order: diamond, food, iron, farmer, exp, then bonuses.
            itemNum = 0;
            if (dropInfo != null)
            {
                if (dropInfo.diamond > 0)
                {
                    // Resource fields use entry type 1 with the ResourceType id as the item id.
                    CreateAwardItem(itemNum, content, 1, (int)ResourceType.DIAMOND, dropInfo.diamond, scale);
                    itemNum++;
                }
                if (dropInfo.food > 0)
                {
                    CreateAwardItem(itemNum, content, 1, (int)ResourceType.FOOD, dropInfo.food, scale);
                    itemNum++;
                }
                if (dropInfo.iron > 0)
                {
                    CreateAwardItem(itemNum, content, 1, (int)ResourceType.IRON, dropInfo.iron, scale);
                    itemNum++;
                }
                if (dropInfo.farmer > 0)
                {
                    CreateAwardItem(itemNum, content, 1, (int)ResourceType.RECRUIT, dropInfo.farmer, scale);
                    itemNum++;
                }
                if (dropInfo.exp > 0)
                {
                    CreateAwardItem(itemNum, content, 1, 101, dropInfo.exp, scale);
                    itemNum++;
                }
                // Only bonuses whose type is one of the listed values get an entry. Any other type
                // is skipped and takes no position.
                for (int i = 0; i < dropInfo.bonus.Count; i++)
                {
                    if (dropInfo.bonus[i].type == 2)
                    {
                        CreateAwardItem(itemNum, content, 2, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
                        itemNum++;
                    }
                    if (dropInfo.bonus[i].type == 3)
                    {
                        CreateAwardItem(itemNum, content, 3, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
                        itemNum++;
                    }
                    if (dropInfo.bonus[i].type == 4)
                    {
                        CreateAwardItem(itemNum, content, 4, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
                        itemNum++;
                    }
                    if (dropInfo.bonus[i].type == 6)
                    {
                        CreateAwardItem(itemNum, content, 6, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
                        itemNum++;
                    }
                    if (dropInfo.bonus[i].type == 101)
                    {
                        CreateAwardItem(itemNum, content, 101, dropInfo.bonus[i].amountType, dropInfo.bonus[i].amount, scale);
                        itemNum++;
                    }
                }
            }
            // The content container is activated even when there are no rewards.
            content.SetActive(true);
        }

        private void CreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
        {
            // This class cannot run coroutines itself, so the AppEngine instance runs them. Unity
            // runs a coroutine synchronously up to its first yield, so each entry is created and
            // filled before this call returns.
            AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, itemId, itemNum, scale));
        }

        private IEnumerator ICreateAwardItem(int index, GameObject content, int type, int itemId, int itemNum, float scale)
        {
            AwardItemScript1 awardItemScript = null;
            // A cached entry at this position is reused. Otherwise a new clone of the template is
            // added under the content object and cached.
            if (m_AwardItemScriptDict.ContainsKey(index))
            {
                awardItemScript = m_AwardItemScriptDict[index];
            }
            else
            {
                GameObject awardItemGo = UGUIHelper.AddChild(content, Rect_AwardItem, true);
                awardItemScript = awardItemGo.GetComponent<AwardItemScript1>();
                m_AwardItemScriptDict.Add(index, awardItemScript);
            }
            awardItemScript.SetItemData(type, itemId, itemNum, scale, 1, false, -1f);

            // The only yield comes after the entry is filled, so the coroutine just finishes at
            // the end of the frame.
            yield return new WaitForEndOfFrame();
        }


        public void Show()
        {
            // Called at the end of UpdateView, so a filled tier is always made visible.
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }

        private void OnHelpClick()
        {
              
            // Repeats the in-tier test from UpdateView, so the tip appears only for the tier that
            // holds the player's rank.
            if ((m_CurRank >= m_BTRewardInfo.rankEnd && m_BTRewardInfo.rankBegin == 0) ||
                    (m_CurRank >= m_BTRewardInfo.rankEnd && m_CurRank <= m_BTRewardInfo.rankBegin))
            {
                LogUtil.LogFormat("#BT# 当前排名奖励提示");
                // The tip is placed just below and left of the help button's world position.
                TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("event_quest_tier_reward_tips_title_001"), LanguageManager.Instance.GetLanguageText("event_quest_challenge_result_desc_002"), new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f), 0.5f, false);
            }
        }

        private void OnSettingLanguageChange()
        {
        }

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        public BabylonTowerNewAwardItemScript() { }
        public BabylonTowerNewAwardItemScript(GameObject go) 
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null) { SetMonoSkin(temp); }
        }
        public BabylonTowerNewAwardItemScript(MonoSkin monoSkin) 
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Binds the fields by name. The two reward containers are plain GameObjects, so they are
        /// fetched with GetGameObject.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            Transform_Item = monoSkin.GetComponentInMonoSkin<RectTransform>("Transform_Item");
            GameButton_Help = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help");
            Image_Bg = monoSkin.GetComponentInMonoSkin<Image>("Image_Bg");
            Text_Title = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_Title");
            Rect_AwardItem = monoSkin.GetGameObject("Rect_AwardItem");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            // Start must run here to attach the help and language listeners, because nothing else
            // calls it on this plain class.
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// True only when the wrapper exists and its monoSkin reference tests true.
        /// </summary>
        public static implicit operator bool(BabylonTowerNewAwardItemScript value) { return value != null && value.monoSkin; }
        /// <summary>
        /// Returns the wrapper stored in the MonoSkin's bindData if there is one; otherwise it
        /// constructs and binds a new one.
        /// </summary>
        public static BabylonTowerNewAwardItemScript GetByComponent(GameObject go)
        {
            MonoSkin temp = go.GetComponent<MonoSkin>();
            if (temp != null && temp.bindData is BabylonTowerNewAwardItemScript) 
            {
                return temp.bindData as BabylonTowerNewAwardItemScript;
            }
            return new BabylonTowerNewAwardItemScript(temp);
        }
    }
}
