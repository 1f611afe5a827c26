/*
 * Wraps a hero-card prefab driven by a MonoSkin and fills it from a HeroData for one of many
 * screens, chosen by OpenHeroInfoType and OpenHeroInfoFrom. SetUIData runs first, from the
 * MonoSkin constructor, and wires three click buttons to showHeroInfo, OnHeroInfo and
 * OnAssistBtnClick. IniUI, or SetHeroDataHp which calls it, then stores the hero, screen type,
 * source, team id, position and click callbacks in fields. The click handlers and
 * loadEffectEvolution read those fields later. Sprites loaded while filling the card are recorded
 * in m_needUnload, which OnDisable and OnDestroy pass to ReplaceAssetManager.UnloadAll.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class RaidsHeroItemInfoScript
    {
        public MonoSkin monoSkin;
        public GameButton GameButton_HeroInfo;   //点击查看英雄详情
        public GameButton GameButton_Question;  //弹出英雄词缀
        public GameButton GameButton_NoData;//初始化显示一个叹号
        /// <summary>
        /// Receives an AddUnloadSprite entry after the sprite loads in IniUI and SetHeroDataHp;
        /// OnDisable and OnDestroy hand it to ReplaceAssetManager.UnloadAll, and OnDestroy sets it
        /// to null afterwards.
        /// </summary>
        public RecordUnloadAssetsTable m_needUnload = new RecordUnloadAssetsTable();

        public Image Image_Bg;  //英雄框
        public Image Image_AvatarBg;    //英雄头像背景框
        public Image Image_HeroIcon;    //英雄头像
        public Image Image_HeroFrame;   //英雄头像外框

        public GameObject Rect_Common;
        public GameObject Rect_LevelBg;
        public GameObject Rect_LevelTitle;
        public RectTransform blackRankTf;   //黑星评分底板
        public RectTransform blackRankTf1;   //突破星

        public Image Image_B4;
        public Image Image_B3;
        public Image Image_B2;
        public Image Image_B1;
        public Image Image_Y4;
        public Image Image_Y3;
        public Image Image_Y2;
        public Image Image_Y1;

        public Image Image_BreakBg1;
        public Image Image_Break1;

        public Image Image_TalentLevel;    //天赋等级
        public TextMeshProUGUI Text_TalentLevel;    //天赋等级
        public TextMeshProUGUI Text_HeroLevel;  //英雄等级

        /// <summary>
        /// SetUIData gives these arrays fixed lengths: five base stars, four black and four yellow
        /// rank stars, one break background and one break star. IniUI indexes them with config and
        /// save values, so those values must stay within these lengths.
        /// </summary>
        public Image[] Image_Stars; //原来底板五颗星

        public Image[] Image_BlackStar; //黑星
        public Image[] Image_YellowStar;//黄星
        public Image[] Image_BreakBgStar;//突破背景星
        public Image[] Image_BreakStar;//突破黄星
        public Image Image_Star1;   //破损原十星
        public Image Image_Star2;
        public Image Image_Star3;
        public Image Image_Star4;
        public Image Image_Star5;

        public GameObject Image_NoData; //顶部叹号
        public Image Image_FamilyIcon;  //羁绊伙伴
        public Image Image_Select;  //挑选框

        /// <summary>
        /// Found through GetComponentInMonoSkin rather than GetComponent; SetUIData dereferences
        /// it, so the skin must provide it.
        /// </summary>
        private GameButton GameButton_Assist;

        /// <summary>
        /// Set by IniUI and read by the click handlers and loadEffectEvolution; null marks an empty
        /// slot.
        /// </summary>
        private HeroData HeroData;
        private OpenHeroInfoType openHeroInfoType;
        /// <summary>
        /// IniUI assigns only one of these two callbacks per call, chosen by whether tournamentTeam
        /// is positive; the other keeps whatever an earlier call stored.
        /// </summary>
        private System.Action onClickHero;
        private System.Action<int> onClickTournamentHero;
        /// <summary>
        /// Copy of IniUI's tournamentTeam; above zero, showHeroInfo invokes onClickTournamentHero
        /// with this value instead of onClickHero.
        /// </summary>
        private int clickTeam;
        private OpenHeroInfoFrom curFromType;

        public Image Image_BalanceIcon; //平衡列表中的锁
        private int position;  //英雄所在的下标,对应服务器position,表示阵型
        /// <summary>
        /// Team id from IniUI, forwarded to the hero info window; the values 1201 and 1301 also
        /// show Image_BalanceIcon.
        /// </summary>
        private int CurteamID;
        public RaidsHeroItemInfoScript() { }
        public RaidsHeroItemInfoScript(MonoSkin monoSkin)
        {
            SetUIData(monoSkin);
        }
        /// <summary>
        /// Caches each named child of the skin in the public fields. GameButton_Question is
        /// null-checked before use. GameButton_HeroInfo, GameButton_NoData, GameButton_Assist and
        /// the three Rect_ objects are dereferenced directly, so the prefab must contain them.
        /// </summary>
        public void SetUIData(MonoSkin monoSkin)
        {
            this.monoSkin = monoSkin;
            GameButton_HeroInfo = monoSkin.GetComponent("GameButton_HeroInfo", typeof(GameButton)) as GameButton;
            GameButton_Question = monoSkin.GetComponent("GameButton_Question", typeof(GameButton)) as GameButton;
            GameButton_NoData = monoSkin.GetComponent("GameButton_NoData", typeof(GameButton)) as GameButton;
            Image_Bg = monoSkin.GetComponent("Image_Bg", typeof(Image)) as Image;
            Image_AvatarBg = monoSkin.GetComponent("Image_AvatarBg", typeof(Image)) as Image;
            Image_HeroIcon = monoSkin.GetComponent("Image_HeroIcon", typeof(Image)) as Image;
            blackRankTf = monoSkin.GetComponent("blackRankTf", typeof(RectTransform)) as RectTransform;
            blackRankTf1 = monoSkin.GetComponent("blackRankTf1", typeof(RectTransform)) as RectTransform;
            Image_B4 = monoSkin.GetComponent("Image_B4", typeof(Image)) as Image;
            Image_B3 = monoSkin.GetComponent("Image_B3", typeof(Image)) as Image;
            Image_B2 = monoSkin.GetComponent("Image_B2", typeof(Image)) as Image;
            Image_B1 = monoSkin.GetComponent("Image_B1", typeof(Image)) as Image;
            Image_Y4 = monoSkin.GetComponent("Image_Y4", typeof(Image)) as Image;
            Image_Y3 = monoSkin.GetComponent("Image_Y3", typeof(Image)) as Image;
            Image_Y2 = monoSkin.GetComponent("Image_Y2", typeof(Image)) as Image;
            Image_Y1 = monoSkin.GetComponent("Image_Y1", typeof(Image)) as Image;
            Image_BreakBg1 = monoSkin.GetComponent("Image_BreakBg1", typeof(Image)) as Image;
            Image_Break1 = monoSkin.GetComponent("Image_Break1", typeof(Image)) as Image;
            Image_TalentLevel = monoSkin.GetComponent("Image_TalentLevel", typeof(Image)) as Image;
            Text_HeroLevel = monoSkin.GetComponent("Text_HeroLevel", typeof(TextMeshProUGUI)) as TextMeshProUGUI;
            Image_Star1 = monoSkin.GetComponent("Image_Star1", typeof(Image)) as Image;
            Image_Star2 = monoSkin.GetComponent("Image_Star2", typeof(Image)) as Image;
            Image_Star3 = monoSkin.GetComponent("Image_Star3", typeof(Image)) as Image;
            Image_Star4 = monoSkin.GetComponent("Image_Star4", typeof(Image)) as Image;
            Image_Star5 = monoSkin.GetComponent("Image_Star5", typeof(Image)) as Image;
            Image_FamilyIcon = monoSkin.GetComponent("Image_FamilyIcon", typeof(Image)) as Image;
            GameButton_NoData = monoSkin.GetComponent("GameButton_NoData", typeof(GameButton)) as GameButton;
            Image_NoData = monoSkin.GetGameObject("Image_NoData");
            Text_TalentLevel = monoSkin.GetComponent("Text_TalentLevel", typeof(TextMeshProUGUI)) as TextMeshProUGUI;
            // The frame field is read from the child named "Image_Frame", not "Image_HeroFrame".
            Image_HeroFrame = monoSkin.GetComponent("Image_Frame", typeof(Image)) as Image;
            Image_BalanceIcon = monoSkin.GetComponent("Image_BalanceIcon", typeof(Image)) as Image;

            // Entries run B1..B4 and Y1..Y4 in ascending order, so index i is star i+1 and IniUI
            // lights the first N. For example, maxTitle 3 lights Image_B1, Image_B2 and Image_B3.
            Image_BlackStar = new Image[] { this.Image_B1, this.Image_B2, this.Image_B3, this.Image_B4 };
            Image_YellowStar = new Image[] { this.Image_Y1, this.Image_Y2, this.Image_Y3, this.Image_Y4 };
            Image_Stars = new Image[] { this.Image_Star1, this.Image_Star2, this.Image_Star3, this.Image_Star4, this.Image_Star5 };
            Image_BreakBgStar = new Image[] { Image_BreakBg1 };
            Image_BreakStar = new Image[] { Image_Break1 };

            // These go through Transform.gameObject, so the named children must exist when
            // SetUIData runs.
            Rect_Common = monoSkin.GetComponent("Rect_Common", typeof(Transform)).gameObject;
            Rect_LevelBg = monoSkin.GetComponent("Rect_LevelBg", typeof(Transform)).gameObject;
            Rect_LevelTitle = monoSkin.GetComponent("Rect_LevelTitle", typeof(Transform)).gameObject;

            GameButton_Assist = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Assist");

            // Each listener list is cleared before adding, so running SetUIData again on the same
            // skin leaves one handler per button instead of stacking copies.
            GameButton_HeroInfo.onEnableClick.RemoveAllListeners();
            GameButton_HeroInfo.onEnableClick.AddListener(showHeroInfo);

            if (GameButton_Question != null)
            {
                GameButton_Question.onEnableClick.RemoveAllListeners();
                GameButton_Question.onEnableClick.AddListener(OnHeroInfo);
            }

            // The empty-slot button shares showHeroInfo with the hero button; with HeroData null,
            // that handler goes straight to the stored click callbacks.
            GameButton_NoData.onEnableClick.RemoveAllListeners();
            GameButton_NoData.onEnableClick.AddListener(showHeroInfo);

            GameButton_Assist.onEnableClick.RemoveAllListeners();
            GameButton_Assist.onEnableClick.AddListener(OnAssistBtnClick);
        }
        private bool selected;
        /// <summary>
        /// The setter acts only on a change and toggles Image_Select's GameObject when that image
        /// exists. SetUIData does not look Image_Select up, so unless it is assigned from outside,
        /// the setter only stores the flag.
        /// </summary>
        public bool Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (value != selected)
                {
                    selected = value;
                    if (Image_Select)
                    {
                        Image_Select.gameObject.SetActive(selected);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the named UI prefab and instantiates it under parent via UGUIHelper.AddChild. It
        /// applies a uniform scale and wraps the new MonoSkin; for example, scale 0.8 gives
        /// localScale (0.8, 0.8, 0.8). Each call returns a new wrapper.
        /// </summary>
        public static RaidsHeroItemInfoScript GetHeroItem(GameObject parent, string prefabName, float scale = 1f)
        {
            GameObject prefabGo = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath(prefabName));
            GameObject temGo = UGUIHelper.AddChild(parent, prefabGo, true);
            temGo.transform.localScale = Vector3.one * scale;
            return new RaidsHeroItemInfoScript(temGo.GetComponent<MonoSkin>());
        }

        /// <summary>
        /// 初始化英雄信息
        /// </summary>
        /// <param name="heroData">英雄信息</param>
        /// <param name="type">那里调用</param>
        /// /// <param name="from">来自那个相似那个阵行</param>
        /// <param name="action">点击英雄自定义事件</param>
        /// /// <param name="actionargs">点击战队</param>
        /// 
        public void IniUI(HeroData heroData, OpenHeroInfoType type, OpenHeroInfoFrom from = OpenHeroInfoFrom.NONE, Action action = null, Action<int> actionargs = null, int tournamentTeam = 0, int CurteamID = 0, int position = 0)
        {
            // Every star image is hidden first, so a card filled again for another hero shows only
            // what this hero needs; the later steps only switch images on.
            this.position = position;
            this.CurteamID = CurteamID;
            curFromType = from;
            for (int i = 0; i < this.Image_Stars.Length; i++)
            {
                this.Image_Stars[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < this.Image_BlackStar.Length; i++)
            {
                this.Image_BlackStar[i].gameObject.SetActive(false);
                this.Image_YellowStar[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < this.Image_BreakBgStar.Length; i++)
            {
                this.Image_BreakBgStar[i].gameObject.SetActive(false);
                this.Image_BreakStar[i].gameObject.SetActive(false);
            }
            GameButton_HeroInfo.enabled = true;
            this.HeroData = heroData;
            this.openHeroInfoType = type;
            // The assist button is visible only for ActiveTourneyRaids, the same type that
            // OnAssistBtnClick requires before it acts.
            this.GameButton_Assist.gameObject.SetActive(type == OpenHeroInfoType.ActiveTourneyRaids);

            // A positive tournamentTeam keeps actionargs and ignores action; zero or less keeps
            // action and ignores actionargs.
            if (tournamentTeam > 0)
            {
                this.onClickTournamentHero = actionargs;
            }
            else
            {
                this.onClickHero = action;
            }
            this.clickTeam = tournamentTeam;

            // On an empty slot, the card shows the exclamation object, hides the hero and question
            // buttons and returns before any hero field is read. Only the NONE and OtherPlayer
            // sources restyle it. Any other source keeps the sprite and "empty" text colour left
            // by the prefab or an earlier call.
            if (heroData == null)
            {
                Image_NoData.SetActive(true);
                if (from == OpenHeroInfoFrom.NONE)
                {
                    this.Image_NoData.transform.GetComponent<Image>().sprite = ReplaceAssetManager.LoadSprite(IconType.CombatUi, "Ui_raids_frame_029");
                    ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.CombatUi);


                    // The "empty" child must exist under Image_NoData, as the result of Find is
                    // used directly.
                    this.Image_NoData.transform.Find("empty").GetComponent<TextMeshProUGUI>().color = UIColor.blue1;

                }
                else if (from == OpenHeroInfoFrom.OtherPlayer)
                {
                    this.Image_NoData.transform.GetComponent<Image>().sprite = ReplaceAssetManager.LoadSprite(IconType.CombatUi, "Ui_raids_frame_030");
                    ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.CombatUi);

                    this.Image_NoData.transform.Find("empty").GetComponent<TextMeshProUGUI>().color = UIColor.red1;
                }
                GameButton_HeroInfo.gameObject.SetActive(false);
                CommonUtil.ClearHeroItemEffect(Image_HeroFrame, false);

                if (GameButton_Question)
                {
                    GameButton_Question.gameObject.SetActive(false);
                }
                return;
            }
            // The frame effect is cleared on both the empty and the filled path, before
            // loadEffectEvolution can set a new one.
            CommonUtil.ClearHeroItemEffect(Image_HeroFrame, false);
            // FetterPreview and SkyLaddderModifierInfo skip this block; the closing switch hides
            // their frame when Rect_Common exists. For other types, the frame shows only if the
            // evolution switch is on and ConfHeroEvolve exists, using ConfHeroEvolve.frameImage.
            // The frame effect is added only if the frame-effect switch is on too; otherwise the
            // frame is hidden.
            if (type != OpenHeroInfoType.FetterPreview &&
               type != OpenHeroInfoType.SkyLaddderModifierInfo)
            {
                if (Singleton<ApplicationModel>.Instance.HeroEvolutionSwitch)
                {
                    if (this.HeroData!=null && this.HeroData.ConfHeroEvolve!=null)
                    {
                        if (Singleton<ApplicationModel>.Instance.HeroFrameEffectSwitch)
                        {
                            loadEffectEvolution();
                        }
                        Image_HeroFrame.gameObject.SetActive(true);
                        Image_HeroFrame.sprite=ReplaceAssetManager.LoadSprite(IconType.EvolveUi,this.HeroData.ConfHeroEvolve.frameImage);
                    }
                    else
                    {
                        Image_HeroFrame.gameObject.SetActive(false);
                    }
                }
                else
                {
                    Image_HeroFrame.gameObject.SetActive(false);
                }
            }
            // The question button is switched on only here, for FetterInfo and RankInfo; for other
            // types it keeps its previous state, apart from an empty slot hiding it.
            if (openHeroInfoType == OpenHeroInfoType.FetterInfo || openHeroInfoType == OpenHeroInfoType.RankInfo)
            {
                if (GameButton_Question != null)
                {
                    GameButton_Question.gameObject.SetActive(true);
                }
            }
            GameButton_HeroInfo.gameObject.SetActive(true);
            // The card frame and avatar background both come from the ConfRelation row for the
            // hero's relation, and the result of ConfRelation.Get is used without a null check.
            Image_Bg.sprite = ReplaceAssetManager.LoadSprite(IconType.Ui, ConfRelation.Get(heroData.ConfHero.relation).cardFrameImage);
            Image_AvatarBg.sprite = ReplaceAssetManager.LoadSprite(IconType.Ui, ConfRelation.Get(heroData.ConfHero.relation).avatarBg);
            Image_HeroIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.HeroIcon, heroData.ConfHero.icon);
            Image_NoData.SetActive(false);

            if (Image_BalanceIcon != null)
            {
                // Only team ids 1201 and 1301 show the lock; every other id, including the default
                // 0, hides it.
                if (CurteamID == 1201 || CurteamID == 1301)
                {
                    Image_BalanceIcon.gameObject.SetActive(true);
                }
                else
                {
                    Image_BalanceIcon.gameObject.SetActive(false);
                }
            }
            // One entry per sprite loaded above: two from IconType.Ui and one from
            // IconType.HeroIcon.
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Ui);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Ui);
            ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.HeroIcon);

            int breakCount;
            // The shown level is the base level plus the break level; for example, level 60 with
            // breakHeroLevel 5 shows "65".
            this.Text_HeroLevel.text = (heroData.Dhero.level + heroData.Dhero.breakHeroLevel).ToString();
            breakCount = heroData.Dhero.breakCount;

            // ConfHero.star must not exceed 5, the length of Image_Stars.
            for (int i = 0; i < heroData.ConfHero.star; i++)
            {
                this.Image_Stars[i].gameObject.SetActive(true);
            }
            // When exp is 1, the whole rank panel and every rank and break star are hidden.
            // Otherwise maxTitle black stars are lit, then Dhero.rank yellow stars, both at most
            // 4. The single break pair shows when breakCount is 1 or more.
            if (heroData.ConfHero.exp == 1)
            {
                this.blackRankTf.gameObject.SetActive(false);
                for (int i = 0; i < this.Image_BlackStar.Length; i++)
                {
                    this.Image_BlackStar[i].gameObject.SetActive(false);
                    this.Image_YellowStar[i].gameObject.SetActive(false);
                }
                for (int i = 0; i < this.Image_BreakBgStar.Length; i++)
                {
                    this.Image_BreakBgStar[i].gameObject.SetActive(false);
                    this.Image_BreakStar[i].gameObject.SetActive(false);
                }


            }
            else
            {
                this.blackRankTf.gameObject.SetActive(true);
                for (int i = 0; i < heroData.ConfHero.maxTitle; i++)
                {
                    this.Image_BlackStar[i].gameObject.SetActive(true);
                }
                for (int i = 0; i < heroData.Dhero.rank; i++)
                {
                    this.Image_YellowStar[i].gameObject.SetActive(true);

                }
                for (int i = 0; i < this.Image_BreakBgStar.Length; i++)
                {
                    this.Image_BreakBgStar[i].gameObject.SetActive(breakCount > i);
                    this.Image_BreakStar[i].gameObject.SetActive(breakCount > i);
                }
            }
            // The panel height follows the rank-star count even when the panel is hidden: 15 per
            // star plus 10, so maxTitle 4 gives 70 and maxTitle 2 gives 40. The width is kept.
            Vector2 temSize = blackRankTf.sizeDelta;
            temSize.y = (heroData.ConfHero.maxTitle) * 15 + 10;
            blackRankTf.sizeDelta = temSize;
            // The talent badge sits on the last visible star. With breakCount 1 it goes to
            // Image_BreakBg1; with no breaks it goes to black star maxTitle - 1, for example
            // Image_B3 when maxTitle is 3. A breakCount above 1, or maxTitle 0 with no breaks,
            // would index outside the arrays.
            if (breakCount > 0)
            {
                Vector3 temPos1 = this.Image_BreakBgStar[breakCount - 1].transform.position;
                this.Image_TalentLevel.transform.position = temPos1;


                // The position is copied in world space so the badge lines up with a star under a
                // different parent; the 9-unit lift is then applied in the badge's own local
                // space.
                temPos1 = this.Image_TalentLevel.transform.localPosition;
                temPos1.y += 9f;
                this.Image_TalentLevel.transform.localPosition = temPos1;
            }
            else
            {
                Vector3 temPos = this.Image_BlackStar[this.HeroData.ConfHero.maxTitle - 1].transform.position;
                this.Image_TalentLevel.transform.position = temPos;

                temPos = this.Image_TalentLevel.transform.localPosition;
                temPos.y += 9f;
                this.Image_TalentLevel.transform.localPosition = temPos;
            }
            // The badge needs at least one talent and the talent switch on; the count text is
            // written either way.
            this.Image_TalentLevel.gameObject.SetActive((this.HeroData.Dhero.talents.Count > 0) && Singleton<TalentModel>.Instance.TalentSwitch);

            this.Text_TalentLevel.text = this.HeroData.Dhero.talents.Count.ToString();
            this.GameButton_HeroInfo.IsPlayAnim = true;

            //查看伙伴羁绊的
            if (heroData.IsHaveFamily && Singleton<ApplicationModel>.Instance.FamilySwitch)
            {
                // The icon shows whenever the hero has a family and the switch is on. Its sprite
                // is replaced only when ConfFamily.Get returns a row; otherwise it keeps its
                // previous sprite.
                this.Image_FamilyIcon.gameObject.SetActive(true);
                ConfFamily temConfFamily = ConfFamily.Get(heroData.ConfHero.family);
                if (temConfFamily != null)
                {
                    this.Image_FamilyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Fetter, temConfFamily.icon);
                }
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.Fetter);
            }
            else
            {
                this.Image_FamilyIcon.gameObject.SetActive(false);
            }

            // Every IniUI call clears the selection state.
            this.Selected = false;
            // Both special types strip the card only when Rect_Common was found.
            // SkyLaddderModifierInfo hides Rect_Common with the level, rank, talent, family,
            // break-rank and frame elements, leaving the background and hero icon. FetterPreview
            // hides the same overlays and the hero icon, but keeps Rect_Common visible.
            switch (type)
            {
                case OpenHeroInfoType.SkyLaddderModifierInfo:
                    if (Rect_Common != null)
                    {
                        Rect_Common.gameObject.SetActive(false);
                        Rect_LevelBg.SetActive(false);
                        Rect_LevelTitle.SetActive(false);
                        blackRankTf.gameObject.SetActive(false);
                        Image_TalentLevel.gameObject.SetActive(false);
                        Image_FamilyIcon.gameObject.SetActive(false);
                        Text_HeroLevel.gameObject.SetActive(false);
                        blackRankTf1.gameObject.SetActive(false);
                        Image_HeroFrame.gameObject.SetActive(false);//装饰框
                    }
                    break;
                case OpenHeroInfoType.FetterPreview:
                    //图标，装饰框，装饰特效都关闭
                    if (Rect_Common != null)
                    {
                        Image_HeroIcon.gameObject.SetActive(false);
                        Image_HeroFrame.gameObject.SetActive(false);
                        Rect_Common.gameObject.SetActive(true);
                        Rect_LevelBg.SetActive(false);
                        Rect_LevelTitle.SetActive(false);
                        blackRankTf.gameObject.SetActive(false);
                        Image_TalentLevel.gameObject.SetActive(false);
                        Image_FamilyIcon.gameObject.SetActive(false);
                        Text_HeroLevel.gameObject.SetActive(false);
                        blackRankTf1.gameObject.SetActive(false);
                        Image_HeroFrame.gameObject.SetActive(false);//装饰框
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 设置英雄信息显示血量
        /// </summary>
        /// <param name="heroData"></param>
        /// <param name="curHp"></param>
        /// /// <param name="type"></param>
        /// <param name="from">战斗数据来自那个玩家</param>
        public void SetHeroDataHp(HeroData heroData, int curHp, OpenHeroInfoType type, OpenHeroInfoFrom from, Action action = null)
        {
            // No tournament team, team id or position is passed, so IniUI uses 0 for each: the
            // balance lock is hidden and the assist click returns early.
            IniUI(heroData, type, from, action);

            // A curHp of zero or below swaps the avatar background and icon for AllianceWarUi
            // sprites. This also runs for a null hero, after IniUI's empty-slot path has returned.
            if (curHp <= 0)
            {
                this.Image_AvatarBg.sprite = ReplaceAssetManager.LoadSprite(IconType.AllianceWarUi, "Ui_alliance war_frame_002");
                this.Image_HeroIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.AllianceWarUi, "Ui_alliance war_frame_001");
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.AllianceWarUi);
                ReplaceAssetManager.AddUnloadSprite(m_needUnload, IconType.AllianceWarUi);
            }

        }
        //仅供查看英雄详情的浮动窗口使用
        private void justShowHeroInfo()
        {
            // Opens the hero info window in FromView mode without a team id; an empty slot opens
            // nothing.
            if (this.HeroData != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromView });
            }
        }
        //仅供查看英雄词缀的浮动窗口使用
        private void OnHeroInfo()
        {
            // Handler of the question button: opens the hero info window in FromPreview mode with
            // the stored team id, or nothing for an empty slot.
            if (this.HeroData != null)
            {
                WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview , CurteamID = this.CurteamID});
            }
        }

        /// <summary>
        /// 展示英雄详细
        /// </summary>
        private void showHeroInfo()
        {
            // The callback path covers empty slots and cards whose source is NONE, except
            // TowerFloorEnemy and TowerWin, which open the window even with source NONE. A
            // positive clickTeam runs onClickTournamentHero with that team; otherwise onClickHero
            // runs. Either is passed to EventHelper.Instance.Do whether or not IniUI set it.
            if ((curFromType == OpenHeroInfoFrom.NONE && openHeroInfoType != OpenHeroInfoType.TowerFloorEnemy && openHeroInfoType != OpenHeroInfoType.TowerWin) || HeroData == null)
            {
                if (clickTeam > 0)
                {
                    EventHelper.Instance.Do(this.onClickTournamentHero, clickTeam);
                    return;
                }
                EventHelper.Instance.Do(this.onClickHero);
                return;
            }
            // Remaining cases map openHeroInfoType to a window mode. RankInfo and EquipmentInfo
            // keep their own mode. SkyLaddderPlayerTeam and ResurgenceBalance open as
            // SkyLaddderPlayerTeam without a team id. FetterInfo runs onClickHero instead of a
            // window, the other listed types open as FromPreview with CurteamID, and unlisted
            // types do nothing.
            if (this.HeroData != null)
            {
                if (openHeroInfoType == OpenHeroInfoType.FromPreview)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.RankInfo)
                {
                    //等级界面
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.RankInfo, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.EquipmentInfo)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.EquipmentInfo, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.SkyLaddderPlayerTeam || openHeroInfoType == OpenHeroInfoType.ResurgenceBalance)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.SkyLaddderPlayerTeam });
                }
                else if (openHeroInfoType == OpenHeroInfoType.SelfBalanceLoadTeam || openHeroInfoType == OpenHeroInfoType.FriendHelpTeam)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.FamilyMain)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.InfiniteTowerTeam)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.TowerFloorEnemy)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.TowerWin)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
                else if (openHeroInfoType == OpenHeroInfoType.FetterInfo)
                {
                    EventHelper.Instance.Do(this.onClickHero);
                }
                else if (openHeroInfoType == OpenHeroInfoType.ActiveTourneyRaids)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_HeroInfo, new Window_HeroInfoScript.Param() { HeroData = this.HeroData, OpenHeroInfoType = OpenHeroInfoType.FromPreview, CurteamID = CurteamID });
                }
            }
        }

        /// <summary>
        /// 点击援助英雄按钮
        /// </summary>
        private void OnAssistBtnClick()
        {
            // Both guards must pass: the card must be in ActiveTourneyRaids mode and have a
            // nonzero position. Position 0 is also what IniUI stores when no position is given.
            if (openHeroInfoType != OpenHeroInfoType.ActiveTourneyRaids)
            {
                return;
            }
            if (position == 0)
            {
                return;
            }

            // The window receives only the formation position, with type OtherPlayerHero and no
            // assist data.
            WindowManager.ShowWindow(HotWindowType.Window_InfiniteTowerAssistInfo, new Window_InfiniteTowerAssistInfoScript.Param()
            {
                type = InfiniteTowerAssistInfoType.OtherPlayerHero,
                heroAssistData = null,
                position = position,
            });
        }




        void OnDestroy()
        {
            // Detaches the hero button handler and unloads every recorded sprite type; the table
            // is null afterwards.
            GameButton_HeroInfo.onEnableClick.RemoveListener(showHeroInfo);
            ReplaceAssetManager.UnloadAll(m_needUnload);
            m_needUnload = null;
        }
        private void loadEffectEvolution()
        {
            // No effect is set unless the hero's grade is positive, an evolve row exists, the
            // frame-effect switch is on, the effect name is non-empty and the frame image was
            // found.
            if (HeroData.Dhero.grade > 0 && HeroData.ConfHeroEvolve != null
                &&Singleton<ApplicationModel>.Instance.HeroFrameEffectSwitch&&!string.IsNullOrEmpty(HeroData.ConfHeroEvolve.raidHeadIconEffect)
                &&Image_HeroFrame!=null)
            {
                // The last argument to SetHeroFrameEffect depends on the source and the screen
                // type.
                if (curFromType==OpenHeroInfoFrom.OwnPlayer)
                {
                 
                    // For OwnPlayer, FriendHelpTeam gives 0.9 and every other type 0.85, so the
                    // starting 0.65 is always replaced.
                    float temConst = 0.65f;
                    if (openHeroInfoType==OpenHeroInfoType.SelfBalanceLoadTeam)
                    {
                        temConst =0.85f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.FriendHelpTeam)
                    {
                        temConst = 0.9f;
                    }
                    else
                    {
                        temConst = 0.85f;
                    }
                    CommonUtil.SetHeroFrameEffect(Image_HeroFrame, HeroData.ConfHeroEvolve.raidHeadIconEffect,1, temConst);
                }
                else if(curFromType==OpenHeroInfoFrom.OtherPlayer)
                {
                  
                    // For OtherPlayer, ResurgenceBalance gives 0.8 and every other type 0.93.
                    float temConst = 0.85f;
                    if (openHeroInfoType==OpenHeroInfoType.SelfBalanceLoadTeam)
                    {
                        temConst =0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.ResurgenceBalance)
                    {
                        temConst =0.8f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.FromPreview)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.SkyLaddderBattleReport)
                    {
                        temConst = 0.93f;
                    }else if (openHeroInfoType==OpenHeroInfoType.PreviewTournamentReport)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.EquipmentInfo)
                    {
                        temConst = 0.93f;
                    }
                    else
                    {
                        temConst = 0.93f;
                    }
                    CommonUtil.SetHeroFrameEffect(Image_HeroFrame, HeroData.ConfHeroEvolve.raidHeadIconEffect,1, temConst);
                }
                else if (curFromType==OpenHeroInfoFrom.NONE)
                {
                    // For NONE, EncounterBoss gives 0.85, the five tower, rank, family and
                    // infinite-tower types give 0.93, and any other type keeps 1.
                    float temConst = 1f;
                    if (openHeroInfoType==OpenHeroInfoType.TowerFloorEnemy)
                    {
                        temConst =0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.TowerWin)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.RankInfo)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.FamilyMain)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.InfiniteTowerTeam)
                    {
                        temConst = 0.93f;
                    }
                    else if (openHeroInfoType==OpenHeroInfoType.EncounterBoss)
                    {
                        temConst = 0.85f;
                    }
                   
                    CommonUtil.SetHeroFrameEffect(Image_HeroFrame, HeroData.ConfHeroEvolve.raidHeadIconEffect,1, temConst);

                }
                else
                {
                    // Sources other than OwnPlayer, OtherPlayer and NONE always use 1.
                    CommonUtil.SetHeroFrameEffect(Image_HeroFrame, HeroData.ConfHeroEvolve.raidHeadIconEffect,1, 1f);
                }
               
            }
        }
        /// <summary>
        /// 获得组件
        /// </summary>
        /// <param name="go"></param>
        /// <returns></returns>
        public static RaidsHeroItemInfoScript GetByComponent(GameObject go)
        {
            // If the MonoSkin's bindData already holds a wrapper of this type, that wrapper is
            // returned. Otherwise a new one is built, which runs SetUIData on the skin. The new
            // wrapper is not stored in bindData here, so each such call yields a separate
            // instance.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData != null)
            {
                if (monoSkin.bindData is RaidsHeroItemInfoScript)
                {
                    return monoSkin.bindData as RaidsHeroItemInfoScript;
                }

            }
            return new RaidsHeroItemInfoScript(monoSkin);
        }
        void OnDisable()
        {
            // Unloads the recorded sprite types but keeps the table, so a later IniUI can record
            // into it again.
            ReplaceAssetManager.UnloadAll(m_needUnload);
        }
    }
}
