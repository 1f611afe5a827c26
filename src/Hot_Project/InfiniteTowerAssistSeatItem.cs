/*
 * View wrapper for one assist seat on a tower floor. Init works out a locked, empty or occupied
 * state from the seat's floor and the player's current floor, toggles the matching UI nodes, and
 * loads the hero head when the seat is occupied. Clicking the frame opens the change-assist-hero
 * window with this seat's data and attribute config. Clicking cancel opens a confirmation dialog
 * whose confirm action asks InfiniteTowerModel to remove the assist. Head sprites are recorded in
 * m_UnloadTable and released on the skin's destroy event.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Hot_Project
{
    public class InfiniteTowerAssistSeatItem
    {
        // 脚本需要
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        // 存储所有节点
        public GameButton GameButton_Frame; 
        public Image Image_NoAssist;
        public Image Image_Add;
        public TextMeshProUGUI Text_Lock;
        public Image Image_Head;
        public TextMeshProUGUI Text_Enable;
        public GameButton GameButton_Cancel;

        private int m_Floor;            // 当前助战位所在层数
        private ConfAssistAttribute m_ConfAssistAttribute;      // 当层更新的属性
        /// <summary>
        /// This stays null until Init receives non-null data; the frame and cancel handlers pass it
        /// on as is.
        /// </summary>
        private InfiniteTowerAssistSeatItemData m_Data;
        public RecordUnloadAssetsTable m_UnloadTable;

        public void AfterSetMonoSkin()
        {
            monoSkin.OnDestoryEvent += OnDestory;

            GameButton_Frame.onEnableClick.AddListener(OnFrameBtnClick);
            GameButton_Cancel.onEnableClick.AddListener(OnCancelBtnClick);
        }
        public InfiniteTowerAssistSeatItem() { }

        public InfiniteTowerAssistSeatItem(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                SetMonoSkin(monoSkin);
            }
        }

        public InfiniteTowerAssistSeatItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.m_UnloadTable = new RecordUnloadAssetsTable();
            GameButton_Frame = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Frame");
            Image_NoAssist = monoSkin.GetComponentInMonoSkin<Image>("Image_NoAssist");
            Image_Add = monoSkin.GetComponentInMonoSkin<Image>("Image_Add");
            Text_Lock = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Lock");
            Image_Head = monoSkin.GetComponentInMonoSkin<Image>("Image_Head");
            Text_Enable = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_Enable");
            GameButton_Cancel = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_Cancel");
            AfterSetMonoSkin();
        }
        private void OnDestory()
        {
            // Releases every sprite type recorded by LoadHeroHead for this seat.
            m_UnloadTable.UnloadAll();
        }

        public void Init(int floor, ConfAssistAttribute confAssistAttribute, InfiniteTowerAssistSeatItemData data)
        {
            // Null data returns early and keeps whatever state and data the seat already had.
            if (data == null)
            {
                return;
            }
            m_Data = data;
            this.m_Floor = floor;
            this.m_ConfAssistAttribute = confAssistAttribute;

            // Exactly one of the three states holds. Example with curFloor 5: a seat on floor 7 is
            // locked; a seat on floor 3 with no hero is show (add icon); a seat on floor 3 with a
            // hero is enable (head, text and cancel button).
            bool locked = floor > HotSingleton<InfiniteTowerModel>.Instance.curFloor;
            bool show = !locked && data.heroData == null;
            bool enable = !locked && data.heroData != null;
            // Only the button component is turned off, which stops clicks on locked seats; the
            // frame itself stays visible.
            this.GameButton_Frame.enabled = !locked;

            this.Image_Add.gameObject.SetActive(show);
            this.Text_Lock.gameObject.SetActive(locked);
            // The no-assist image appears both on empty seats and on locked seats.
            this.Image_NoAssist.gameObject.SetActive(show || locked);
            this.Image_Head.gameObject.SetActive(enable);
            this.Text_Enable.gameObject.SetActive(enable);
            this.GameButton_Cancel.gameObject.SetActive(enable);

            if (enable)
            {
                LoadHeroHead(data.heroData);
            }
        }

        private void LoadHeroHead(HeroData heroData)
        {
            HotSingleton<InfiniteTowerModel>.Instance.SetAssistHeroIcon(this.Image_Head,heroData);
            // Recording the HeroTeamBand type here is what lets OnDestory unload the head sprite.
            ReplaceAssetManager.AddUnloadSprite(m_UnloadTable, IconType.HeroTeamBand);
        }

        /// <summary>
        /// 点击事件
        /// </summary>
        private void OnFrameBtnClick()
        {
            // The window receives this seat's data and the floor's attribute config, so the hero
            // it picks can be checked against that floor's limit.
            WindowManager.ShowWindow(HotWindowType.Window_ChangeAssistHero, new Window_ChangeAssistHeroScript.Param()
            {
                seatItemData = m_Data,
                confAssistAttribute = this.m_ConfAssistAttribute,
            });

            //引导检查
            if (Singleton<GuideManager>.Instance.IsAccwiz)
            {
                // When the guide flag is set, clicking the seat also advances the guide, after the
                // window has been opened.
                Singleton<GuideManager>.Instance.Next();
            }
        }

        /// <summary>
        /// 下阵点击事件
        /// </summary>
        private void OnCancelBtnClick()
        {
            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
            {
                TitleID = LanguageManager.Instance.GetLanguageText("assist_down_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("assist_down_text_tips"),
                OpenType = OpenTwiceNotarizeType.AssistDown,
                NotarizeID = "UI_Window_HeroLevelUpResult_04",
                CancelID = "UI_Window_TwiceNotarize_04",
                NotarizeAc = () => {
                    // Confirming sends the remove request and then closes the dialog; cancelling
                    // only closes it.
                    HotSingleton<InfiniteTowerModel>.Instance.RequestDownAssist(m_Data);
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
                CancelAc = () => {
                    WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                },
            });
        }

        public static implicit operator bool(InfiniteTowerAssistSeatItem value)
        {
            // The result is true only when the wrapper exists and its MonoSkin is still alive by
            // Unity's object check.
            return value != null && value.monoSkin;
        }

        public static InfiniteTowerAssistSeatItem GetByComponent(GameObject go)
        {
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null && monoSkin.bindData is InfiniteTowerAssistSeatItem)
            {
                return (monoSkin.bindData as InfiniteTowerAssistSeatItem);
            }
            // When no matching wrapper is bound, the skin is wrapped in a new instance that binds
            // itself to it.
            return new InfiniteTowerAssistSeatItem(monoSkin);
        }
    }
}
