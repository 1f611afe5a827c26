/*
 * Window that lets the player choose how many times to repeat a cleared stage, paying one of item
 * 5005 and a fixed amount of PvE energy each time. OnInit binds the child controls once and loads
 * icons and texts. OnData reads the Param, resets the count to 1, reads the owned item count,
 * works out the per-run energy cost and adds the button listeners, and OnOpen draws the state
 * through initUI. The plus and minus buttons change pitchNum and redraw, while the use button
 * either sends a CSSweepStageLevel or CSSweepActivityStageLevel request or opens a shortage
 * window.
 */
using HotMsg;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Events;

namespace Hot_Project
{
    public class Window_UseLootTicketsScript : UIWindow
    {
        private GameButton GameButton_Close;
        private Image Image_Icon;
        private TextMeshProUGUI Text_Nums;
        private GameObject Text_Max;
        private TextMeshProUGUI Text_PitchOnNum;
        private GameButton GameButton_AddNum;
        private GameObject GameButton_AddNumUnEnable;
        private GameButton GameButton_RemoveNum;
        private GameObject GameButton_RemoveNumUnEnable;
        private GameButton GameButton_Use;
        private Image Image_LootTick;
        private TextMeshProUGUI Text_LootTickNum;
        private Image Image_PveEnergy;
        private TextMeshProUGUI Text_PveEnergyNum;

        /// <summary>
        /// Energy cost of one run; the total shown and checked is this value times pitchNum.
        /// </summary>
        private int consumePveEnergy;
        private int haveLootNum;
        /// <summary>
        /// Number of runs chosen. It starts at 1 on each OnData and never goes below 1, because
        /// isCanRemove requires more than 1.
        /// </summary>
        private int pitchNum;
        /// <summary>
        /// Set by initUI and read by onHandleUse to choose between sending the request and opening
        /// a shortage window.
        /// </summary>
        private bool isenoughPveEnergy;
        private bool isenoughLoot;
        private Param param;
        private string info;
        private string title;
        /// <summary>
        /// MissonID is looked up as a stage in ConfLevelInfo, falling back to ConfActiveInfo. Obj
        /// carries the edit-team window parameters: its Data and OpenEditTeamType pick the quest
        /// path in onHandleUse, and it is handed on to the energy-shortage window.
        /// </summary>
        public struct Param
        {
            public int                           MissonID;
            public Window_EditTeam.WindowEditTeamParam Obj;
        }
        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            bindingData();
            // Item 5005's icon is shown both as the owned item and on the use button;
            // ConfItem.Get(5005) must return a row, or reading .icon throws.
            int id = 5005;
            string iconStr = ConfItem.Get(id).icon;
            Image_Icon.sprite = ReplaceAssetManager.LoadSprite(IconType.Item, iconStr);
            Image_LootTick.sprite = ReplaceAssetManager.LoadSprite(IconType.Item, iconStr);
            Image_PveEnergy.sprite = ReplaceAssetManager.LoadSprite(IconType.TokenAtlas, "icon_token_pve");
            // info and title are fetched once here and reused by the confirmation dialog shown
            // when items run short.
            info = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_11");
            title = LanguageManager.Instance.GetLanguageText("UI_Window_TwiceNotarize_10");
        }
        //获得数据
        protected override void OnData()
        {
            base.OnData();
            param = (Param)base.Data;
            // State is reset on every data pass, so a reopened window starts from one run.
            pitchNum = 1;
            isenoughPveEnergy = false;
            isenoughLoot = false;
            if (ItemModel.Instance.ContainsKey(5005))
            {
                haveLootNum = ItemModel.Instance.GetDataByKey(5005).Num;
            }
            else
            {
                haveLootNum = 0;
            }
            // A stage row gives its energy, reduced by VALHALLAGIFT_ENERGY while the exemption
            // activity applies; e.g. energy 6 and a constant of 2 give 4. Text that int.TryParse
            // rejects counts as 0, so there is no reduction. Without a stage row the activity row
            // is used, and without either, consumePveEnergy keeps its earlier value.
            ConfLevelInfo levelInfo = ConfLevelInfo.Get(param.MissonID);
            if (levelInfo != null)
            {
                consumePveEnergy = levelInfo.energy;
                if (HotSingleton<HotPowerExemptionModel>.Instance.IsPowerExemptionActivity(levelInfo.isFormal))
                {
                    ConfConstants data = ConfConstants.Get("VALHALLAGIFT_ENERGY");
                    if(data != null)
                    {
                        int hallaValue = 0;
                        int.TryParse(data.value,out hallaValue);
                        consumePveEnergy = consumePveEnergy - hallaValue;
                    }
                }
            }
            else
            {
                ConfActiveInfo activeInfo = ConfActiveInfo.Get(param.MissonID);
                
                if (activeInfo != null) 
                {
                    consumePveEnergy = activeInfo.energy;
                }
            }

            // Listeners are added on each OnData; OnClose removes the add, remove and use
            // listeners so they do not stack on the next open.
            GameButton_Close.onEnableClick.AddListener(closeUI);
            GameButton_AddNum.onEnableClick.AddListener(onHandleAddNum);
            GameButton_RemoveNum.onEnableClick.AddListener(onHandleRemoveNum);
            GameButton_Use.onEnableClick.AddListener(onHandleUse);
        }
        //打开界面
        protected override void OnOpen()
        {
            base.OnOpen();
            initUI();
            
        }
        //关闭界面
        protected override void OnClose()
        {
            base.OnClose();
            GameButton_AddNum.onEnableClick.RemoveListener(onHandleAddNum);
            GameButton_RemoveNum.onEnableClick.RemoveListener(onHandleRemoveNum);
            GameButton_Use.onEnableClick.RemoveListener(onHandleUse);
        }
        private void bindingData()
        {
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");
            Image_Icon = FindChildComponent<Image>("Image_Bg/Image_Icon");
            Text_Nums = FindChildComponent<TextMeshProUGUI>("Image_Bg/Text_Nums");
            Text_Max = FindChild("Image_Bg/Text_Max");
            Text_PitchOnNum = FindChildComponent<TextMeshProUGUI>("Rect_Choose/Image/Text_PitchOnNum");
            GameButton_AddNum = FindChildComponent<GameButton>("Rect_Choose/GameButton_AddNum");
            GameButton_AddNumUnEnable = FindChild("Rect_Choose/GameButton_AddNumUnEnable");
            GameButton_RemoveNum = FindChildComponent<GameButton>("Rect_Choose/GameButton_RemoveNum");
            GameButton_RemoveNumUnEnable = FindChild("Rect_Choose/GameButton_RemoveNumUnEnable");
            GameButton_Use = FindChildComponent<GameButton>("GameButton_Use");
            Image_LootTick = FindChildComponent<Image>("Image_LootTick", GameButton_Use.gameObject);
            Text_LootTickNum = FindChildComponent<TextMeshProUGUI>("Text_LootTickNum", GameButton_Use.gameObject);
            Image_PveEnergy = FindChildComponent<Image>("Image_PveEnergy", GameButton_Use.gameObject);
            Text_PveEnergyNum = FindChildComponent<TextMeshProUGUI>("Text_PveEnergyNum", GameButton_Use.gameObject);
        }
        /// <summary>
        /// The cap is the maximum energy, not the current energy, so the player can select more
        /// runs than they can pay for now; initUI flags that shortfall. Example: cost 6, maximum 30
        /// and pitchNum 4 give 6*5 = 30 ≤ 30, so adding is allowed; at 5 it would be 36 and adding
        /// stops.
        /// </summary>
        private bool isCanAdd()
        {
            bool canAdd = false;
            //当前的精力最大值
            if(PlayerModel.Instance.Max_PveEnergy >= consumePveEnergy*(pitchNum+1))
            {
                canAdd = true;
            }
            return canAdd;
        }
        private bool isCanRemove()
        {
            bool canRemove = false;
            if(pitchNum > 1)
            {
                canRemove = true;
            }
            return canRemove;
        }
        /// <summary>
        /// Redraws everything from pitchNum and recomputes both affordability flags; each button is
        /// swapped with its disabled twin rather than greyed out. Example: owning 2 items with
        /// pitchNum 3 sets isenoughLoot false and colours the item count as short.
        /// </summary>
        private void initUI()
        {
            isenoughPveEnergy = false;
            isenoughLoot = false;
            Text_PitchOnNum.text = pitchNum.ToString();
            Text_LootTickNum.text = pitchNum.ToString();
            Text_PveEnergyNum.text = (consumePveEnergy*pitchNum).ToString();
            Text_Nums.text = string.Format("x{0}",haveLootNum);
            Text_Max.gameObject.SetActive(!isCanAdd());
            GameButton_AddNum.gameObject.SetActive(isCanAdd());
            GameButton_AddNumUnEnable.SetActive(!isCanAdd());
            GameButton_RemoveNum.gameObject.SetActive(isCanRemove());
            GameButton_RemoveNumUnEnable.SetActive(!isCanRemove());

            if (haveLootNum >= pitchNum)
            {
                isenoughLoot = true;
                // White marks an affordable amount; the other colour below marks a shortfall.
                Text_LootTickNum.color = new Color32(255,255,255,255);
            }
            else
            {
                Text_LootTickNum.color = new Color32(246, 83, 86,255);
            }
            if (PlayerModel.Instance.PveEnergy >= consumePveEnergy * pitchNum)
            {

                isenoughPveEnergy = true;
                Text_PveEnergyNum.color = new Color32(255,255,255,255);
            }
            else
            {
                Text_PveEnergyNum.color = new Color32(246, 83, 86,255);
            }
        }

        private void onHandleAddNum()
        {
            if (isCanAdd())
            {
                pitchNum++;
                initUI();
            }
        }
        private void onHandleRemoveNum()
        {
            if (isCanRemove())
            {
                pitchNum--;
                initUI();
            }
        }
       
        private void onHandleUse()
        {
            bool isQuest = false;
            bool isOpenLevel = false;
            // Quest path: only anniversary quests count, using the quest map's pass state, and any
            // other quest type leaves isOpenLevel false so the click does nothing. All other
            // openings check the world map's pass state.
            if (param.Obj.Data != null && param.Obj.OpenEditTeamType == Window_EditTeam.OpenEditTeamType.FromQuestInfo)
            {
                QuestInfo info = param.Obj.Data as QuestInfo;
                if (info != null && info.MainType == QuestMainType.AnniversaryQuest)
                {
                    isOpenLevel = HotSingleton<QuestMapModel>.Instance.GetQuestLevelInfo(param.MissonID).GetLevelState(info, false) == QuestLevelState.Pass;
                    isQuest = true;
                }
            }
            else
            {
                isOpenLevel = Singleton<WorldMapModel>.Instance.IsPassLevel(param.MissonID);
                isQuest = false;
            }
                
            // The stage must be passed; otherwise the click is ignored with no message.
            if (!isOpenLevel)
                return;
            if (isenoughPveEnergy && isenoughLoot)
            {
                // Quest runs set the current quest before sending and then record the level as the
                // last anniversary fight level; stage runs go through a different sender.
                if(isQuest)
                {
                    QuestInfo questInfo = param.Obj.Data as QuestInfo;
                    CSSweepActivityStageLevel csSweepActivityStageLevel = new CSSweepActivityStageLevel();
                    csSweepActivityStageLevel.activitySN = questInfo.Id;
                    csSweepActivityStageLevel.levelSN = param.Obj.CombatLevelsID;
                    csSweepActivityStageLevel.amount = pitchNum;
                    HotSingleton<QuestMapModel>.Instance.SetCurQuestInfo(questInfo);
                    HotNet.Send(csSweepActivityStageLevel, true);
                    if(questInfo != null && questInfo.MainType == QuestMainType.AnniversaryQuest)
                    {
                        HotSingleton<QuestMapModel>.Instance.lastAnniversaryQuestFightLevel = param.Obj.CombatLevelsID;
                    }
                }
                else
                {
                    msg.CSSweepStageLevel csSweepStageLevel = new msg.CSSweepStageLevel();
                    csSweepStageLevel.levelId = param.MissonID;
                    csSweepStageLevel.amount = pitchNum;
                    Functions.Net.Send(csSweepStageLevel, true);
                }
            }
            else
            {
                // An energy shortage is reported before an item shortage, and its window is told
                // to return to the edit-team window with param.Obj.
                if (!isenoughPveEnergy)
                {
                    WindowManager.ShowWindow(WindowID.WindowID_Window_OutOfPveEnergy, new Window_OutOfPveEnergyScript.Param()
                    {
                        energyType = EnergyType.Tavern,
                        goBackWindow = WindowID.WindowID_EditTeam,
                        Data = param.Obj
                    });
                    return;
                }
                else if (!isenoughLoot)
                {
                    //材料不足，で購買
                    Hide();
                    // This window is hidden before the confirmation dialog opens; the dialog has
                    // no OK callback and uses the jump open type.
                    WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize,new Window_TwiceNotarizeScript.Param() 
                    {
                        OK = null,
                        TitleID = title,
                        InfoID = info,
                        OpenType = OpenTwiceNotarizeType.jump,
                        OKID = "UI_Window_HeroLevelUpResult_04",
                    });
                }
            }
        }

        private void closeUI()
        {
            // Closes by window id through WindowManager rather than by calling Hide on this
            // instance.
            WindowManager.HideWindow(WindowID.WindowID_UseLootTicketsScript);
        }
    }
}  //end HotProject
