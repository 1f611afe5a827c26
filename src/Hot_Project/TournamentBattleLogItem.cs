/*
 * Fills one pooled row of a tournament battle log with a single record and opens the opponent's
 * profile when the row is tapped. The constructor only keeps the row's transform. SetData looks up
 * every child widget again on each call, resets the buttons, then writes the name, medal count,
 * avatar, time and win or lose look. SetData also stores the opponent id that OnPointerClick later
 * sends to a profile window, so SetData must run before the row is tapped.
 */
using HotMsg;
using SuperScrollView;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class TournamentBattleLogItem
    {
        TMPro.TextMeshProUGUI playerNameText;
        TMPro.TextMeshProUGUI playerAllianceText;
        TMPro.TextMeshProUGUI resultText;
        TMPro.TextMeshProUGUI MedalsNum;
        Image winImg;
        Image loseImg;
        TMPro.TextMeshProUGUI timeText;
        GameButton revengeBtn;

        private AvatarItem avatarItem;
        LoopListView2 dropLoopListView;

        GameButton GameButton_Item;
        /// <summary>
        /// Written only by SetData from a non-null log. A null log leaves the id from the row's
        /// previous use, or zero on a fresh row.
        /// </summary>
        private long targetId;
        private GameObject rect_Mdedals;

        public Transform transform;

        public TournamentBattleLogItem(GameObject go)
        {
            this.transform = go.transform;
        }

        /// <summary>
        /// Runs again on every SetData call, so the fields always point at the children of the
        /// object this wrapper holds, even after the pooled row is handed out again.
        /// </summary>
        private void InitUI()
        {
            GameButton_Item = transform.Find("bg").GetComponent<GameButton>();
            playerNameText = transform.Find("name").GetComponent<TextMeshProUGUI>();
            timeText = transform.Find("time").GetComponent<TextMeshProUGUI>();
            playerAllianceText = transform.Find("alliance").GetComponent<TextMeshProUGUI>();
            resultText = transform.Find("result").GetComponent<TextMeshProUGUI>();
            winImg = transform.Find("win_bg").GetComponent<Image>();
            loseImg = transform.Find("lose_bg").GetComponent<Image>();
            revengeBtn = transform.Find("gameButton_Revenge").GetComponent<GameButton>();
            avatarItem = transform.Find("AvatarItem").GetComponent<AvatarItem>();
            MedalsNum = transform.Find("Image_Medals/Medals/num").GetComponent<TextMeshProUGUI>();
            rect_Mdedals = transform.Find("Image_Medals").gameObject;
        }

        public void SetData(DRaidContestBattleLog log)
        {
            InitUI();
            // Clearing first keeps a reused row from stacking one more click handler each time it
            // is refilled.
            GameButton_Item.onEnableClick.RemoveAllListeners();
            GameButton_Item.onEnableClick.AddListener(OnPointerClick);
            // The revenge button starts hidden here, and no later step in SetData turns it on.
            revengeBtn.gameObject.SetActive(false);
            revengeBtn.SetButtonEnable(true);
            playerAllianceText.gameObject.SetActive(true);
            // A null log stops here, after the button reset. The texts, images and avatar keep
            // whatever the previous record wrote.
            if (log == null) return;
            targetId = log.targetId;
            // Shows the score gained with an x prefix, e.g. addScore 15 becomes "x15".
            MedalsNum.text = string.Format("x{0}", log.addScore);
            playerNameText.text = log.targetName;
            //名字截取到的字符串长度大于20，字体大小变小
            if (playerNameText.text.Length > 20)
            {
                // A 21-character name gets size 40, while a name of exactly 20 characters still
                // gets 46.
                playerNameText.fontSize = 40;
            }
            else
            {
                playerNameText.fontSize = 46;
            }
            // MedalLevel is fixed at 1 and PlayerLevel at -1 for every row. Only the avatar info
            // and image id come from the record.
            avatarItem.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = log.avatarInfo,
                ImageId = log.imageId,
                MedalLevel = 1,
                PlayerLevel = -1
            });
            // createTime is a Java-style long timestamp, so it is converted to a DateTime before
            // it is formatted.
            timeText.text = TimeHelper.GetDateText3(TimeHelper.JavaLongTimeToDateTime(log.createTime));
            //自己攻打其他人

            if (log.isAttacker)
            {
                // The medal count is shown only on rows where the local player attacked. The
                // defence branch hides it.
                rect_Mdedals.SetActive(true);
                revengeBtn.gameObject.SetActive(false);
                //获胜
                if (log.isWin)
                {
                    winImg.gameObject.SetActive(true);
                    loseImg.gameObject.SetActive(false);
                    revengeBtn.gameObject.SetActive(false);
                    resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_002");
                }
                //失败
                else
                {
                    winImg.gameObject.SetActive(false);
                    loseImg.gameObject.SetActive(true);
                    resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_001");
                }
            }
            //防守
            else
            {
                // For defence records the result reads the opposite way from isWin. An isWin of
                // false shows the win image and the same text key as an attack win, and an isWin
                // of true shows the lose image and lose text.
                rect_Mdedals.SetActive(false);
                //获胜
                if (!log.isWin)
                {
                    winImg.gameObject.SetActive(true);
                    loseImg.gameObject.SetActive(false);
                    resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_002");
                }
                //失败了
                else
                {
                    winImg.gameObject.SetActive(false);
                    loseImg.gameObject.SetActive(true);
                    resultText.text = LanguageManager.Instance.GetLanguageText("raid_land_report_desc_001");
                    revengeBtn.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Picks the profile window from the raid contest model value. The value 3 raises
        /// IsTournamentLogCheckPlayerInfo on RaidsModel and opens WindowID_NewRaidPlayerInfo with
        /// NewDefTeamID_1. Both branches pass the stored targetId, a tournament-attack source and
        /// isRobot false.
        /// </summary>
        public void OnPointerClick()
        {
            if (HotSingleton<RaidsModel>.Instance.mSCRaidContestInit.model == 3)
            {
                HotSingleton<RaidsModel>.Instance.IsTournamentLogCheckPlayerInfo = true;
                WindowManager.ShowWindow(WindowID.WindowID_NewRaidPlayerInfo, new Window_NewRaidPlayerInfo.Param()
                {
                    targetId = targetId,
                    teamId = HotSingleton<RaidsModel>.Instance.NewDefTeamID_1,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,
                    isRobot = false
                }, null, -1, AlignType.UIMask);
            }
            else
            {
                // Any other model value opens WindowID_Window_RaidPlayerInfo and passes DefTeamID
                // instead, without touching the flag.
                WindowManager.ShowWindow(WindowID.WindowID_Window_RaidPlayerInfo, new Window_RaidPlayerInfo.Param()
                {
                    targetId = targetId,
                    teamId = HotSingleton<RaidsModel>.Instance.DefTeamID,
                    OpenRaidPlayerInfoType = OpenRaidPlayerInfoType.FromeTournamentAttack,
                    isRobot = false
                }, null, -1, AlignType.UIMask);
            }
        }
    }
}
