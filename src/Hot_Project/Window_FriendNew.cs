/*
 * Shows a dialog about a friend invitation, with a fixed hero animated beside the text. OnInit
 * binds widgets and the OK listener once. OnData loads hero 5311 into the display pool and places
 * it. OnOpen hides any tip dialog, drops the queued invitation message and picks title, body and
 * button texts from Param.type. Pressing OK only hides the window. OnClose then always opens
 * InviteEmailUI with type 3 and disposes this window.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

namespace Hot_Project
{
    public class Window_FriendNew : UIWindow
    {
        /// <summary>
        /// Passed in as the window's Data. Type 1 selects the invitation texts and type 2 the
        /// unlock texts; any other value leaves the texts as they already are.
        /// </summary>
        public struct Param
        {
            public int type;
        }

        private GameButton GameButton_OK;

        private Transform HeroBodyPos;
        private HeroDisplayHandlePool heroDisplayHandlePool;
        
        private TextMeshProUGUI  titleText;
        private TextMeshProUGUI  contentText;
        private TextMeshProUGUI  btnText;

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            InitUIWidget();
            // Added in OnInit rather than OnOpen, so it is registered once per window instance.
            GameButton_OK.onEnableClick.AddListener(OnOkClickEvent);
        }

        protected override void OnData()
        {
            base.OnData();
            ConfHero heroData = ConfHero.Get(5311);
            // Once SetData invokes this callback, it unfreezes the skeleton and loops "animation2"
            // on track 0 of the first SkeletonGraphic under HeroBodyPos.
            heroDisplayHandlePool.SetData(heroData, () =>
            {
                heroDisplayHandlePool.skeletonGraphic.freeze = false;
                HeroBodyPos.gameObject.GetComponentInChildren<SkeletonGraphic>().AnimationState.SetAnimation(0, "animation2", true);
            });
            // Enlarges the hero to 1.5 times its size and moves it to (45, -1075) in the mask.
            RectTransform rect = HeroBodyPos.GetComponent<RectTransform>();
            rect.localScale = new Vector3(1.5f, 1.5f, 1);
            rect.anchoredPosition = new Vector2(45, -1075);
        }
        
        protected override void OnOpen()
        {
            base.OnOpen();
            TipManager.Instance.HideDialog();
            // Removing the queued invitation message keeps the same dialog from being queued to
            // show again.
            Singleton<MessageQueueManager>.Instance.RemoveMessage(MessageQueueType.INVITEATION_NEWFRIENDUI);

            // Unboxing Data as Param throws if Data is null or holds another type.
            int type = ((Param) Data).type;
            if (type == 1)
            {
                // The default of 5 is used only when BE_INVITED_LEVEL_LIMIT is absent. A present
                // value is parsed with int.Parse, so "8" yields 8 and a non-numeric value throws.
                int minLevel = 5;
                ConfConstants cons = ConfConstants.Get("BE_INVITED_LEVEL_LIMIT");
                if (cons != null)
                {
                    minLevel = int.Parse(cons.value);
                }

                 
                // The message is formatted with the introducer's name and the minimum level as its
                // two arguments.
                contentText.text = LanguageManager.Instance.GetLanguageText(
                    "Mail.invited.dialog.message", new object[]
                        {Singleton<InviteModel>.Instance.introducerName, minLevel});
                titleText.text = LanguageManager.Instance.GetLanguageText("Mail.invited.dialog.title");
                btnText.text = LanguageManager.Instance.GetLanguageText("Mail.invited.dialog.confirm.button");
            }
            else if (type == 2)
            {
                contentText.text = LanguageManager.Instance.GetLanguageText("Invite_unlocked_tips");
                titleText.text = LanguageManager.Instance.GetLanguageText("Invite_title");
                btnText.text = LanguageManager.Instance.GetLanguageText("Invite_Ok_button");
            }
        }

        protected override void OnClose()
        {
            base.OnClose();
            // This runs however the window closes, so the email window with type 3 always follows.
            // Dispose is then called on this window.
            WindowManager.ShowWindow(WindowID.InviteEmailUI,new Window_EmailScript.Param(){type = 3});
            Dispose();
        }

        private void InitUIWidget()
        {
            GameButton_OK = FindChildComponent<GameButton>("GameButton_Ok");
            HeroBodyPos = FindChildComponent<Transform>("HeroBodyMask/GPos/HeroBodyPos");
            heroDisplayHandlePool = FindChildComponent<HeroDisplayHandlePool>("HeroBodyMask/GPos/HeroBodyPos/Image_Body");
            contentText = FindChildComponent<TextMeshProUGUI>("content");
            titleText = FindChildComponent<TextMeshProUGUI>("title");
            btnText = FindChildComponent<TextMeshProUGUI>("GameButton_Ok/price");
        }

        private void OnOkClickEvent()
        {
            // Hiding here triggers OnClose, which carries out the follow-up steps.
            WindowManager.HideWindow(HotWindowType.Window_FriendNew);
        }
    }
}
