/*
 * Drives the championship activity window: OnInit resolves the UI, caches the championship data
 * and config, and subscribes the buttons and a timer handler; OnData copies the model's tasks into
 * a list; OnOpen loads the background, feeds that list to a recycling list view and draws the
 * score slider and title. UpdateTime runs on every RunTimer update while subscribed, showing the
 * remaining time and hiding the window once the championship is over or its player data is gone.
 * Subscriptions made in OnInit are released only in OnDispose.
 */
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_ChampionActivity : UIWindow
    {
        private TextMeshProUGUI Text_Title;

        private TextMeshProUGUI Text_Time;

        private GameButton GameButton_Close;

        private GameButton GameButton_OK;

        private GameObject Rect_Item;

        private GameButton GameButton_Help;  //帮助按钮

        private GameButton GameButton_Act;  //活动按钮

        private GameObject Obj_Content;

        /// <summary>
        /// Cached once in OnInit from the model's data, so SetView shows the config present at init
        /// even if the model later swaps its data.
        /// </summary>
        private ConfChampionship ConfChampionShip;

        private Image Image_TaskIcon;               //过度图

        private TextMeshProUGUI Text_SliderScrore;  //进度条上面的数值

        private Slider Slider_Score;                //slider

        private TextMeshProUGUI Text_Middle;        //白色中间显示文本

        private TextMeshProUGUI Text_Middle1;        //金色中间显示文本


        private ChampionShipData ChampionShipData;

        /// <summary>
        /// Rows for the list view, rebuilt by OnData and read by index in OnGetItemByIndex.
        /// </summary>
        private List<ConfChampionshipTask> listChampionshipTask = new List<ConfChampionshipTask>();



        private Image Image_BG;
        /// <summary>
        /// Read from the CHAMPIONSHIP_END_TIME constant in OnInit; stays 0 when the constant is
        /// missing.
        /// </summary>
        private int stayTime;
        private Image Image_Bg;

        private LoopListView2 LoopScrollView;


        protected override void OnInit()
        {
            base.OnInit();
            InitUI();
            ChampionShipData = HotSingleton<ChampionshipModel>.Instance.ChampionShipData;
            Effect = new ScaleBackEffect();
            ConfChampionShip = ChampionShipData.ConfChampionShip;
            Rect_Item = ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Hot/Window_ChampionShip/ChampionTask"));

            this.AddListener();

            // int.Parse throws if the constant's value is not a whole number.
            if (ConfConstants.Get("CHAMPIONSHIP_END_TIME") != null)
            {
                stayTime = int.Parse(ConfConstants.Get("CHAMPIONSHIP_END_TIME").value);
            }
        }

        private void InitUI()
        {
            // The act button and the task icon are the same LevelIcon child, so clicking the
            // slider icon shows the score tip.
            GameButton_Act = FindChildComponent<GameButton>("ChampActivitySlider/GameObject/LevelIcon", null);
            Text_SliderScrore = FindChildComponent<TextMeshProUGUI>("ChampActivitySlider/Label", null);
            Slider_Score = FindChildComponent<Slider>("ChampActivitySlider", null);
            Image_TaskIcon = FindChildComponent<Image>("ChampActivitySlider/GameObject/LevelIcon", null);
            Text_Title = FindChildComponent<TextMeshProUGUI>("Text/Text_Title", null);
            Text_Time = FindChildComponent<TextMeshProUGUI>("Text_Time", null);
            GameButton_Close = FindChildComponent<GameButton>("Button/GameButton_Close", null);
            GameButton_OK = FindChildComponent<GameButton>("Button/Common_TextButton/Button", null);
            Obj_Content = FindChild("content/Task_Content", null);
            GameButton_Help = FindChildComponent<GameButton>("Button/GameButton_Help", null);
            Text_Middle = FindChildComponent<TextMeshProUGUI>("Text/Text_Middle", null);
            Text_Middle1 = FindChildComponent<TextMeshProUGUI>("Text/Text_Middle1", null);
            Image_BG = FindChildComponent<Image>("Image_Bg", null);
            LoopScrollView = FindChildComponent<LoopListView2>("Text/LoopScrollView", null);


        }

        /// <summary>
        /// List view callback: indexes outside listChampionshipTask return null, so no item is
        /// created there; each valid index binds a fresh ChampionTask to a "ChampionTask" item, and
        /// a null config hides that item.
        /// </summary>
        LoopListViewItem2 OnGetItemByIndex(LoopListView2 listView, int index)
        {
            if (index < 0)
            {
                return null;
            }
            if (index > listChampionshipTask.Count - 1)
            {
                return null;
            }
            LoopListViewItem2 loopListViewItem = listView.NewListViewItem("ChampionTask");
            ChampionTask hotItemTowerBuff = new ChampionTask(loopListViewItem.GetComponent<MonoSkin>());
            if (listChampionshipTask[index] != null)
            {
                hotItemTowerBuff.SetData(listChampionshipTask[index]);
            }
            else
            {
                loopListViewItem.gameObject.SetActive(false);
            }
            return loopListViewItem;
        }


        protected override void OnData()
        {
            base.OnData();
            // Cleared first so that reopening the window does not append the tasks a second time.
            listChampionshipTask.Clear();
            ChampionShipData championShipData = HotSingleton<ChampionshipModel>.Instance.ChampionShipData;
            if (championShipData != null)
            {
                if (championShipData.taskDic != null)
                {
                    // Keys are copied into a list first; row order follows the dictionary's key
                    // enumeration, not any sort.
                    List<int> taskType = new List<int>(championShipData.taskDic.Keys);
                    for (int i = 0; i < taskType.Count; i++)
                    {
                        if (championShipData.taskDic.ContainsKey(taskType[i]))
                        {
                            listChampionshipTask.Add(championShipData.taskDic[taskType[i]]);
                        }
                    }
                }
            }
        }



        protected override void OnOpen()
        {
            base.OnOpen();
            Text_Middle1.text = HotSingleton<ChampionshipModel>.Instance.ChampionShipData.MiddleDesc;
            // The background sprite is set only after the IT_I_Championship asset has loaded, and
            // the image is shown even if the sprite lookup failed.
            ReplaceAssetManager.AsyncLoadAssetItem(IconType.IT_I_Championship.ToString(), delegate (LoadAssetItem assetItem)
            {
                if (assetItem != null && assetItem.Obj != null)
                {
                    if (assetItem.FileName.Equals(IconType.IT_I_Championship.ToString()))
                    {
                        if (HotSingleton<ChampionshipModel>.Instance.ChampionShipData != null)
                        {

                            Image_BG.sprite = ReplaceAssetManager.LoadSprite(IconType.IT_I_Championship, HotSingleton<ChampionshipModel>.Instance.ChampionShipData.UIBackground);
                            if (Image_BG.sprite == null)
                            {
                                LogUtil.LogError("奥丁的馈赠 Image_BG.sprite is null, sprite name = " + HotSingleton<ChampionshipModel>.Instance.ChampionShipData.UIBackground);
                            }
                        }
                        Image_BG.gameObject.SetActive(true);
                    }
                }

            });


            // The first open builds the view with InitListView; later opens only resize it to the
            // current task count and redraw the rows already shown.
            if (LoopScrollView.isListViewInited)
            {
                LoopScrollView.SetListItemCount(listChampionshipTask.Count, true);
                LoopScrollView.RefreshAllShownItem();
            }
            else
            {
                // With -1 as the count, the row count is not fixed here; OnGetItemByIndex returns
                // null for any index past the last task.
                LoopScrollView.InitListView(-1, OnGetItemByIndex);
            }

            ScrollRect scrollRect = LoopScrollView.transform.GetComponent<ScrollRect>();
            // Scrolling is on only for more than three tasks: three rows stay fixed, four can
            // scroll.
            scrollRect.vertical = listChampionshipTask.Count > 3;

            this.SetView();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        protected override void OnDispose()
        {
            base.OnDispose();

            // Unsubscribes here rather than in OnClose, so UpdateTime keeps running while the
            // window is closed until it is disposed.
            this.RemoveListener();
        }

        private void AddListener()
        {
            GameButton_Close.onEnableClick.AddListener(HideWindow);
            GameButton_OK.onEnableClick.AddListener(HideWindow);
            GameButton_Help.onEnableClick.AddListener(OnClickHelp);
            GameButton_Act.onEnableClick.AddListener(OnClickAct);

            // RunTimer calls UpdateTime on each of its updates; RemoveListener must drop it, or a
            // disposed window would keep receiving it.
            RunTimer.Instance.OnUpdate += UpdateTime;
        }

        private void RemoveListener()
        {
            GameButton_Close.onEnableClick.RemoveListener(HideWindow);
            GameButton_OK.onEnableClick.RemoveListener(HideWindow);
            GameButton_Help.onEnableClick.RemoveListener(OnClickHelp);
            GameButton_Act.onEnableClick.RemoveListener(OnClickAct);
            RunTimer.Instance.OnUpdate -= UpdateTime;
        }

        private void OnClickAct()
        {
            // The tip shows the score from the data cached at OnInit, placed 0.4 world units above
            // the button.
            TipManager.Instance.ShowCommonTip("", LanguageManager.Instance.GetLanguageText("championship_text_024", ChampionShipData.score), new Vector2(GameButton_Act.transform.position.x, GameButton_Act.transform.position.y + 0.4f), 0.5f);
        }

        private void OnClickHelp()
        { 

            // The help tip is placed 1.2 world units below the help button.
            TipManager.Instance.ShowCommonTip("", LanguageManager.Instance.GetLanguageText("championship_text_025"), new Vector2(GameButton_Help.transform.position.x, GameButton_Help.transform.position.y - 1.2f), 0.5f);
        }

        #region 界面显示


        private void SetView()
        {
            if (ConfChampionShip != null)
            {

                Text_Middle.text = LanguageManager.Instance.GetLanguageText("championship_text_001", ConfChampionShip.scoreLimit);

                string score = HotSingleton<ChampionshipModel>.Instance.score.ToString();
                string split = "/";
                string limit = ConfChampionShip.scoreLimit.ToString();
                string scoreValue = score + split + limit;
                // Slider fill is score over limit, e.g. 30 of 120 gives "30/120" and 0.25; a score
                // above the limit gives more than 1, which the Slider clamps to its maximum.
                float value = HotSingleton<ChampionshipModel>.Instance.score / (float)ConfChampionShip.scoreLimit;
                Text_SliderScrore.text = scoreValue;
                Slider_Score.value = value;



                // The icon is replaced only when the IT_I_Item atlas has taskIcon; otherwise the
                // old sprite stays and an error is logged.
                if (ReplaceAssetManager.LoadSprite(IconType.IT_I_Item, ConfChampionShip.taskIcon) != null)
                {
                    Image_TaskIcon.sprite = ReplaceAssetManager.LoadSprite(IconType.IT_I_Item, ConfChampionShip.taskIcon);

                }
                else
                {
                    LogUtil.LogError("锦标赛活动图片没在Item图集里  名称==" + ConfChampionShip.taskIcon);
                }
                Text_Title.text = LanguageManager.Instance.GetLanguageText(ConfChampionShip.title);
                // All four gradient corners use titleColor1, so the title is one flat color from
                // the config.
                Text_Title.colorGradient = new VertexGradient((CommonUtil.GetColorFromHtml(ConfChampionShip.titleColor1)),
                    (CommonUtil.GetColorFromHtml(ConfChampionShip.titleColor1)),
                    CommonUtil.GetColorFromHtml(ConfChampionShip.titleColor1),
                    CommonUtil.GetColorFromHtml(ConfChampionShip.titleColor1));
            }
        }

        public void UpdateTime()
        {
            if (HotSingleton<ChampionshipModel>.Instance.ChampionPlayerData != null)
            {
                // Remaining seconds are endTime in milliseconds divided by 1000 minus the current
                // timestamp, e.g. endTime 5,000,000 ms and timestamp 4,940 give 60 s left.
                int timeSurplus = (int)(ChampionShipData.endTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
                if (timeSurplus >= 0)
                {
                    Text_Time.text = LanguageManager.Instance.GetLanguageText("championship_text_016", TimeHelper.ToTimeText4(timeSurplus));
                }
                else
                {
                    HideWindow();
                }
            }
            else
            {
                HideWindow();
            }
            // The text is computed again from the model's current data; when the time is negative
            // it switches to the end text, and the OK button is hidden only if it is still active.
            int time = (int)(HotSingleton<ChampionshipModel>.Instance.ChampionShipData.endTime / 1000) - Singleton<PlayerInfoModel>.Instance.CurrentTimestamp;
            Text_Time.text = LanguageManager.Instance.GetLanguageText("championship_text_016", TimeHelper.ToTimeText4(time));
            if (time < 0)
            {
                Text_Time.text = LanguageManager.Instance.GetLanguageText("Ranking_list_End_show"); //本次排名结算中
                if (GameButton_OK.gameObject.activeInHierarchy)
                {
                    GameButton_OK.gameObject.SetActive(false);
                }
            }

        }

        #endregion
        /// <summary>
        /// Hides this window through WindowManager by its numeric id.
        /// </summary>
        private void HideWindow()
        {
            WindowManager.HideWindow(7301);
        }


    }
}
