/*
 * Compares the current account with another account before switching to it. The other account
 * arrives in Data as a JSON string. OnInit binds two matching panels, "From" and "To", plus the
 * buttons. OnData stores the JSON and resets GameVersion to the client version. OnOpen fills the
 * From panel from PlayerModel, HomeModel and PlayerAvatarModel, and fills the To panel from the
 * JSON keys that are present. Change opens a confirmation. If the JSON's GameVersion is newer than
 * this client, confirming opens a second warning before SDKManager switches using the stored short
 * token.
 */
using System;
using LitJson;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ShortIdChange : UIWindow
    {
        private GameButton Button_Close;
        /// <summary>
        /// The From widgets show the account currently loaded in PlayerModel.
        /// </summary>
        public GameObject GameObject_From;
        public AvatarItem AvatarItem_From;
        public TextMeshProUGUI Text_From_PlayerName;
        public Slider Slider_From;
        public TextMeshProUGUI Text_From_PlayerLevel;
        public TextMeshProUGUI Text_From_Diamond;
        public TextMeshProUGUI Text_From_Trophy;
        public TextMeshProUGUI Text_From_Castle;

        /// <summary>
        /// The To widgets show the account described by cpInfo.
        /// </summary>
        public GameObject GameObject_To;
        public AvatarItem AvatarItem_To;
        public TextMeshProUGUI Text_To_PlayerName;
        public Slider Slider_To;
        public TextMeshProUGUI Text_To_PlayerLevel;
        public TextMeshProUGUI Text_To_Diamond;
        public TextMeshProUGUI Text_To_Trophy;
        public TextMeshProUGUI Text_To_Castle;
        /// <summary>
        /// Starts as the client version on each OnData, and OnOpen replaces it with the JSON's
        /// GameVersion when that key exists. OnChange compares it with the running client.
        /// </summary>
        public string GameVersion = "";
        
        /// <summary>
        /// The raw JSON text taken from the window's Data.
        /// </summary>
        public string cpInfo;

        private GameButton Button_Cancel;
        private GameButton Button_Change;
        
        protected override void OnInit()
        {
            base.OnInit();
            Button_Cancel = FindChildComponent<GameButton>("Image_Bg/Rect_Create/Button_Cancel");
            Button_Change = FindChildComponent<GameButton>("Image_Bg/Rect_Create/Button_Change");
            Button_Close = FindChildComponent<GameButton>("Image_Bg/gameButton_Close");
            // Each From lookup below is relative to this subtree, and each To lookup to Rect_To.
            // Because both panels share child paths, one set of path strings serves both.
            GameObject_From = FindChild("Image_Bg/Rect_Create/Rect_From");
            AvatarItem_From = GameObjectUtil.FindChildComponent<AvatarItem>(GameObject_From, "Rect_PlayerInfo/Image_HeadPortraitBg/AvatarItem");
            Text_From_PlayerName = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_From, "Rect_PlayerInfo/Image_HeadPortraitBg/Text_PlayerName");
            Slider_From = GameObjectUtil.FindChildComponent<Slider>(GameObject_From, "Rect_PlayerInfo/Slider_PlayerExp");
            Text_From_PlayerLevel = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_From, "Rect_PlayerInfo/Image_PlayerLevelBg/Text_PlayerLevel");
            Text_From_Diamond = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_From, "Text_DiamondValue");
            Text_From_Trophy = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_From, "Text_TrophyValue");
            Text_From_Castle = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_From, "Text_CastleValue");
            
            GameObject_To = FindChild("Image_Bg/Rect_Create/Rect_To");
            AvatarItem_To = GameObjectUtil.FindChildComponent<AvatarItem>(GameObject_To, "Rect_PlayerInfo/Image_HeadPortraitBg/AvatarItem");
            Text_To_PlayerName = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_To, "Rect_PlayerInfo/Image_HeadPortraitBg/Text_PlayerName");
            Slider_To = GameObjectUtil.FindChildComponent<Slider>(GameObject_To, "Rect_PlayerInfo/Slider_PlayerExp");
            Text_To_PlayerLevel = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_To, "Rect_PlayerInfo/Image_PlayerLevelBg/Text_PlayerLevel");
            Text_To_Diamond = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_To, "Text_DiamondValue");
            Text_To_Trophy = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_To, "Text_TrophyValue");
            Text_To_Castle = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(GameObject_To, "Text_CastleValue");
            
            // Close and Cancel share one handler, and both only hide the window.
            Button_Close.onEnableClick.AddListener(OnClickClose);
            Button_Cancel.onEnableClick.AddListener(OnClickClose);
            Button_Change.onEnableClick.AddListener(OnChange);
        }
        protected override void OnData()
        {
            base.OnData();
            // Resetting here stops a version from an earlier open lingering when the new JSON has
            // no GameVersion key.
            GameVersion = GlobalConstants.ClientVersion;
            // A null Data gives a null cpInfo; a non-string value throws InvalidCastException.
            cpInfo = (string) this.Data;
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            Text_From_PlayerLevel.text = PlayerModel.Instance.Level.ToString();

            // Names longer than 10 characters are cut and given an ellipsis. For example,
            // "ABCDEFGHIJKL" (12 characters) becomes "ABCDEFGHIJ...".
            if (PlayerModel.Instance.Name.Length > 10)
            {
                string subStr = PlayerModel.Instance.Name.Substring(0, 10);
                Text_From_PlayerName.text = $"{subStr}...";
            }
            else
            {
                Text_From_PlayerName.text = PlayerModel.Instance.Name;
            }

            // The float cast avoids integer division. For example, Exp 30 with MaxExp 120 gives
            // 0.25 rather than 0.
            Slider_From.value = PlayerModel.Instance.Exp / (float) PlayerModel.Instance.MaxExp;
            AvatarItem_From.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = Singleton<PlayerAvatarModel>.Instance.AvatarInfo,
                ImageId = PlayerModel.Instance.ImageId,
                MedalLevel = PlayerModel.Instance.MedalLevel,
                PlayerLevel = -1
            });
            Text_From_Diamond.text = PlayerModel.Instance.Gem.ToString();
            // The trophy field shows MedalLevel.
            Text_From_Trophy.text = PlayerModel.Instance.MedalLevel.ToString();
            Text_From_Castle.text = HomeModel.Instance.StrongholdLevel.ToString();

            // With no JSON, the To panel keeps whatever values it already shows.
            if (string.IsNullOrEmpty(cpInfo))
            {
                return;
            }
            // JsonMapper throws on malformed text, before any To widget is touched.
            JsonData json = JsonMapper.ToObject(cpInfo);
            // These defaults stand in for any key the JSON lacks: empty strings for text and 0 for
            // numbers.
            string playerLevel = "";
            string playerName = "";
            int playerExp = 0;
            int playerMaxExp = 0;
            long avatarInfo = 0;
            int imgID = 0;
            int playerMedalLevel = 0;
            string gem = "";
            string StrongholdLevel = "";
            
            // Each key is optional. Numeric values are read through ToString and then parsed, so a
            // missing key keeps its default while a non-numeric value throws FormatException.
            if (json.Keys.Contains("Level"))
            {
                playerLevel = json["Level"].ToString();
            }
            if (json.Keys.Contains("Name"))
            {
                playerName = json["Name"].ToString();
            }
            if (json.Keys.Contains("Exp"))
            {
                playerExp = int.Parse(json["Exp"].ToString());
            }
            if (json.Keys.Contains("MaxExp"))
            {
                playerMaxExp = int.Parse(json["MaxExp"].ToString());
            }
            if (json.Keys.Contains("AvatarInfo"))
            {
                // AvatarInfo is parsed as a long, matching the field it feeds in AvatarItem.Param.
                avatarInfo = long.Parse(json["AvatarInfo"].ToString());
            }
            if (json.Keys.Contains("ImageId"))
            {
                imgID = int.Parse(json["ImageId"].ToString());
            }
            if (json.Keys.Contains("MedalLevel"))
            {
                playerMedalLevel = int.Parse(json["MedalLevel"].ToString());
            }
            if (json.Keys.Contains("Gem"))
            {
                gem = json["Gem"].ToString();
            }
            if (json.Keys.Contains("StrongholdLevel"))
            {
                StrongholdLevel = json["StrongholdLevel"].ToString();
            }
            if (json.Keys.Contains("GameVersion"))
            {
                // This overrides the client version set in OnData, and OnChange compares against
                // it.
                GameVersion = json["GameVersion"].ToString();
            }

            
            Text_To_PlayerLevel.text = playerLevel;
            if (playerName.Length > 10)
            {
                string subStr = playerName.Substring(0, 10);
                Text_To_PlayerName.text = $"{subStr}...";
            }
            else
            {
                Text_To_PlayerName.text = playerName;
            }

            // If Exp and MaxExp are both missing, this becomes 0 divided by 0f, which is NaN.
            Slider_To.value = playerExp / (float) playerMaxExp;
            AvatarItem_To.SetItemData(new AvatarItem.Param()
            {
                AvatarInfo = avatarInfo,
                ImageId = imgID,
                MedalLevel = playerMedalLevel,
                PlayerLevel = -1
            });
            Text_To_Diamond.text = gem.ToString();
            // As on the From side, the trophy field shows the medal level.
            Text_To_Trophy.text = playerMedalLevel.ToString();
            Text_To_Castle.text = StrongholdLevel.ToString();
        }
        
        public void OnClickClose()
        {
            WindowManager.HideWindow(WindowID.ShortIdChangeUI);
        }
        public void OnChange()
        {
            // Builds the confirmation label as name plus level, for example "Alpha(12)".
            string name = $"{PlayerModel.Instance.Name}({PlayerModel.Instance.Level})";
            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
            {
                YesAc = () =>
                {
                    // Both version strings are converted by CommonUtil.GetClientVersion and
                    // compared. When this client's value is lower, a second warning replaces the
                    // switch.
                    if (CommonUtil.GetClientVersion(GlobalConstants.ClientVersion) <
                        CommonUtil.GetClientVersion(GameVersion))
                    {
                        CurrentVersionLower();
                        return;
                    }
                    // With an empty token, the switch is not attempted and only an error is
                    // logged.
                    if (string.IsNullOrEmpty(PlayerModel.Instance.mShortToken))
                    {
                        LogUtil.LogError("Token is Empty");
                        return;
                    }
                    // The switch itself is handed to SDKManager with the stored short token.
                    SDKManager.Instance.SwitchShortCode(PlayerModel.Instance.mShortToken);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("short_code_switch_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("short_code_switch_confirm2_tips", name),
                YesID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_btn_002"),
                NoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_btn_001")
            });
        }
        /// <summary>
        /// This is the warning for a client older than the other account's version. Confirming runs
        /// the same token check and switch, without comparing versions again.
        /// </summary>
        public  void CurrentVersionLower()
        {
            WindowManager.ShowWindow(WindowID.WindowID_RedTwiceNotarize, new Window_RedTwiceNotarizeScript.Param
            {
                YesAc = () =>
                {
                    if (string.IsNullOrEmpty(PlayerModel.Instance.mShortToken))
                    {
                        LogUtil.LogError("Token is Empty");
                        return;
                    }
                    SDKManager.Instance.SwitchShortCode(PlayerModel.Instance.mShortToken);
                },
                TitleID = LanguageManager.Instance.GetLanguageText("short_code_switch_title"),
                InfoID = LanguageManager.Instance.GetLanguageText("short_code_switch_confirm3_tips"),
                YesID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_btn_002"),
                NoID = LanguageManager.Instance.GetLanguageText("level_up_high_rarity_btn_001")
            });
        }
        /// <summary>
        /// The listeners added in OnInit are kept, so reopening does not add them again.
        /// </summary>
        protected override void OnClose()
        {
            base.OnClose();
        }
    }
}
