/*
 * Builds three kinds of rows for a championship ranking screen: point-threshold box rewards,
 * server-wide rank-band rewards, and player ranking entries. Each wrapper class takes a MonoSkin,
 * stores itself in bindData so GetByComponent hands back the same wrapper later, and finds its
 * named child objects in SetMonoSkin. SetData hides the row, stores a config or player record, and
 * rebuilds the view only when that value is non-null. Reward lists come either from local drop
 * info converted to HotMsg.DBonus or from the room record. They fill fixed reward slots, or pooled
 * copies of a template for the server-wide row. Claimed boxes, the activity image and the player's
 * own rank are read from the ChampionshipModel singleton.
 */
using msg;
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// 奖励数据
    /// </summary>
    public class ChampionBoxRewardItem
    {
        public MonoSkin           monoSkin;
        public GameObject         gameObject;
        public Transform          transform;
        public Image              Image_ItemBg;
        public Image              Image_GetBg;
        public RectTransform      Transform_Item;
        public GameObject         Rect_AwardContent;
        public TextMeshProUGUI    Text_Score;
        public Image              Image_Act;
        /// <summary>
        /// Five fixed slots filled by position, so a drop used here must hold at most five bonuses.
        /// </summary>
        public List<ChampionRankReward> rewardList;
        private ChampionRankReward championRankReward1;
        private ChampionRankReward championRankReward2;
        private ChampionRankReward championRankReward3;
        private ChampionRankReward championRankReward4;
        private ChampionRankReward championRankReward5;
        private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();
        /// <summary>
        /// Point-threshold config shown by this row; while it is null the row stays hidden.
        /// </summary>
        private ConfChampionshipRewardPoint RewardData;
        public ChampionBoxRewardItem() { }
        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise every view field stays null.
        /// </summary>
        public ChampionBoxRewardItem(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null)
                SetMonoSkin(mono);
        }
        public ChampionBoxRewardItem(MonoSkin monoSkin) { SetMonoSkin(monoSkin); }
        /// <summary>
        /// Writes this wrapper into bindData first, so later GetByComponent calls on the same
        /// object reuse it instead of building another. The reward slots are obtained through
        /// ChampionRankReward.GetByComponent, so their own cached wrappers are reused as well.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject; this.transform = monoSkin.transform;
            m_AwardItemScriptDict.Clear();
            Transform_Item = this.transform.GetComponent<RectTransform>();
            Image_ItemBg = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemBg");
            Image_GetBg = monoSkin.GetComponentInMonoSkin<Image>("Image_GetBg");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Image_Act = monoSkin.GetComponentInMonoSkin<Image>("Image_Act");
            championRankReward1 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward1"));
            championRankReward2 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward2"));
            championRankReward3 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward3"));
            championRankReward4 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward4"));
            championRankReward5 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward5"));
            this.rewardList = new List<ChampionRankReward>() { championRankReward1, championRankReward2, championRankReward3, championRankReward4, championRankReward5};
        }
        /// <summary>
        /// Returns the wrapper already bound to the object when there is one; otherwise a new
        /// wrapper is built, and it binds itself.
        /// </summary>
        public static ChampionBoxRewardItem GetByComponent(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null && mono.bindData is ChampionBoxRewardItem)
                return mono.bindData as ChampionBoxRewardItem;
            return new ChampionBoxRewardItem(mono);
        }

        /// <summary>
        /// Hiding first means a null config leaves the row hidden; UpdateView calls Show only after
        /// every part is filled.
        /// </summary>
        public void SetData(ConfChampionshipRewardPoint rewardItem)
        {
            Hide();
            this.RewardData = rewardItem;
            if (this.RewardData != null) UpdateView();
        }

        private void UpdateView()
        {
            Image_Act.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ActImage;
            // The claimed mark appears when this box's sn is in the model's collection of taken
            // boxes.
            if (HotSingleton<ChampionshipModel>.Instance._ChampionShipTakeBoxs.Contains(this.RewardData.sn))
                Image_GetBg.gameObject.SetActive(true);
            else
                Image_GetBg.gameObject.SetActive(false);
            Text_Score.text = this.RewardData.point.ToString();
            Text_Score.outlineColor = CommonUtil.GetColorFromHtml("#d75628");
            if (this.RewardData != null)
            {
                // The drop group id resolves to a bonus list. A missing drop gives an empty list,
                // which hides all five slots.
                var boxList = GetBoxRewardBonus(this.RewardData.dropid);
                SetAwardItems(boxList);
                Show();
            }
        }

        /// <summary>
        /// Hides every slot, then fills slot i with reward i at scale 0.65. For example, three
        /// bonuses show slots 0 to 2 and leave slots 3 and 4 hidden. A null list leaves the slots
        /// as they were.
        /// </summary>
        private void SetAwardItems(List<HotMsg.DBonus> rewards)
        {
            if (rewards != null)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    rewardList[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < rewards.Count; i++)
                {
                    rewardList[i].SetData(rewards[i].type, rewards[i].amountType, rewards[i].amount, false, false);
                    rewardList[i].SetItemScale(0.65f);
                    // SetData has hidden the row before this runs, so activeInHierarchy is false
                    // here and each filled slot is switched back on.
                    if (!rewardList[i].gameObject.activeInHierarchy)
                    {
                        rewardList[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the bonuses in drop order and converts each one to the HotMsg form.
        /// </summary>
        List<HotMsg.DBonus> GetBoxRewardBonus(int dropGroupID)
        {
            List<HotMsg.DBonus> list = new List<HotMsg.DBonus>();
            var info = HotGiftModel.GetDropInfoFromLocal(dropGroupID);
            if (info != null)
            {
                for (int i = 0; i < info.bonus.Count; i++)
                {
                    list.Add(HotMsg.MsgUtil.ConvertToHot<HotMsg.DBonus>(info.bonus[i]));
                }
            }
            return list;
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 全服奖励数据
    /// </summary>
    public class ChampionGlobalRewardItem
    {
        /// <summary>
        /// Bonus type that GetBoxRewardBonus moves to the front of the reward list.
        /// </summary>
        private const int HeroBonusType = 5;
        public MonoSkin           monoSkin;
        public GameObject         gameObject;
        public Transform          transform;
        public Image              Image_GetBg;
        public RectTransform      Transform_Item;
        public GameObject         Rect_AwardContent;
        public GameButton         GameButton_Help;
        public TextMeshProUGUI    Text_Title;
        /// <summary>
        /// Template object that is hidden in UpdateView and cloned once for each reward position.
        /// </summary>
        private GameObject        championRankReward;
        /// <summary>
        /// Pool of cloned reward items keyed by position. Entries are reused across SetData calls
        /// and are never removed.
        /// </summary>
        private Dictionary<int, ChampionRankReward> m_AwardItemScriptDict = new Dictionary<int, ChampionRankReward>();
        private ConfChampionshipRank RewardData;
        /// <summary>
        /// Set by GetTitleString and read right after it in UpdateView, so the title must be built
        /// before the claimed mark is decided.
        /// </summary>
        private bool isGetRank = false;
        public ChampionGlobalRewardItem() { }
        public ChampionGlobalRewardItem(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null)
                SetMonoSkin(mono);
        }
        public ChampionGlobalRewardItem(MonoSkin monoSkin) { SetMonoSkin(monoSkin); }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject; this.transform = monoSkin.transform;
            m_AwardItemScriptDict.Clear();
            Transform_Item = this.transform.GetComponent<RectTransform>();
            Image_GetBg = monoSkin.GetComponentInMonoSkin<Image>("Image_GetBg");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            Text_Title = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Title");
            GameButton_Help = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Help");
            championRankReward = monoSkin.GetGameObject("ChampionRankReward");
        }
        public static ChampionGlobalRewardItem GetByComponent(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null && mono.bindData is ChampionGlobalRewardItem)
                return mono.bindData as ChampionGlobalRewardItem;
            return new ChampionGlobalRewardItem(mono);
        }

        /// <summary>
        /// Resets isGetRank so that a match from the previously shown band does not carry over to
        /// this one.
        /// </summary>
        public void SetData(ConfChampionshipRank rewardItem)
        {
            Hide();
            isGetRank = false;
            this.RewardData = rewardItem;
            if (this.RewardData != null) UpdateView();
        }

        private void UpdateView()
        {
            // Hides the template so it does not appear as an extra reward next to its clones.
            championRankReward.SetActive(false);
            Text_Title.text = GetTitleString();
            if (isGetRank)
                Image_GetBg.gameObject.SetActive(true);
            else
                Image_GetBg.gameObject.SetActive(false);
            if (this.RewardData != null)
            {
                var rewardList = GetBoxRewardBonus(this.RewardData.dropID);
                SetAwardItems(Rect_AwardContent, rewardList);
                Show();
            }
        }

        /// <summary>
        /// Hides every pooled item, shows one item per reward, and then resizes the row. Rewards
        /// wrap five to a line: lines = ceil(count / 5), at least 1, and height = 224 + (lines - 1)
        /// * 136. For example, 7 rewards give 2 lines and a height of 360, and 0 rewards give 224.
        /// A null list still resizes the row but leaves pooled items visible.
        /// </summary>
        void SetAwardItems(GameObject content, List<HotMsg.DBonus> rewards)
        {
            int count = 0;
            if (rewards != null)
            {
                foreach (var item in m_AwardItemScriptDict.Values)
                {
                    item.gameObject.SetActive(false);
                }

                for (int i = 0; i < rewards.Count; i++)
                {
                    // count equals i here, so pool indices run from 0 to n - 1.
                    CreateAwardItem(count, content, rewards[i].type, rewards[i].amountType, rewards[i].amount);
                    ++count;
                }
            }
            int line = (int)(Math.Ceiling(count / 5f));
            line = line <= 1 ? 1 : line;
            float height = 224f;
            if (line > 1)
                height = height + (line - 1) * 136f;
            Transform_Item.sizeDelta = new Vector2(Transform_Item.sizeDelta.x, height);
        }
        /// <summary>
        /// Unity runs a coroutine body up to its first yield inside StartCoroutine, so the item is
        /// set up before this call returns. The coroutine is hosted by AppEngine.Instance.
        /// </summary>
        private void CreateAwardItem(int index, GameObject content, int type, int id, int num, bool isAlpha = false, bool isScale = false)
        {
            AppEngine.Instance.StartCoroutine(ICreateAwardItem(index, content, type, id, num, isAlpha, isScale));
        }

        private System.Collections.IEnumerator ICreateAwardItem(int index, GameObject content, int type, int id, int num, bool isAlpha = false, bool isScale = false)
        {
            ChampionRankReward item = null;
            // Reuses the item pooled at this index, or clones the template under content and
            // records the clone in the pool.
            if (m_AwardItemScriptDict.ContainsKey(index))
            {
                item = m_AwardItemScriptDict[index];
            }
            else
            {
                item = ChampionRankReward.GetByComponent(UGUIHelper.AddChild(content, championRankReward, true));
                m_AwardItemScriptDict.Add(index, item);
            }
            item.SetData(type, id, num, isAlpha, isScale);
            item.gameObject.SetActive(true);
            item.SetItemScale(0.65f);
            yield return new WaitForEndOfFrame();
        }
        /// <summary>
        /// Makes two passes over the drop so that hero-type bonuses come first and the rest follow,
        /// each group in drop order. For example, types [1,5,3,5] become [5,5,1,3]. A missing drop
        /// gives an empty list.
        /// </summary>
        List<HotMsg.DBonus> GetBoxRewardBonus(int dropGroupID)
        {
            List<HotMsg.DBonus> list = new List<HotMsg.DBonus>();
            var info = HotGiftModel.GetDropInfoFromLocal(dropGroupID);
            if (info != null)
            {
                for (int i = 0; i < info.bonus.Count; i++)
                {
                    if (info.bonus[i].type == HeroBonusType)
                    {
                        list.Add(HotMsg.MsgUtil.ConvertToHot<HotMsg.DBonus>(info.bonus[i]));
                    }
                }
                for (int i = 0; i < info.bonus.Count; i++)
                {
                    if (info.bonus[i].type != HeroBonusType)
                    {
                        list.Add(HotMsg.MsgUtil.ConvertToHot<HotMsg.DBonus>(info.bonus[i]));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Picks one of three band shapes. When rankMin equals rankMax the band is a single rank.
        /// When rankMin is below rankMax it is an inclusive range. When rankMax is 0 it is
        /// open-ended, so with min 11 and max 0 a player ranked 50 qualifies. Any other pair
        /// returns an empty title and leaves isGetRank false. A band with both values 0 takes the
        /// first branch.
        /// </summary>
        private string GetTitleString()
        {
            string value = "";
            if (RewardData.rankMin == RewardData.rankMax)
            {
                value = string.Format("{0}\n{1}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"), RewardData.rankMin);
                if (HotSingleton<ChampionshipModel>.Instance.MyRoomData.rank == RewardData.rankMin)
                {
                    isGetRank = true;
                }
            }
            else if (RewardData.rankMin < RewardData.rankMax)
            {
                value = string.Format("{0}\n{1}-{2}", LanguageManager.Instance.GetLanguageText("event_quest_ranks_001"), RewardData.rankMin, RewardData.rankMax);
                if (HotSingleton<ChampionshipModel>.Instance.MyRoomData.rank >= RewardData.rankMin && HotSingleton<ChampionshipModel>.Instance.MyRoomData.rank <= RewardData.rankMax)
                {
                    isGetRank = true;
                }
            }
            else if (RewardData.rankMax == 0)
            {
                value = string.Format("{0}\n{1} {2}", LanguageManager.Instance.GetLanguageText("event_quest_rank_002"), RewardData.rankMin, LanguageManager.Instance.GetLanguageText("event_quest_ranks_002"));
                if (HotSingleton<ChampionshipModel>.Instance.MyRoomData.rank >= RewardData.rankMin)
                {
                    isGetRank = true;
                }
            }
            return value;
        }

        /// <summary>
        /// Show adds this handler and Hide removes it. Because SetData calls Hide before UpdateView
        /// calls Show, each refresh removes the handler before adding it again.
        /// </summary>
        private void AddListener()
        {
            GameButton_Help.onEnableClick.AddListener(OnHelpClick);
        }
        private void RemoveListener()
        {
            GameButton_Help.onEnableClick.RemoveListener(OnHelpClick);
        }
        private void OnHelpClick()
        {
            // Shows the localized help text in a tip placed at an offset below and to the left of
            // the button's world position.
            TipManager.Instance.ShowCommonTip("", LanguageManager.Instance.GetLanguageText("championship_text_golbalreward_tips"), new Vector2(GameButton_Help.transform.position.x - 0.5f, GameButton_Help.transform.position.y - 0.8f), 0.5f, false);
        }
        public void Show()
        {
            this.gameObject.SetActive(true);
            AddListener();
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
            RemoveListener();
        }
    }
    /// <summary>
    /// 排行榜实体
    /// </summary>
    public class ChampionRankItem
    {
        public MonoSkin           monoSkin;
        public GameObject         gameObject;
        public Transform          transform;
        public Image              Image_ItemBg;
        public RectTransform      Transform_Item;
        public GameObject         Rect_AwardContent;
        public Image              Image_Rank;
        public TextMeshProUGUI    Text_Rank;
        public Image              Image_RankScore;
        public TextMeshProUGUI    Text_Score;
        public TextMeshProUGUI    Text_PlayerName;
        public AvatarItem         avatarItem;
        public Image              Image_Act;
        /// <summary>
        /// Three fixed reward slots filled by position; only room-rank rows fill them.
        /// </summary>
        public List<ChampionRankReward> rewardList;
        private ChampionRankReward championRankReward1;
        private ChampionRankReward championRankReward2;
        private ChampionRankReward championRankReward3;
        private Dictionary<int, AwardItemScript1> m_AwardItemScriptDict = new Dictionary<int, AwardItemScript1>();
        private ChampionRoomData ChampionRoomData;
        /// <summary>
        /// Decides whether reward slots are filled, where the name sits, and how the rank text is
        /// written.
        /// </summary>
        private ChampionRankType FromChampionRankType;
        public ChampionRankItem() { }
        public ChampionRankItem(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null)
                SetMonoSkin(mono);
        }
        public ChampionRankItem(MonoSkin monoSkin) { SetMonoSkin(monoSkin); }
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject; this.transform = monoSkin.transform;
            m_AwardItemScriptDict.Clear();
            Transform_Item = this.transform.GetComponent<RectTransform>();
            Image_ItemBg = monoSkin.GetComponentInMonoSkin<Image>("Image_ItemBg");
            Rect_AwardContent = monoSkin.GetGameObject("Rect_AwardContent");
            Image_Rank = monoSkin.GetComponentInMonoSkin<Image>("Image_Rank");
            Text_Rank = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Rank");
            Image_RankScore = monoSkin.GetComponentInMonoSkin<Image>("Image_RankScore");
            Text_Score = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Score");
            Text_PlayerName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_PlayerName");
            avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            Image_Act = monoSkin.GetComponentInMonoSkin<Image>("Image_Act");
            championRankReward1 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward1"));
            championRankReward2 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward2"));
            championRankReward3 = ChampionRankReward.GetByComponent(monoSkin.GetGameObject("ChampionRankReward3"));
            this.rewardList = new List<ChampionRankReward>() { championRankReward1, championRankReward2, championRankReward3 };
        }
        public static ChampionRankItem GetByComponent(GameObject go)
        {
            var mono = go.GetComponent<MonoSkin>();
            if (mono != null && mono.bindData is ChampionRankItem)
                return mono.bindData as ChampionRankItem;
            return new ChampionRankItem(mono);
        }

        /// <summary>
        /// Hiding first means a null record leaves the row hidden. The source type defaults to the
        /// room ranking.
        /// </summary>
        public void SetData(ChampionRoomData rewardRecord, ChampionRankType FromType= ChampionRankType.ROOMRANK)
        {
            Hide();
            this.ChampionRoomData = rewardRecord;
            this.FromChampionRankType = FromType;
            if (this.ChampionRoomData != null) UpdateView();
        }

        private void UpdateView()
        {
            Image_Act.sprite = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.ActImage;
            var rank = this.ChampionRoomData.rank;
            // The badge image is shown only for ranks 1 to 3. Ranks 1 to 3 each get their own
            // frame sprite and font material.
            Image_Rank.gameObject.SetActive(rank >= 1 && rank < 4);
            if (rank == 1)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.RankItem, "Ui_rank_frame_003");
                // new Material copies the loaded font material, so each refresh gives this text
                // its own instance.
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank1", ".mat"));
            }
            else if (rank == 2)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.RankItem, "Ui_rank_frame_004");
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank2", ".mat"));
            }
            else if (rank == 3)
            {
                Image_Rank.sprite = ReplaceAssetManager.LoadSprite(IconType.RankItem, "Ui_rank_frame_005");
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_Rank3", ".mat"));
            }
            else
            {
                // Ranks outside 1 to 3, including -1, use the generic material, and their badge is
                // already hidden.
                Text_Rank.fontMaterial = new Material(TMP_ResLoader.Load<Material>("Fonts & Materials/Lalezar_Regular SDF_HeroListInfoLevel2", ".mat"));
            }
            // The background comes from GetSelfRankBgName, where the player's own row takes
            // precedence over the top-three colours.
            Image_ItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.MainUI, GetSelfRankBgName(rank));
            Text_Score.text = this.ChampionRoomData.score.ToString();
            // Show is reached only in the ROOMRANK and GLOBALRANK branches. With any other type
            // the row stays hidden, although the name and avatar are still filled.
            if (FromChampionRankType == ChampionRankType.ROOMRANK)
            {
                if (this.ChampionRoomData != null)
                {
                    var rewardList = this.ChampionRoomData.RankDropInfo(FromChampionRankType);
                    SetAwardItems(rewardList);
                    Show();
                }
            }
            else if (FromChampionRankType == ChampionRankType.GLOBALRANK)
            {
                // Global-ranking rows show no rewards, so all three slots are hidden.
                for (int i = 0; i < rewardList.Count; i++)
                {
                    rewardList[i].gameObject.SetActive(false);
                }
                Show();
            }
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = this.ChampionRoomData.AvatarInfo,
                ImageId = this.ChampionRoomData.ImageId,
                MedalLevel = CommonUtil.CalculateMedalLv(this.ChampionRoomData.RaidScore),
                PlayerLevel = -1
            });
            // The name is passed through FilterFontSizeTag before it is displayed.
            Text_PlayerName.text = CommonUtil.FilterFontSizeTag(this.ChampionRoomData.Name, true);
            if (FromChampionRankType == ChampionRankType.ROOMRANK)
            {
                // The name sits at x 300 in room rows and x 380 in global rows.
                ExtendUtils.SetAnchorPositionX(Text_PlayerName.transform, 300);
                Text_Rank.text = this.ChampionRoomData.rank.ToString();
            }
            else if (FromChampionRankType == ChampionRankType.GLOBALRANK)
            {
                ExtendUtils.SetAnchorPositionX(Text_PlayerName.transform, 380);
                // Only global rows turn a rank of -1 into the overflow label; room rows print the
                // number as it is.
                if (this.ChampionRoomData.rank == -1)
                    Text_Rank.text = "100000+";
                else
                    Text_Rank.text = this.ChampionRoomData.rank.ToString();
            }
            // The player id is stored as a string, so the local id is converted with ToString
            // before the comparison.
            if (this.ChampionRoomData.PlayerId == PlayerModel.Instance.ID.ToString())
                Text_PlayerName.color = CommonUtil.GetColorFromHtml("#fff004");
            else
                Text_PlayerName.color = Color.white;
        }

        /// <summary>
        /// Shared buffer that GetSelfRankBgName overwrites on every call.
        /// </summary>
        string value = string.Empty;
        /// <summary>
        /// The player's own row always gets sprite 05. Other rows get 01 to 03 for ranks 1 to 3 and
        /// 04 for every other rank, including -1.
        /// </summary>
        private string GetSelfRankBgName(int ranking)
        {
            if (this.ChampionRoomData.PlayerId.Equals(PlayerModel.Instance.ID.ToString()))
            {
                value = "Ui_Sell_Activity_ranking_05";
            }
            else
            {
                switch (ranking)
                {
                    case 1:
                        value = "Ui_Sell_Activity_ranking_01";
                        break;
                    case 2:
                        value = "Ui_Sell_Activity_ranking_02";
                        break;
                    case 3:
                        value = "Ui_Sell_Activity_ranking_03";
                        break;
                    default:
                        value = "Ui_Sell_Activity_ranking_04";
                        break;
                }
            }
            return value;
        }

        /// <summary>
        /// Takes msg.DBonus from RankDropInfo, not HotMsg.DBonus. It hides all three slots, then
        /// fills slot i with reward i at scale 0.55; more than three rewards cannot fit.
        /// </summary>
        private void SetAwardItems(List<DBonus> rewards)
        {
            if (rewards != null)
            {
                for (int i = 0; i < rewardList.Count; i++)
                {
                    rewardList[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < rewards.Count; i++)
                {
                    rewardList[i].SetData(rewards[i].type,rewards[i].amountType,rewards[i].amount, false, false);
                    rewardList[i].SetItemScale(0.55f);
                    // SetData has hidden the row before this runs, so activeInHierarchy is false
                    // and each filled slot is switched back on.
                    if (!rewardList[i].gameObject.activeInHierarchy)
                    {
                        rewardList[i].gameObject.SetActive(true);
                    }
                }
            }
        }

        public void Show()
        {
            this.gameObject.SetActive(true);
        }

        public void Hide()
        {
            this.gameObject.SetActive(false);
        }
    }
}
