/*
 * Wraps a MonoSkin-bound chest prefab so that one chest shows its score threshold, a closed or
 * opened sprite and an effect object. SetMonoSkin pulls the child components from the skin, then
 * calls Start to register the click handler and the ApplicationCMD_NEWPVE_OPEN_BOX listener. It
 * also hooks OnDestroy to the skin's destroy event, which removes both. SetData stores the quest
 * and the reward config and refreshes the state from questInfo.GetChestBoxState. A click opens
 * window 7005 with a box Param, which is claimable only in state 1 and only up to the quest's end
 * time plus its wait time.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections.Generic;

namespace Hot_Project
{
    public class Window_NewPveChestItem
    {
        public TextMeshProUGUI lblPoint;
        public Image icoChest;
        public GameObject effect;
        public GameButton GameButton_Item;

        /// <summary>
        /// Value from GetChestBoxState. States 0 and 1 use the closed sprite and any other state
        /// the opened one; 1 also shows the effect and allows claiming, while 0 and 2 open the
        /// view-only window.
        /// </summary>
        private int state;

        private HotConfSingleSeasonReward chestReward;
        private QuestInfo questInfo;


        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Named like Unity callbacks but called by hand from AfterSetMonoSkin and the skin's
        /// destroy event, since this class is not a MonoBehaviour.
        /// </summary>
        private void Start()
        {
            GameButton_Item.onEnableClick.AddListener(OnItemClick);
            NotificationManager.Instance.Add("ApplicationCMD_NEWPVE_OPEN_BOX", OpenBoxResult);
        }

        private void OnDestroy()
        {
            GameButton_Item.onEnableClick.RemoveListener(OnItemClick);
            NotificationManager.Instance.Remove("ApplicationCMD_NEWPVE_OPEN_BOX", OpenBoxResult);
        }

        /// <summary>
        /// Every open-box notification refreshes this chest, whichever chest was actually opened.
        /// </summary>
        public void OpenBoxResult()
        {
            UpdateChestBoxState();
        }

        public void SetData(QuestInfo questInfo, HotConfSingleSeasonReward chestReward)
        {
            this.questInfo = questInfo;
            this.chestReward = chestReward;
            // N0 formats the score with group separators and no decimals, e.g. 12500 shows as
            // 12,500 under an English culture.
            lblPoint.text = this.chestReward.score.ToString("N0");
            UpdateChestBoxState();
        }

        private void UpdateChestBoxState()
        {
            state = questInfo.GetChestBoxState(chestReward.sn);
            effect.gameObject.SetActive(state == 1);
            if (state == 0 || state == 1)
            {
                var icon = ReplaceAssetManager.LoadSprite(IconType.NEWPVEBOX, this.chestReward.icon);
                if (icon != null)
                {
                    icoChest.sprite = icon;
                }
            }
            else
            {
                // Opened chests use the icon name with _open appended; if that sprite does not
                // load, the previous sprite stays.
                var icon_open = ReplaceAssetManager.LoadSprite(IconType.NEWPVEBOX, $"{this.chestReward.icon}_open");
                if (icon_open != null)
                {
                    icoChest.sprite = icon_open;
                }
            }
        }
        public void OnItemClick()
        {
            // A state other than 0, 1 or 2 makes the click do nothing.
            if (state == 0 || state == 2)
            {
                WindowManager.ShowWindow(7005, new Window_NewPveBoxScript.Param() { questInfo = questInfo, confReward = chestReward, canGet = false });
            }
            else if (state == 1)
            {
                int now = Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                // EndTime is divided by 1000 before the wait time is added: EndTime 5000000 with
                // EndWaitTime 60 allows claiming while now is at most 5060.
                if ((int)(questInfo.EndTime / 1000) + questInfo.EndWaitTime >= now)
                {
                    WindowManager.ShowWindow(7005, new Window_NewPveBoxScript.Param() { questInfo = questInfo, confReward = chestReward, canGet = true });
                }
                else
                {
                    ShowOverTimeWindow();
                }
            }
        }

        private void ShowOverTimeWindow()
        {
            // Both confirming and closing this dialog hide every window and post
            // ApplicationCMD_JumpQuestInfoToQuestMap.
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("event_quest_error_title_1"),
                InfoID = LanguageManager.Instance.GetLanguageText("custom_gift_tips_invalidTime"),
                OpenType = OpenTwiceNotarizeType.WINDOW_REFRESH,
                OKID = "UI_Window_HeroLevelUpResult_04",
                OK = () =>
                {
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                },
                CloseAc = () =>
                {
                    WindowManager.HideAllWindow();
                    NotificationManager.Instance.Notify("ApplicationCMD_JumpQuestInfoToQuestMap", null);
                },
            });
        }


        public Window_NewPveChestItem() { }

        public Window_NewPveChestItem(GameObject go)
        {
            // If the object has no MonoSkin, the item stays unbound and all of its fields stay
            // null.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public Window_NewPveChestItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            lblPoint = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("lblPoint");
            icoChest = monoSkin.GetComponentInMonoSkin<Image>("icoChest");
            effect = monoSkin.GetGameObject("effect");
            GameButton_Item = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Item");

            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Start();
            monoSkin.OnDestoryEvent += OnDestroy;
        }

        /// <summary>
        /// Truthiness uses Unity's object test on monoSkin, so an item whose skin has been
        /// destroyed counts as false.
        /// </summary>
        public static implicit operator bool(Window_NewPveChestItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the item already bound to the skin so that its listeners are not registered a
        /// second time; otherwise it binds a new item.
        /// </summary>
        public static Window_NewPveChestItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is Window_NewPveChestItem item)
            {
                return item;
            }
            else
            {
                return new Window_NewPveChestItem(monoSkin);
            }
        }
    }

}
