/*
 * Shows one timed item buff as a countdown widget. InitData picks the buff record from ItemModel,
 * decides whether the widget is visible, loads its icon and fills the slider. OnUpdate refreshes
 * the slider once unscaled time is a second or more past oldTime. UpdateSlider hides the widget
 * and drops the record once it has run out. Clicking the root button or the icon opens a tip built
 * from the buff's item config and the time text currently shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class MainUI_AddResItem
    {
        private GameObject mGameObject;//模板
        public GameButton Slider_AddResItemBtn;
        public Slider Slider_AddResItem;
        public Image Image_ResAdd;
        public TextMeshProUGUI Text_ResAddTime;
        public GameButton Image_ResAddBtn;

        private float oldTime = 0;

        private msg.DHumanBuff curData;

        private int _Type = 0;

        #region 初始化
        /// <summary>
        /// Wraps an existing widget: the root carries the GameButton, and the slider, icon and time
        /// text sit under the Slider_AddResItem child. Listeners are cleared before being added, so
        /// a second wrapper built on the same object still leaves each click calling OnClickAddRes
        /// once.
        /// </summary>
        public MainUI_AddResItem(GameObject gameObject)
        {
            mGameObject = gameObject;
            Slider_AddResItemBtn = mGameObject.GetComponent<GameButton>();
            Slider_AddResItem = GameObjectUtil.FindChildComponent<Slider>(mGameObject, "Slider_AddResItem");
            Image_ResAdd = GameObjectUtil.FindChildComponent<Image>(mGameObject, "Slider_AddResItem/Image_ResAdd");
            Text_ResAddTime = GameObjectUtil.FindChildComponent<TextMeshProUGUI>(mGameObject, "Slider_AddResItem/Text_ResAddTime");
            Image_ResAddBtn = GameObjectUtil.FindChildComponent<GameButton>(mGameObject, "Slider_AddResItem/Image_ResAdd");

            Slider_AddResItemBtn.ClearAllListener();
            Image_ResAddBtn.ClearAllListener();
            Slider_AddResItemBtn.AddListener(OnClickAddRes);
            Image_ResAddBtn.AddListener(OnClickAddRes);
        }

        private void OnClickAddRes(object obj)
        {
            OnBox(obj);
        }
        #endregion

        public void OnUpdate()
        {
            if (Time.unscaledTime - oldTime >= 1)
            {
                UpdateSlider();
            }
        }

        /// <summary>
        /// Does nothing while no buff is held. The description is formatted with the countdown text
        /// on screen, so the tip repeats the remaining time. Type 0 places the tip 0.4 right of and
        /// 0.2 below the slider and passes 1; any other type places it 0.25 above and passes 0.
        /// </summary>
        private void OnBox(object obj)
        {
            if (curData != null)
            {
                ConfItem confItem = ConfItem.Get(curData.sn);
                if (_Type == 0)
                {
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confItem.name),
                        LanguageManager.Instance.GetLanguageText(confItem.effectDes, Text_ResAddTime.text),
                        new Vector2(Slider_AddResItem.transform.position.x + 0.4f, Slider_AddResItem.transform.position.y - 0.2f),
                        1f);
                }
                else
                {
                    TipManager.Instance.ShowCommonTip(LanguageManager.Instance.GetLanguageText(confItem.name),
                        LanguageManager.Instance.GetLanguageText(confItem.effectDes, Text_ResAddTime.text),
                        new Vector2(Slider_AddResItem.transform.position.x, Slider_AddResItem.transform.position.y + 0.25f),
                        0);
                }
            }
        }

        /// <summary>
        /// With type 0 the widget shows whenever a buff exists; with a positive type it shows only
        /// when that value appears in the item's p1 list. For example, type 3 with p1 {1, 3} shows
        /// it and with p1 {1, 2} hides it. buffType 1 reads GetAddItemRes, 2 reads
        /// GetQuestSweepItem, and any other value keeps the record already held.
        /// </summary>
        public void InitData(int type = 0, int buffType = 1)
        {
            _Type = type;
            if (buffType == 1)
            {
                curData = Singleton<ItemModel>.Instance.GetAddItemRes();
            }
            else if (buffType == 2)
            {
                curData = Singleton<ItemModel>.Instance.GetQuestSweepItem();
            }
            if (curData != null)
            {
                var item = ConfItem.Get(curData.sn);
                bool showTime = false;
                if (type > 0)
                {
                    foreach (int i in item.p1)
                    {
                        if (i == type)
                        {
                            showTime = true;
                        }
                    }
                }
                else
                {
                    showTime = true;
                }

                if (showTime == true)
                {
                    mGameObject.SetActive(true);
                    Image_ResAdd.sprite = ReplaceAssetManager.LoadSprite(IconType.Task, item.effectImage);
                    UpdateSlider();
                }
                else
                {
                    mGameObject.SetActive(false);
                }
            }
            else
            {
                mGameObject.SetActive(false);
            }
        }

        private void UpdateSlider()
        {
            if (curData != null)
            {
                // expireTime is divided by 1000 before CurrentTimestamp is subtracted, so the
                // seconds left are in the timestamp's scale.
                int endTime = (int)(curData.expireTime / 1000) - PlayerInfoModel.Instance.CurrentTimestamp;
                if (endTime > 0)
                {
                    // This is the full lifetime in the same scale, with the difference cast to int
                    // before the division. Example: a span of 3,600,000 gives 3600, so 900 seconds
                    // left sets the slider to 0.25.
                    var totalTime = (int)(curData.expireTime - curData.createTime) / 1000;
                    Slider_AddResItem.value = (float)endTime / totalTime;
                    Text_ResAddTime.text = TimeHelper.ToTimeText4(endTime);
                }
                else
                {
                    // Clearing curData makes later UpdateSlider and OnBox calls skip the expired
                    // record until InitData loads a new one.
                    mGameObject.SetActive(false);
                    curData = null;
                }
            }
            else
            {
                mGameObject.SetActive(false);
            }
        }

        private void OnDisable()
        {
        }

        private void OnDestroy()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_SETTING_LANGUAGE_CHANGE", new NotificationManager.MsgCallbackForVoid(refreshUI));
        }
        private void Awake()
        {
            NotificationManager.Instance.Add("ApplicationCMD_SETTING_LANGUAGE_CHANGE", new NotificationManager.MsgCallbackForVoid(refreshUI));
        }

        void refreshUI()
        {

        }
    }
}
