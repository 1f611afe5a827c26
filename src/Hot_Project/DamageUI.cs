/*
 * Shows one floating combat number during a battle and returns it to a pool when it is done.
 * SetMonoSkin binds the wrapper to its prefab and caches the child widgets by name. show() writes
 * the text to all three labels, and ChangeType() then picks one label and styles it from the
 * textFont key. show() also hands DamageUICallBack to DamageUIManager. That callback plays the
 * rise animation and, after a delay, runs handleOnShowOneFinished, which invokes the caller's
 * callback, hides the labels and unspawns the item through BattlePreLoadRes. Every step stops
 * early when BattleManager reports the battle is over.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
namespace Hot_Project
{
    /// <summary>
    /// Plain wrapper around a pooled prefab, so the same instance is shown many times and every
    /// show must reset the state the previous one left behind.
    /// </summary>
    public class DamageUI
    {
        #region reference field

        /// <summary>
        /// Bound component; the implicit bool operator tests it, so finish callbacks can tell
        /// whether the prefab has been destroyed.
        /// </summary>
        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        #endregion

        #region field

        /// <summary>
        /// Style keys that ChangeType compares against textFont; any other value, including a null
        /// font replaced by commonSkin, gets the default styling branch.
        /// </summary>
        public static string commonSkin = "putong_fnt";
        public static string strickSkin = "baoji_fnt";
        public static string strengthSkin = "zengqiang_fnt";
        public static string weakSkin = "xueruo_fnt";
        public static string recoverSkin = "huixue_fnt";
        public static string xueliangrSkin = "xueliang_fnt";
        public static string missSkin = "purple_fnt";
        public static string ReadSkin = "Red_fnt";
        public static string BlueSkin = "Blue_fnt";
        public static string ObserverDead = "Blue_fnt1";
        public static string LightGreenSkin = "lightgreen_fnt";
        /// <summary>
        /// RedOutLine is used only for the strength and crit styles; every show first resets the
        /// outline to BlackOutLine.
        /// </summary>
        private Color32 RedOutLine = new Color32(90, 0, 0, 255);
        private Color32 BlackOutLine = new Color32(0, 0, 0, 255);
        /// <summary>
        /// Caller's completion action, stored by show and invoked from handleOnShowOneFinished.
        /// </summary>
        private System.Action callBack;
        public TextMeshProUGUI label;
        public TextMeshProUGUI labelBlack;
        public TextMeshProUGUI labelCrit;
        public Animation BattleRoadAnim;
        public string textFont;
        /// <summary>
        /// Base font size, read once from label on the first show; all style scaling multiplies
        /// this value, so repeated shows of a pooled item never compound the size.
        /// </summary>
        private int lableSize;

        public Image BuffImg;

        /// <summary>
        /// Records the icon types loaded for buff images so OnDestroy can release them.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        #endregion

        #region constructor

        public DamageUI()
        {
        }

        /// <summary>
        /// Binds only when the object carries a MonoSkin; otherwise every reference field stays
        /// null.
        /// </summary>
        public DamageUI(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public DamageUI(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Writing this into bindData is what lets GetByComponent return the same wrapper later;
        /// the child names must match the prefab or the lookups yield nothing.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            label = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("label");
            labelBlack = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("labelBlack");
            labelCrit = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("labelCrit");
            BattleRoadAnim = monoSkin.GetComponentInMonoSkin<Animation>("BattleRoadAnim");
            BuffImg = monoSkin.GetComponentInMonoSkin<Image>("BuffImg");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
        }

        /// <summary>
        /// Uses Unity's overloaded comparison on monoSkin, so a wrapper whose component was
        /// destroyed evaluates to false.
        /// </summary>
        public static implicit operator bool(DamageUI value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Reuses the wrapper already bound to the object's MonoSkin, otherwise creates and binds a
        /// new one.
        /// </summary>
        public static DamageUI GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is DamageUI)
            {
                return skin.bindData as DamageUI;
            }

            return new DamageUI(skin);
        }

        #endregion

        #region api methord

        /// <summary>
        /// Does nothing outside a battle; otherwise it sets the text and style and queues the rise
        /// through DamageUIManager rather than starting it here.
        /// </summary>
        public void show(string textContent, string textFont = null, System.Action callBack = null, string buffIcon = "")
        {
            if (!HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                return;
            }

            this.callBack = callBack;
            label.text = textContent;
            labelBlack.text = textContent;
            labelCrit.text = textContent;
            // A null font falls back to commonSkin, which no ChangeType branch names, so it takes
            // the default style.
            this.textFont = textFont ?? commonSkin;
            // Caching only when still zero means that with a prefab size of 40, later shows
            // restart from 40 even after a crit set the label to 48.
            if (lableSize == 0)
            {
                lableSize = (int)label.fontSize;
            }

            ChangeType();
            // The rise animation is not started here; DamageUICallBack is handed to
            // DamageUIManager.
            HotSingleton<DamageUIManager>.Instance.AddDamageUI(this.DamageUICallBack);
            if (!string.IsNullOrEmpty(buffIcon))
            {
                //图片buff下加载
                BuffImg.sprite = ReplaceAssetManager.LoadSprite(IconType.Buff, buffIcon);
                BuffImg.gameObject.SetActive(true);
                // Recorded so the sprite is released by OnDestroy's UnloadAll.
                _needUnload.AddUnloadSprite(IconType.Buff);
            }
            else
            {
                // Hiding the image keeps a pooled item from showing a buff icon left over from an
                // earlier show.
                BuffImg.gameObject.SetActive(false);
            }
        }
        //伤害飘字回调
        public void DamageUICallBack(float delayTime = 1.3f)
        {
            //播放上升动作  
            if (!HotSingleton<BattleManager>.Instance.IsInBattle)
            {
                // Leaving the battle skips both the animation and the finish step, so callBack is
                // not invoked and the item is not unspawned on this path.
                return;
            }

            // StopAll restarts the default clip from the beginning even if a previous rise is
            // still playing.
            BattleRoadAnim.Play(PlayMode.StopAll);//播放默认动画
            // The finish step runs delayTime seconds later (1.3 by default) and is dispatched
            // through EventHelper rather than called directly.
            TimeUtil.SetTimeOut(delayTime, () =>
            {
                // 结束时，控制回收到缓冲池 ， 挂载动画结束的调用关闭GameObject
                // 回调
                EventHelper.Instance.Do(handleOnShowOneFinished); //开始下一条
            });
        }

        /// <summary>
        /// Releases every sprite recorded by show and drops the table.
        /// </summary>
        private void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        //颜色设置，字体大小设置
        private void ChangeType()
        {
            // All three labels are hidden first so only the one chosen below is visible.
            label.gameObject.SetActive(false);
            labelBlack.gameObject.SetActive(false);
            labelCrit.gameObject.SetActive(false);

            // strengthSkin uses label; strickSkin, missSkin and ObserverDead use labelCrit; every
            // other key, including the default common one, uses labelBlack.
            TextMeshProUGUI cur;
            //增强
            if (textFont.Equals(strengthSkin))
            {
                cur = label;
            }

            else if (textFont.Equals(strickSkin) || textFont.Equals(missSkin))
            {
                cur = labelCrit;
            }
            else if (textFont.Equals(ObserverDead))
            {
                cur = labelCrit;
            }
            else
            {
                cur = labelBlack;
            }

            // Size, outline and scale are reset on every show because a pooled label keeps
            // whatever the previous style set.
            cur.gameObject.SetActive(true);
            cur.fontSize = lableSize;
            cur.outlineColor = BlackOutLine;//统一描边
            rectTransform.localScale = new Vector3(1f, 1f, 1f);

            // Each branch builds a vertical gradient: VertexGradient takes top-left, top-right,
            // bottom-left, bottom-right, so the start colour fills the top and the end colour the
            // bottom.
            if (textFont.Equals(strengthSkin))
            {
                //增强
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#e2561a", out startCol);
                ColorUtility.TryParseHtmlString("#ff9d03", out endCol);
                // With a base size of 40, the strength and crit styles both render at 48.
                cur.fontSize = lableSize * 1.2f;
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
                cur.outlineColor = RedOutLine;
            }
            else if (textFont.Equals(strickSkin))
            {
                //暴击
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#04cfb0", out startCol);
                ColorUtility.TryParseHtmlString("#09ffff", out endCol);
                cur.fontSize = lableSize * 1.2f;

                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
                cur.outlineColor = RedOutLine;
            }
            else if (textFont.Equals(weakSkin))
            {
                //减弱
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#7d7d7d", out startCol);
                ColorUtility.TryParseHtmlString("#d1d1d1", out endCol);
                // The weak style keeps the base size; the multiplier of 1 only restates the reset
                // done above.
                cur.fontSize = lableSize * 1f;
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            //恢复
            else if (textFont.Equals(recoverSkin) || textFont.Equals(xueliangrSkin))
            {
                // The recover styles set no size, so they keep the base size reset earlier in this
                // method.
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#2cd74f", out startCol);
                ColorUtility.TryParseHtmlString("#05b52a", out endCol);
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else if (textFont.Equals(missSkin))
            {
                //闪避
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#f7ebdd", out startCol);
                ColorUtility.TryParseHtmlString("#9b00ff", out endCol);
                // The miss style is the largest: a base of 40 gives 52.
                cur.fontSize = lableSize * 1.3f;
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else if (textFont.Equals(ReadSkin))
            {
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#FFA100", out startCol);
                ColorUtility.TryParseHtmlString("#EE007C", out endCol);
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else if (textFont.Equals(BlueSkin))
            {
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#55DCFF", out startCol);
                ColorUtility.TryParseHtmlString("#1235FF", out endCol);
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else if (textFont.Equals(ObserverDead))
            {
                //头顶提示“谢谢支援”等观战专用ui
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#55DCFF", out startCol);
                ColorUtility.TryParseHtmlString("#1235FF", out endCol);
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else if (textFont.Equals(LightGreenSkin))
            {
                // Eight-digit hex strings carry an alpha channel, which TryParseHtmlString
                // accepts.
                Color startCol = new Color(), endCol = new Color();
                ColorUtility.TryParseHtmlString("#C8FFDCFF", out startCol);
                ColorUtility.TryParseHtmlString("#64FF64FF", out endCol);
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
            else
            {
                // 伤害（普通）
                Color startCol = new Color(), endCol = new Color();
                // Default damage style for commonSkin and any unlisted key, scaled by 1.2 like the
                // crit style.
                ColorUtility.TryParseHtmlString("#ffc457", out startCol);
                ColorUtility.TryParseHtmlString("#ffec78", out endCol);
                cur.fontSize = lableSize * 1.2f;
                cur.colorGradient = new VertexGradient(startCol, startCol, endCol, endCol);
            }
        }

        #region attribute

        private RectTransform _rect;

        /// <summary>
        /// Looked up once on first access and then cached; ChangeType uses it to reset the scale.
        /// </summary>
        public RectTransform rectTransform
        {
            get
            {
                if (_rect == null)
                {
                    _rect = gameObject.GetComponent<RectTransform>();
                }

                return _rect;
            }
        }

        #endregion

        #endregion

        #region innerMethord

        /// <summary>
        /// The caller's callback runs before the liveness check, so it is invoked even when the
        /// prefab has already been destroyed.
        /// </summary>
        private void handleOnShowOneFinished()
        {
            //回调
            EventHelper.Instance.Do(callBack);
            // With monoSkin gone, the label and animation references cannot be used, so cleanup
            // and unspawning are skipped.
            if (!this)
            {
                return;
            }
            label.gameObject.SetActive(false);
            labelBlack.gameObject.SetActive(false);
            labelCrit.gameObject.SetActive(false);
            // Replays the default clip to put the rise back to its starting pose before the item
            // returns to the pool.
            BattleRoadAnim.Play(PlayMode.StopAll);//播放默认动画
                                                           //回收
            BattlePreLoadRes.unSpawnDamageUIItem(this);
        }

        #endregion
    }
}
