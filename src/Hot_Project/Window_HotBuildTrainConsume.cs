/*
 * A popup that shows the time and costs of researching or training one training formula, then
 * sends the request when the player confirms. OnInit caches child widgets and wires the buttons.
 * OnData stores the consume type, the building message and the formula from the window Param, and
 * it must run before OnOpen renders with UpdateView. UpdateView clones hidden template rows for
 * item and resource costs. Confirm checks holdings. For research it checks one token. For training
 * it checks the second resource, then the items, then the first resource. Shortfalls open
 * confirmation windows instead, with token shortfalls offering a gem exchange. OnClose destroys
 * the cloned rows and disposes the window.
 */
using msg;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class Window_HotBuildTrainConsume : UIWindow
    {
        private GameButton GameButton_Image;
        private TextMeshProUGUI Text_Title;
        private GameButton GameButton_Close;

        public Image Image_HeroIcon;
        private TextMeshProUGUI Text_ConsumeTime;
        private TextMeshProUGUI Text_HeroDesc;
        private GameButton GameButton_TrainInfo;

        /// <summary>
        /// Shown only in research mode, in place of the item list.
        /// </summary>
        private GameObject Rect_NoResourceRequired;
        private GameObject Rect_ResourceItemParent;
        /// <summary>
        /// A hidden template that is cloned once per required item.
        /// </summary>
        private GameObject Rect_ResourceItem;

        private GameObject Rect_CostItemParent;
        /// <summary>
        /// A hidden template that is cloned once per resource cost.
        /// </summary>
        private GameObject Rect_CostItem;

        private GameButton GameButton_Confirm;
        private TextMeshProUGUI Text_Confirm;

        private ConsumeType m_ConsumeType;
        private SCBuildingTrain m_SCBuildingTrain;
        private ConfTrainningFormula m_ConfTrainningFormula;

        /// <summary>
        /// Count text turns green when the held amount is at least the amount needed, and red
        /// otherwise.
        /// </summary>
        private Color32 green = new Color32(173, 255, 49, 255);
        private Color32 red = new Color32(246, 83, 86, 255);

        /// <summary>
        /// Cloned rows keyed by item id and by resource type. They are tracked so OnClose can
        /// destroy them, while the templates, which are not stored here, survive.
        /// </summary>
        private Dictionary<int, GameObject> m_ResourceItemDic = new Dictionary<int, GameObject>();
        private Dictionary<int, GameObject> m_CostItemDic = new Dictionary<int, GameObject>();

        protected override void OnInit()
        {
            base.OnInit();
            Effect = new ScaleBackEffect();
            Init();
        }
        protected override void OnData()
        {
            base.OnData();
            // Data must be a Window_BuildTrainConsume.Param.
            Window_BuildTrainConsume.Param param = (Window_BuildTrainConsume.Param)Data;
            m_ConsumeType = param.ConsumeType;
            m_SCBuildingTrain = param.SCBuildingTrain;
            m_ConfTrainningFormula = param.ConfTrainningFormula;
        }
        protected override void OnOpen()
        {
            base.OnOpen();
            UpdateView();
            // Registers the confirm button's RectTransform with GuideManager under 270008. OnClose
            // removes it again.
            Singleton<GuideManager>.Instance.Add(270008, GameButton_Confirm.GetComponent<RectTransform>(), null);
        }
        protected override void OnClose()
        {
            base.OnClose();
            // Destroying the clones means reopening the window does not show rows from the
            // previous formula.
            foreach (var item in m_ResourceItemDic.Values)
            {
                GameObject.DestroyImmediate(item);
            }
            m_ResourceItemDic.Clear();
            foreach (var item in m_CostItemDic.Values)
            {
                GameObject.DestroyImmediate(item);
            }
            m_CostItemDic.Clear();
            Singleton<GuideManager>.Instance.Remove(270008);
            Dispose(null);
        }

        private void Init()
        {
            GameButton_Image = FindChildComponent<GameButton>("ModalBlocker");
            Text_Title = FindChildComponent<TextMeshProUGUI>("Rect_Top/Text_Title");
            GameButton_Close = FindChildComponent<GameButton>("Rect_Top/GameButton_Close");

            // Looked up by path. The info button may be absent, so every use of it is
            // null-checked.
            Image_HeroIcon= FindChildComponent<Image>("Rect_Hero/Item/Icon");//mono无
            Text_ConsumeTime = FindChildComponent<TextMeshProUGUI>("Rect_Hero/Rect_Time/Text");
            Text_HeroDesc = FindChildComponent<TextMeshProUGUI>("Rect_Hero/Image_DescBg/Text");
            GameButton_TrainInfo= FindChildComponent<GameButton>("Rect_Hero/Btn_TrainInfo");//mono无

            Rect_NoResourceRequired = FindChild("Rect_Consume/Rect_Resource/NoRequired");
            Rect_ResourceItemParent = FindChild("Rect_Consume/Rect_Resource/Items");
            Rect_ResourceItem = FindChild("Rect_Consume/Rect_Resource/Items/Item");
 
            Rect_CostItemParent = FindChild("Rect_Consume/Rect_Cost/Items");
            Rect_CostItem = FindChild("Rect_Consume/Rect_Cost/Items/Item");

            GameButton_Confirm = FindChildComponent<GameButton>("GameButton_Confirm");
            Text_Confirm = FindChildComponent<TextMeshProUGUI>("GameButton_Confirm/Text");

            // Clicking the modal blocker closes the window the same way as the close button.
            GameButton_Image.onEnableClick.AddListener(OnCloseClick);
            GameButton_Close.onEnableClick.AddListener(OnCloseClick);
            GameButton_Confirm.onEnableClick.AddListener(OnConfirmClick);
            if (GameButton_TrainInfo != null)
            {
                GameButton_TrainInfo.onEnableClick.AddListener(OnTrainInfoClick);
            }
        }
        private void InitData()
        {
            
        }
        private void UpdateView()
        {
            // The title is uppercased after localisation.
            Text_Title.text = LanguageManager.Instance.GetLanguageText(m_ConfTrainningFormula.trainningName).ToUpper();
            Image_HeroIcon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.HomeTrainingIcon, m_ConfTrainningFormula.trainningIcon);
            Text_HeroDesc.text = LanguageManager.Instance.GetLanguageText(m_ConfTrainningFormula.trainningDesc);
            // Records the icon type so the sprites loaded for it can be unloaded with the window.
            m_needUnload.AddUnloadSprite(IconType.HomeTrainingIcon);
            // The templates are hidden before cloning, and each clone is activated on its own.
            Rect_NoResourceRequired.SetActive(false);
            Rect_ResourceItem.SetActive(false);
            Rect_CostItem.SetActive(false);
            if (GameButton_TrainInfo != null)
            {
                // The info button appears only for formula sn 20.
                GameButton_TrainInfo.gameObject.SetActive(m_ConfTrainningFormula.sn == 20);
            }
            switch (m_ConsumeType)
            {
                case ConsumeType.research:
                    // The research time comes from researchCostTime, formatted by
                    // TimeHelper.ToTimeText4.
                    Text_ConsumeTime.text = string.Format(LanguageManager.Instance.GetLanguageText("blacksmith_research_panel_desc_002"), TimeHelper.ToTimeText4(m_ConfTrainningFormula.researchCostTime));
                    Text_Confirm.text = LanguageManager.Instance.GetLanguageText("blacksmith_craft_panel_btn_002");
                    Rect_NoResourceRequired.SetActive(true);
                    Rect_ResourceItemParent.SetActive(false);
                    AddCostItem(m_ConfTrainningFormula.researchResource, m_ConfTrainningFormula.researchCost);
                    break;
                case ConsumeType.produce:
                    Text_ConsumeTime.text = string.Format(LanguageManager.Instance.GetLanguageText("training_ground_train_panel_desc_003"), TimeHelper.ToTimeText4(m_ConfTrainningFormula.produceCostTime));
                    Text_Confirm.text = LanguageManager.Instance.GetLanguageText("Btn_Name_Train");
                    Rect_NoResourceRequired.SetActive(false);
                    Rect_ResourceItemParent.SetActive(true);
                    //材料
                    if (m_ConfTrainningFormula.produceCostItem.Length == m_ConfTrainningFormula.produceCostItemNum.Length)
                    {
                        int length = m_ConfTrainningFormula.produceCostItem.Length;
                        for (int i = 0; i < length; i++)
                        {
                            int id = m_ConfTrainningFormula.produceCostItem[i];
                            int need = m_ConfTrainningFormula.produceCostItemNum[i];
                            AddResourceItem(id, need);
                        }
                    }
                    //资源
                    AddCostItem(m_ConfTrainningFormula.produce1Resource, m_ConfTrainningFormula.produce1ResourceNum);
                    AddCostItem(m_ConfTrainningFormula.produce2Resource, m_ConfTrainningFormula.produce2ResourceNum);
                    break;
            }
        }
        /// <summary>
        /// Reuses the row when the same item id appears again. The text shows "held/needed", with
        /// the needed part in a fixed colour. For example, holding 2 of 5 gives "2/5" in red. Items
        /// with no ItemModel entry count as 0.
        /// </summary>
        private void AddResourceItem(int id, int num)
        {
            ConfItem confItem = ConfItem.Get(id);
            GameObject newItem = null;
            if (!m_ResourceItemDic.ContainsKey(id))
            {
                newItem = UGUIHelper.AddChild(Rect_ResourceItemParent, Rect_ResourceItem);
                m_ResourceItemDic.Add(id, newItem);
            }
            else
            {
                newItem = m_ResourceItemDic[id];
            }
            var icon = FindChildComponent<Image>("Icon", newItem);
            icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.Item, confItem.icon);
            m_needUnload.AddUnloadSprite(IconType.Item);
            var numText = FindChildComponent<TextMeshProUGUI>("Num", newItem);
            int itemNum = 0;
            if (ItemModel.Instance.GetDataByKey(id) != null)
            {
                itemNum = ItemModel.Instance.GetDataByKey(id).Num;
            }
            numText.text = string.Format("{0}<color=#f0f0f0>/{1}</color>", itemNum, num);
            numText.color = itemNum >= num ? this.green : this.red;
            newItem.SetActive(true);
            //添加资源点击tip
            newItem.GetComponent<GameButton>().onEnableClick.AddListener(() =>
            {
                ItemData itemdata = new ItemData();
                itemdata.InitDataBySn(id, itemNum);
                TipManager.Instance.ShowItemTip(itemdata, newItem.transform.position, 0, false);
            });
        }
        /// <summary>
        /// Always clones a new row, which shows only the required amount. The colour compares that
        /// amount with what GetTokForString reports for the resource's resType.
        /// </summary>
        private void AddCostItem(int type, int num)
        {
            ConfGameResource confGameResource = ConfGameResource.Get(type);
            var newItem = UGUIHelper.AddChild(Rect_CostItemParent, Rect_CostItem);
            var icon = FindChildComponent<Image>("Icon", newItem);
            icon.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.IconResources, confGameResource.resIcon);
            m_needUnload.AddUnloadSprite(IconType.IconResources);
            var numText = FindChildComponent<TextMeshProUGUI>("Num", newItem);
            numText.text = string.Format("{0}", num);
            int haveCount = PlayerModel.Instance.GetTokForString(confGameResource.resType);
            numText.color = haveCount >= num ? this.green : this.red;
            newItem.SetActive(true);

            // Only the first row for a type is recorded for cleanup.
            if (!m_CostItemDic.ContainsKey(type))
            {
                m_CostItemDic.Add(type, newItem);
            }
        }
        private void OnCloseClick()
        {
            Close();
        }
        private void OnConfirmClick()
        {
            // Captured by the exchange callbacks below, so they still send the right ids after
            // this window has closed.
            int buildingId = m_SCBuildingTrain.building.buildingId;
            int trainId = m_ConfTrainningFormula.sn;
            switch (m_ConsumeType)
            {
                case ConsumeType.research:
                    ConfGameResource needResource = ConfGameResource.Get(m_ConfTrainningFormula.researchResource);
                    int needCount = m_ConfTrainningFormula.researchCost;
                    //Token不足，弹出二次确认
                    int haveCount = PlayerModel.Instance.GetTokForString(needResource.resType);
                    // Enough token: send the research request directly.
                    if (haveCount >= needCount)
                    {
                        Singleton<TrainModel>.Instance.CSTrainResearch(buildingId, trainId);
                        Close();
                    }
                    else
                    {
                        // The shortfall is converted to a gem price with TableFood. For example,
                        // needing 500 while holding 320 gives a lack of 180 tokens.
                        int lackToken = needCount - haveCount;
                        int lackTokenToGem = PlayerModel.Instance.GetLackTokForGem(lackToken, PlayerModel.Instance.TableFood);
                        Window_TwiceTokenConfirmForConstrustScript.Param param = new Window_TwiceTokenConfirmForConstrustScript.Param()
                        {
                            Callback = (List<DItemUse> useitems) =>
                            {
                                List<long> ls = new List<long>();
                                ls.Add(buildingId);
                                ls.Add(trainId);
                                // Sends [buildingId, trainId] with exchange code 5 and the items
                                // the player chose to use.
                                Singleton<HomeModel>.Instance.CSExchangeFunc(5, ls, useitems);
                            },
                            ConfGameResourceSn = needResource.sn,
                            NeedTokenNum = needCount,
                            LackTokenNum = needCount - haveCount,
                            NeedGemNum = lackTokenToGem,
                        };
                        // The confirmation window stays open on its own after this one closes.
                        WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, param);
                        Close();
                    }
                    break;
                case ConsumeType.produce:
                    //判断材料够不够
                    bool isCanTrain = false;
                    
                    //箭矢量检查
                    ConfGameResource conf2 = ConfGameResource.Get(m_ConfTrainningFormula.produce2Resource);
                    int need2 = m_ConfTrainningFormula.produce2ResourceNum;
                    // The second resource is checked first. A shortfall here shows a plain notice
                    // and returns before any other check.
                    if (PlayerModel.Instance.GetTokForString(conf2.resType) >= need2)
                    {
                        isCanTrain = true;
                    }
                    else
                    {
                        // 箭矢量检查不通过，弹出提示
                        Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param()
                        {
                            TitleID = LanguageManager.Instance.GetLanguageText("not_enough_trainee_title_001"),
                            InfoID = LanguageManager.Instance.GetLanguageText("not_enough_trainee_desc_001"),
                            OpenType = OpenTwiceNotarizeType.BothOK,
                            OKID = "UI_Window_HeroLevelUpResult_04",
                        };

                        WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                        Close();
                        return;
                    }
                    //材料量检查
                    if (m_ConfTrainningFormula.produceCostItem.Length == m_ConfTrainningFormula.produceCostItemNum.Length)
                    {
                        bool isItemEnough = true;
                        int length = m_ConfTrainningFormula.produceCostItem.Length;
                        for (int i = 0; i < length; i++)
                        {
                            int id = m_ConfTrainningFormula.produceCostItem[i];
                            int need = m_ConfTrainningFormula.produceCostItemNum[i];
                            int heldNum = 0;
                            if (ItemModel.Instance.GetDataByKey(id) != null)
                            {
                                heldNum = ItemModel.Instance.GetDataByKey(id).Num;
                            }
                            // Any single short item fails the check. The loop keeps going, but the
                            // result cannot change.
                            if (heldNum < need)
                            {
                                isItemEnough = false;
                            }
                        }
                        if (isItemEnough)
                        {
                            isCanTrain = true;
                        }
                        else
                        {
                            // 材料量检查不通过，提示并跳转
                            Window_TwiceNotarizeScript.Param param = new Window_TwiceNotarizeScript.Param()
                            {
                                OK = () =>
                                {
                                    // The notice's OK jumps to the elite chapter matching the
                                    // current world-map chapter.
                                    int jumpChapterID = Singleton<WorldMapModel>.Instance.CurChapterId;
                                    Singleton<JumpManager>.Instance.Jump(eJumpType.EliteChapter, jumpChapterID, true);
                                },
                                TitleID = LanguageManager.Instance.GetLanguageText("insufficient_resources_title_001"),
                                InfoID = LanguageManager.Instance.GetLanguageText("insufficient_resources_desc_001"),
                                OpenType = OpenTwiceNotarizeType.BothOK,
                                OKID = "insufficient_gems_panel_btn_001",
                            };

                            WindowManager.ShowWindow(WindowID.WindowID_TwiceNotarize, param);
                            Close();
                            return;
                        }
                    }
                    //士兵资源量检查
                    ConfGameResource conf1 = ConfGameResource.Get(m_ConfTrainningFormula.produce1Resource);
                    int need1 = m_ConfTrainningFormula.produce1ResourceNum;
                    int have1 = PlayerModel.Instance.GetTokForString(conf1.resType);
                    if (have1>= need1)
                    {
                        isCanTrain = true;
                    }
                    else
                    {
                        int lackToken = need1 - have1;
                        int lackTokenToGem = PlayerModel.Instance.GetLackTokForGem(lackToken, PlayerModel.Instance.TableFood);
                        Window_TwiceTokenConfirmForConstrustScript.Param param = new Window_TwiceTokenConfirmForConstrustScript.Param()
                        {
                            Callback = (List<DItemUse> useitems) =>
                            {
                                List<long> ls = new List<long>();
                                ls.Add(buildingId);
                                ls.Add(trainId);
                                ls.Add(1); //type：1 普通训练，2 快速训练
                                // Uses exchange code 6, with the training type appended after the
                                // building and formula ids.
                                Singleton<HomeModel>.Instance.CSExchangeFunc(6, ls, useitems);
                                Close();
                            },
                            ConfGameResourceSn = conf1.sn,
                            NeedTokenNum = need1,
                            LackTokenNum = need1 - have1,
                            NeedGemNum = lackTokenToGem,
                        };
                        WindowManager.ShowWindow(WindowID.UIWindow_TwiceTokenConfirmForConstru, param);
                        Close();
                        return;
                    }
                    // Every failing branch above returns, so reaching here means the
                    // second-resource check set this flag.
                    if (isCanTrain)
                    {
                        // In offline guide mode a locally built timer is passed to
                        // SCBuildingHandler instead of sending a request.
                        if (GuideOfflineManager.IsUseLocalData())
                        {
                            SCBuildingHandler.SCBuildingTimerSucceed(GuideOfflineManager.GetSCBuildingTimer(buildingId, trainId));
                        }
                        else
                        {
                            Singleton<TrainModel>.Instance.CSTrainTrainHero(buildingId, trainId);
                        }
                        Close();
                    }
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Shows two localized title and content pairs, 1.2 units left of and 0.2 below the info
        /// button.
        /// </summary>
        private void OnTrainInfoClick()
        {
            if (GameButton_TrainInfo==null)
            {
                return;
            }
            string title1 = string.Format(LanguageManager.Instance.GetLanguageText("training_hero_desc_020_01"));
            string content1 = string.Format(LanguageManager.Instance.GetLanguageText("training_hero_desc_020_02"));
            string title2 = string.Format(LanguageManager.Instance.GetLanguageText("training_hero_desc_020_03"));
            string content2 = string.Format(LanguageManager.Instance.GetLanguageText("training_hero_desc_020_04"));
            TipManager.Instance.ShowSummonTip(title1, content1, title2, content2, "", "", new Vector2(GameButton_TrainInfo.transform.position.x - 1.2f, GameButton_TrainInfo.transform.position.y - 0.2f));
        }
        /// <summary>
        /// Hides the window through WindowManager by id 1602 rather than through the window
        /// instance.
        /// </summary>
        private void Close()
        {
            WindowManager.HideWindow(1602);
        }
    }
}
