/*
 * Drives a hero or enemy health and power bar built from Unity UI images, turning battle values
 * into image widths and tweening those widths with DOTween. An HpUI binds to a MonoSkin, which
 * supplies named child components; SetMonoSkin then runs Awake to capture original positions, and
 * init measures bar widths and lays out the bar for the mode held in currentState. The setters
 * setNewHp, setPower, setPower2 and setPower3 store target widths, snap one of each pair of
 * overlapping images at once, and call tick so the other image catches up through a 0.5 second
 * tween. setDead, revive, PowerSilence, powerFull and powerEmpty swap shaders, materials and
 * visibility for the death, silence and full-power states.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using Hot_Project.BattleLogic;
using DG.Tweening;
using TMPro;
using Hot_Project;

namespace Hot_Project
{
    /// <summary>
    /// Plain class rather than a MonoBehaviour, so Awake and OnDestroy run only when something
    /// calls them; Awake runs through SetMonoSkin. It also carries its own gameObject and transform
    /// fields. One instance drives either the hero layout or the enemy layout, chosen by
    /// currentState, and hides the other layout's parent in init.
    /// </summary>
    public class HpUI
    {
        /// <summary>
        /// Current health, used in every hp width ratio; setDead sets it to zero, and changeWidth
        /// reads it to force finished bars to zero.
        /// </summary>
        private float hp;
        private float maxHp;
        /// <summary>
        /// Backing value for the Power property, which logs every write.
        /// </summary>
        private float power;
        /// <summary>
        /// Second and third power layers, used only when ManaStack is above 1; their widths go to
        /// the Image2 and Image3 bars.
        /// </summary>
        private int power2;
        private int power3;
        private float maxPower;
        /// <summary>
        /// Shield amount, drawn as a fraction of maxHp on the shield image.
        /// </summary>
        private int shieldHp;

        public Image heroBgImage;
        public Image heroHpImage;
        public Image heroShieldHpImage;
        public Image heroDead2BHpImage;
        /// <summary>
        /// Trailing copy of the hp bar: when hp falls, the main bar snaps down and this one tweens
        /// after it; when hp rises, this one snaps up first.
        /// </summary>
        public Image heroHpImageAlpha50;
        public Image heroPowerImage;
        public Image heroPowerImage2;
        public Image heroPowerImage3;
        /// <summary>
        /// Trailing power bar, also hidden while the power is full or silenced.
        /// </summary>
        public Image heroPowerImageAlpha50;
        public Image heroPowerFullImage;
        public Animation heroPowerFullImageAnim;
        /// <summary>
        /// Hero bar widths measured from the layout on the first init and reused as the full-scale
        /// widths for the hero mode.
        /// </summary>
        private float heroHpWidth;
        private float heroPowerWidth;
        public TextMeshProUGUI Text_HeroPowerStack;

        public Image enemyBgImage;
        public Image enemyHpImage;
        public Image enemyShieldHpImage;
        public Image enemyDead2BHpImage;
        public Image enemyHpImageAlpha50;
        public Image enemyPowerImage;
        public Image enemyPowerImage2;
        public Image enemyPowerImage3;
        public Image enemyPowerImageAlpha50;
        public Image ElementCounterBuff;
        public TextMeshProUGUI Text_EnemyPowerStack;
        /// <summary>
        /// Width that stands for a full hp bar. init sets it, and Set2BHpRate shrinks it so that
        /// all hp fits inside the non-dead-2B part.
        /// </summary>
        private float initWidth;
        /// <summary>
        /// Target widths that tick tweens toward. The setters and refreshUI4Init fill them, and
        /// setDead and revive recompute them.
        /// </summary>
        private float newHpWidth;
        private float newShieldHpWidth;
        private float initPowerWidth;
        private float newPowerWidth;
        private float newPowerWidth2;
        private float newPowerWidth3;
        /// <summary>
        /// Widths and heights measured on the first init. The enemy branch of init then overwrites
        /// enemyWidth with a fixed value.
        /// </summary>
        private float enemyWidth;
        private float enemyPowerWidth;
        private float enemyPowerHeight;
        private float HeroPowerHeight;
        /// <summary>
        /// Any value other than "enemy" selects the hero images.
        /// </summary>
        public string currentState = "hero";
        public TextMeshProUGUI CenterText;
        /// <summary>
        /// Duration in seconds of each width tween started by changeWidth.
        /// </summary>
        private float ChangeTime = 0.5f;
        /// <summary>
        /// Once set, setNewHp and tick(true) ignore hp changes until revive or ReviveColor clears
        /// it.
        /// </summary>
        private bool isDead = false;
        /// <summary>
        /// Sprite name for the element counter icon. init shows it only in enemy mode and only when
        /// it is not null or empty.
        /// </summary>
        private string ElementbuffName;
        /// <summary>
        /// Silenced state. powerFull and powerEmpty read it to keep the trailing bar hidden and the
        /// power images gray.
        /// </summary>
        private bool isSilence = false;
        /// <summary>
        /// Records sprites loaded for this bar so that OnDestroy can release them.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// Number of power layers. A value of 1 disables setPower2, setPower3 and the stack text.
        /// When it is above 1, the extra layer bars and the "x" counter are shown.
        /// </summary>
        private int ManaStack = 1;
        /// <summary>
        /// Static, so the gray material is copied once from the first instance's full-power image
        /// material and then shared by every HpUI.
        /// </summary>
        private static Material _heroPowerFullGrayImageMaterial = null;
        private Material _oldheroPowerFullImageMaterial;
        /// <summary>
        /// Fraction of the bar left for live hp after the dead-2B part is carved off; Set2BHpRate
        /// writes it.
        /// </summary>
        private float b2HpRate;
        /// <summary>
        /// Original anchored positions captured by Awake. Boss layout in init offsets from these,
        /// so repeated init calls do not keep adding up the offset.
        /// </summary>
        private Vector3 orgEnemyPowerStackPos;
        private Vector3 orgDead2BPos;
        /// <summary>
        /// Width difference under which tick treats an hp image as already at its target and starts
        /// no tween.
        /// </summary>
        const float MinNum = 0.001f;

        public HpUI()
        {
        }

        public HpUI(GameObject go)
        {
            // Only binds when the object carries a MonoSkin; otherwise every image field stays
            // null and init would fail.
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null)
            {
                SetMonoSkin(skin);
            }
        }

        public HpUI(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Binds both ways, so skin.bindData points back here and GetByComponent can find this
        /// instance again. It then looks up every image and text by name and runs Awake. This must
        /// happen before init, because init and Awake read these fields.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            heroBgImage = monoSkin.GetComponentInMonoSkin<Image>("heroBgImage");
            heroHpImage = monoSkin.GetComponentInMonoSkin<Image>("heroHpImage");
            heroShieldHpImage = monoSkin.GetComponentInMonoSkin<Image>("heroShieldHpImage");
            heroDead2BHpImage = monoSkin.GetComponentInMonoSkin<Image>("heroDead2BHpImage");
            heroHpImageAlpha50 = monoSkin.GetComponentInMonoSkin<Image>("heroHpImageAlpha50");
            heroPowerImage = monoSkin.GetComponentInMonoSkin<Image>("heroPowerImage");
            heroPowerImage2 = monoSkin.GetComponentInMonoSkin<Image>("heroPowerImage2");
            heroPowerImage3 = monoSkin.GetComponentInMonoSkin<Image>("heroPowerImage3");
            heroPowerImageAlpha50 = monoSkin.GetComponentInMonoSkin<Image>("heroPowerImageAlpha50");
            heroPowerFullImage = monoSkin.GetComponentInMonoSkin<Image>("heroPowerFullImage");
            heroPowerFullImageAnim = monoSkin.GetComponentInMonoSkin<Animation>("heroPowerFullImageAnim");
            Text_HeroPowerStack = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_HeroPowerStack");
            enemyBgImage = monoSkin.GetComponentInMonoSkin<Image>("enemyBgImage");
            enemyHpImage = monoSkin.GetComponentInMonoSkin<Image>("enemyHpImage");
            enemyShieldHpImage = monoSkin.GetComponentInMonoSkin<Image>("enemyShieldHpImage");
            enemyDead2BHpImage = monoSkin.GetComponentInMonoSkin<Image>("enemyDead2BHpImage");
            enemyHpImageAlpha50 = monoSkin.GetComponentInMonoSkin<Image>("enemyHpImageAlpha50");
            enemyPowerImage = monoSkin.GetComponentInMonoSkin<Image>("enemyPowerImage");
            enemyPowerImage2 = monoSkin.GetComponentInMonoSkin<Image>("enemyPowerImage2");
            enemyPowerImage3 = monoSkin.GetComponentInMonoSkin<Image>("enemyPowerImage3");
            enemyPowerImageAlpha50 = monoSkin.GetComponentInMonoSkin<Image>("enemyPowerImageAlpha50");
            ElementCounterBuff = monoSkin.GetComponentInMonoSkin<Image>("ElementCounterBuff");
            Text_EnemyPowerStack = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_EnemyPowerStack");
            CenterText = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("CenterText");
            AfterSetMonoSkin();
        }

        public void AfterSetMonoSkin()
        {
            Awake();
        }

        /// <summary>
        /// Lets code write "if (!hpUI)": the result is false when the reference is null or when the
        /// MonoSkin's Unity object has been destroyed. setNewHp uses this to skip updates after the
        /// UI is gone.
        /// </summary>
        public static implicit operator bool(HpUI value)
        {
            return value != null && (bool)value.monoSkin;
        }

        /// <summary>
        /// Reuses the HpUI already bound to the object's MonoSkin. If there is none, it creates
        /// one, and that constructor binds itself.
        /// </summary>
        public static HpUI GetByComponent(GameObject go)
        {
            MonoSkin skin = go.GetComponent<MonoSkin>();
            if (skin != null && skin.bindData is HpUI)
            {
                return skin.bindData as HpUI;
            }
            return new HpUI(skin);
        }

        /// <summary>
        /// Carves a dead-2B section off the hp bar from the gap between max hp and the real max hp,
        /// unless a Martyr buff with a nonzero count remains. Example: maxHp 800, real max hp 1000
        /// and a normal enemy width of 74.5 give a1 0.8 and rate 0.2. The dead-2B image becomes
        /// 14.9 wide, and initWidth becomes 59.6, so full hp fills only 59.6.
        /// </summary>
        public void Set2BHpRate(BattleHuman h, int bHp)
        {
            bool hasActiveMartyrBuff = false;
            // Stops at the first Martyr buff with a nonzero remaining count. With such a buff, a1
            // is 1 and the dead-2B section collapses to zero.
            for (int i = 0; i < h.getBuffs().Count; i++)
            {
                BattleBuff bb = h.getBuffs()[i];
                if (bb.getType() == (int)ImpactType.Impact507_MartyrBuff)
                {
                    if (bb.GetLeftCountNum() != 0)
                    {
                        hasActiveMartyrBuff = true; break;
                    }
                }
            }
            hp = h.getHp();
            maxHp = h.getMaxHp();

            float a1 = h.getMaxHp() / (float)(hasActiveMartyrBuff ? h.getMaxHp() : h.GetRealMaxHp());

            float rate = 1 - a1;
            // A rate of zero or below means real max hp does not exceed max hp, so the dead-2B
            // image is set to zero width instead of a negative one.
            if (rate > 0)
            {
                if (currentState == "enemy")
                    enemyDead2BHpImage.rectTransform.sizeDelta = new Vector3(enemyWidth * rate, enemyHpImage.rectTransform.sizeDelta.y);
                else
                    heroDead2BHpImage.rectTransform.sizeDelta = new Vector3(heroHpWidth * rate, heroHpImage.rectTransform.sizeDelta.y);
            }

            else
            {
                if (currentState == "enemy")
                    enemyDead2BHpImage.rectTransform.sizeDelta = new Vector3(0, enemyHpImage.rectTransform.sizeDelta.y);
                else
                    heroDead2BHpImage.rectTransform.sizeDelta = new Vector3(0, heroHpImage.rectTransform.sizeDelta.y);
            }

            b2HpRate = a1;
            if (currentState == "enemy")
            {
                initWidth = enemyWidth * b2HpRate;
            }
            else
            {
                initWidth = heroHpWidth * b2HpRate;
            }
            // Passes false so a full-power display stays as it is while the hp widths are
            // recomputed.
            refreshUI4Init(false);
        }
        /// <summary>
        /// Stores the starting positions that init's boss offsets are measured from. SetMonoSkin
        /// calls it through AfterSetMonoSkin.
        /// </summary>
        void Awake()
        {
            orgEnemyPowerStackPos = Text_EnemyPowerStack.rectTransform.anchoredPosition3D;
            orgDead2BPos = enemyDead2BHpImage.rectTransform.anchoredPosition3D;
        }
        /// <summary>
        /// Resets the bar for a new unit. It clears the death, silence, shield and layer state,
        /// lays out the enemy or hero variant, and draws every bar at once through refreshUI4Init.
        /// </summary>
        public void init(float hp, float maxHp, float power, float maxPower, int manaStack, bool isBoss = false, bool isCreateOrRefresh = true)
        {
            ElementCounterBuff.gameObject.SetActive(false);
            isDead = false;
            isSilence = false;
            // Measures the prefab sizes only once. After the first call, enemyWidth is positive in
            // both modes, so later calls keep the measured hero sizes.
            if (enemyWidth <= 0)
            {
                enemyWidth = enemyHpImage.rectTransform.sizeDelta.x;
                enemyPowerWidth = enemyPowerImage.rectTransform.sizeDelta.x;
                enemyPowerHeight = enemyPowerImage.rectTransform.sizeDelta.y;

                heroHpWidth = heroHpImage.rectTransform.sizeDelta.x;
                heroPowerWidth = heroPowerImage.rectTransform.sizeDelta.x;
                HeroPowerHeight = heroPowerImage.rectTransform.sizeDelta.y;
            }
            // Collapses both dead-2B images. Set2BHpRate must be called after init for the section
            // to appear.
            enemyDead2BHpImage.rectTransform.sizeDelta = new Vector2(0, enemyDead2BHpImage.rectTransform.sizeDelta.y);
            heroDead2BHpImage.rectTransform.sizeDelta = new Vector2(0, heroDead2BHpImage.rectTransform.sizeDelta.y);
            shieldHp = 0;
            this.hp = hp;
            this.maxHp = maxHp;
            // Assigns through the property, so this start value is logged too.
            this.Power = power;
            this.power2 = 0;
            this.power3 = 0;
            this.maxPower = maxPower;
            ManaStack = manaStack;
            if (currentState == "enemy")
            {
                if (isBoss)
                {
                    // Boss bars use a wider fixed hp width and background. The stack text and
                    // dead-2B image are moved right from their Awake positions, and the parent
                    // moves left 20 only when isCreateOrRefresh is true.
                    enemyWidth = initPowerWidth = 114.9535f;
                    enemyBgImage.rectTransform.sizeDelta = new Vector2(243, 40);
                    if (isCreateOrRefresh)
                        transform.parent.localPosition = new Vector3(transform.parent.localPosition.x - 20, transform.parent.localPosition.y, transform.parent.localPosition.z);

                    float temp_x = orgEnemyPowerStackPos.x + 20.22675f;
                    Text_EnemyPowerStack.rectTransform.anchoredPosition3D = new Vector3(temp_x, 5.9f, 0);
                    float temp_x1 = orgDead2BPos.x + 40.4535f;
                    enemyDead2BHpImage.rectTransform.anchoredPosition3D = new Vector3(temp_x1, orgDead2BPos.y, 0);
                }
                else
                {
                    enemyWidth = initPowerWidth = 74.5f;
                    enemyBgImage.rectTransform.sizeDelta = new Vector2(162, 40);
                    transform.parent.localPosition = new Vector3(transform.parent.localPosition.x, transform.parent.localPosition.y, transform.parent.localPosition.z);
                }

                // In enemy mode the hp bar's full width and the power bar's full width are the
                // same fixed value.
                initWidth = enemyWidth;
                heroHpImage.transform.parent.gameObject.SetActive(false);

                if (!string.IsNullOrEmpty(ElementbuffName))
                {
                    // Loads the element icon and records its sprite type, so OnDestroy releases
                    // it. The icon position depends on whether the bar uses the boss layout.
                    ElementCounterBuff.sprite = ReplaceAssetManager.LoadSprite(IconType.BattleBuff, ElementbuffName);
                    _needUnload.AddUnloadSprite(IconType.BattleBuff);
                    ElementCounterBuff.gameObject.SetActive(true);
                    if (isBoss)
                    {
                        ElementCounterBuff.rectTransform.anchoredPosition3D = new Vector3(0, -10.5f, 0);
                    }
                    else
                    {
                        ElementCounterBuff.rectTransform.anchoredPosition3D = new Vector3(-20.8f, -10.5f, 0);
                    }
                }
            }
            else
            {
                enemyHpImage.transform.parent.gameObject.SetActive(false);
                initWidth = heroHpWidth;
                initPowerWidth = heroPowerWidth;
            }
            // Only the first instance creates the shared gray copy; each instance remembers its
            // own current material so it can restore it.
            if (_heroPowerFullGrayImageMaterial == null)
            {
                _heroPowerFullGrayImageMaterial = new Material(heroPowerFullImage.material);
            }
            _oldheroPowerFullImageMaterial = heroPowerFullImage.material;
            // Uses the default powerEmpty argument, so the bar starts in the not-full display.
            refreshUI4Init();
            // Sets isSilence to true before calling PowerSilence(false). This gets past
            // PowerSilence's same-state early return, so the unsilenced visuals are always applied
            // and powerFull runs when the start power is already full.
            isSilence = true;
            PowerSilence(false);
        }
        public void RefreshPowerMana(float power, float maxPower, BattleHuman data)
        {
            //如果right，最大能量变大了。补充一次空
            if (this.maxPower < maxPower)
            {
                powerEmpty();
            }
            this.maxPower = maxPower;
            setPower(power, data);
            // The layer fields are copied before calling their setters. Each setter returns early
            // when the new value equals the stored one and is not zero, so an unchanged nonzero
            // layer is not redrawn here.
            power2 = data.getPower2();
            setPower2(data.getPower2());
            power3 = data.getPower3();
            setPower3(data.getPower3());
        }

        /// <summary>
        /// Restores the material that init recorded and turns off the pure-colour keyword used for
        /// the gray look. ResetHeroPowerMaterial below does the same steps.
        /// </summary>
        void ReviveHeroPowerMaterial()
        {
            heroPowerFullImage.material = _oldheroPowerFullImageMaterial;
            heroPowerFullImage.material.DisableKeyword("_ENABLEPURECOLOR_ON");
        }

        void ResetHeroPowerMaterial()
        {
            heroPowerFullImage.material = _oldheroPowerFullImageMaterial;
            heroPowerFullImage.material.DisableKeyword("_ENABLEPURECOLOR_ON");
        }

        /// <summary>
        /// Switches the full-power image to the shared gray material and enables its pure-colour
        /// keyword. Because the material is shared, the keyword change applies to every HpUI using
        /// it.
        /// </summary>
        void GrayHeroPowerMaterial()
        {
            heroPowerFullImage.material = _heroPowerFullGrayImageMaterial;
            heroPowerFullImage.material.EnableKeyword("_ENABLEPURECOLOR_ON");
        }


        /// <summary>
        /// Stored only; the icon is shown on the next init in enemy mode.
        /// </summary>
        public void SetElementCounterBuff(string buffName)
        {
            ElementbuffName = buffName;
        }

        /// <summary>
        /// Collapses the enemy bars and the hero power bars to zero size and fades the enemy
        /// background to transparent over 0.4 seconds. It kills any tween already running on the
        /// background first.
        /// </summary>
        public void HideEff()
        {
            enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(0, 0);
            enemyPowerImage.rectTransform.sizeDelta = new Vector2(0, 0);
            enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(0, 0);

            heroPowerImage.rectTransform.sizeDelta = new Vector2(0, 0);
            heroPowerImage2.rectTransform.sizeDelta = new Vector2(0, 0);
            heroPowerImage3.rectTransform.sizeDelta = new Vector2(0, 0);

            enemyHpImage.rectTransform.sizeDelta = new Vector2(0, 0);

            enemyBgImage.DOKill();
            enemyBgImage.DOColor(new Color(0, 0, 0, 0), 0.4f).Play();
        }

        /// <summary>
        /// Starts tweens from each image's current width to the stored target width. The hp pass is
        /// skipped after death, and hp images already within MinNum of their target are left alone.
        /// The power pass always calls changeWidth. Every call ends by refreshing the stack text.
        /// </summary>
        public void tick(bool isHp)
        {
            if (isHp && isDead) return;
            if (currentState == "enemy")
            {
                if (isHp)
                {
                    if (Math.Abs(newHpWidth - enemyHpImage.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newHpWidth, enemyHpImage);
                    }
                    if (Math.Abs(newShieldHpWidth - enemyShieldHpImage.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newShieldHpWidth, enemyShieldHpImage);
                    }
                    if (Math.Abs(newHpWidth - enemyHpImageAlpha50.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newHpWidth, enemyHpImageAlpha50);
                    }
                }
                else
                {
                    changeWidth(newPowerWidth, enemyPowerImage);
                    changeWidth(newPowerWidth2, enemyPowerImage2);
                    changeWidth(newPowerWidth3, enemyPowerImage3);
                    changeWidth(newPowerWidth, enemyPowerImageAlpha50);
                }
            }
            else
            {
                if (isHp)
                {
                    if (Math.Abs(newHpWidth - heroHpImage.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newHpWidth, heroHpImage);
                    }
                    if (Math.Abs(newHpWidth - heroHpImageAlpha50.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newHpWidth, heroHpImageAlpha50);
                    }
                    if (Math.Abs(newShieldHpWidth - heroShieldHpImage.rectTransform.sizeDelta.x) > MinNum)
                    {
                        changeWidth(newShieldHpWidth, heroShieldHpImage);
                    }
                }
                else
                {
                    changeWidth(newPowerWidth, heroPowerImage);
                    changeWidth(newPowerWidth2, heroPowerImage2);
                    changeWidth(newPowerWidth3, heroPowerImage3);
                    changeWidth(newPowerWidth, heroPowerImageAlpha50);
                }
            }
            RefreshManaStackText();
        }

        /// <summary>
        /// One tweener shared by every image. Starting a new tween completes the previous one at
        /// once, so the earlier image jumps to its target.
        /// </summary>
        Tweener tt;
        void changeWidth(float wwidth, Image o)
        {
            var _x = wwidth;
            var _y = o.rectTransform.sizeDelta.y;
            // An inactive image would show no tween, so it takes the target width directly and the
            // shared tweener is left untouched.
            if (!o.gameObject.activeSelf)
            {
                o.rectTransform.sizeDelta = new Vector2(_x, _y);
                return;
            }
            if (tt != null)
            {
                // Kill(true) completes the previous tween before killing it, so that image ends at
                // its target size instead of stopping midway.
                tt.Kill(true);
            }
            tt = o.rectTransform.DOSizeDelta(new Vector2(_x, _y), ChangeTime).SetEase(Ease.Linear).
                OnComplete(() =>
                {
                    // The image may have been destroyed while the tween ran, and Unity's null
                    // check catches that.
                    if (!o)
                    {
                        return;
                    }
                    o.rectTransform.sizeDelta = new Vector2(_x, _y);
                    // If the unit reached zero hp while the tween ran, any bar that was heading to
                    // a positive width is forced to zero.
                    if (wwidth > 0 && hp <= 0)
                    {
                        o.rectTransform.sizeDelta = new Vector2(0, _y);
                    }
                });
            tt.Play();
        }

        /// <summary>
        /// Applies a new hp and shield value. On a loss the main bar snaps down and the trailing
        /// bar tweens after it. On a gain the trailing bar snaps up and the main bar tweens toward
        /// it. Example: hp falling from 100 to 80 with maxHp 100 and initWidth 74.5 gives a target
        /// of 59.6.
        /// </summary>
        public void setNewHp(float newHp, int newShieldHp)
        {
            if (!this) return;
            if (isDead) return;
            // Float equality on hp plus the shield comparison. Only an exact repeat of both values
            // skips the redraw.
            if (hp.Equals(newHp) && shieldHp == newShieldHp) return;
            if (hp > newHp)
            {
                hp = newHp;
                // A value above maxHp raises maxHp, so the ratio never goes over 1 and the bar
                // never grows past initWidth.
                if (hp > maxHp)
                {
                    maxHp = hp;
                }
                newHpWidth = (hp / maxHp) * initWidth;

                if (currentState == "enemy")
                {
                    enemyHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
                    enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
                }
                else
                {
                    heroHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImage.rectTransform.sizeDelta.y);
                    heroHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImageAlpha50.rectTransform.sizeDelta.y);
                }
            }
            else if (hp < newHp)
            {
                hp = newHp;
                if (hp > maxHp)
                {
                    maxHp = hp;
                }
                newHpWidth = (hp / maxHp) * initWidth;
                heroHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImageAlpha50.rectTransform.sizeDelta.y);
                if (currentState == "enemy")
                {
                    enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
                }
                else
                {
                    heroHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImageAlpha50.rectTransform.sizeDelta.y);
                }
            }
            // A lower shield is drawn at once; a higher one only stores the target, and tick(true)
            // below tweens it. The shield height follows the main hp image.
            if (shieldHp > newShieldHp)
            {
                shieldHp = newShieldHp;
                newShieldHpWidth = (shieldHp / maxHp) * initWidth;
                if (currentState == "enemy")
                {
                    enemyShieldHpImage.rectTransform.sizeDelta = new Vector2(newShieldHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
                }
                else
                {
                    heroShieldHpImage.rectTransform.sizeDelta = new Vector2(newShieldHpWidth, heroHpImage.rectTransform.sizeDelta.y);
                }
            }
            else if (shieldHp < newShieldHp)
            {
                shieldHp = newShieldHp;
                newShieldHpWidth = (shieldHp / maxHp) * initWidth;
            }
            // Runs the hp tweens for the targets set above, and also refreshes the stack text.
            tick(true);
            if (CenterText != null && CenterText.gameObject.activeSelf)
            {
                CenterText.text = string.Format("{0}/{1}", hp, maxHp);
            }
        }

        /// <summary>
        /// Layers 2 and 3 are redrawn first, then the main power. The comparison uses integer
        /// parts: 3.8 to 3.2 counts as no drop, so it takes the rising path, which snaps the
        /// trailing bar and tweens the main bar.
        /// </summary>
        public void setPower(float newPower, BattleHuman data)
        {
            setPower2(data.getPower2());
            setPower3(data.getPower3());
            // Re-sending an already full value for a single-layer bar shows the full state again.
            if (Power.Equals(newPower) && newPower >= maxPower && ManaStack == 1)
            {
                powerFull();
            }
            if (newPower >= maxPower)
            {
                newPower = maxPower;
            }
            if ((int)Power > (int)newPower)
            {
                // Leaving the full state swaps the full image back to the normal bars before the
                // smaller width is drawn.
                if (Power >= maxPower)
                {
                    powerEmpty();
                }
                Power = newPower;
                // A ratio just under full is capped at 0.95 so it stays visibly short of full.
                // Example: 97 of 100 gives 0.97, capped to 0.95, which is 70.775 of a 74.5 width.
                // A maxPower of zero gives a ratio of 0.
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : Power / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                }
                else
                {
                    heroPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImage.rectTransform.sizeDelta.y);
                }
            }
            else
            {
                Power = newPower;
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : Power / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                }
                else
                {
                    heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                }
                if (Power >= maxPower && ManaStack == 1)
                {
                    powerFull();
                }
            }
            tick(false);
        }

        /// <summary>
        /// Single-layer bars ignore this layer. A zero value is always reprocessed, even when
        /// unchanged, so zero can reset the bar. Values at or above max are clamped to the integer
        /// max.
        /// </summary>
        public void setPower2(int newPower)
        {
            if (ManaStack == 1) return;
            if (power2.Equals(newPower) && newPower != 0) return;
            if (newPower >= maxPower) newPower = (int)maxPower;
            if (power2 > newPower)
            {
                if (power2 >= maxPower)
                {
                    powerEmpty();
                }
                power2 = newPower;
                // Integer over float gives a float ratio, so no integer truncation happens here.
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : power2 / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth2 = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, enemyPowerHeight);
                }
                else
                {
                    heroPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, heroPowerImage2.rectTransform.sizeDelta.y);
                }
            }
            else
            {
                power2 = newPower;
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : power2 / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth2 = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth2, enemyPowerHeight);
                }
                else
                {
                    heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth2, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                }
            }
            tick(false);
        }

        /// <summary>
        /// Same flow as setPower2 for the third layer. Here reaching max also shows the full state,
        /// which matches the power3 check that revive and PowerSilence use when ManaStack is 3.
        /// </summary>
        public void setPower3(int newPower)
        {
            if (ManaStack == 1) return;
            if (power3.Equals(newPower) && newPower != 0) return;
            if (newPower >= maxPower) newPower = (int)maxPower;
            if (power3 > newPower)
            {
                if (power3 >= maxPower)
                {
                    powerEmpty();
                }
                power3 = newPower;
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : power3 / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth3 = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, enemyPowerHeight);
                }
                else
                {
                    heroPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, heroPowerImage3.rectTransform.sizeDelta.y);
                }
            }
            else
            {
                power3 = newPower;
                float powerRatio = Mathf.Approximately(maxPower, 0f) ? 0 : power3 / maxPower;
                if (powerRatio < 1 && powerRatio > 0.95) powerRatio = 0.95f;
                newPowerWidth3 = (float)(powerRatio) * initPowerWidth;
                if (currentState == "enemy")
                {
                    enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth3, enemyPowerHeight);
                }
                else
                {
                    heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth3, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                }
                if (power3 >= maxPower)
                {
                    powerFull();
                }
            }
            tick(false);
        }
        /// <summary>
        /// Leaves the power widths at their current ratios, but switches to the non-full display.
        /// It then drops hp and shield to zero: the trailing bar snaps to zero and the main bar
        /// tweens down.
        /// </summary>
        public void setDead()
        {
            if (maxPower > 0)
            {
                newPowerWidth = (float)(Power / maxPower) * initPowerWidth;
                if (ManaStack > 1)
                {
                    newPowerWidth2 = (float)(power2 / maxPower) * initPowerWidth;
                    newPowerWidth3 = (float)(power3 / maxPower) * initPowerWidth;
                }
                powerEmpty();
                if (currentState == "enemy")
                {
                    enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                    enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                    if (ManaStack > 1)
                    {
                        enemyPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, enemyPowerHeight);
                        enemyPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, enemyPowerHeight);
                    }
                }
                else
                {
                    heroPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImage.rectTransform.sizeDelta.y);
                    heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                    if (ManaStack > 1)
                    {
                        heroPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, heroPowerImage2.rectTransform.sizeDelta.y);
                        heroPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, heroPowerImage3.rectTransform.sizeDelta.y);
                    }
                }
            }
            hp = 0;
            newHpWidth = (hp / maxHp) * initWidth;
            shieldHp = 0;
            newShieldHpWidth = 0;
            if (currentState == "enemy")
            {
                enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
            }
            else
            {
                heroHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImageAlpha50.rectTransform.sizeDelta.y);
            }
            // Must come before isDead is set, because tick ignores hp updates once the unit is
            // dead.
            tick(true);
            isDead = true;
            heroPowerFullImageAnim.Stop();
            // Grays the whole bar and stops the full-power animation. revive or ReviveColor undo
            // the gray.
            ShaderManager.SetEffect(this.transform, ShaderType.ReadyboardGray);

            if (CenterText != null && CenterText.gameObject.activeSelf)
            {
                CenterText.text = string.Format("{0}/{1}", hp, maxHp);
            }
        }

        /// <summary>
        /// Clears the dead flag first so later hp updates apply. It then draws power, hp and a zero
        /// shield at once with no tween, and shows the full state again if the power is full.
        /// </summary>
        public void revive(float hp, float power)
        {
            ShaderManager.SetEffect(this.transform, ShaderType.Normal);
            ReviveHeroPowerMaterial();
            isDead = false;
            if (maxPower > 0)
            {
                Power = power;
                newPowerWidth = (float)(Power / maxPower) * initPowerWidth;
                if (ManaStack > 1)
                {
                    newPowerWidth2 = (float)(power2 / maxPower) * initPowerWidth;
                    newPowerWidth3 = (float)(power3 / maxPower) * initPowerWidth;
                }
                if (currentState == "enemy")
                {
                    enemyPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                    enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, enemyPowerHeight);
                    if (ManaStack > 1)
                    {
                        enemyPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, enemyPowerHeight);
                        enemyPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, enemyPowerHeight);
                    }
                }
                else
                {
                    heroPowerImage.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImage.rectTransform.sizeDelta.y);
                    heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(newPowerWidth, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                    if (ManaStack > 1)
                    {
                        heroPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, heroPowerImage2.rectTransform.sizeDelta.y);
                        heroPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, heroPowerImage3.rectTransform.sizeDelta.y);
                    }
                }
                // Full means the main power for a single-layer bar, or the third layer when
                // ManaStack is 3.
                if ((Power >= maxPower && ManaStack == 1) || (power3 >= maxPower && ManaStack == 3))
                {
                    powerFull();
                }
            }
            this.hp = hp;
            newHpWidth = (this.hp / maxHp) * initWidth;
            shieldHp = 0;
            newShieldHpWidth = 0;
            if (currentState == "enemy")
            {
                enemyHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
                enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
                enemyShieldHpImage.rectTransform.sizeDelta = new Vector2(newShieldHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
            }
            else
            {
                heroHpImage.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImage.rectTransform.sizeDelta.y);
                heroHpImageAlpha50.rectTransform.sizeDelta = new Vector2(newHpWidth, heroHpImageAlpha50.rectTransform.sizeDelta.y);
                heroShieldHpImage.rectTransform.sizeDelta = new Vector2(newShieldHpWidth, heroHpImage.rectTransform.sizeDelta.y);
            }

            if (CenterText != null && CenterText.gameObject.activeSelf)
            {
                CenterText.text = string.Format("{0}/{1}", this.hp, maxHp);
            }
        }
        /// <summary>
        /// Undoes only the death visuals and flag; bar widths and values stay as they were.
        /// </summary>
        public void ReviveColor()
        {
            ShaderManager.SetEffect(this.transform, ShaderType.Normal);
            ReviveHeroPowerMaterial();
            isDead = false;
        }

        /// <summary>
        /// Unloads every sprite recorded in _needUnload, then drops the record.
        /// </summary>
        void OnDestroy()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        /// <summary>
        /// Draws every bar at its target width with no tween and stores those targets for tick. The
        /// background is 40 tall when there is power and 27.5 tall when maxPower is zero or less.
        /// Pass false to keep a current full-power display.
        /// </summary>
        void refreshUI4Init(bool powerEmpty = true)
        {
            float hpWidth = (hp / maxHp) * initWidth;
            newHpWidth = hpWidth;
            float shieldHpWidth = (shieldHp / maxHp) * initWidth;
            newShieldHpWidth = shieldHpWidth;
            float powerWidth = 0;
            if (maxPower > 0)
            {
                enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, 40);
                powerWidth = (float)(Power / maxPower) * initPowerWidth;
                // Layer widths are only recomputed for multi-layer bars, and their images are
                // shown only in that case.
                if (ManaStack > 1)
                {
                    newPowerWidth2 = (float)(power2 / maxPower) * initPowerWidth;
                    newPowerWidth3 = (float)(power3 / maxPower) * initPowerWidth;
                }
            }
            else
            {
                enemyBgImage.rectTransform.sizeDelta = new Vector2(enemyBgImage.rectTransform.sizeDelta.x, 27.5f);
            }
            newPowerWidth = powerWidth;
            if (currentState == "enemy")
            {
                enemyHpImage.rectTransform.sizeDelta = new Vector2(hpWidth, enemyHpImage.rectTransform.sizeDelta.y);
                enemyHpImageAlpha50.rectTransform.sizeDelta = new Vector2(hpWidth, enemyHpImageAlpha50.rectTransform.sizeDelta.y);
                enemyPowerImage.rectTransform.sizeDelta = new Vector2(powerWidth, enemyPowerHeight);
                enemyPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(powerWidth, enemyPowerHeight);
                enemyShieldHpImage.rectTransform.sizeDelta = new Vector2(shieldHpWidth, enemyHpImage.rectTransform.sizeDelta.y);
                if (ManaStack > 1)
                {
                    enemyPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, enemyPowerHeight);
                    enemyPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, enemyPowerHeight);
                }
                Text_EnemyPowerStack.gameObject.SetActive(ManaStack > 1);
                enemyPowerImage2.gameObject.SetActive(ManaStack > 1);
                enemyPowerImage3.gameObject.SetActive(ManaStack > 1);


                // The center "hp/maxHp" text is shown only for enemies, and only when the client
                // setting enables it.
                if (Singleton<ClientData>.Instance.IsEnemyHpLabel == true)//储存在MyPrefs的字段
                {
                    CenterText.gameObject.SetActive(true);
                    CenterText.text = string.Format("{0}/{1}", hp, maxHp);
                }
            }
            else
            {
                heroHpImage.rectTransform.sizeDelta = new Vector2(hpWidth, heroHpImage.rectTransform.sizeDelta.y);
                heroPowerImage.rectTransform.sizeDelta = new Vector2(powerWidth, heroPowerImage.rectTransform.sizeDelta.y);
                heroPowerImageAlpha50.rectTransform.sizeDelta = new Vector2(powerWidth, heroPowerImageAlpha50.rectTransform.sizeDelta.y);
                heroShieldHpImage.rectTransform.sizeDelta = new Vector2(shieldHpWidth, heroHpImage.rectTransform.sizeDelta.y);
                if (ManaStack > 1)
                {
                    heroPowerImage2.rectTransform.sizeDelta = new Vector2(newPowerWidth2, HeroPowerHeight);
                    heroPowerImage3.rectTransform.sizeDelta = new Vector2(newPowerWidth3, HeroPowerHeight);
                }
                Text_HeroPowerStack.gameObject.SetActive(ManaStack > 1);
                heroPowerImage2.gameObject.SetActive(ManaStack > 1);
                heroPowerImage3.gameObject.SetActive(ManaStack > 1);
            }
            if (powerEmpty)
            {
                this.powerEmpty();
            }
            // Targets equal current widths here, so the hp pass starts no tweens. The power pass
            // still calls changeWidth for every power image.
            tick(true);
            tick(false);
        }

        /// <summary>
        /// Shows how many full bars the layers add up to, using integer division. Example: Power
        /// 100, power2 100, power3 50 and maxPower 100 give 250 / 100 = 2, so the text reads "x2".
        /// </summary>
        public void RefreshManaStackText()
        {
            if (ManaStack == 1) return;
            int powerStack = ((int)Power + power2 + power3) / (int)maxPower;
            if (currentState == "enemy")
            {
                Text_EnemyPowerStack.text = string.Format("x{0}", powerStack);
            }
            else
            {
                Text_HeroPowerStack.text = string.Format("x{0}", powerStack);
            }
        }

        /// <summary>
        /// For enemies it hides the trailing bar, and grays the power image when silenced. For
        /// heroes it swaps every bar for the full-power image and asks each alive hero's data to
        /// reset its power animation. It grays that image when silenced.
        /// </summary>
        private void powerFull()
        {
            if (currentState == "enemy")
            {
                enemyPowerImageAlpha50.gameObject.SetActive(false);
                if (isSilence)
                {
                    ShaderManager.SetEffect(this.enemyPowerImage.transform, ShaderType.ReadyboardGray);
                }
            }
            else
            {
                heroPowerFullImage.gameObject.SetActive(true);
                heroPowerImage.gameObject.SetActive(false);
                heroPowerImage2.gameObject.SetActive(false);
                heroPowerImage3.gameObject.SetActive(false);
                heroPowerImageAlpha50.gameObject.SetActive(false);
                List<BattleHeroData> bhs = HotSingleton<BattleManager>.Instance.battleInfo.getAliveHeros();
                for (int i = 0; i < bhs.Count; i++)
                {
                    bhs[i].ResetPowerAnim();
                }
                if (isSilence)
                {
                    GrayHeroPowerMaterial();
                }
            }
        }

        /// <summary>
        /// Does nothing when the state is unchanged unless isRevive is true. Silencing hides the
        /// trailing bar and grays all three power images. Unsilencing restores them and shows the
        /// full state again if the power is full.
        /// </summary>
        public void PowerSilence(bool isSilence, bool isRevive = false)
        {
            if (!isRevive)
            {
                if (this.isSilence == isSilence)
                    return;
            }
            this.isSilence = isSilence;
            if (isSilence)
            {
                if (currentState.Equals("enemy"))
                {
                    enemyPowerImageAlpha50.gameObject.SetActive(false);
                    ShaderManager.SetEffect(enemyPowerImage.transform, ShaderType.ReadyboardGray);
                    ShaderManager.SetEffect(enemyPowerImage2.transform, ShaderType.ReadyboardGray);
                    ShaderManager.SetEffect(enemyPowerImage3.transform, ShaderType.ReadyboardGray);

                }
                else
                {
                    heroPowerImageAlpha50.gameObject.SetActive(false);
                    ShaderManager.SetEffect(heroPowerImage.transform, ShaderType.ReadyboardGray);
                    ShaderManager.SetEffect(heroPowerImage2.transform, ShaderType.ReadyboardGray);
                    ShaderManager.SetEffect(heroPowerImage3.transform, ShaderType.ReadyboardGray);
                    GrayHeroPowerMaterial();
                }
            }
            else
            {
                if (currentState.Equals("enemy"))
                {
                    enemyPowerImageAlpha50.gameObject.SetActive(true);
                    ShaderManager.SetEffect(enemyPowerImage.transform, ShaderType.Normal);
                    ShaderManager.SetEffect(enemyPowerImage2.transform, ShaderType.Normal);
                    ShaderManager.SetEffect(enemyPowerImage3.transform, ShaderType.Normal);
                }
                else
                {
                    heroPowerImageAlpha50.gameObject.SetActive(true);
                    ShaderManager.SetEffect(heroPowerImage.transform, ShaderType.Normal);
                    ShaderManager.SetEffect(heroPowerImage2.transform, ShaderType.Normal);
                    ShaderManager.SetEffect(heroPowerImage3.transform, ShaderType.Normal);
                    ResetHeroPowerMaterial();
                }
                if ((Power >= maxPower && ManaStack == 1) || (power3 >= maxPower && ManaStack == 3))
                {
                    powerFull();
                }
            }
        }

        /// <summary>
        /// Hides both trailing power bars, but only while the hero full-power image is showing.
        /// </summary>
        public void ResetPowerAnim()
        {
            if (!heroPowerFullImage.gameObject.activeSelf) return;
            heroPowerImageAlpha50.gameObject.SetActive(false);
            enemyPowerImageAlpha50.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reverses powerFull: hides the full image, shows the main bar and, for multi-layer
        /// heroes, the extra layers. The trailing bar stays hidden while silenced.
        /// </summary>
        private void powerEmpty()
        {
            if (currentState == "enemy")
            {
                if (!isSilence)
                    enemyPowerImageAlpha50.gameObject.SetActive(true);
            }
            else
            {
                heroPowerFullImage.gameObject.SetActive(false);
                heroPowerImage.gameObject.SetActive(true);
                if (!isSilence)
                    heroPowerImageAlpha50.gameObject.SetActive(true);
                if (ManaStack > 1)
                {
                    heroPowerImage2.gameObject.SetActive(true);
                    heroPowerImage3.gameObject.SetActive(true);
                }
            }
        }

        public float Power
        {
            get { return power; }
            set
            {
                HotLog.Info("#能量# <color=#60ff30>蓝条上的蓝量设置为:{0}</color>", value);
                power = value;
            }
        }

        public float getHp()
        {
            return hp;
        }

        public float getShieldHp()
        {
            return shieldHp;
        }

        public float GetPower()
        {
            return Power;
        }

        /// <summary>
        /// False whenever maxPower is zero or negative, even if Power is also zero.
        /// </summary>
        public bool IsFullPower()
        {
            return maxPower > 0 && Power >= maxPower;
        }

        /// <summary>
        /// Stores the new maximum only; bar widths use it on the next hp update or refresh.
        /// </summary>
        public void UpdateMaxHpValue(float value)
        {
            maxHp = value;
        }


        #region TransformComponent
        public GameObject gameObject;
        public Transform transform;
        public MonoSkin monoSkin;
        private RectTransform _rectTransform;

        /// <summary>
        /// Looks up the RectTransform on first use and caches it for later calls.
        /// </summary>
        public RectTransform GetRectTransform()
        {
            if (_rectTransform == null)
            {
                _rectTransform = gameObject.GetComponent<RectTransform>();
            }
            return _rectTransform;
        }


        #endregion
        /// <summary>
        /// Does nothing if either hero hp image is missing. Without isReset, both images get the
        /// named sprite and the given colour. With isReset, both get the other named sprite and
        /// white.
        /// </summary>
        public void SetHpImageColor(Color color, bool isReset = false)
        {
            if(heroHpImage == null || heroHpImageAlpha50 == null)
            {
                return;
            }
            if (!isReset)
            {
                var colorAlpha50 = new Color(color.r, color.g, color.b, color.a);
                heroHpImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BattleUI, "Ui_battle_frame_036", null);
                heroHpImage.color = color;
                heroHpImageAlpha50.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BattleUI, "Ui_battle_frame_036", null);
                heroHpImageAlpha50.color = colorAlpha50;
                return;
            }
            color = Color.white;
            var resetColorAlpha50 = new Color(color.r, color.g, color.b, color.a);
            heroHpImage.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BattleUI, "Ui_battle_frame_013", null);
            heroHpImage.color = color;
            heroHpImageAlpha50.sprite = AssetItemManager_IconObjectDictionary.Instance.GetIconSprite(IconType.BattleUI, "Ui_battle_frame_013", null);
            heroHpImageAlpha50.color = resetColorAlpha50;

        }
    }
}
