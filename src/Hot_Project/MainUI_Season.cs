/*
 * Drives a season selector panel with five season buttons, their highlight sprites and lock
 * states, and a download progress bar that takes the buttons' place while map resources download.
 * Show sets visibility from the current chapter, paints the sprites, enables buttons by
 * passed-level checks read through lazily cached config values, then syncs the panel with any
 * pending download. Clicks on seasons 2 to 5 go through a fixed chain: a locked tip, a
 * busy-download tip, a download confirmation window, and only then a map switch guarded by the
 * black transition state. The download request field is the shared state; while it is set,
 * OnUpdate runs each frame from RunTimer, moves the bar and restores the buttons once the request
 * is done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    /// <summary>
    /// Plain class wrapping an existing UI hierarchy; the constructor resolves every child once, so
    /// the hierarchy must already contain all the paths it looks up.
    /// </summary>
    public class MainUI_Season
    {
        /// <summary>
        /// Root of the panel; Show toggles its active state from the chapter check.
        /// </summary>
        private GameObject mGameObject;
        /// <summary>
        /// Container of the season buttons; hidden while a download is pending and shown again when
        /// it finishes.
        /// </summary>
        private GameObject seasonGroup;

        private GameButton GameButton_S1;
        private GameButton GameButton_S2;
        private GameButton GameButton_S3;
        private GameButton GameButton_S4;
        private GameButton GameButton_S5;

        /// <summary>
        /// Fetched from the same child paths as the buttons, so each Image is the background of its
        /// own button and SetSeasonImage swaps its sprite.
        /// </summary>
        private Image Image_S1;
        private Image Image_S2;
        private Image Image_S3;
        private Image Image_S4;
        private Image Image_S5;

        /// <summary>
        /// Grid that lays out the season buttons; the SetS3Close, SetS4Close and SetS5Close methods
        /// overwrite its cell size and spacing when buttons are shown or hidden.
        /// </summary>
        private GridLayoutGroup GridLayoutGroupSeason;

        private LayoutElement LayoutElementS2;

        /// <summary>
        /// Group holding the progress slider and its text; it is shown exactly when the season
        /// group is hidden.
        /// </summary>
        private GameObject downloadGroup;
        /// <summary>
        /// Resolved from the SliderGroup root itself, so the whole progress area acts as one
        /// button.
        /// </summary>
        private GameButton downloadButton;
        private Slider downloadSlider;
        private TMPro.TextMeshProUGUI sliderText;

        /// <summary>
        /// Null means no download is in flight; every season click checks it, and SetDownloadState
        /// and OnUpdate switch the two panels on it.
        /// </summary>
        private RemoteResourcesManager.DownLoadRequest downLoadRequest = null;

        /// <summary>
        /// File count taken when a download starts; GetDownloadProgress subtracts the remaining
        /// count from it to know how many files are finished.
        /// </summary>
        private int downloadSumCount;

        private bool IsShowMainUISeason
        {
            get
            {
                // Example: with a configured chapter of 3, chapter 2 hides the whole panel and
                // chapter 3 shows it.
                return Singleton<WorldMapModel>.Instance.CurChapterId >= ShowMainUiSeasonChapter;
            }
        }

        private int showMainUISeasonChapter;
        public int ShowMainUiSeasonChapter
        {
            get
            {
                // A value of zero or less counts as not yet loaded, so when the config text fails
                // to parse (TryParse leaves 0) or is 0, the config is read again on every access
                // and 0 is returned each time.
                if (showMainUISeasonChapter <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S2_SHOW_NEED_MISSION").value, out value);
                    showMainUISeasonChapter = value;
                }
                return showMainUISeasonChapter;
            }
        }


        #region S2
        private bool IsUnlockS2
        {
            get
            {
                // Unlocking depends on passing one level id; the chapter number below is only used
                // in the locked tip text.
                return Singleton<WorldMapModel>.Instance.IsPassLevel(UnlockS2LevelId);
            }
        }
        /// <summary>
        /// Chapter number formatted into the S2 locked tip; cached by the same lazy rule as the
        /// panel chapter.
        /// </summary>
        private int unlockS2Chapter;
        public int UnlockS2Chapter
        {
            get
            {
                if (unlockS2Chapter <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S2_OPEN_NEED_MISSION").value, out value);
                    unlockS2Chapter = value;
                }
                return unlockS2Chapter;
            }
        }
        private int unlockS2LevelId;
        /// <summary>
        /// Level id whose pass unlocks S2; while it reads as 0 the config is read again on each
        /// access.
        /// </summary>
        public int UnlockS2LevelId
        {
            get
            {
                if (unlockS2LevelId <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S2_OPEN_NEED_MISSION_ID").value, out value);
                    unlockS2LevelId = value;
                }
                return unlockS2LevelId;
            }
        }
        #endregion


        #region S4
        /// <summary>
        /// Same rule as S2: the button state comes from passing the configured level, and the
        /// chapter value feeds only the tip.
        /// </summary>
        private bool IsUnlockS4
        {
            get
            {
                return Singleton<WorldMapModel>.Instance.IsPassLevel(UnlockS4LevelId);
            }
        }
        private int unlockS4Chapter;
        public int UnlockS4Chapter
        {
            get
            {
                if (unlockS4Chapter <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S4_OPEN_NEED_MISSION").value, out value);
                    unlockS4Chapter = value;
                }
                return unlockS4Chapter;
            }
        }
        private int unlockS4LevelId;
        public int UnlockS4LevelId
        {
            get
            {
                if (unlockS4LevelId <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S4_OPEN_NEED_MISSION_ID").value, out value);
                    unlockS4LevelId = value;
                }
                return unlockS4LevelId;
            }
        }
        #endregion

        #region S5
        /// <summary>
        /// Same unlock rule for S5, with its own config keys.
        /// </summary>
        private bool IsUnlockS5
        {
            get
            {
                return Singleton<WorldMapModel>.Instance.IsPassLevel(UnlockS5LevelId);
            }
        }
        private int unlockS5Chapter;
        public int UnlockS5Chapter
        {
            get
            {
                if (unlockS5Chapter <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S5_OPEN_NEED_MISSION").value, out value);
                    unlockS5Chapter = value;
                }
                return unlockS5Chapter;
            }
        }
        private int unlockS5LevelId;
        public int UnlockS5LevelId
        {
            get
            {
                if (unlockS5LevelId <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S5_OPEN_NEED_MISSION_ID").value, out value);
                    unlockS5LevelId = value;
                }
                return unlockS5LevelId;
            }
        }
        #endregion

        #region S3
        /// <summary>
        /// Same unlock rule for S3, with its own config keys.
        /// </summary>
        private bool IsUnlockS3
        {
            get
            {
                return Singleton<WorldMapModel>.Instance.IsPassLevel(UnlockS3LevelId);
            }
        }
        private int unlockS3Chapter;
        public int UnlockS3Chapter
        {
            get
            {
                if (unlockS3Chapter <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S3_OPEN_NEED_MISSION").value, out value);
                    unlockS3Chapter = value;
                }
                return unlockS3Chapter;
            }
        }
        private int unlockS3LevelId;
        public int UnlockS3LevelId
        {
            get
            {
                if (unlockS3LevelId <= 0)
                {
                    int value = 0;
                    int.TryParse(ConfConstants.Get("S3_OPEN_NEED_MISSION_ID").value, out value);
                    unlockS3LevelId = value;
                }
                return unlockS3LevelId;
            }
        }
        #endregion

        /// <summary>
        /// Builds the view from child paths under the given object and hooks the click handlers;
        /// Show must be called afterwards to set visibility, sprites and enable states.
        /// </summary>
        public MainUI_Season(GameObject gameObject)
        {
            mGameObject = gameObject;
            seasonGroup = GameObjectUtil.FindChild(mGameObject, "SeasonBg");

            GameButton_S1 = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SeasonBg/GameButton_S1");
            GameButton_S2 = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SeasonBg/GameButton_S2");
            GameButton_S3 = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SeasonBg/GameButton_S3");
            GameButton_S4 = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SeasonBg/GameButton_S4");
            GameButton_S5 = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SeasonBg/GameButton_S5");

            Image_S1 = GameObjectUtil.FindChildComponent<Image>(mGameObject, "SeasonBg/GameButton_S1");
            Image_S2 = GameObjectUtil.FindChildComponent<Image>(mGameObject, "SeasonBg/GameButton_S2");
            Image_S3 = GameObjectUtil.FindChildComponent<Image>(mGameObject, "SeasonBg/GameButton_S3");
            Image_S4 = GameObjectUtil.FindChildComponent<Image>(mGameObject, "SeasonBg/GameButton_S4");
            Image_S5 = GameObjectUtil.FindChildComponent<Image>(mGameObject, "SeasonBg/GameButton_S5");

            GridLayoutGroupSeason = GameObjectUtil.FindChildComponent<GridLayoutGroup>(mGameObject, "SeasonBg");

            downloadGroup = GameObjectUtil.FindChild(mGameObject, "SliderGroup");
            downloadButton = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "SliderGroup");
            downloadSlider = GameObjectUtil.FindChildComponent<Slider>(mGameObject, "SliderGroup/Slider");
            sliderText = GameObjectUtil.FindChildComponent<TMPro.TextMeshProUGUI>(mGameObject, "SliderGroup/Text_Slider");

            // S1 listens only to enabled clicks, and SetSeasonImage never changes its enable
            // state.
            GameButton_S1.onEnableClick.AddListener(OnClickS1);
            GameButton_S2.onEnableClick.AddListener(OnClickS2);
            GameButton_S2.onUnEnableClick.AddListener(OnClickS2); // 保留这个，用于判断当开启失败的时候，会有提示
            GameButton_S3.onEnableClick.AddListener(OnClickS3);
            GameButton_S3.onUnEnableClick.AddListener(OnClickS3); // 保留这个，用于判断当开启失败的时候，会有提示
            // S4 and S5 route disabled clicks to the same handler as enabled ones, so a locked
            // button still reaches the locked tip inside the handler.
            GameButton_S4.onEnableClick.AddListener(OnClickS4);
            GameButton_S4.onUnEnableClick.AddListener(OnClickS4);
            GameButton_S5.onEnableClick.AddListener(OnClickS5);
            GameButton_S5.onUnEnableClick.AddListener(OnClickS5);
            // The download area only reacts while enabled, and its handler just shows the busy tip
            // when a request is pending.
            downloadButton.onEnableClick.AddListener(OnClickDownload);
        }

        /// <summary>
        /// Order matters: sprites and enable states are set before SetDownloadState, which may hide
        /// the buttons again if a download started earlier is still pending.
        /// </summary>
        public void Show()
        {
            mGameObject.SetActive(IsShowMainUISeason);
            SetSeasonImage();
            SetDownloadState();
        }
        /// <summary>
        /// Only stops the per-frame update; the request itself stays, so a later Show resubscribes
        /// through SetDownloadState and the bar resumes.
        /// </summary>
        public void Hide()
        {
            RunTimer.Instance.OnUpdate -= OnUpdate;
        }

        /// <summary>
        /// 设置S3按钮 
        /// </summary>
        /// <param name="close">true：关闭； false：打开；</param>
        public void SetS3Close(bool close)
        {
            // Hiding S3 widens cells to 120 with spacing 10.
            if (close)
            {
                GameButton_S3.gameObject.SetActive(false);
                GridLayoutGroupSeason.cellSize = new Vector2(120f, 70);
                GridLayoutGroupSeason.spacing = new Vector2(10f, 0f);
            }
            else
            {
                GameButton_S3.gameObject.SetActive(true);
                // Reopening S3 uses narrow 90-wide cells only when S4 is active and the S4 stage
                // is open, otherwise 120; spacing becomes 12 either way.
                if (GameButton_S4.gameObject.activeSelf && Singleton<ApplicationModel>.Instance.S4_STAGE_Open)
                {
                    GridLayoutGroupSeason.cellSize = new Vector2(90f, 70);
                }
                else
                {
                    GridLayoutGroupSeason.cellSize = new Vector2(120f, 70);
                }
                GridLayoutGroupSeason.spacing = new Vector2(12f, 0f);
            }
        }

        /// <summary>
        /// 设置S4按钮 
        /// </summary>
        /// <param name="close">true：打开； false：关闭；</param>
        public void SetS4Close(bool close)
        {
            // A true argument shows S4 with 90-wide cells and spacing 10; false hides it with
            // 120-wide cells and spacing 12.
            if (close)
            {
                GameButton_S4.gameObject.SetActive(true);
                GridLayoutGroupSeason.cellSize = new Vector2(90f, 70);
                GridLayoutGroupSeason.spacing = new Vector2(10f, 0f);
            }
            else
            {
                GameButton_S4.gameObject.SetActive(false);
                GridLayoutGroupSeason.cellSize = new Vector2(120f, 70);
                GridLayoutGroupSeason.spacing = new Vector2(12f, 0f);
            }
        }

        /// <summary>
        /// 设置S5按钮 
        /// </summary>
        /// <param name="close">true：打开； false：关闭；</param>
        public void SetS5Close(bool close)
        {
            // Writes the same grid fields as the S3 and S4 setters, so whichever of these is
            // called last decides the final cell size and spacing.
            if (close)
            {
                GameButton_S5.gameObject.SetActive(true);
                GridLayoutGroupSeason.cellSize = new Vector2(90f, 70);
                GridLayoutGroupSeason.spacing = new Vector2(10f, 0f);
            }
            else
            {
                GameButton_S5.gameObject.SetActive(false);
                GridLayoutGroupSeason.cellSize = new Vector2(120f, 70);
                GridLayoutGroupSeason.spacing = new Vector2(12f, 0f);
            }
        }

        private void SetSeasonImage()
        {
            // Exactly one button gets the active sprite when the season is 1 to 5; any other value
            // leaves all five on the disabled sprite.
            int season = Singleton<JumpManager>.Instance.WorldMapSeason;
            Sprite spriteActive = ReplaceAssetManager.LoadSprite(IconType.ICON_MAINLOBBY, "Ui_common_button_009");
            Sprite spriteDisable = ReplaceAssetManager.LoadSprite(IconType.ICON_MAINLOBBY, "Ui_common_button_002");
            Image_S1.sprite = season == 1 ? spriteActive : spriteDisable;
            Image_S2.sprite = season == 2 ? spriteActive : spriteDisable;
            Image_S3.sprite = season == 3 ? spriteActive : spriteDisable;
            Image_S4.sprite = season == 4 ? spriteActive : spriteDisable;
            Image_S5.sprite = season == 5 ? spriteActive : spriteDisable;
            //设置按钮状态
            GameButton_S2.SetButtonEnable(IsUnlockS2);
            // Enable states are recomputed on every call, so a level passed since the last Show or
            // click takes effect here.
            GameButton_S3.SetButtonEnable(IsUnlockS3);
            GameButton_S4.SetButtonEnable(IsUnlockS4);
            GameButton_S5.SetButtonEnable(IsUnlockS5);
        }

        private void OnClickS1()
        {
            // Ignores the click when season 1 is already shown or the black transition state is
            // anything but EXIT, so clicks during a fade do nothing.
            if (Singleton<JumpManager>.Instance.WorldMapSeason == 1 || Singleton<BlackTransitionsManager>.Instance.State != TransitionsState.EXIT ||
                Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.ENTER)
            {
                return;
            }
            // The switch call reports whether the season actually changed; sprites refresh either
            // way, the tween notification fires only on a change, and IsMapSwitch is set in both
            // cases.
            bool seasonSwitch = Singleton<JumpManager>.Instance.EnterMapS1Screen();
            SetSeasonImage();
            if (seasonSwitch)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_ChangeSeasonTween");
            }
            Singleton<WorldMapModel>.Instance.IsMapSwitch = true;
        }

        private void OnClickS2()
        {
            // Checks run in a fixed order: locked, then a pending download, then missing
            // resources, then the same transition guard as S1.
            if (!IsUnlockS2)
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("season_unlock_txt"), UnlockS2Chapter));
                return;
            }
            // Only one download runs at a time: a pending request blocks entering any season, not
            // just the one downloading.
            if (downLoadRequest != null)
            {
                TipManager.Instance.ShowErrorTip("season2_download_panel_desc_003", 0, true);
                return;
            }
            if (Singleton<JumpManager>.Instance.S2ResourceNeedDownLoad())
            {
                // Asks before downloading; the OK callback closes the window and starts the
                // download, while leaving the window any other way starts nothing and the user
                // must click again.
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("season2_txt"),
                    InfoID = LanguageManager.Instance.GetLanguageText("season2_download_panel_desc_001"),
                    OKID = "season2_download_panel_btn_001",
                    OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            DownloadS2Resource();
                        },
                    OpenType = OpenTwiceNotarizeType.ButtonList
                });
                return;
            }
            // Reached only when resources are present, so the map switch never starts before its
            // download is finished.
            if (Singleton<JumpManager>.Instance.WorldMapSeason == 2 || Singleton<BlackTransitionsManager>.Instance.State != TransitionsState.EXIT ||
                Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.ENTER)
            {
                return;
            }
            bool seasonSwitch = Singleton<JumpManager>.Instance.EnterMapS2Screen();
            SetSeasonImage();
            if (seasonSwitch)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_ChangeSeasonTween");
            }
            Singleton<WorldMapModel>.Instance.IsMapSwitch = true;
        }

        private void OnClickS3()
        {
            // Same chain as OnClickS2, using the S3 unlock check, text keys and resource path.
            if (!IsUnlockS3)
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("season_3_unlock_txt"), UnlockS3Chapter));
                return;
            }
            if (downLoadRequest != null)
            {
                TipManager.Instance.ShowErrorTip("season2_download_panel_desc_003", 0, true);
                return;
            }
            if (Singleton<JumpManager>.Instance.S3ResourceNeedDownLoad())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("season3_txt"),
                    InfoID = LanguageManager.Instance.GetLanguageText("season3_download_panel_desc_001"),
                    OKID = "season2_download_panel_btn_001",
                    OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            DownloadS3Resource();
                        },
                    OpenType = OpenTwiceNotarizeType.ButtonList
                });
                return;
            }
            if (Singleton<JumpManager>.Instance.WorldMapSeason == 3 || Singleton<BlackTransitionsManager>.Instance.State != TransitionsState.EXIT ||
                Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.ENTER)
            {
                return;
            }
            bool seasonSwitch = Singleton<JumpManager>.Instance.EnterMapS3Screen();
            SetSeasonImage();
            if (seasonSwitch)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_ChangeSeasonTween");
            }
            Singleton<WorldMapModel>.Instance.IsMapSwitch = true;
        }

        /// <summary>
        /// Same chain as OnClickS2 for S4; its busy tip uses the season3 text key.
        /// </summary>
        private void OnClickS4()
        {
            if (!IsUnlockS4)
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("season_4_unlock_txt"), UnlockS4Chapter));
                return;
            }
            if (downLoadRequest != null)
            {
                TipManager.Instance.ShowErrorTip("season3_download_panel_desc_003", 0, true);
                return;
            }
            if (Singleton<JumpManager>.Instance.S4ResourceNeedDownLoad())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("season4_txt"),
                    InfoID = LanguageManager.Instance.GetLanguageText("season4_download_panel_desc_001"),
                    OKID = "season2_download_panel_btn_001",
                    OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            DownloadS4Resource();
                        },
                    OpenType = OpenTwiceNotarizeType.ButtonList
                });
                return;
            }
            if (Singleton<JumpManager>.Instance.WorldMapSeason == 4 || Singleton<BlackTransitionsManager>.Instance.State != TransitionsState.EXIT ||
                Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.ENTER)
            {
                return;
            }
            bool seasonSwitch = Singleton<JumpManager>.Instance.EnterMapS4Screen();
            SetSeasonImage();
            if (seasonSwitch)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_ChangeSeasonTween");
            }
            Singleton<WorldMapModel>.Instance.IsMapSwitch = true;
        }

        /// <summary>
        /// Same chain as OnClickS4 for S5, including the season3 busy tip key.
        /// </summary>
        private void OnClickS5()
        {
            if (!IsUnlockS5)
            {
                TipManager.Instance.ShowErrorTip(string.Format(LanguageManager.Instance.GetLanguageText("season_5_unlock_txt"), UnlockS5Chapter));
                return;
            }
            if (downLoadRequest != null)
            {
                TipManager.Instance.ShowErrorTip("season3_download_panel_desc_003", 0, true);
                return;
            }
            if (Singleton<JumpManager>.Instance.S5ResourceNeedDownLoad())
            {
                WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, new Window_TwiceNotarizeScript.Param()
                {
                    TitleID = LanguageManager.Instance.GetLanguageText("season5_txt"),
                    InfoID = LanguageManager.Instance.GetLanguageText("season5_download_panel_desc_001"),
                    OKID = "season2_download_panel_btn_001",
                    OK = () =>
                        {
                            WindowManager.HideWindow(WindowID.WindowID_TwiceNotarize);
                            DownloadS5Resource();
                        },
                    OpenType = OpenTwiceNotarizeType.ButtonList
                });
                return;
            }
            if (Singleton<JumpManager>.Instance.WorldMapSeason == 5 || Singleton<BlackTransitionsManager>.Instance.State != TransitionsState.EXIT ||
                Singleton<BlackTransitionsManager>.Instance.State == TransitionsState.ENTER)
            {
                return;
            }
            bool seasonSwitch = Singleton<JumpManager>.Instance.EnterMapS5Screen();
            SetSeasonImage();
            if (seasonSwitch)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_ChangeSeasonTween");
            }
            Singleton<WorldMapModel>.Instance.IsMapSwitch = true;
        }

        private void OnClickDownload()
        {
            // Clicks with no pending request do nothing; the tip call passes 200f where the season
            // handlers pass 0.
            if (downLoadRequest != null)
            {
                TipManager.Instance.ShowErrorTip("season2_download_panel_desc_003", 200f, true);
            }
        }


        private void DownloadS2Resource()
        {
            // Starts a prefab download for the S2 map path; a null result leaves downloadSumCount
            // unchanged and SetDownloadState keeps the buttons shown.
            RemoteResourcesManager remoteResourcesManager = Singleton<RemoteResourcesManager>.Instance;
            string pathName = ScreenManager.GetS2MapResourcePath();
            downLoadRequest = remoteResourcesManager.DownLoadFile(pathName, ".prefab", typeof(GameObject));
            if (downLoadRequest != null)
            {
                // Snapshot of the file dictionary size; the dictionary itself is what
                // GetDownloadProgress reads as the remaining files.
                downloadSumCount = downLoadRequest.m_fileToDownLoad.Count;
            }
            SetDownloadState();
        }

        private void DownloadS3Resource()
        {
            RemoteResourcesManager remoteResourcesManager = Singleton<RemoteResourcesManager>.Instance;
            string pathName = ScreenManager.GetS3MapResourcePath();
            downLoadRequest = remoteResourcesManager.DownLoadFile(pathName, ".prefab", typeof(GameObject));
            if (downLoadRequest != null)
            {
                downloadSumCount = downLoadRequest.m_fileToDownLoad.Count;
            }
            SetDownloadState();
        }

        /// <summary>
        /// 设置页面状态
        /// </summary>
        private void SetDownloadState()
        {
            // The two groups are always set opposite each other, so exactly one of buttons or
            // progress bar is visible.
            seasonGroup.SetActive(downLoadRequest == null);
            downloadGroup.SetActive(downLoadRequest != null);
            if (downLoadRequest != null)
            {
                // Subscribes the per-frame update only when a request exists; OnUpdate removes it
                // itself once the request is cleared.
                RunTimer.Instance.OnUpdate += OnUpdate;
            }
        }

        private void DownloadS4Resource()
        {
            // Same flow as DownloadS2Resource with the S4 map path.
            RemoteResourcesManager remoteResourcesManager = Singleton<RemoteResourcesManager>.Instance;
            string pathName = ScreenManager.GetS4MapResourcePath();
            downLoadRequest = remoteResourcesManager.DownLoadFile(pathName, ".prefab", typeof(GameObject));
            if (downLoadRequest != null)
            {
                downloadSumCount = downLoadRequest.m_fileToDownLoad.Count;
            }
            SetDownloadState();
        }

        private void DownloadS5Resource()
        {
            // Same flow as DownloadS2Resource with the S5 map path.
            RemoteResourcesManager remoteResourcesManager = Singleton<RemoteResourcesManager>.Instance;
            string pathName = ScreenManager.GetS5MapResourcePath();
            downLoadRequest = remoteResourcesManager.DownLoadFile(pathName, ".prefab", typeof(GameObject));
            if (downLoadRequest != null)
            {
                downloadSumCount = downLoadRequest.m_fileToDownLoad.Count;
            }
            SetDownloadState();
        }

        private void OnUpdate()
        {
            // The finished branch below clears the request without unsubscribing, so the handler
            // is removed here on the next frame.
            if (downLoadRequest == null)
            {
                RunTimer.Instance.OnUpdate -= OnUpdate;
                return;
            }
            if (downLoadRequest.isDone)
            {
                // On completion the buttons come back, but their sprites and enable states are not
                // refreshed here; that happens on the next Show or click.
                seasonGroup.SetActive(true);
                downloadGroup.SetActive(false);
                downLoadRequest = null;
                return;
            }
            // Throttles bar updates to every fifth frame, e.g. frames 100 and 105 update while 101
            // to 104 return early.
            if (Time.frameCount % 5 != 0)
            {
                return;
            }
            float pro = GetDownloadProgress();
            downloadSlider.value = pro;
            // One decimal place: a progress of 0.4567 shows as 45.7%.
            sliderText.text = string.Format("{0:f1}%", pro * 100.0f);
        }

        /// <summary>
        /// 获取下载进度
        /// </summary>
        private float GetDownloadProgress()
        {
            // Dictionary of the files still to download, read fresh each time so its shrinking
            // count drives the progress.
            Dictionary<string, RemoteResourcesManager.DownLoadRequest> fileToDownLoad = downLoadRequest.m_fileToDownLoad;
            if (fileToDownLoad == null)
            {
                LogUtil.LogWarning("downLoadRequest is Error");
                return 0f;
            }
            // Each finished file fills an equal slice and the DownloadManager value fills part of
            // the next one; e.g. total 4, remaining 3 gives downNum 1, slice 0.25 to 0.5, and a
            // DownloadManager value of 0.4 gives 0.25 + 0.25 * 0.4 = 0.35.
            int downNum = downloadSumCount - fileToDownLoad.Count;
            float startPer = downNum / (float)downloadSumCount;
            float endPer = (downNum + 1) / (float)downloadSumCount;
            return startPer + (endPer - startPer) * Singleton<DownloadManager>.Instance.GetDownloadProgress(fileToDownLoad);
        }


    }
}
