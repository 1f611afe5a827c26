/*
 * Fills one level entry in the new PVE level selection window and handles its attack and buff tip
 * buttons. SetData takes the window's Param and an index, picks that level from the quest summary,
 * and fills the title, power, points and up to two buffs. It then shows either a passed mark or
 * the attack button with its energy cost. Button listeners are added once when the skin is bound,
 * through AfterSetMonoSkin calling Start, and removed when the skin raises its destroy event. The
 * handlers read the quest, level and Param that SetData stored, so SetData must run before any
 * click. OnAttack checks quest expiry, level state and energy before it opens the team edit
 * window; otherwise it shows one of three notice dialogs.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_NewPveSelectLevelItem
    {
        /// <summary>
        /// The selection window that the out-of-energy window returns to and that the notice
        /// dialogs close or reopen.
        /// </summary>
        private const int NewPveSelectLevelWindowId = WindowID.Window_NewPveSelectLevel;

        public TextMeshProUGUI lblTitle;
        public TextMeshProUGUI lblPower;
        public TextMeshProUGUI lblPointDesc;
        public TextMeshProUGUI lblPoint;
        public GameObject noBuff;
        public TextMeshProUGUI lblNoBuff;
        public GameObject buff;
        public GameObject buff1Group;
        public Image icoBuff1;
        public TextMeshProUGUI lblBuff1;
        public GameObject buff2Group;
        public Image icoBuff2;
        public TextMeshProUGUI lblBuff2;
        public Image icoPass;
        public GameButton btnAttack;
        public GameButton btnBuff1;
        public GameButton btnBuff2;
        public TextMeshProUGUI lblEngery;

        /// <summary>
        /// Set by SetData and read later by the click handlers.
        /// </summary>
        QuestInfo questInfo;
        QuestLevelInfo levelInfo;
        Window_NewPveSelectLevel.Param param;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        private void Start()
        {
            btnAttack.onEnableClick.AddListener(OnAttack);
            btnBuff1.onEnableClick.AddListener(OnBuff1Tip);
            btnBuff2.onEnableClick.AddListener(OnBuff2Tip);
        }

        private void OnDestroy()
        {
            btnAttack.onEnableClick.RemoveListener(OnAttack);
            btnBuff1.onEnableClick.RemoveListener(OnBuff1Tip);
            btnBuff2.onEnableClick.RemoveListener(OnBuff2Tip);
        }

        // 设置信息
        public void SetData(Window_NewPveSelectLevel.Param param, int index)
        {
            this.param = param;
            questInfo = param.QuestInfo;
            // index must be within QuestLevelInfos; it chooses which level this entry shows.
            levelInfo = param.questSummaryLevelInfo.QuestLevelInfos[index];
            lblTitle.text = levelInfo.Name;
            lblPower.text = $"{LanguageManager.Instance.GetLanguageText("UI_Window_HeroListScript_04")}: {levelInfo.Power.ToString("N0")}";
            lblPointDesc.text = LanguageManager.Instance.GetLanguageText("alliance_panel_score_desc_001");
            lblPoint.text = levelInfo.Point.ToString();

            var buff = levelInfo.BuffList;
            // Only the first two buffs are shown: one buff hides the second icon and group, two or
            // more show both, and an empty list shows the no-buff text instead.
            if (buff.Count > 0)
            {
                noBuff.SetActive(false);
                this.buff.SetActive(true);
                icoBuff1.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buff[0].icon);
                lblBuff1.text = buff[0].des;
                icoBuff2.gameObject.SetActive(buff.Count > 1);
                buff2Group.SetActive(buff.Count > 1);
                if (buff.Count > 1)
                {
                    icoBuff2.sprite = ReplaceAssetManager.LoadSprite(IconType.BuffIcon, buff[1].icon);
                    lblBuff2.text = buff[1].des;
                }
            }
            else
            {
                noBuff.SetActive(true);
                lblNoBuff.text = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_buff_des_009");
                this.buff.SetActive(false);
            }

            // A passed level shows only the pass icon. Any other state shows the attack button
            // with its cost, white when the player's PVE energy covers it and red otherwise; for
            // example, 8 energy against a cost of 10 shows red.
            if (levelInfo.GetLevelState(questInfo) == QuestLevelState.Pass)
            {
                icoPass.gameObject.SetActive(true);
                btnAttack.gameObject.SetActive(false);
            }
            else
            {
                icoPass.gameObject.SetActive(false);
                btnAttack.gameObject.SetActive(true);
                var enough = PlayerModel.Instance.PveEnergy >= levelInfo.Energy;
                lblEngery.text = enough ? $"<color=#FFFFFF>{levelInfo.Energy}</color>" : $"<color=#F65356>{levelInfo.Energy}</color>";
            }
        }

        void OnAttack()
        {
            int currentTimestamp = PlayerInfoModel.Instance.CurrentTimestamp;
            // EndTime is divided by 1000 before it is compared with the current timestamp; an
            // expired quest shows the timeout dialog whatever the level state.
            if (questInfo.EndTime / 1000 < currentTimestamp)
                ShowOverTimeWindow();
            else
            {
                // Only an unlocked level can be attacked, and only with enough PVE energy; the
                // out-of-energy window gets this window's id and Param so it can go back to it.
                if (levelInfo.GetLevelState(questInfo) == QuestLevelState.Unlock)
                {
                    if (PlayerModel.Instance.PveEnergy >= levelInfo.Energy)
                        HotSingleton<QuestMapModel>.Instance.WindowEditTeamNewPve(NewPveSelectLevelWindowId, param, questInfo, levelInfo);
                    else
                        WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param
                        {
                            energyType = EnergyType.EnergyType_Pve,
                            goBackWindow = NewPveSelectLevelWindowId,
                            Data = param
                        });
                }
                else if (levelInfo.GetLevelState(questInfo) == QuestLevelState.Pass)
                {
                    // A level that is already passed shows the pass error dialog instead of
                    // starting a battle.
                    ShowPassErrorWindow();
                }
                else
                    ShowDataErrorWindow();
            }
        }

        void OnBuff1Tip()
        {
            var buff = levelInfo.BuffList;
            // The count check keeps the tip from reading a buff that is not there; the tip is
            // placed 1.2 to the right of and 0.3 below the button's position.
            if (buff.Count > 0)
                TipManager.Instance.ShowCommonTip(buff[0].name, buff[0].des, new Vector2(btnBuff1.transform.position.x + 1.2f, btnBuff1.transform.position.y - 0.3f), 0.5f, false);
        }

        void OnBuff2Tip()
        {
            var buff = levelInfo.BuffList;
            // Same as the first tip, for the second buff, so at least two buffs are needed.
            if (buff.Count > 1)
                TipManager.Instance.ShowCommonTip(buff[1].name, buff[1].des, new Vector2(btnBuff2.transform.position.x + 1.2f, btnBuff2.transform.position.y - 0.3f), 0.5f, false);
        }

        // 关卡超时
        private void ShowOverTimeWindow()
        {
            // Both OK and closing the dialog hide every open window.
            var param = new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                InfoID = LanguageManager.Instance.GetLanguageText("custom_gift_tips_invalidTime"),
                OpenType = OpenTwiceNotarizeType.OpenType_OnlyOK,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () => { WindowManager.HideAllWindow(); },
                CloseAc = () => { WindowManager.HideAllWindow(); }
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        // 数据错误
        private void ShowDataErrorWindow()
        {
            // Either button closes this dialog and the selection window, so the player leaves the
            // level list.
            var param = new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("use_item_desc_error_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("custom_gift_tips_dataError"),
                OpenType = OpenTwiceNotarizeType.OpenType_OnlyOK,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(NewPveSelectLevelWindowId);
                },
                CloseAc = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(NewPveSelectLevelWindowId);
                }
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        // 通关错误
        private void ShowPassErrorWindow()
        {
            // Either button closes the dialog, then hides and reopens the selection window with
            // the stored Param; this.param there is the window's Param, not the dialog Param
            // declared here.
            var param = new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("use_item_desc_error_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("quest_singleseasonal_first_tip_003"),
                OpenType = OpenTwiceNotarizeType.OpenType_OnlyOK,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(NewPveSelectLevelWindowId);
                    WindowManager.ShowWindow(NewPveSelectLevelWindowId, this.param);
                },
                CloseAc = () =>
                {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                    WindowManager.HideWindow(NewPveSelectLevelWindowId);
                    WindowManager.ShowWindow(NewPveSelectLevelWindowId, this.param);
                }
            };
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
        }

        public Window_NewPveSelectLevelItem()
        {
        }

        public Window_NewPveSelectLevelItem(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null)
                SetMonoSkin(skin);
        }

        public Window_NewPveSelectLevelItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // bindData is set first so GetByComponent returns this instance later;
            // AfterSetMonoSkin runs last because Start needs the buttons looked up above.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            lblTitle = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblTitle");
            lblPower = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblPower");
            lblPointDesc = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblPointDesc");
            lblPoint = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblPoint");
            noBuff = monoSkin.GetGameObject("noBuff");
            lblNoBuff = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblNoBuff");
            buff = monoSkin.GetGameObject("buff");
            buff1Group = monoSkin.GetGameObject("buff1Group");
            icoBuff1 = monoSkin.GetComponentInMonoSkin<Image>("icoBuff1");
            lblBuff1 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblBuff1");
            buff2Group = monoSkin.GetGameObject("buff2Group");
            icoBuff2 = monoSkin.GetComponentInMonoSkin<Image>("icoBuff2");
            lblBuff2 = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblBuff2");
            icoPass = monoSkin.GetComponentInMonoSkin<Image>("icoPass");
            btnAttack = monoSkin.GetComponentInMonoSkin<GameButton>("btnAttack");
            btnBuff1 = monoSkin.GetComponentInMonoSkin<GameButton>("btnBuff1");
            btnBuff2 = monoSkin.GetComponentInMonoSkin<GameButton>("btnBuff2");
            lblEngery = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblEngery");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            // Start adds the button listeners now, and OnDestroy is hooked to the skin's destroy
            // event so they are removed together with the skin.
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        public static implicit operator bool(Window_NewPveSelectLevelItem value)
        {
            // True only for an existing wrapper that is bound to a skin.
            return value != null && value.monoSkin != null;
        }

        public static Window_NewPveSelectLevelItem GetByComponent(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            // Reuses the wrapper already bound to the skin if there is one; otherwise a new one is
            // built on the skin and binds itself to it.
            if (skin != null && skin.bindData is Window_NewPveSelectLevelItem)
                return skin.bindData as Window_NewPveSelectLevelItem;
            return new Window_NewPveSelectLevelItem(skin);
        }
    }
}
