/*
 * Binds one row of a medal ranking list to its UI widgets and fills it from a DHumanRankingInfo
 * record. A MonoSkin supplies the widgets by name through SetMonoSkin, which also stores this
 * object as the skin's bindData so GetByComponent can return the same instance later. SetItemData
 * needs the widgets to be bound first. From the record and the row type it picks the reward icon,
 * the rank frame, the text colours, the font sizes and the click action. Every sprite it loads is
 * recorded in one unload table, which OnDisable releases in a single call.
 */
using HotMsg;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

namespace Hot_Project
{
    public class MedalRankItem
    {
        public TextMeshProUGUI mRankText;
        public TextMeshProUGUI mPlayerNameText;
        public TextMeshProUGUI mAllianceNameText;
        public TextMeshProUGUI mMedalText;
        public Image mItemBg;
        public Image mRankBg;
        public AvatarItem avatarItem;
        public GameObject mRewardCup;
        public GameObject mRewardMedals;
        private long id;
        /// <summary>
        /// Copy of the row type passed to SetItemData; it decides which click handler is attached.
        /// </summary>
        private RankItemType showType;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        /// <summary>
        /// One table per row, reused across repeated SetItemData calls, so every atlas loaded for
        /// this row can be released together.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        private void OnDisable()
        {
            // Releases everything recorded by the sprite loads in SetItemData.
            ReplaceAssetManager.UnloadAll(_needUnload);
        }
        /// <summary>
        /// Requires SetMonoSkin to have run, because every widget field is dereferenced here.
        /// Calling it again on a reused row overwrites all visuals and replaces the click handler.
        /// </summary>
        public void SetItemData(DHumanRankingInfo itemData, int index, Material fontMat, RankItemType type = RankItemType.GroupNormal)
        {
            this.id = itemData.id;

            showType = type;
            // GroupLootCheck and BalanceRankingList show the medal icon and hide the cup, while
            // every other type does the reverse. Only mRewardMedals is null-checked, so a skin
            // without it leaves both icons untouched.
            if (type == RankItemType.GroupLootCheck)
            {
                if (mRewardMedals != null)
                {
                    mRewardMedals.SetActive(true);
                    mRewardCup.SetActive(false);
                }
            }
            else if (type == RankItemType.BalanceRankingList)
            {
                if (mRewardMedals != null)
                {
                    mRewardMedals.SetActive(true);
                    mRewardCup.SetActive(false);
                }
            }
            else
            {
                if (mRewardMedals != null)
                {
                    mRewardMedals.SetActive(false);
                    mRewardCup.SetActive(true);
                }
            }


            // The medal level is derived from the score by CommonUtil.CalculateMedalLv, not read
            // from the record.
            avatarItem.SetItemData(new AvatarItem.Param
            {
                AvatarInfo = itemData.avatarInfo,
                ImageId = itemData.icon,
                MedalLevel = CommonUtil.CalculateMedalLv(itemData.score),
                PlayerLevel = itemData.level,
            });

            // Ranks 1, 2 and 3 each get their own frame. Any other value, including 0 or a
            // negative rank, falls to the default frame. Every branch applies the same font
            // material.
            if (itemData.ranking == 1)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_rank_frame_003");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }
            else if (itemData.ranking == 2)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_rank_frame_004");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }
            else if (itemData.ranking == 3)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_rank_frame_005");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }
            else
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_rank_frame_002");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }
            // The viewer's own row is recognised by matching the record id against PlayerModel's
            // ID and gets highlight colours and a separate background.
            if (itemData.id == PlayerModel.Instance.ID)
            {
                mPlayerNameText.color = UIColor.yellow1;
                mAllianceNameText.color = UIColor.green1;
                mMedalText.color = UIColor.yellow1;
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_rank_frame_001");
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }
            else
            {
                mPlayerNameText.color = UIColor.white1;
                mAllianceNameText.color = UIColor.blue1;
                mMedalText.color = UIColor.white1;
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.UiAltas, "Ui_raids_frame_019");
                _needUnload.AddUnloadSprite(IconType.UiAltas);
            }

            // The thresholds are checked on the raw name before FilterFontSizeTag, so any tag
            // characters count. For example, 21 characters give size 30, 15 to 20 give 40, and 14
            // or fewer give 50.
            if (itemData.name.Length > 20)
            {
                mPlayerNameText.fontSize = 30f;
            }
            else if (itemData.name.Length > 14)
            {
                mPlayerNameText.fontSize = 40f;
            }
            else
            {
                mPlayerNameText.fontSize = 50f;
            }
            mPlayerNameText.text = CommonUtil.FilterFontSizeTag(itemData.name);

            mRankText.text = itemData.ranking.ToString();
            // Three-digit ranks such as 100 or more use the smaller size 60 so they fit the frame;
            // 99 still gets 80.
            if (itemData.ranking >= 100)
            {
                mRankText.fontSize = 60f;
            }
            else
            {
                mRankText.fontSize = 80f;
            }
            mAllianceNameText.text = CommonUtil.FilterFontSizeTag(itemData.leagueName);

            // With no alliance the name sits at y 0, centred on the row. Otherwise it moves up to
            // y 16 to leave room for the alliance line. The alliance line uses the same length
            // thresholds as the name, with sizes 30, 35 and 40.
            if (string.IsNullOrEmpty(itemData.leagueName))
            {
                mPlayerNameText.rectTransform.anchoredPosition = new Vector3(mPlayerNameText.rectTransform.anchoredPosition.x, 0, 0);
            }
            else
            {
                mPlayerNameText.rectTransform.anchoredPosition = new Vector3(mPlayerNameText.rectTransform.anchoredPosition.x, 16, 0);
                if (itemData.leagueName.Length > 20)
                {
                    mAllianceNameText.fontSize = 30f;
                }
                else if (itemData.leagueName.Length > 14)
                {
                    mAllianceNameText.fontSize = 35f;
                }
                else
                {
                    mAllianceNameText.fontSize = 40f;
                }
            }
            mMedalText.text = itemData.score.ToString();

            // Existing listeners are cleared first so a reused row does not stack handlers from
            // earlier records. The lookup assumes mItemBg carries a GameButton.
            GameButton gameButton = mItemBg.transform.GetComponent<GameButton>();
            gameButton.onEnableClick.RemoveAllListeners();
            if (showType == RankItemType.GroupLootCheck)
            {
                // The lambda captures itemData, so a click opens the record this row was last
                // filled with. The RaidsModel values are read at click time, not at bind time.
                gameButton.onEnableClick.AddListener(() =>
                {
                    // When the contest model is 3, the new player-info window opens with
                    // NewDefTeamID_1, and the loot-check flag is set before it shows. Any other
                    // model uses the older window with DefTeamID.
                    if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
                    {
                        HotSingleton<RaidsModel>.Instance.IsRankLootCheckPlayerInfo = true;
                        WindowManager.ShowWindow(WindowID.WindowID_NewRaidPlayerInfo, new Window_NewRaidPlayerInfo.Param
                        {
                            targetId = itemData.id,
                            teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,
                            isRobot = false
                        });
                    }
                    else
                    {
                        WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
                        {
                            targetId = itemData.id,
                            teamId = HotSingleton<RaidsModel>.Instance.DefTeamID,
                            OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,
                            isRobot = false
                        });
                    }
                });
            }
            else if (showType == RankItemType.BalanceRankingList)
            {
                // Balance rows pass the banned defence team id and the balance-attack origin.
                gameButton.onEnableClick.AddListener(() =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
                    {
                        targetId = itemData.id,
                        teamId = HotSingleton<RaidsBalanceModel>.Instance.BanDefTeamID,
                        OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeBalanceAttack,
                        isRobot = false
                    });
                });

            }
            else
            {
                // Other row types open player info with only the target id and no team or origin.
                gameButton.onEnableClick.AddListener(() =>
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param
                    {
                        targetId = itemData.id,
                        isRobot = false,
                    });
                });

            }

        }
        /// <summary>
        /// Leaves every widget unbound, so SetMonoSkin must be called before SetItemData.
        /// </summary>
        public MedalRankItem()
        {
        }

        /// <summary>
        /// If the GameObject has no MonoSkin, the item stays unbound.
        /// </summary>
        public MedalRankItem(GameObject go)
        {
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                this.SetMonoSkin(monoSkin);
            }
        }

        public MedalRankItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Each widget is found by its own field name through nameof, so the names inside the skin
        /// must match these fields. Renaming a field breaks its lookup. Setting bindData first lets
        /// GetByComponent find this instance later.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.mRankText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>(nameof(mRankText));
            this.mPlayerNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>(nameof(mPlayerNameText));
            this.mAllianceNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>(nameof(mAllianceNameText));
            this.mMedalText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>(nameof(mMedalText));
            this.mItemBg = monoSkin.GetComponentInMonoSkin<Image>(nameof(mItemBg));
            this.mRankBg = monoSkin.GetComponentInMonoSkin<Image>(nameof(mRankBg));
            this.mRewardCup = monoSkin.GetGameObject(nameof(mRewardCup));
            this.mRewardMedals = monoSkin.GetGameObject(nameof(mRewardMedals));
            this.avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>(nameof(avatarItem));
            AfterSetMonoSkin();
        }

        /// <summary>
        /// Empty hook that runs after all widgets are bound.
        /// </summary>
        public void AfterSetMonoSkin()
        {

        }

        /// <summary>
        /// True only when the item exists and its monoSkin passes Unity's object check, so a row
        /// whose skin has been destroyed counts as false.
        /// </summary>
        public static implicit operator bool(MedalRankItem value)
        {
            var isNotNull = value != null && (bool)value.monoSkin;
            return isNotNull;
        }

        public static MedalRankItem GetByComponent(GameObject go)
        {
            // Returns the item already bound to this skin when there is one; otherwise it builds
            // and binds a new one.
            var monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is MedalRankItem)
            {
                return monoSkin.bindData as MedalRankItem;
            }
            return new MedalRankItem(monoSkin);
        }
    }
}
