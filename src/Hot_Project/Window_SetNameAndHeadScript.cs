/*
 * Builds a full-screen player profile window showing the player's name, level and experience bar,
 * avatar and birthday, plus a scrolling list of statistics rows. OnInit binds every UI reference
 * by hierarchy path and only then attaches the button listeners. OnData seeds the shared head
 * selection and subscribes three notifications, which OnClose unsubscribes. OnOpen works out the
 * four season visibility flags before initUI runs, because initNum reads those flags to decide
 * which season rows to fill. The Change button opens the head-selection window and passes two
 * callbacks: one previews the chosen head here, the other re-enables the button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_SetNameAndHeadScript : UIWindow
    {
        #region 模板方法

        /// <summary>
        /// m_needUnload is only created when it is still null, so an existing table is kept; it is
        /// assigned before base.OnInit runs. bindingData must come before the AddListener calls,
        /// because the button fields stay unassigned until it has run.
        /// </summary>
        protected override void OnInit()
        {
            if (m_needUnload == null)
                m_needUnload = new RecordUnloadAssetsTable();
            base.OnInit();
            bindingData();
            GameButton_Close.onEnableClick.AddListener(onHandleClickClose);
            GameButton_Change.onEnableClick.AddListener(onHandleClickChange);
            GameButton_EditName.onEnableClick.AddListener(onHandleClickEditName);
            GameButton_Birthday.onEnableClick.AddListener(OnHandleClickBirthday);
        }

        /// <summary>
        /// Writes the player's current ImageId into the static Window_SetNameScript.SelctSn, so
        /// other windows reading it start from the current head. Each Add here has a matching
        /// Remove in OnClose that uses the same handler method, and that pairing is what keeps
        /// handlers from piling up over repeated opens.
        /// </summary>
        protected override void OnData()
        {
            base.OnData();
            Window_SetNameScript.SelctSn = PlayerModel.Instance.ImageId;
            NotificationManager.Instance.Add("ApplicationCMD_CHANGE_PLAYER_INFO", refreshName);
            NotificationManager.Instance.Add("ApplicationCMD_SCHumanUpdate", OnSCHumanUpdate);
            NotificationManager.Instance.Add("ApplicationCMD_CHANGE_BIRTHDAY", refreshBirthday);
        }

        protected override void OnOpen()
        {
            base.OnOpen();
            // Season two rows appear only when the world-map CurLevelId is strictly greater than
            // the display value of attribute config 17, and a missing config hides them. The later
            // seasons use <= against the chapter's own current level id instead: with display 50
            // and level 50, season two stays hidden while a later season would show.
            if (ConfHumanAttribute.GetConfig(17, out ConfHumanAttribute id17))
            {
                isShowS2Info = Singleton<WorldMapModel>.Instance.CurLevelId > id17.display;
            }
            else
            {
                isShowS2Info = false;
            }
            recordInfo17.SetActive(isShowS2Info);
            recordInfo18.SetActive(isShowS2Info);
            recordInfo24.SetActive(isShowS2Info);

            // The birthday panel is hidden whenever BirthdayGift is true; refreshBirthday skips
            // its update under the same condition.
            Image_BirthdayBg.gameObject.SetActive(!HotSingleton<HotApplicationModel>.Instance.BirthdayGift);
            var id19 = ConfHumanAttribute.Get(19);
            var s3 = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(3);
            // Season three needs attribute config 19 and chapter 3 info to exist. It compares
            // config 19's display against the current level id of chapter 3, which is fetched a
            // second time here.
            isShowS3Info = id19 != null && s3 != null && id19.display <= Singleton<WorldMapModel>.Instance.GetCurChapterInfo(3).CurLevelInfo.Id;

            recordInfo19.SetActive(isShowS3Info);
            recordInfo20.SetActive(isShowS3Info);
            recordInfo25.SetActive(isShowS3Info);

            var id21 = ConfHumanAttribute.Get(21);
            var s4 = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(4);
            // Season four follows the same rule as season three, using attribute config 21 and
            // chapter 4.
            isShowS4Info = id21 != null && s4 != null && Singleton<WorldMapModel>.Instance.GetCurChapterInfo(4) != null &&
                id21.display <= Singleton<WorldMapModel>.Instance.GetCurChapterInfo(4).CurLevelInfo.Id;

            var id27 = ConfHumanAttribute.Get(27);
            var s5 = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(5);
            // Season five additionally requires the S5_MAP_SPECIAL_CONTROL flag on
            // ApplicationModel, so the rows stay hidden while that flag is false, even when
            // progress qualifies.
            isShowS5Info = Singleton<ApplicationModel>.Instance.S5_MAP_SPECIAL_CONTROL && id27 != null && s5 != null && Singleton<WorldMapModel>.Instance.GetCurChapterInfo(5) != null &&
                id27.display <= Singleton<WorldMapModel>.Instance.GetCurChapterInfo(5).CurLevelInfo.Id;

            // Each flag toggles three rows: the chapter/level row, the hard-level count row and
            // the legend-level count row for that season.
            recordInfo21.SetActive(isShowS4Info);
            recordInfo22.SetActive(isShowS4Info);
            recordInfo26.SetActive(isShowS4Info);

            recordInfo27.SetActive(isShowS5Info);
            recordInfo28.SetActive(isShowS5Info);
            recordInfo29.SetActive(isShowS5Info);
            // Must run after all four flags are set, because initNum fills season text only for
            // the rows marked visible.
            initUI();
        }

        /// <summary>
        /// Always reports full screen to the UIWindow base.
        /// </summary>
        protected override bool IsFullScreen
        {
            get { return true; }
        }
        /// <summary>
        /// Unsubscribes the same three handlers OnData added, then calls OnCloseClearRes on the
        /// base.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
            NotificationManager.Instance.Remove("ApplicationCMD_CHANGE_PLAYER_INFO", refreshName);
            NotificationManager.Instance.Remove("ApplicationCMD_SCHumanUpdate", OnSCHumanUpdate);
            NotificationManager.Instance.Remove("ApplicationCMD_CHANGE_BIRTHDAY", refreshBirthday);
            base.OnCloseClearRes();
        }

        #endregion

        #region 绑定数据
        /// <summary>
        /// Header widgets, each assigned in bindingData from a path under Rect_Top.
        /// </summary>
        GameButton GameButton_Close;
        Slider Slider_SliderExp;
        TextMeshProUGUI Text_Exp;
        TextMeshProUGUI Text_NeedExp;
        TextMeshProUGUI Text_Level;
        AvatarItem avatarItem;
        GameButton GameButton_Change;
        TextMeshProUGUI Text_Name;
        GameButton GameButton_EditName;

        Image Image_BirthdayBg;
        TextMeshProUGUI Text_Birthday;
        GameButton GameButton_Birthday;
        Image Image_Birthday;

        /// <summary>
        /// recordBgTf is the scroll viewport. The recordInfo objects are the season-specific rows
        /// under its Pos child, and they are toggled in OnOpen. Rows 1 to 16 and 23 have no such
        /// field, so they are never hidden here.
        /// </summary>
        RectTransform recordBgTf;
        GameObject recordInfo17;
        GameObject recordInfo18;
        GameObject recordInfo19;
        GameObject recordInfo20;
        GameObject recordInfo21;
        GameObject recordInfo22;
        GameObject recordInfo24;
        GameObject recordInfo25;
        GameObject recordInfo26;
        GameObject recordInfo27;
        GameObject recordInfo28;
        GameObject recordInfo29;

        /// <summary>
        /// Value labels, one per record row, each found at Rect_RecordN/Image/Text_Info under the
        /// Pos node and written by initNum.
        /// </summary>
        TextMeshProUGUI Text_Info1;
        TextMeshProUGUI Text_Info2;
        TextMeshProUGUI Text_Info3;
        TextMeshProUGUI Text_Info4;
        TextMeshProUGUI Text_Info5;
        TextMeshProUGUI Text_Info6;
        TextMeshProUGUI Text_Info7;
        TextMeshProUGUI Text_Info8;
        TextMeshProUGUI Text_Info9;
        TextMeshProUGUI Text_Info10;
        TextMeshProUGUI Text_Info11;
        TextMeshProUGUI Text_Info12;
        TextMeshProUGUI Text_Info13;
        TextMeshProUGUI Text_Info14;
        TextMeshProUGUI Text_Info15;
        TextMeshProUGUI Text_Info16;
        TextMeshProUGUI Text_Info17;
        TextMeshProUGUI Text_Info18;
        TextMeshProUGUI Text_Info19;
        TextMeshProUGUI Text_Info20;
        TextMeshProUGUI Text_Info23;
        TextMeshProUGUI Text_Info24;
        TextMeshProUGUI Text_Info25;
        TextMeshProUGUI Text_Info26;
        TextMeshProUGUI Text_Info27;
        TextMeshProUGUI Text_Info28;
        TextMeshProUGUI Text_Info29;
        TextMeshProUGUI Text_Info21;
        TextMeshProUGUI Text_Info22;

        HeadItemScript headItemScript;
        /// <summary>
        /// Set in OnOpen from config display thresholds and chapter progress; initNum reads them to
        /// skip filling rows that are hidden.
        /// </summary>
        bool isShowS2Info;
        bool isShowS3Info;
        bool isShowS4Info;
        bool isShowS5Info;
        bool isSetBirthday;
        /// <summary>
        /// Every path is relative to the window root except the recordInfo lookups, which start
        /// from the viewport object. Both routes reach the same Pos node, the second through
        /// "ScrollRect/Viewport/Pos".
        /// </summary>
        private void bindingData()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Slider_SliderExp = FindChildComponent<Slider>("Rect_Top/Rect_LevelInfo/Slider_SliderExp");
            Text_Exp = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_LevelInfo/Text_Exp");
            Text_NeedExp = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_LevelInfo/Text_NeedExp");
            Text_Level = FindChildComponent<TextMeshProUGUI>("Rect_Top/Rect_LevelInfo/Text_Level");
            avatarItem = FindChildComponent<AvatarItem>("Rect_Top/Rect_Head/AvatarItem");
            GameButton_Change = FindChildComponent<GameButton>("Rect_Top/Rect_Head/GameButton_Change");
            GameButton_EditName = FindChildComponent<GameButton>("Rect_Top/Image_NameBg/GameButton_EditName");
            Text_Name = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_NameBg/Text_Name");

            Image_BirthdayBg = FindChildComponent<Image>("Rect_Top/Image_BirthdayBg");
            GameButton_Birthday = FindChildComponent<GameButton>("Rect_Top/Image_BirthdayBg/GameButton_Birthday");
            Text_Birthday = FindChildComponent<TextMeshProUGUI>("Rect_Top/Image_BirthdayBg/Text_Birthday");
            Image_Birthday = FindChildComponent<Image>("Rect_Top/Image_BirthdayBg/Image_Birthday");

            recordBgTf = FindChildComponent<RectTransform>("ScrollRect/Viewport");
            recordInfo17 = FindChild("Pos/Rect_Record17", recordBgTf.gameObject);
            recordInfo18 = FindChild("Pos/Rect_Record18", recordBgTf.gameObject);
            recordInfo19 = FindChild("Pos/Rect_Record19", recordBgTf.gameObject);
            recordInfo20 = FindChild("Pos/Rect_Record20", recordBgTf.gameObject);
            recordInfo21 = FindChild("Pos/Rect_Record21", recordBgTf.gameObject);
            recordInfo22 = FindChild("Pos/Rect_Record22", recordBgTf.gameObject);
            recordInfo24 = FindChild("Pos/Rect_Record24", recordBgTf.gameObject);
            recordInfo25 = FindChild("Pos/Rect_Record25", recordBgTf.gameObject);
            recordInfo26 = FindChild("Pos/Rect_Record26", recordBgTf.gameObject);
            recordInfo27 = FindChild("Pos/Rect_Record27", recordBgTf.gameObject);
            recordInfo28 = FindChild("Pos/Rect_Record28", recordBgTf.gameObject);
            recordInfo29 = FindChild("Pos/Rect_Record29", recordBgTf.gameObject);

            // posTf is the Pos node reached from the root; the Text_Info lookups below start from
            // it.
            var posTf = FindChild("ScrollRect/Viewport/Pos").gameObject;
            Text_Info1 = FindChildComponent<TextMeshProUGUI>("Rect_Record1/Image/Text_Info", posTf);
            Text_Info2 = FindChildComponent<TextMeshProUGUI>("Rect_Record2/Image/Text_Info", posTf);
            Text_Info3 = FindChildComponent<TextMeshProUGUI>("Rect_Record3/Image/Text_Info", posTf);
            Text_Info4 = FindChildComponent<TextMeshProUGUI>("Rect_Record4/Image/Text_Info", posTf);
            Text_Info5 = FindChildComponent<TextMeshProUGUI>("Rect_Record5/Image/Text_Info", posTf);
            Text_Info6 = FindChildComponent<TextMeshProUGUI>("Rect_Record6/Image/Text_Info", posTf);
            Text_Info7 = FindChildComponent<TextMeshProUGUI>("Rect_Record7/Image/Text_Info", posTf);
            Text_Info8 = FindChildComponent<TextMeshProUGUI>("Rect_Record8/Image/Text_Info", posTf);
            Text_Info9 = FindChildComponent<TextMeshProUGUI>("Rect_Record9/Image/Text_Info", posTf);
            Text_Info10 = FindChildComponent<TextMeshProUGUI>("Rect_Record10/Image/Text_Info", posTf);
            Text_Info11 = FindChildComponent<TextMeshProUGUI>("Rect_Record11/Image/Text_Info", posTf);
            Text_Info12 = FindChildComponent<TextMeshProUGUI>("Rect_Record12/Image/Text_Info", posTf);
            Text_Info13 = FindChildComponent<TextMeshProUGUI>("Rect_Record13/Image/Text_Info", posTf);
            Text_Info14 = FindChildComponent<TextMeshProUGUI>("Rect_Record14/Image/Text_Info", posTf);
            Text_Info15 = FindChildComponent<TextMeshProUGUI>("Rect_Record15/Image/Text_Info", posTf);
            Text_Info16 = FindChildComponent<TextMeshProUGUI>("Rect_Record16/Image/Text_Info", posTf);
            Text_Info17 = FindChildComponent<TextMeshProUGUI>("Rect_Record17/Image/Text_Info", posTf);
            Text_Info18 = FindChildComponent<TextMeshProUGUI>("Rect_Record18/Image/Text_Info", posTf);
            Text_Info19 = FindChildComponent<TextMeshProUGUI>("Rect_Record19/Image/Text_Info", posTf);
            Text_Info20 = FindChildComponent<TextMeshProUGUI>("Rect_Record20/Image/Text_Info", posTf);
            Text_Info21 = FindChildComponent<TextMeshProUGUI>("Rect_Record21/Image/Text_Info", posTf);
            Text_Info22 = FindChildComponent<TextMeshProUGUI>("Rect_Record22/Image/Text_Info", posTf);
            Text_Info23 = FindChildComponent<TextMeshProUGUI>("Rect_Record23/Image/Text_Info", posTf);
            Text_Info24 = FindChildComponent<TextMeshProUGUI>("Rect_Record24/Image/Text_Info", posTf);
            Text_Info25 = FindChildComponent<TextMeshProUGUI>("Rect_Record25/Image/Text_Info", posTf);
            Text_Info26 = FindChildComponent<TextMeshProUGUI>("Rect_Record26/Image/Text_Info", posTf);
            Text_Info27 = FindChildComponent<TextMeshProUGUI>("Rect_Record27/Image/Text_Info", posTf);
            Text_Info28 = FindChildComponent<TextMeshProUGUI>("Rect_Record28/Image/Text_Info", posTf);
            Text_Info29 = FindChildComponent<TextMeshProUGUI>("Rect_Record29/Image/Text_Info", posTf);
        }
        #endregion

        #region 事件
        /// <summary>
        /// Fills the header from PlayerModel. For example, Exp 250 and MaxExp 1000 give a ratio of
        /// 0.25, so the slider shows 0.25, the label reads "25%" and the need-text receives 750.
        /// The int cast truncates, so 0.999 shows as 99%. The float division does not throw when
        /// MaxExp is 0.
        /// </summary>
        private void initUI()
        {
            Text_Name.text = PlayerModel.Instance.Name;
            float ratio = (float)PlayerModel.Instance.Exp / (float)PlayerModel.Instance.MaxExp;
            Slider_SliderExp.value = ratio;
            Text_Exp.text = string.Format("{0}%", (int)(ratio * 100));
            Text_NeedExp.text = LanguageManager.Instance.GetLanguageText("player_profile_panel_desc_002", PlayerModel.Instance.MaxExp - PlayerModel.Instance.Exp);
            Text_Level.text = LanguageManager.Instance.GetLanguageText("player_profile_panel_desc_001", PlayerModel.Instance.Level);
            int birthdayMonth = HotSingleton<BirthdayModel>.Instance.GetBirthdayMonth();
            int birthdayDay = HotSingleton<BirthdayModel>.Instance.GetBirthdayDay();
            // A month or day of -1 means no birthday is set. Keys are zero-padded to three digits,
            // so month 3 builds "date_month_003" and month 11 builds "date_month_011". These lines
            // set the birthday text even when BirthdayGift is true, while refreshBirthday skips
            // that case.
            if (birthdayMonth != -1 && birthdayDay != -1)
            {
                string monthStr = birthdayMonth >= 10 ? string.Format("date_month_0{0}", birthdayMonth) : string.Format("date_month_00{0}", birthdayMonth);
                string dayStr = birthdayDay >= 10 ? string.Format("date_day_0{0}", birthdayDay) : string.Format("date_day_00{0}", birthdayDay);
                Text_Birthday.text = LanguageManager.Instance.GetLanguageText("birthday_set_003", LanguageManager.Instance.GetLanguageText(monthStr), LanguageManager.Instance.GetLanguageText(dayStr));
            }
            else
            {
                Text_Birthday.text = LanguageManager.Instance.GetLanguageText("birthday_set_004");
            }
            // refreshBirthday then repeats the same text logic. refreshUI draws the avatar, and
            // initNum fills every statistics row.
            refreshBirthday();
            refreshUI();
            initNum();
        }

        /// <summary>
        /// Handler for the player-info-change notification; it updates only the name label.
        /// </summary>
        private void refreshName()
        {
            Text_Name.text = PlayerModel.Instance.Name;
        }

        /// <summary>
        /// Returns early while BirthdayGift is true, which leaves the label as it was. Otherwise it
        /// builds the same month/day text as initUI, or the unset text when either part is -1.
        /// </summary>
        private void refreshBirthday()
        {
            if (HotSingleton<HotApplicationModel>.Instance.BirthdayGift)
                return;
            int birthdayMonth = HotSingleton<BirthdayModel>.Instance.GetBirthdayMonth();
            int birthdayDay = HotSingleton<BirthdayModel>.Instance.GetBirthdayDay();
            if (birthdayMonth != -1 && birthdayDay != -1)
            {
                string monthStr = birthdayMonth >= 10 ? string.Format("date_month_0{0}", birthdayMonth) : string.Format("date_month_00{0}", birthdayMonth);
                string dayStr = birthdayDay >= 10 ? string.Format("date_day_0{0}", birthdayDay) : string.Format("date_day_00{0}", birthdayDay);
                Text_Birthday.text = LanguageManager.Instance.GetLanguageText("birthday_set_003", LanguageManager.Instance.GetLanguageText(monthStr), LanguageManager.Instance.GetLanguageText(dayStr));
            }
            else
            {
                Text_Birthday.text = LanguageManager.Instance.GetLanguageText("birthday_set_004");
            }
        }
        /// <summary>
        /// The payload is ignored; any human update redraws only the avatar.
        /// </summary>
        private void OnSCHumanUpdate(object value)
        {
            refreshUI();
        }

        /// <summary>
        /// Statistics are read once per open, not on notifications. Text_Info1 combines
        /// CurChapterId with the current level index, while the season rows below combine
        /// chapter.Index with that chapter's level index.
        /// </summary>
        private void initNum()
        {
            Text_Info1.text = LanguageManager.Instance.GetLanguageText("human_attribute_desc_001", Singleton<WorldMapModel>.Instance.CurChapterId, Singleton<WorldMapModel>.Instance.CurLevelInfo.Index);
            Text_Info2.text = Singleton<WorldMapModel>.Instance.PassNomalLevelIds.Count.ToString();
            Text_Info3.text = Singleton<WorldMapModel>.Instance.GetPassHardLevels(Season.SEASON_ONE).Count.ToString();
            Text_Info23.text = Singleton<WorldMapModel>.Instance.GetPassLegendLevels(Season.SEASON_ONE).Count.ToString();
            if (Singleton<AllianceModel>.Instance.HasLeague)
            {
                Text_Info4.text = Singleton<AllianceModel>.Instance.MyAllianceInfo.Name;
            }
            else
            {
                Text_Info4.text = "-";
            }
            // A nonzero MostPowerfulHero id is looked up in ConfHero directly. Otherwise the hero
            // list is scanned, and if that scan yields no config, Text_Info5 keeps its previous
            // text.
            if (PlayerModel.Instance.MostPowerfulHero != 0)
            {
                Text_Info5.text = LanguageManager.Instance.GetLanguageText(ConfHero.Get(PlayerModel.Instance.MostPowerfulHero).name);
            }
            else
            {
                ConfHero mostPowerfulHeroConf = getMostPowerfulHeroConf();
                if (mostPowerfulHeroConf != null)
                {
                    Text_Info5.text = LanguageManager.Instance.GetLanguageText(mostPowerfulHeroConf.name);
                }
            }
            Text_Info6.text = Singleton<HomeModel>.Instance.StrongholdLevel.ToString();
            // power starts at 0 and receives the defend team's power through the out parameter;
            // attki is filled but not shown.
            int attki;
            int power = 0;
            Singleton<EditTeamNewModel>.Instance.GetTeamData(Singleton<EditTeamNewModel>.Instance.DefendTeamId).GetTeamCostAndPower(out attki, out power);
            Text_Info7.text = power.ToString();
            Text_Info8.text = PlayerModel.Instance.HighestCombo.ToString();
            Text_Info9.text = PlayerModel.Instance.MedalNum.ToString();
            Text_Info10.text = PlayerModel.Instance.HighestTrophies.ToString();
            Text_Info11.text = PlayerModel.Instance.RaidWins.ToString();
            Text_Info12.text = PlayerModel.Instance.LongestRaidWinStreak.ToString();
            Text_Info13.text = PlayerModel.Instance.TitansDefeated.ToString();
            // Values of zero or below display "-" rather than the number.
            if (PlayerModel.Instance.StrongestTitansDefeated > 0)
            {
                Text_Info14.text = PlayerModel.Instance.StrongestTitansDefeated.ToString();
            }
            else
            {
                Text_Info14.text = "-";
            }
            Text_Info15.text = PlayerModel.Instance.HighestTitanDamage.ToString();
            Text_Info16.text = PlayerModel.Instance.FinishingTitanStrikes.ToString();

            // Each season block writes only when its flag is set and both the chapter and its
            // current level exist. The count rows read "passed/target", for example 12 passed hard
            // levels against a p1 of 30 shows "12/30". A missing attribute config leaves that
            // label unchanged.
            if (isShowS2Info)
            {
                ChapterInfo chapter = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(2);
                LevelInfo level = chapter?.CurLevelInfo;
                if (chapter != null && level != null)
                {
                    Text_Info17.text = LanguageManager.Instance.GetLanguageText("human_attribute_desc_001", chapter.Index, chapter.CurLevelInfo.Index);
                    if (ConfHumanAttribute.GetConfig(18, out ConfHumanAttribute id18))
                    {
                        Text_Info18.text = $"{Singleton<WorldMapModel>.Instance.GetPassHardLevels(Season.SEASON_TWO).Count}/{id18.p1}";
                    }
                    if (ConfHumanAttribute.GetConfig(24, out ConfHumanAttribute id24))
                    {
                        Text_Info24.text = $"{Singleton<WorldMapModel>.Instance.GetPassLegendLevels(Season.SEASON_TWO).Count}/{id24.p1}";
                    }
                }
            }
            // Season three block, using attribute configs 20 and 25 for the hard and legend
            // targets.
            if (isShowS3Info)
            {
                ChapterInfo curChapter = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(3);
                LevelInfo curLevel = curChapter?.CurLevelInfo;
                if (curChapter != null && curLevel != null)
                {
                    Text_Info19.text = LanguageManager.Instance.GetLanguageText("human_attribute_desc_001", curChapter.Index, curChapter.CurLevelInfo.Index);
                    if (ConfHumanAttribute.GetConfig(20, out ConfHumanAttribute id20))
                    {
                        Text_Info20.text = $"{Singleton<WorldMapModel>.Instance.GetPassHardLevels(Season.SEASON_THREE).Count}/{id20.p1}";
                    }
                    if (ConfHumanAttribute.GetConfig(25, out ConfHumanAttribute id25))
                    {
                        Text_Info25.text = $"{Singleton<WorldMapModel>.Instance.GetPassLegendLevels(Season.SEASON_THREE).Count}/{id25.p1}";
                    }
                }

            }
            // Season four block, using attribute configs 22 and 26.
            if (isShowS4Info)
            {
                ChapterInfo curChapter = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(4);
                LevelInfo curLevel = curChapter?.CurLevelInfo;
                if (curChapter != null && curLevel != null)
                {
                    Text_Info21.text = LanguageManager.Instance.GetLanguageText("human_attribute_desc_001", curChapter.Index, curChapter.CurLevelInfo.Index);
                    if (ConfHumanAttribute.GetConfig(22, out ConfHumanAttribute id22))
                    {
                        Text_Info22.text = $"{Singleton<WorldMapModel>.Instance.GetPassHardLevels(Season.SEASON_FOUR).Count}/{id22.p1}";
                    }
                    if (ConfHumanAttribute.GetConfig(26, out ConfHumanAttribute id26))
                    {
                        Text_Info26.text = $"{Singleton<WorldMapModel>.Instance.GetPassLegendLevels(Season.SEASON_FOUR).Count}/{id26.p1}";
                    }

                }
            }
            // Season five block, using attribute configs 28 and 29.
            if (isShowS5Info)
            {
                ChapterInfo curChapter = Singleton<WorldMapModel>.Instance.GetCurChapterInfo(5);
                LevelInfo curLevel = curChapter?.CurLevelInfo;
                if (curChapter != null && curLevel != null)
                {
                    Text_Info27.text = LanguageManager.Instance.GetLanguageText("human_attribute_desc_001", curChapter.Index, curChapter.CurLevelInfo.Index);
                    if (ConfHumanAttribute.GetConfig(28, out ConfHumanAttribute id28))
                    {
                        Text_Info28.text = $"{Singleton<WorldMapModel>.Instance.GetPassHardLevels(Season.SEASON_FIVE).Count}/{id28.p1}";
                    }
                    if (ConfHumanAttribute.GetConfig(29, out ConfHumanAttribute id29))
                    {
                        Text_Info29.text = $"{Singleton<WorldMapModel>.Instance.GetPassLegendLevels(Season.SEASON_FIVE).Count}/{id29.p1}";
                    }
                }

            }
        }

        /// <summary>
        /// Draws the avatar from PlayerAvatarModel's AvatarInfo and the player's current ImageId,
        /// with fixed MedalLevel 1 and PlayerLevel -1. The same values are used in OnRefreshHead,
        /// apart from the image id and the operate type.
        /// </summary>
        private void refreshUI()
        {
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = 1,
                PlayerLevel = -1,
            });
        }

        /// <summary>
        /// Also hides Window_SetHeadScript, so the selection window opened by the Change button is
        /// closed together with this one.
        /// </summary>
        private void onHandleClickClose()
        {
            Hide();
            WindowManager.HideWindow<Window_SetHeadScript>();
        }

        /// <summary>
        /// OnRefreshHead previews selections here, and ac re-enables the Change button. The button
        /// is disabled right after the window opens, and within this class only ac turns it back
        /// on.
        /// </summary>
        private void onHandleClickChange()
        {
            WindowManager.ShowWindow<Window_SetHeadScript>(new Window_SetHeadScript.Param() { ac = OnRefreshHead, ac2 = ac });
            GameButton_Change.SetButtonEnable(false);
        }
        /// <summary>
        /// A nonzero sn redraws the avatar with that image id and the Pin operate type. Zero
        /// instead hides the avatar's mPlayerPin object and leaves the image unchanged.
        /// </summary>
        private void OnRefreshHead(int sn)
        {
            if (sn != 0)
            {
                avatarItem.SetItemData(new AvatarItem.Param()
                {
                    AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                    ImageId = sn,
                    MedalLevel = 1,
                    PlayerLevel = -1,
                    OperateAvatarType = OperateType.Pin
                });
            }
            else
            {
                avatarItem.mPlayerPin.gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Opens the rename window with an empty Name. The new name reaches this window through the
        /// CHANGE_PLAYER_INFO notification and refreshName.
        /// </summary>
        private void onHandleClickEditName()
        {
            WindowManager.ShowWindow<Window_ChangeNameScript>(new Window_ChangeNameScript.Param() { Name = "" });
        }

        /// <summary>
        /// Passes the click to BirthdayModel; the resulting text update arrives through the
        /// CHANGE_BIRTHDAY notification.
        /// </summary>
        private void OnHandleClickBirthday()
        {
            HotSingleton<BirthdayModel>.Instance.OnSetNameAndHeadToBirthdayClick();
        }

        private void onHandleClickGetMore()
        {
        }

        /// <summary>
        /// Passed to the head-selection window as ac2; calling it restores the Change button that
        /// onHandleClickChange disabled.
        /// </summary>
        private void ac()
        {
            GameButton_Change.SetButtonEnable(true);
        }

        /// <summary>
        /// Performs a linear scan for the highest FightNum, starting from the first entry and
        /// skipping null entries after it. The strict &lt; keeps the earliest hero on ties, so
        /// FightNum values [500, 800, 800] select index 1. Returns null for an empty list or when
        /// the chosen hero has no Dhero; otherwise it returns the ConfHero for Dhero.confId.
        /// </summary>
        private ConfHero getMostPowerfulHeroConf()
        {
            List<HeroData> allHeroData = HeroModel.Instance.GetAllValues().ToList();
            if (allHeroData == null || allHeroData.Count == 0)
            {
                return null;
            }

            HeroData maxFightNumHeroData = allHeroData[0];
            for (int i = 1; i < allHeroData.Count; i++)
            {
                var heroData = allHeroData[i];
                if (heroData == null)
                {
                    continue;
                }

                if (maxFightNumHeroData.FightNum < heroData.FightNum)
                {
                    maxFightNumHeroData = heroData;
                }
            }
            if (maxFightNumHeroData.Dhero == null)
            {
                return null;
            }

            return ConfHero.Get(maxFightNumHeroData.Dhero.confId);
        }
        #endregion
    }
}
