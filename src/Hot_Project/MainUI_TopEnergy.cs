/*
 * Drives a top-bar panel that shows three energy counters (PVE, raid, boss) and an ore-token
 * counter, reading their values from PlayerModel. The constructor finds the child components by
 * path and wires a tip to each button's click. Show caches the maxima, fills the labels and
 * subscribes to a harvest notification, which Hide removes, so the two are meant to be called in
 * pairs. OnUpdate, throttled to once per second of unscaled time, refreshes the countdown of each
 * energy that is below its cached max. Harvest callbacks add to a locally held ore count instead
 * of rereading the model.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MainUI_TopEnergy
    {
        GameObject mGameObject;

        //PveEnergy
        GameButton GameButton_PveEnergy;
        Image Image_PveEnergyIcon;
        TextMeshProUGUI Text_PveEnergy;
        TextMeshProUGUI Text_PveEnergyCountDown;

        //RaidEnergy
        GameButton GameButton_RaidEnergy;
        Image Image_RaidEnergyIcon;
        TextMeshProUGUI Text_RaidEnergy;
        TextMeshProUGUI Text_RaidEnergyCountDown;

        //BossEnergy
        GameButton GameButton_BossEnergy;
        Image Image_BossEnergyIcon;
        TextMeshProUGUI Text_BossEnergy;
        TextMeshProUGUI Text_BossEnergyCountDown;

        //MineToken
        GameButton GameButton_MineToken;
        TextMeshProUGUI Text_MineToken;

        //更新使用时间
        private float lastUpdateTime = 0;

        //MineTokenyCount
        long mineTokenyCount = 0;

        //上限
        int maxRaidEnergy = 0;
        int maxBossEnergy = 0;
        int maxPveEnergy = 0;

        public MainUI_TopEnergy(GameObject gameObject)
        {
            this.mGameObject = gameObject;

            GameButton_PveEnergy = GameObjectUtil.FindChildComponent<GameButton>(this.mGameObject, "Anim/Rect_PveEnergy");
            // Icon and label paths are resolved under the button's GameObject, so each button
            // lookup must succeed before its children can be found.
            Image_PveEnergyIcon = GameObjectUtil.FindChildComponent<Image>(GameButton_PveEnergy.gameObject, "Image_PveEnergyIcon");
            Text_PveEnergy = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_PveEnergy.gameObject, "Image_PveEnergyBg/Text_PveEnergy");
            Text_PveEnergyCountDown = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_PveEnergy.gameObject, "Text_PveEnergyCountDown");

            GameButton_RaidEnergy = GameObjectUtil.FindChildComponent<GameButton>(this.mGameObject, "Anim/Rect_RaidEnergy");
            Image_RaidEnergyIcon = GameObjectUtil.FindChildComponent<Image>(GameButton_RaidEnergy.gameObject, "Image_RaidEnergyIcon");
            Text_RaidEnergy = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_RaidEnergy.gameObject, "Image_RaidEnergyBg/Text_RaidEnergy");
            Text_RaidEnergyCountDown = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_RaidEnergy.gameObject, "Text_RaidEnergyCountDown");

            GameButton_BossEnergy = GameObjectUtil.FindChildComponent<GameButton>(this.mGameObject, "Anim/Rect_BossEnergy");
            Image_BossEnergyIcon = GameObjectUtil.FindChildComponent<Image>(GameButton_BossEnergy.gameObject, "Image_BossEnergyIcon");
            Text_BossEnergy = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_BossEnergy.gameObject, "Image_BossEnergyBg/Text_BossEnergy");
            Text_BossEnergyCountDown = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_BossEnergy.gameObject, "Text_BossEnergyCountDown");

            GameButton_MineToken = GameObjectUtil.FindChildComponent<GameButton>(this.mGameObject, "Anim/Rect_MineToken");
            Text_MineToken = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameButton_MineToken.gameObject, "Image_MineTokenBg/Text_MineToken");

            // Listeners are added once here; Show and Hide leave them alone, so they last as long
            // as the buttons.
            GameButton_PveEnergy.onEnableClick.AddListener(onHandlePveEnergyTips);
            GameButton_RaidEnergy.onEnableClick.AddListener(onHandleRaidEnergyTips);
            GameButton_BossEnergy.onEnableClick.AddListener(onHandleBossEnergyTips);
            this.GameButton_MineToken.onEnableClick.AddListener(onHandleMineTokenTips);
        }

        public void Show()
        {
            mineTokenyCount = PlayerModel.Instance.Ore;
            // The initial ore text comes from GetTokText, while later harvest increments are
            // formatted with NumHelper.ToNumberString.
            this.Text_MineToken.text = PlayerModel.Instance.GetTokText("Ore");

            // Must be undone by Hide's Remove, with the same key and delegate.
            NotificationManager.Instance.Add("ApplicationCMD_HarvestResAnimCallback", HarvestResAnimCallback);

            // Maxima are read only here, so a change to a max in the model shows up on the next
            // Show; labels read "current/max", e.g. "3/10".
            maxRaidEnergy = PlayerModel.Instance.Max_RaidEnergy;
            maxBossEnergy = PlayerModel.Instance.Max_BossEnergy;
            maxPveEnergy = PlayerModel.Instance.Max_PveEnergy;

            Image_PveEnergyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Hot, "icon_token_pve");
            this.Text_PveEnergy.text = String.Format("{0}/{1}", PlayerModel.Instance.PveEnergy, maxPveEnergy);
            Image_RaidEnergyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Hot, "icon_token_pvp");
            this.Text_RaidEnergy.text = String.Format("{0}/{1}", PlayerModel.Instance.RaidEnergy, maxRaidEnergy);
            Image_BossEnergyIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.Hot, "icon_token_alliance_boss");
            this.Text_BossEnergy.text = String.Format("{0}/{1}", PlayerModel.Instance.BossEnergy, maxBossEnergy);
        }

        public void Hide()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_HarvestResAnimCallback", HarvestResAnimCallback);
        }

        /// <summary>
        /// 状态检查
        /// </summary>
        public void CheckFunctionBtnOpen(bool isEnterMineList)
        {
            // Entering the mine list hides all four buttons.
            if (isEnterMineList)
            {
                GameButton_MineToken.gameObject.SetActive(false);
                GameButton_PveEnergy.gameObject.SetActive(false);
                GameButton_RaidEnergy.gameObject.SetActive(false);
                GameButton_BossEnergy.gameObject.SetActive(false);
            }
            else
            {
                //采矿资源
                GameButton_MineToken.gameObject.SetActive(false);

                GameButton_PveEnergy.gameObject.SetActive(true);

                // The raid button is shown only while the watchtower model reports valid.
                GameButton_RaidEnergy.gameObject.SetActive(WatchtowerModel.Instance.WatchtowerValid);

                // The flag is cached per player ID in PlayerPrefs; GetInt returns 0 for a missing
                // key, which falls through to the live alliance check, and once a 1 is stored that
                // check is skipped and the boss button stays visible.
                bool showBossButton = UnityEngine.PlayerPrefs.GetInt(string.Format("HaveAlliance_{0}", PlayerModel.Instance.ID)) == 1;
                if (!showBossButton)
                {
                    // 没有记录过有联盟时重新判断
                    showBossButton = AllianceModel.Instance.HasLeague;
                    UnityEngine.PlayerPrefs.SetInt(string.Format("HaveAlliance_{0}", PlayerModel.Instance.ID), showBossButton ? 1 : 0);
                }

                GameButton_BossEnergy.gameObject.SetActive(showBossButton);
            }
        }

        //更新计时
        public void OnUpdate()
        {
            float curTime = RunTimer.Instance.UnscaledTime;

            // Skips the refresh unless at least one second has passed: with last 10.2, a current
            // time of 10.9 returns early, while 11.3 refreshes and sets last to 11.3.
            if (curTime - lastUpdateTime < 1.0f)
                return;

            lastUpdateTime = curTime;

            //体力
            if (PlayerModel.Instance.PveEnergy < maxPveEnergy)
            {
                // The energy time is treated as milliseconds and converted to seconds before
                // subtracting the current timestamp, giving the seconds left: 5,060,000 ms against
                // a timestamp of 5,000 gives 60.
                int llLeftSecond = (int)(PlayerModel.Instance.Last_PveEnergy_Time / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                this.Text_PveEnergyCountDown.text = TimeHelper.ToTimeText4(llLeftSecond);
            }
            else
            {
                // At or above max there is no pending regen, so the countdown is cleared.
                this.Text_PveEnergyCountDown.text = "";
            }

            // Raid and boss countdowns use the same millisecond-to-second subtraction against
            // their own times and cached maxima.
            if (PlayerModel.Instance.RaidEnergy < maxRaidEnergy)
            {
                int llLeftSecond = (int)(PlayerModel.Instance.Last_RaidEnergy_Time / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                this.Text_RaidEnergyCountDown.text = TimeHelper.ToTimeText4(llLeftSecond);
            }
            else
            {
                this.Text_RaidEnergyCountDown.text = "";
            }

            if (PlayerModel.Instance.BossEnergy < maxBossEnergy)
            {
                int llLeftSecond = (int)(PlayerModel.Instance.Last_BossEnergy_Time / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                this.Text_BossEnergyCountDown.text = TimeHelper.ToTimeText4(llLeftSecond);
            }
            else
            {
                this.Text_BossEnergyCountDown.text = "";
            }
        }

        void HarvestResAnimCallback(object value)
        {
            // The payload is expected as object[] {eHarvestType, int amount, bool isSpecial}; any
            // other shape throws on the casts.
            object[] data = (object[])value;
            eHarvestType harvestType = (eHarvestType)data[0];
            int amount = (int)data[1];
            bool isSpecial = (bool)data[2];

            // Special harvests are ignored, and only token-mine harvests change the ore label.
            if (isSpecial) return;

            if (harvestType == eHarvestType.HARVEST_TYPE_TOKEN_MINE)
            {
                mineTokenyCount += amount;
                this.Text_MineToken.text = NumHelper.ToNumberString((int)mineTokenyCount);
            }
        }

        /// <summary>
        /// Each tip handler shows a localized title and body anchored 0.7 world units below its own
        /// button, passing the same 0.5 and false in all four.
        /// </summary>
        void onHandlePveEnergyTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_WorldEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_WorldEnergy"), new Vector2(GameButton_PveEnergy.transform.position.x, GameButton_PveEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        void onHandleRaidEnergyTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_RaidEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_RaidEnergy"), new Vector2(GameButton_RaidEnergy.transform.position.x, GameButton_RaidEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        void onHandleBossEnergyTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_TitanEnergy"), LanguageManager.Instance.GetLanguageText("ui_tips_content_TitanEnergy"), new Vector2(GameButton_BossEnergy.transform.position.x, GameButton_BossEnergy.transform.position.y - 0.7f), 0.5f, false);
        }

        void onHandleMineTokenTips()
        {
            TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText("ui_tips_title_Ores"), LanguageManager.Instance.GetLanguageText("ui_tips_content_tips_ore"), new Vector2(GameButton_MineToken.transform.position.x, GameButton_MineToken.transform.position.y - 0.7f), 0.5f, false);
        }
    }

}
