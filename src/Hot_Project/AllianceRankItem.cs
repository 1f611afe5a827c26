/*
 * Fills one row of an alliance ranking list from a DLeagueRankingInfo record and keeps track of
 * which icon groups it loaded so they can be released later. SetMonoSkin binds a row to its
 * prefab: it looks up the labels, images and view button by name and stores the row in the skin's
 * bindData, and GetByComponent uses that so repeated lookups on the same skin return the same
 * wrapper. SetItemData picks the rank and row backgrounds, sizes the text to fit, wires the view
 * button to open the alliance info window, and sets the banner icons. Loaded sprite groups go into
 * _needUnload, which OnDisable and OnDestroy pass to ReplaceAssetManager.UnloadAll.
 */
using HotMsg;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class AllianceRankItem
    {
        public TextMeshProUGUI mRankText;
        public TextMeshProUGUI mAllianceNameText;
        public TextMeshProUGUI mAllianceLeaderText;
        public TextMeshProUGUI mAllianceScoreText;
        public Image mItemBg;
        public Image mRankBg;
        public Image mAllianceIcon;
        public Image mAllianceIconBg;
        public GameButton mViewBtn;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Icon groups this row has loaded; SetItemData adds to it and the two unload methods hand
        /// it to ReplaceAssetManager.UnloadAll.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        
        private void OnDestroy()
        {
            // Releases every recorded group and then drops the table itself, unlike OnDisable,
            // which keeps the table for further loads.
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        private void OnDisable()
        {
            // Releases the recorded groups but keeps the table, so the row can be filled again
            // afterwards.
            ReplaceAssetManager.UnloadAll(_needUnload);
        }
        
        public void SetItemData(DLeagueRankingInfo itemData, int index,Material fontMat)
        {
            

            // Ranks 1, 2 and 3 each get their own frame sprite and every other rank shares one;
            // the given font material is applied to the rank label in all four cases.
            if (itemData.ranking == 1)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_rank_frame_003");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.LeagueRank);
            }
            else if (itemData.ranking == 2)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_rank_frame_004");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.LeagueRank);
            }
            else if (itemData.ranking == 3)
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_rank_frame_005");
                mRankText.fontMaterial = fontMat;
            }
            else
            {
                mRankBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_rank_frame_002");
                mRankText.fontMaterial = fontMat;
                _needUnload.AddUnloadSprite(IconType.LeagueRank);
            }
            
            // The player's own alliance is found by comparing names, and only when HasLeague is
            // true, so MyAllianceInfo is not read for players outside an alliance.
            if (Singleton<AllianceModel>.Instance.HasLeague && itemData.name == Singleton<AllianceModel>.Instance.MyAllianceInfo.Name)
            {
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_rank_frame_001");
                _needUnload.AddUnloadSprite(IconType.LeagueRank);
            }
            else
            {
                mItemBg.sprite = ReplaceAssetManager.LoadSprite(IconType.LeagueRank, "Ui_raids_frame_019");
                _needUnload.AddUnloadSprite(IconType.LeagueRank);
            }
            mRankText.text = itemData.ranking.ToString();
            // Three-digit ranks get smaller text: rank 99 stays at 80 and rank 100 drops to 60.
            if (itemData.ranking >= 100)
            {
                mRankText.fontSize = 60;
            }
            else
            {
                mRankText.fontSize = 80;
            }

            mAllianceNameText.text = CommonUtil.FilterFontSizeTag(itemData.name);
            // Font size steps down with the length of the unfiltered name: 12 characters gives 45,
            // 18 gives 40 and 21 gives 30.
            if (itemData.name.Length > 20)
            {
                mAllianceNameText.fontSize = 30;
            }
            else if (itemData.name.Length > 15)
            {
                mAllianceNameText.fontSize = 40;
            }
            else
            {
                mAllianceNameText.fontSize = 45;
            }
            
            string leaderName =
                        LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(itemData.leader, true) );
            // The length is taken from the whole localized line, template text included, not just
            // the leader's name: 22 characters gives 30 and 25 gives 25.
            if (leaderName.Length > 24)
            {
               mAllianceLeaderText.fontSize = 25;
            }
            else if (leaderName.Length > 20)
            {
                mAllianceLeaderText.fontSize = 30;
            }
            else
            {
                mAllianceLeaderText.fontSize = 35;
            }
            
            mAllianceLeaderText.text = LanguageManager.Instance.GetLanguageText("alliance_leader_name_001", CommonUtil.FilterFontSizeTag(itemData.leader, true) );
            mAllianceScoreText.text = LanguageManager.Instance.GetLanguageText("alliance_score_number_001", itemData.score);

            // Clearing first keeps a reused row from stacking handlers from earlier data; the
            // lambda captures this call's itemData, so a click opens the alliance shown now.
            mViewBtn.onEnableClick.RemoveAllListeners();
            mViewBtn.onEnableClick.AddListener(() =>
            {
                WindowManager.ShowWindow(WindowID.WindowID_AllianceInfoScript, new Window_AllianceInfoScript.Param()
                {
                    AllianceId = itemData.id,
                    AllianceInfoType = AllianceInfoType.None,
                });
            });
            
             
            // SetAllianceIcon returns the icon group the banner came from, and that group is
            // recorded for unloading along with the background group.
            IconType iconType = CommonUtil.SetAllianceIcon(mAllianceIcon, itemData.banner);
            CommonUtil.SetAllianceIconBg(mAllianceIconBg, itemData.bannerBackgroud);
            _needUnload.AddUnloadSprite(iconType);
            _needUnload.AddUnloadSprite(IconType.AllianceIconBg);
        }

        public AllianceRankItem()
        {
        }

        public AllianceRankItem(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public AllianceRankItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // bindData is set first so GetByComponent finds this instance later; the names passed
            // below must match the names registered in the skin.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            mRankText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mRankText");
            mAllianceNameText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceNameText");
            mAllianceLeaderText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceLeaderText");
            mAllianceScoreText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("mAllianceScoreText");
            mItemBg = monoSkin.GetComponentInMonoSkin<Image>("mItemBg");
            mRankBg = monoSkin.GetComponentInMonoSkin<Image>("mRankBg");
            mAllianceIcon = monoSkin.GetComponentInMonoSkin<Image>("mAllianceIcon");
            mAllianceIconBg = monoSkin.GetComponentInMonoSkin<Image>("mAllianceIconBg");
            mViewBtn = monoSkin.GetComponentInMonoSkin<GameButton>("mViewBtn");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        public static implicit operator bool(AllianceRankItem value)
        {
            // A row counts as true only when it exists and is bound to a skin; one made with the
            // empty constructor, or from an object without a MonoSkin, is false.
            return value != null && value.monoSkin != null;
        }

        public static AllianceRankItem GetByComponent(GameObject go)
        {
            // Returns the wrapper already bound to the object's skin if there is one; otherwise a
            // new instance binds itself, or stays unbound when the object has no MonoSkin.
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is AllianceRankItem)
                return skin.bindData as AllianceRankItem;
            return new AllianceRankItem(go);
        }
    }
    
}
