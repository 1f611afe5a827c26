/*
 * Drives a boss health bar and an optional power bar on a UI skin, along with buff icons, a
 * resist-skill tip button and center text. SetMonoSkin binds the named child widgets, and init
 * then captures the full bar width from the current image size and draws the starting values. Each
 * bar has a solid layer and a half-alpha layer. On a loss the solid layer snaps down and the
 * half-alpha layer tweens after it over half a second; on a gain the half-alpha layer snaps up and
 * the solid layer follows, so the gap shows the change. Buff names must be set before init,
 * because init is the only place that reads them.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

namespace Hot_Project
{
    /// <summary>
    /// 血條
    /// </summary>
    public class HpBossUI
    {
        /// <summary>
        /// These are the last values the bars were drawn from. Each bar width is the value divided
        /// by its max, times the stored full width.
        /// </summary>
        private float hp = 0f;
        private float maxHp = 0f;
        private float power = 0f;
        private float maxPower = 0f;
        public UnityEngine.UI.Image enemyBgImage;

        /// <summary>
        /// Solid health fill. It snaps down at once on damage and is tweened up by tick on healing.
        /// </summary>
        public UnityEngine.UI.Image enemyHpImage;
        /// <summary>
        /// Set2BHpRate sizes this overlay to cover the part of the bar beyond the unit's current
        /// max hp. init resets its width to 0.
        /// </summary>
        public UnityEngine.UI.Image enemyDead2BHpImage;
        /// <summary>
        /// Trailing half-alpha health layer. It snaps up on healing and is tweened down by tick on
        /// damage.
        /// </summary>
        public UnityEngine.UI.Image enemyHpImageAlpha50;

        /// <summary>
        /// Power counterpart of the two health layers. The half-alpha layer is hidden while power
        /// is full or silenced.
        /// </summary>
        public UnityEngine.UI.Image enemyPowerImage;
        public UnityEngine.UI.Image enemyPowerImageAlpha50;
        public UnityEngine.UI.Image ElementCounterBuff;
        public UnityEngine.UI.Image ResistSpecialBuff;
        public GameButton GameButton_ResistSkill;
        public RectTransform WeakPoint;
        public TextMeshProUGUI CenterText;

        /// <summary>
        /// Duration in seconds of every width tween started by changeWidth.
        /// </summary>
        private float ChangeTime = 0.5f;
        /// <summary>
        /// Pixel width that max hp maps to. It is -1 until init or Set2BHpRate sets it.
        /// </summary>
        private float initWidth = -1;
        /// <summary>
        /// Target width that tick tweens the health images toward.
        /// </summary>
        private float newHpWidth;

        /// <summary>
        /// Pixel width that maxPower maps to. init sets it to the health bar's full width, not the
        /// power image's own width.
        /// </summary>
        private float initPowerWidth = -1;
        private float newPowerWidth;

        // 無前綴
        private float enemyWidth;
        /// <summary>
        /// init captures this from the power image, while enemyWidth above holds the full health
        /// width. Later refreshes shrink the images, so that width is read only while it is still
        /// unset.
        /// </summary>
        private float enemyPowerWidth;
        /// <summary>
        /// While true, tick and setPower return at once. revive and init clear it.
        /// </summary>
        private bool isDead = false;
        public TextMeshProUGUI HpText;

        /// <summary>
        /// Icon and text names stored by the setters. Only the next init applies the icons; the tip
        /// reads the name and description on click.
        /// </summary>
        private string ElementbuffName;

        private string ResistSpecialIcon;  
        private string ResistSpecialSkillName;
        private string ResistSpecialDesc;
        /// <summary>
        /// Set by PowerSilence. When true, powerFull also grays the power fill.
        /// </summary>
        private bool isSilence = false;
        public TextMeshProUGUI txtSkillName;
        public Transform tranBuffGroup;



        /// <summary>
        /// 巨人第二血條位置
        /// </summary>
        private float b2HpRate = -1;
        /// <summary>
        /// Once Set2BHpRate stores this, setNewHp clamps the shown hp against this unit's current
        /// hp.
        /// </summary>
        private BattleHuman handler = null;

        private bool isInited;//是否已经做过一次->会提示血条位置

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        /// <summary>
        /// Records the icon types of sprites loaded for the buff icons so OnDestroy can unload
        /// them.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        void Awake()
        {
        }

        /// <summary>
        /// 設定第二血條血量條佔比
        /// </summary>
        /// <param name="h"></param>
        /// <param name="isForceRefreshHpUI">無視是否等於之前設定的值, 會強制更新battleUI</param>
        public void Set2BHpRate(BattleHuman h,int bHp,bool isForceRefreshHpUI=false)
        {
            handler = h;
            // This is the share of the full bar still usable. Example: max hp 600 against a real
            // max of 1000 gives 0.6.
            var newB2HpRate = h.getMaxHp() / (float)h.GetRealMaxHp();

            // b2HpRate starts at -1, so the first call always proceeds. Later calls with a ratio
            // within 0.0001 of the stored one return early unless forced.
            if (!isForceRefreshHpUI && Math.Abs(b2HpRate - newB2HpRate) < 0.0001f)
            {
                return; 
            }
            var defaultWidth = newB2HpRate;
            var newWidth = 1 - defaultWidth;// 應該扣掉的長度

            // With a ratio of 0.6, the overlay gets 0.4 of the full width. A ratio of 1 leaves the
            // overlay at its previous width.
            if (newWidth > 0)
                enemyDead2BHpImage.rectTransform.sizeDelta = new Vector3(enemyWidth * newWidth, enemyHpImage.rectTransform.sizeDelta.y);


            b2HpRate = newB2HpRate;
            hp = h.getHp();
            maxHp = h.getMaxHp();
            // Health now maps only onto the remaining share, e.g. 0.6 of a 400-pixel bar is 240
            // pixels for full hp.
            initWidth = enemyWidth * b2HpRate;

            // 更新UI
            refreshUI4Init();
        }

        /// <summary>
        /// 初始化BOSS血條，需設置初始血量，白色血量，紅色血量
        /// </summary>
        public void init(float hp, float maxHp, float power = 0, float maxPower = 0, bool isBoss = false, bool isWorldBoss = false)
        {
            // Optional elements start hidden and are shown again below only when their names were
            // set beforehand.
            CenterText.gameObject.SetActive(false);
            ElementCounterBuff.gameObject.SetActive(false);
            ResistSpecialBuff.gameObject.SetActive(false);
            isDead = false;
            
            // A world boss reads its width from the power half-alpha image on every call. Other
            // bosses read the health image only while enemyWidth is unset, because the image is
            // already shrunk after the first draw.
            if (isWorldBoss)
            {
                enemyWidth = this.enemyPowerImageAlpha50.rectTransform.sizeDelta.x;
            }
            else if (enemyWidth <= 0)
            {
                enemyWidth = this.enemyHpImage.rectTransform.sizeDelta.x;
            }

            enemyPowerWidth = this.enemyPowerImage.rectTransform.sizeDelta.x;

            // The second-bar overlay stays empty until Set2BHpRate sizes it.
            enemyDead2BHpImage.rectTransform.sizeDelta = new Vector2(0, enemyDead2BHpImage.rectTransform.sizeDelta.y);



            this.hp = hp;
            this.maxHp = maxHp;
            this.power = power;
            this.maxPower = maxPower;

            if (isWorldBoss)
            {
                enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, enemyBgImage.rectTransform.sizeDelta.y);
            }
            else
            {
                // For non-world bosses the background is made taller when a power bar exists (74
                // instead of 61).
                if(maxPower == 0)
                {

                    enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, 61);
                }
                else
                {

                    enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, 74);
                }
            }

            

            initPowerWidth = enemyWidth;
            // The parent offset is applied on the first init only, so repeated init calls do not
            // move the bar further each time.
            if (!isInited)
            {
                transform.parent.localPosition = new Vector3(transform.parent.localPosition.x - 180, transform.parent.localPosition.y - 15, transform.parent.localPosition.z);
                isInited = true;
            }

            // 記錄初始寬度
            initWidth = enemyWidth;
            

            // This must run after initWidth and initPowerWidth are set, because it divides by the
            // max values and scales by those widths.
            refreshUI4Init();

            if(!string.IsNullOrEmpty(ElementbuffName))
            {
                ElementCounterBuff.sprite =  ReplaceAssetManager.LoadSprite(IconType.EnemySkill,ElementbuffName);
                // Records the icon type so OnDestroy unloads the sprite.
                _needUnload.AddUnloadSprite(IconType.EnemySkill);
                ElementCounterBuff.gameObject.SetActive(true);
            }
            if(!string.IsNullOrEmpty(ResistSpecialIcon))
            {
                ResistSpecialBuff.sprite = ReplaceAssetManager.LoadSprite(IconType.EnemySkill,ResistSpecialIcon);
                _needUnload.AddUnloadSprite(IconType.EnemySkill);
                ResistSpecialBuff.gameObject.SetActive(true);
            }
            // Removing the listener before adding it keeps a single click handler across repeated
            // init calls.
            this.GameButton_ResistSkill.onEnableClick.RemoveListener(this.OnClickTitanResist);
            this.GameButton_ResistSkill.onEnableClick.AddListener(this.OnClickTitanResist);

        }

        /// <summary>
        /// Only stores the values. The bars redraw on the next setPower or init.
        /// </summary>
        public void RefreshPowerMana(float power, float maxPower)
        {
            this.power = power;
            this.maxPower = maxPower;
        }

        public void SetElementCounterBuff(string buffName)
        {
            this.ElementbuffName = buffName;
        }

        public void SetResistSpecialBuff(string skillName, string  skillDesc,string iconName)
        {
            this.ResistSpecialSkillName = skillName;
            this.ResistSpecialDesc = skillDesc;
            this.ResistSpecialIcon = iconName;
        }

        /// <summary>
        /// Collapses every fill to zero size and fades the background to transparent over 0.4
        /// seconds. DOKill stops any earlier color tween first.
        /// </summary>
        public void HideEff()
        {
            enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(0, 0);
            enemyPowerImage.rectTransform.sizeDelta = new Vector2(0, 0);
            enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(0, 0);
            enemyHpImage.rectTransform.sizeDelta = new Vector2(0, 0);

            enemyBgImage.DOKill();
            enemyBgImage.DOColor(new Color(0, 0, 0, 0), 0.4f).Play();
        }

        /// <summary>
        /// The health branch rewrites the text and tweens only the layers whose width differs from
        /// the target. The power branch always starts both tweens.
        /// </summary>
        public void tick(bool isHp)
        {
            if (isDead)
                return;
            if (isHp)
            {
                HpText.text = string.Format("{0} / {1}", hp, maxHp);
                if (newHpWidth != enemyHpImage.rectTransform.sizeDelta.x)
                {
                    changeWidth(newHpWidth, enemyHpImage);
                }
                if (newHpWidth != enemyHpImageAlpha50.rectTransform.sizeDelta.x)
                {
                    changeWidth(newHpWidth, enemyHpImageAlpha50);
                }


            }
            else
            {
                changeWidth(newPowerWidth, enemyPowerImage);
                changeWidth(newPowerWidth, enemyPowerImageAlpha50);
            }
        }

        private void changeWidth(float wwidth, Image o)
        {
            // Cancelling the running size tween lets the new tween start from the current width
            // instead of competing with the old one.
            o.rectTransform.DOKill();

            float width = wwidth;
            float height = o.rectTransform.sizeDelta.y;
            o.rectTransform.DOSizeDelta(new Vector2(width, height), ChangeTime).SetEase(Ease.Linear).Play();
        }

        public void setNewHp(float newHp)
        {

            // An unchanged value does nothing, so no text update or tween runs.
            if (hp.Equals(newHp))
            {
                return;
            }

            if (hp > newHp)
            {
                // On a loss with a handler bound, the shown hp never goes below the unit's real
                // hp. Example: a new hp of 300 with the unit at 350 shows 350.
                if(handler != null)
                    hp = Math.Max(newHp, handler.getHp());
                else
                    hp = newHp;
                newHpWidth = (hp / maxHp) * initWidth;
                // The solid layer drops immediately; tick then tweens the half-alpha layer down to
                // match.
                enemyHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImage.rectTransform.sizeDelta.y);

            }
            else
            {
                // On a gain the shown hp never exceeds the unit's real hp, and the half-alpha
                // layer jumps up first.
                if (handler != null)
                    hp = Math.Min(newHp, handler.getHp());
                else
                    hp = newHp;
                newHpWidth = (hp / maxHp) * initWidth;
                enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
            }

            tick(true);

        }

        public void setPower(float newPower)
        {
            if (isDead)
                return;

            if (power.Equals(newPower))
                return;

            if (power > newPower)
            {
                // When power was full, powerFull had hidden the half-alpha layer, so it is shown
                // again before the bar drains.
                if (power >= maxPower)
                {
                    powerEmpty();
                }
                this.power = newPower;
                newPowerWidth = (this.power / maxPower) * initPowerWidth;
                enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImage.rectTransform.sizeDelta.y);

            }
            else
            {
                // Example: maxPower 100, initPowerWidth 400, power rising from 60 to 100 snaps the
                // half-alpha layer to 400 and the solid layer then tweens up.
                this.power = newPower;
                newPowerWidth = (this.power / maxPower) * initPowerWidth;
                enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImageAlpha50.rectTransform.sizeDelta.y);

                // On reaching max, powerFull hides the half-alpha layer, so only the solid fill
                // shows.
                if (power >= maxPower)
                {
                    powerFull();
                }
            }

            tick(false);
        }

        public void setDead()
        {
            this.HpText.text = "";
            // Saved so revive can restore the power level held before death.
            deadPower = this.power;
            this.power = 0;
            newPowerWidth = maxPower > 0 ? (this.power / maxPower) * initPowerWidth : 0f;
            powerEmpty();
            enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImage.rectTransform.sizeDelta.y);
            enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImageAlpha50.rectTransform.sizeDelta.y);

            this.hp = 0;
            newHpWidth = (this.hp / maxHp) * initWidth;
            enemyHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
            enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);

            // tick runs before isDead is set, because tick returns at once once the bar is dead.
            tick(true);

            isDead = true;
        }
        float deadPower;
        /// <summary>
        /// Restores the power saved by setDead and the given hp, snapping both layers of each bar
        /// without a tween. HpText is not refreshed here.
        /// </summary>
        public void revive(float hp)
        {
            isDead = false;
            power = deadPower;
            newPowerWidth = maxPower > 0 ? (this.power / maxPower) * initPowerWidth : 0f;

            enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImage.rectTransform.sizeDelta.y);
            enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerImageAlpha50.rectTransform.sizeDelta.y);

            // The maxPower guard keeps a bar without power from being treated as full.
            if (maxPower > 0 && power >= maxPower)
            {
                powerFull();
            }

            this.hp = hp;
            newHpWidth = (this.hp / maxHp) * initWidth;
            enemyHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
            enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);

        }

        private void refreshUI4Init()
        {

            // Example: hp 500, maxHp 1000 and initWidth 400 give a 200-pixel fill on both health
            // layers.
            float hpWidth = (hp / maxHp) * initWidth;
            newHpWidth = hpWidth;

            float powerWidth = 0f;

            //移除前置
            if (maxPower > 0)
            {
                enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, enemyBgImage.rectTransform.sizeDelta.y);

                powerWidth = (power / maxPower) * initPowerWidth;
            }
            else
            {
                enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, enemyBgImage.rectTransform.sizeDelta.y);
            }

            newPowerWidth = powerWidth;

            enemyHpImage.rectTransform.sizeDelta = new Vector2(hpWidth, enemyHpImage.rectTransform.sizeDelta.y);
            enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(hpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
            enemyPowerImage.rectTransform.sizeDelta = new Vector2(powerWidth, enemyPowerImage.rectTransform.sizeDelta.y);
            enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(powerWidth, enemyPowerImageAlpha50.rectTransform.sizeDelta.y);

            // The half-alpha power layer is shown again in case a previous full state hid it.
            powerEmpty();

            // Both layers already sit at the target width, so tick here mainly refreshes the hp
            // text.
            tick(true);
            tick(false);
        }

        private void powerFull()
        {
            // Full power shows only the solid fill, grayed while silenced.
            enemyPowerImageAlpha50.gameObject.SetActive(false);
            if(isSilence)
                ShaderManager.SetEffect(enemyPowerImage.transform, ShaderType.GRAY);
        }

        private void powerEmpty()
        {

            // The gray shader is not cleared here; PowerSilence(false) clears it.
            enemyPowerImageAlpha50.gameObject.SetActive(true);
        }

        public float getHp()
        {
            return hp;
        }



        /// <summary>
        /// 怪物怒氣禁止
        /// </summary>
        /// <param name="isSilence"></param>
        public void PowerSilence(bool isSilence)
        {
            // Silence hides the half-alpha layer and grays the fill. Lifting it restores both.
            this.isSilence = isSilence;
            if (isSilence)
            {
                
                enemyPowerImageAlpha50.gameObject.SetActive(false);
                ShaderManager.SetEffect(enemyPowerImage.transform, ShaderType.GRAY);
            }
            else
            {
                enemyPowerImageAlpha50.gameObject.SetActive(true);
                ShaderManager.SetEffect(enemyPowerImage.transform, ShaderType.NONE);
            }
        }

        public void OnClickTitanResist()
        {
            // The tip is shown only when SetResistSpecialBuff supplied a skill name; the name and
            // description are looked up as language keys.
            if (!string.IsNullOrEmpty(ResistSpecialSkillName ))
            {
                string overTimeText  = "";
                // The tip is placed to the left of and below the button's world position.
                TipManager.Instance.ShowSummonTip(LanguageManager.Instance.GetLanguageText(ResistSpecialSkillName), LanguageManager.Instance.GetLanguageText(ResistSpecialDesc), "", overTimeText, "",
                                                            "",
                                                            new Vector2(GameButton_ResistSkill.transform.position.x - 1.3f, this.GameButton_ResistSkill.transform.position.y - 0.6f), 0.5f);
            }
        }

        void OnDestroy()
        {
            // Unloads every sprite recorded by init, then drops the table.
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }
        /// <summary>
        /// 設定讀取內容
        /// </summary>
        /// <param name="text"></param>
        public void SetCenterText(string text)
        {
            // The text object is shown only for non-empty text.
            CenterText.gameObject.SetActive(!string.IsNullOrEmpty(text));
            CenterText.text = text;
        }

        public void UpdateMaxHpValue(float value)
        {
            // Only the max is stored. Widths use it from the next setNewHp, setDead or refresh.
            maxHp = value;
        }
        /// <summary>
        /// 設定技能名稱
        /// </summary>
        /// <param name="text"></param>
        public void SetSkillName(string text)
        {
            // The Unity object check is false when the label was not bound or has been destroyed.
            if (txtSkillName)
            {
                txtSkillName.gameObject.SetActive(!string.IsNullOrEmpty(text));
                txtSkillName.SetText(text);
            }
        }

        #region Initialize

        public HpBossUI() { }

        /// <summary>
        /// A GameObject without a MonoSkin leaves every widget field unset.
        /// </summary>
        public HpBossUI(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                this.SetMonoSkin(skin);
            }
        }

        public HpBossUI(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // The back-reference lets GetByComponent return this same wrapper later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            // Each widget is looked up by its child name in the skin.
            this.enemyBgImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyBgImage");
            this.enemyHpImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyHpImage");
            this.enemyDead2BHpImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyDead2BHpImage");
            this.enemyHpImageAlpha50 = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyHpImageAlpha50");
            this.enemyPowerImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyPowerImage");
            this.enemyPowerImageAlpha50 = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("enemyPowerImageAlpha50");
            this.ElementCounterBuff = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("ElementCounterBuff");
            this.WeakPoint = monoSkin.GetComponentInMonoSkin<RectTransform>("WeakPoint");
            this.CenterText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("CenterText");
            this.HpText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("HpText");
            this.txtSkillName = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("txtSkillName");
            this.tranBuffGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("tranBuffGroup");
            this.ResistSpecialBuff = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("ResistSpecialBuff");
            this.GameButton_ResistSkill = monoSkin.GetComponentInMonoSkin<GameButton>("GameButton_ResistSkill");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            // Awake has an empty body here.
            Awake();
        }
        #endregion
        public static implicit operator bool(HpBossUI value)
        {
            // True only for a non-null wrapper whose skin is still a live Unity object.
            return value != null && value.monoSkin;
        }

        public static HpBossUI GetByComponent(GameObject go)
        {
            var skin = go.GetComponent<MonoSkin>();
            // A skin already bound to a wrapper returns that wrapper. Otherwise a new one is
            // built, which binds itself to the skin for later calls.
            if (skin != null && skin.bindData is HpBossUI)
            {
                return skin.bindData as HpBossUI;
            }
            return new HpBossUI(skin);
        }

    }
}
