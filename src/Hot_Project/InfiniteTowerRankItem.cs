/*
 * Fills one row of an infinite tower ranking list through a MonoSkin-bound view. SetMonoSkin looks
 * up the widgets by name and hooks OnDestory to the skin's destroy event. SetItemData then sets
 * the avatar, rank frame, local-player highlight, text sizes and a click handler that opens a
 * player info window. Background sprites loaded along the way are recorded and released when the
 * skin is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace Hot_Project
{
    public class InfiniteTowerRankItem
    {
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        public TextMeshProUGUI mRankText;
        public TextMeshProUGUI mPlayerNameText;
        public TextMeshProUGUI mMedalText;
        public Image mItemBg;
        public Image mRankBg;
        public AvatarItem avatarItem;
        public GameButton GameButton_Item;
        /// <summary>
        /// Records each background icon type that SetItemData loads, so OnDestory can release them
        /// through ReplaceAssetManager.UnloadAll.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        private void OnDestory()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
        }

        /// <summary>
        /// Ranks 1, 2 and 3 each get their own frame sprite, and every other rank shares one. All
        /// branches apply fontMat to the rank text. The medal level shown on the avatar is derived
        /// from the score.
        /// </summary>
        public void SetItemData(InfiniteTowerRankingInfo itemData, int index, Material fontMat)
        {
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = itemData.avatarInfo,
                ImageId = itemData.icon,
                MedalLevel = CommonUtil.CalculateMedalLv(itemData.score), 
                PlayerLevel = itemData.level,
            });
            if (itemData.ranking == 1)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_rank_frame_003");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.BG);
            }
            else if (itemData.ranking == 2)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_rank_frame_004");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.BG);
            }
            else if (itemData.ranking == 3)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_rank_frame_005");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.BG);
            }
            else
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_rank_frame_002");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.BG);
            }

            // Compares the row id to the local player's ID; a match turns the name and medal text
            // yellow and uses its own background frame.
            if (itemData.id == PlayerModel.Instance.ID)
            {
                mPlayerNameText.color = UIColor.yellow1;
                mMedalText.color = UIColor.yellow1;
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_rank_frame_001");
                _needUnload.AddUnloadSprite(IconType.BG);
            }
            else
            {
                mPlayerNameText.color = UIColor.white1;
                mMedalText.color = UIColor.white1;
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.BG, "Ui_raids_frame_019");
                _needUnload.AddUnloadSprite(IconType.BG);
            }
            // Picks a smaller font for longer names: over 20 characters gives 30, 15 to 20 gives
            // 40, otherwise 50. A 16-character name gets 40. The length is taken before
            // FilterFontSizeTag runs, so any tags in the name count toward it.
            if (itemData.name.Length > 20)
            {
                mPlayerNameText.fontSize = 30;
            }
            else if (itemData.name.Length > 14)
            {
                mPlayerNameText.fontSize = 40;
            }
            else
            {
                mPlayerNameText.fontSize = 50;
            }
            mPlayerNameText.text = CommonUtil.FilterFontSizeTag(itemData.name, true);
            mRankText.text = itemData.ranking.ToString();
            // Ranks of three or more digits drop from size 80 to 60.
            if (itemData.ranking >= 100)
            {
                mRankText.fontSize = 60;
            }
            else
            {
                mRankText.fontSize = 80;
            }
            mMedalText.text = itemData.score.ToString();
            // Rows can be filled again, so existing handlers are cleared first; otherwise one
            // click would open the window once per earlier fill. The new lambda captures this
            // call's itemData.
            GameButton_Item.onEnableClick.RemoveAllListeners();
            GameButton_Item.onEnableClick.AddListener(() =>
            {
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = itemData.id,
                    isRobot = false,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromInfiniteTowerRank,
                    teamId = 1801,
                });
            });
        }

        public InfiniteTowerRankItem(){}
        /// <summary>
        /// When go has no MonoSkin, the row stays unbound.
        /// </summary>
        public InfiniteTowerRankItem(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                SetMonoSkin(ms);
            }
        }

        public InfiniteTowerRankItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Sets bindData so GetByComponent can later return this instance, then resolves each
        /// widget by its child name.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            mRankText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mRankText");
            mPlayerNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mPlayerNameText");
            mMedalText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mMedalText");
            mItemBg = monoSkin.GetComponentInMonoSkin<Image>("mItemBg");
            mRankBg = monoSkin.GetComponentInMonoSkin<Image>("mRankBg");
            avatarItem = monoSkin.GetComponentInMonoSkin<AvatarItem>("avatarItem");
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestory;
        }

        /// <summary>
        /// Uses the Unity object check on monoSkin, so a row whose skin was destroyed converts to
        /// false.
        /// </summary>
        public static implicit operator bool(InfiniteTowerRankItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the row already bound to the MonoSkin, or binds a new one; the GameObject is
        /// expected to carry a MonoSkin.
        /// </summary>
        public static InfiniteTowerRankItem GetByComponent(GameObject go)
        {
            var first = go.GetComponent<MonoSkin>();
            if (first != null && first.bindData is InfiniteTowerRankItem)
            {
                return first.bindData as InfiniteTowerRankItem;
            }
            else
            {
                return new InfiniteTowerRankItem(first);
            }
        }
    }
}
