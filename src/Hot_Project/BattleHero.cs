/*
 * Drives one hero card on the battle screen by wrapping a MonoSkin-hosted GameObject and mirroring
 * a BattleHeroData's hp, shield and power into an HpUI bar and a text label. SetMonoSkin must run
 * first: it fetches the child widgets by name. init then loads sprites, records them in
 * _needUnload, and moves the hp bar and label into the battle screen's shared groups;
 * DestroyResource moves them back and unloads those sprites. Press and release go through
 * UIEventListener: a tap under 0.35 s fires a skill or item-target action, and a longer hold shows
 * the hero tip. Hurt, recover and skill animations chain DOTween tweens with frame and time
 * delays, and they share tw, posIndex and textShowTime, so a new flash or floating number cuts off
 * or stacks with the one before it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class BattleHero:IBattleUnit
    {
        public Image bg1;

        public Image heroImage;

        /// <summary>
        /// Turned on and off together with heroImageMask by SetHeroImageMask, so the coloured
        /// overlay only shows while a flash is running.
        /// </summary>
        public Mask heroImageMaskScript;

        public Image heroImageMask;

        public Image bgKuang;

        public Image bgKuang2;

        public Image itemChooseGroup;

        public GameObject hpUIGo;

        public HpUI hpUI;

        public TMPro.TextMeshProUGUI hpLabel;

        public GameObject buffGroup;

        /// <summary>
        /// Pooled selection marker created on the first itemChoose; waitingChoose treats it as
        /// active only while this object exists and is active.
        /// </summary>
        private GameObject selectItemMovie;

        private int position;

        private BattleHeroData hero;

        public RectTransform rectTransform;

        public RectTransform ParticalPos;

        /// <summary>
        /// Unscaled time of the last press; isClickCD measures the hold length from it.
        /// </summary>
        private float downTime;

        /// <summary>
        /// True while the hero tip is open for this card; Update and OnUpMonster use it to close
        /// the tip exactly once.
        /// </summary>
        private bool isShowTip;

        private bool isDown;

        private ScreenBattle battleScene;

        public RectTransform MinionGroup;

        public HorizontalLayoutGroup MinionGroupLayout;

        public Image FamilyIconImage;

        public TMPro.TextMeshProUGUI FamilyIconText;

        public Image Image_ColorBlindness;

        public GameObject RectBuffInfo;

        public GameObject RectBuff;

        public GameObject RectDebuff;

        public TMPro.TextMeshProUGUI Text_BuffTip;
        public GameObject TargetEffectRoot;
        private TargetEffect targetEffect;

        /// <summary>
        /// Guards BeforeInit so that calling init on a reused card does not subscribe Update to
        /// OnUpdateEvent a second time.
        /// </summary>
        private bool hasAddListener;

        private Text damageLabel;

        private Text NomarlLabel;

        private Text skillRecoverLabel;

        /// <summary>
        /// Card height sampled 3 seconds after init; buff damage and buff recover numbers are
        /// anchored to it rather than to the card's current height.
        /// </summary>
        private float oldY;

        private Vector3 OldTransformPos = Vector3.zero;

        /// <summary>
        /// Collects every icon type loaded for this card so DestroyResource can release them all in
        /// one UnloadAll call.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();

        private GameObject TauntMovie;

        /// <summary>
        /// Saved by SaveOtherOldPos and copied onto another card by RefreshOtherPos, together with
        /// hpLabelPos and fullPowerCardPos.
        /// </summary>
        public Vector3 hpUIPos;

        public Vector3 hpLabelPos;

        /// <summary>
        /// World position for the full-power effect, 0.13 above the card; SaveOtherOldPos sets z to
        /// 10, and init tests that z to tell whether a position was saved.
        /// </summary>
        public Vector3 fullPowerCardPos;

        /// <summary>
        /// Frame counter for OnUpdate, which rechecks the full-power effect on every 10th frame.
        /// </summary>
        private int frameCount;

        /// <summary>
        /// Pending 6-second timer that removes the raised Canvas; held so ChangeLayer can cancel or
        /// restart it.
        /// </summary>
        private Coroutine chageLayerC;

        /// <summary>
        /// Vertical stacking slot for floating numbers; each step raises the next number by 0.2
        /// units when numbers arrive within 0.25 s of each other.
        /// </summary>
        private int posIndex;

        /// <summary>
        /// Unscaled time of the last floating number, shared by showDamageUI, showHurtText and
        /// skillRecover.
        /// </summary>
        private float textShowTime;

        /// <summary>
        /// Reused position buffer; if transform is missing in showDamageUI, the previous value
        /// stays in place.
        /// </summary>
        private Vector3 TextPos = Vector3.zero;

        /// <summary>
        /// Most recent flash or jump tween; a new hurt flash kills the running one before starting.
        /// </summary>
        private Tweener tw;

        /// <summary>
        /// Cached on the first skillAttackMovie and cleared only in DestroyResource, so the bullet
        /// type checks keep using the first resolved bullet until then.
        /// </summary>
        private ConfImpact bulletImpact;

        private HotConfBullet bullet;

        /// <summary>
        /// True from the start of the card jump until it lands; fullPower uses it to delay placing
        /// its effect until the landing.
        /// </summary>
        private bool isJumping;

        /// <summary>
        /// One-shot callback run when the jump lands; it is set to null after it runs.
        /// </summary>
        private DG.Tweening.TweenCallback OnCardJumpComplete;

        /// <summary>
        /// Miss texts currently on screen; showHurtText skips a non-repeat miss whose text is
        /// already in this list.
        /// </summary>
        private List<string> hurtTextContent = new List<string>();

        private int reduceCurHp;

        private int reduceCurShieldHp;

        /// <summary>
        /// Pooled full-power burst effect; its presence is what isFullPower reports.
        /// </summary>
        private GameObject fullPowerCard;

        /// <summary>
        /// Displayed power that ReducePower computes before writing it to the bar.
        /// </summary>
        private int reduceCurPower;

        private int addCurPower;

        /// <summary>
        /// Host component that owns the GameObject; the per-frame events, delayed calls and the
        /// implicit bool check all depend on it.
        /// </summary>
        public MonoSkin monoSkin;

        public GameObject gameObject;

        public Transform transform;

        /// <summary>
        /// Part of init: binds HpUI to hpUIGo, subscribes Update once, and wires press and release
        /// handlers. Assigning onDown and onUp replaces any earlier handlers, so repeated calls
        /// leave one handler each.
        /// </summary>
        private void BeforeInit()
        {
            this.hpUI = HpUI.GetByComponent(this.hpUIGo);
            if (!this.hasAddListener)
            {
                this.monoSkin.OnUpdateEvent += this.Update;
                this.hasAddListener = true;
            }
            this.rectTransform = this.monoSkin.GetComponent<RectTransform>();
            UIEventListener.Get(this.gameObject).onDown = new UIEventListener.VoidDelegate(this.OnDownMonster);
            UIEventListener.Get(this.gameObject).onUp = new UIEventListener.VoidDelegate(this.OnUpMonster);
        }

        public void tick()
        {
        }

        private void initBitmapLabel()
        {
        }

        /// <summary>
        /// Enables the Mask component and activates the overlay image together. Each reference is
        /// null-checked, so cards whose prefab lacks either one still work.
        /// </summary>
        private void SetHeroImageMask(bool value)
        {
            if (this.heroImageMaskScript)
            {
                this.heroImageMaskScript.enabled = value;
            }
            if (this.heroImageMask)
            {
                this.heroImageMask.gameObject.SetActive(value);
            }
        }

        /// <summary>
        /// Prepares a card, possibly reused, for a hero at a slot. It loads art, resets state left
        /// by an earlier hero, binds the hero to this UI, and schedules work that needs the layout
        /// settled: the resting position after 3 s, the hp bar move after 2 frames, and the label
        /// move after 15 frames. battleType only decides whether the world boss attack bonus panel
        /// is evaluated.
        /// </summary>
        public void init(int position, BattleHeroData hero, int battleType = BattleLogic.BattleType.STAGE_LEVEL)
        {

            this.BeforeInit();
            // Replaces the Mask found by SetMonoSkin with the one on heroImage itself.
            this.heroImageMaskScript = this.heroImage.GetComponent<Mask>();
            // The sprite name takes the relation after a literal 0; relation 3 gives
            // "Ui_common_avatarBg_03".
            this.bg1.sprite = ReplaceAssetManager.LoadSprite(IconType.uitexture, string.Format("Ui_common_avatarBg_0{0}", hero.confHero.relation));
            if (HotSingleton<BattleManager>.Instance.battleInfo.levelId == 101 || HotSingleton<BattleManager>.Instance.battleInfo.levelId == 102 || HotSingleton<BattleManager>.Instance.battleInfo.levelId == 103)
            {
                this.heroImage.sprite = ReplaceAssetManager.LoadSprite(IconType.heroicon, hero.confHero.icon);
                this._needUnload.AddUnloadSprite(IconType.heroicon);
            }
            else
            {
                this.heroImage.sprite = ReplaceAssetManager.LoadSprite(IconType.heroicon, hero.confHero.icon);
                this._needUnload.AddUnloadSprite(IconType.heroicon);
            }
            // Recording these types makes DestroyResource release the avatar background along with
            // the icon.
            this._needUnload.AddUnloadSprite(IconType.uitexture);
            this.position = position;
            this.hero = hero;
            // Hidden by default; only ShowWorldBossBuffInfo can show it again.
            this.RectBuffInfo.SetActive(false);
            if (battleType == BattleLogic.BattleType.WORLDBOSS_BATTLE)
            {
                this.ShowWorldBossBuffInfo();
            }
            this.SetHeroFrame();
            this.hpUI.currentState = "hero";
            // A label still reading "0" comes from a previous hero's death, since setDead and
            // DeadGhost write "0"; the shader and HpUI colours are restored before new values are
            // drawn.
            if (this.hpLabel.text == "0")
            {
                this.ReviveColor();
            }
            this.hpUI.init(this.hero.getHp(), this.hero.getHp(), this.hero.getPower(), this.hero.getMaxPower(), hero.ManaStack, false, true);
            this.hpLabel.text = this.hero.getHp().ToString();
            hero.setUI(this);
            // Children are cleared now and again 15 frames later, so anything added in between is
            // also removed.
            UnityUtil.ClearChildren(this.buffGroup.transform, null);
            UnityUtil.ClearChildren(this.MinionGroup.transform, null);
            this.initBitmapLabel();
            this.fullPowerCardPos = Vector3.zero;
            this.OldTransformPos = Vector3.zero;
            // The `if (this)` goes through the implicit bool operator, so the callback does
            // nothing once the MonoSkin has been destroyed.
            TimeUtil.SetTimeOut(3f, delegate
            {
                if (this)
                {
                    this.oldY = this.transform.position.y;
                    this.OldTransformPos = new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z);
                }
            }, 0);
            this.battleScene = (ScreenManager.GetScreen(ScreenID.Battle) as ScreenBattle);
            // After two frames the hp bar leaves the card for the screen's shared hp group;
            // DestroyResource puts it back under the card.
            UnityUtil.DelayFrameCall(2, this.monoSkin, delegate
            {
                this.hpUI.transform.SetParent(this.battleScene.herpHpGroup);
            }, null);
            UnityUtil.DelayFrameCall(15, this.monoSkin, delegate
            {
                this.hpLabel.transform.SetParent(this.battleScene.hurtTextGroup);
                UnityUtil.ClearChildren(this.buffGroup.transform, null);
                UnityUtil.ClearChildren(this.MinionGroup.transform, null);
            }, null);
            if (hero.confHero.sn == GuideId.Guide_Hero0)
            {
                GuideManager.Instance.Add(20007, this.gameObject.GetComponent<RectTransform>(), null);
            }
            // Resets the flash overlay, the ghost alpha and the raised sorting layer that a
            // previous use of the card may have left on.
            this.SetHeroImageMask(false);
            this.GhostToNormal();
            this.ChangeLayer(false);
            // fullPowerCardPos was set to zero just above, so reaching this test with z equal to
            // 10 means SaveOtherOldPos already ran for this card.
            if (this.fullPowerCardPos.z == 10f)
            {
                this.hpLabel.transform.localScale = Vector3.one;
                this.hpUI.transform.localScale = new Vector3(1.08f, 1.1f, 1f);
                this.RefreshOtherPos(this);
            }
            else
            {
                this.SaveOtherOldPos();
            }
            // The colour-blind marker needs both settings on; relation 2 loads "2_4_sm".
            if (PlayerModel.Instance.ColorBlindnessSetting && ApplicationModel.Instance.ColorBlindnessClose)
            {
                this.Image_ColorBlindness.gameObject.SetActive(true);
                this.Image_ColorBlindness.sprite = ReplaceAssetManager.LoadSprite(IconType.colorblindicon, string.Format("{0}_4_sm", hero.confHero.relation));
            }
            else
            {
                this.Image_ColorBlindness.gameObject.SetActive(false);
            }
            // The family icon starts hidden; RefreshRealmIcon may show the same image again with a
            // realm icon.
            this.FamilyIconImage.gameObject.SetActive(false);
            this.FamilyIconText.gameObject.SetActive(false);
            this.RefreshRealmIcon();
        }

        /// <summary>
        /// Snapshots the local positions of the hp bar and label and a world point 0.13 above the
        /// card with z 10; a card at (1.2, -0.5) stores (1.2, -0.37, 10).
        /// </summary>
        public void SaveOtherOldPos()
        {
            this.hpUIPos = this.hpUI.transform.localPosition;
            this.hpLabelPos = this.hpLabel.transform.localPosition;
            this.fullPowerCardPos = new Vector3(this.transform.position.x, this.transform.position.y + 0.13f, 10f);
        }

        /// <summary>
        /// Tints the frame with the relation's HTML colour, then shows an evolve overlay frame only
        /// when the hero's grade is above zero. The overlay is looked up by relation, star and
        /// grade.
        /// </summary>
        private void SetHeroFrame()
        {
            ColorUtility.TryParseHtmlString(ConfRelation.Get(this.hero.confHero.relation).cardFrameColor, out var color);
            this.bgKuang.color = color;
            int grade = this.hero.DheroData.getGrade();
            if (grade <= 0)
            {
                this.bgKuang2.gameObject.SetActive(false);
                return;
            }
            this.bgKuang2.gameObject.SetActive(true);
            ConfHeroEvolve confHeroEvolve = CommonUtil.GetConfHeroEvolve(this.hero.confHero.relation, this.hero.confHero.star, grade);
            this.bgKuang2.sprite = ReplaceAssetManager.LoadSprite(IconType.Framesuperposition, confHeroEvolve.frameImage);
        }

        /// <summary>
        /// Copies another card's saved hp bar, label and effect positions onto this card, then
        /// redraws family icon, hp and mana. The effect position is applied 4 frames later, and
        /// only if the effect still exists then.
        /// </summary>
        public void RefreshOtherPos(IBattleUnit item)
        {
            BattleHero enemyItem = item as BattleHero;
            this.hpUI.transform.localPosition = enemyItem.hpUIPos;
            this.hpLabel.transform.localPosition = enemyItem.hpLabelPos;
            UnityUtil.SetFrameOut(4, delegate
            {
    
                if (this.fullPowerCard)
                {
                    this.fullPowerCard.transform.position = enemyItem.fullPowerCardPos;
                }
            }, 0);
            this.hero.ClearOldImagePoint();
            this.RefreshFamilyIcon();
            this.RefreshHp(0, false);
            this.RefreshMana();
        }

        public void RefreshMana()
        {
            this.hpUI.RefreshPowerMana(this.hero.getPower(), this.hero.getMaxPower(), this.hero);
        }

        /// <summary>
        /// The hero data is updated first so that RefreshMana reads the new maximum.
        /// </summary>
        public void RefreshManaMax(int maxPower)
        {
            this.hero.RefreshMaxPower(maxPower);
            this.RefreshMana();
        }

        public void RefreshMaxPowerState()
        {
            if (this.hero.getPower() >= this.hero.getMaxPower())
            {
                this.fullPower();
            }
        }

        /// <summary>
        /// Shows the family icon when at least two heroes of this family are in the battle, or when
        /// the family id is one of four listed values. A missing ConfFamily row leaves the icon
        /// unchanged. Family 14 also shows a percentage text that starts at "0%" and is later set
        /// by SetFamilyIconText.
        /// </summary>
        public void RefreshFamilyIcon()
        {
            if (HotSingleton<BattleManager>.Instance.battleInfo.CheckHeroFamilyNum(this.hero.confHero.family) >= 2 || this.hero.confHero.family == 12 || this.hero.confHero.family == 13 || this.hero.confHero.family == 14 || this.hero.confHero.family == 15)
            {
                ConfFamily confFamily = ConfFamily.Get(this.hero.confHero.family);
                if (confFamily == null)
                {
                    return;
                }
                this.FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Groupicon, confFamily.icon);
                this.FamilyIconImage.gameObject.SetActive(true);
                if (this.hero.confHero.family == 14)
                {
                    this.FamilyIconText.text = "0%";
                    this.FamilyIconText.gameObject.SetActive(true);
                }
                this._needUnload.AddUnloadSprite(IconType.Groupicon);
            }
        }

        /// <summary>
        /// Uses the same image as the family icon, so whichever of the two refresh methods runs
        /// last decides what is shown; RealMId of zero or less leaves it alone.
        /// </summary>
        public void RefreshRealmIcon()
        {
            if (this.hero.RealMId <= 0)
            {
                return;
            }
            ConfRealm confRealm = ConfRealm.Get(this.hero.RealMId);
            this.FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Groupicon, confRealm.icon);
            this.FamilyIconImage.gameObject.SetActive(true);
            this._needUnload.AddUnloadSprite(IconType.Groupicon);
        }

        public void setEmpty()
        {
            this.gameObject.SetActive(false);
        }

        private void Start()
        {
            this.rectTransform = this.gameObject.GetComponent<RectTransform>();
            UIEventListener.Get(this.gameObject).onDown = new UIEventListener.VoidDelegate(this.OnDownMonster);
            UIEventListener.Get(this.gameObject).onUp = new UIEventListener.VoidDelegate(this.OnUpMonster);
        }

        /// <summary>
        /// Subscribed by AfterSetMonoSkin. While a full-power effect exists, every 10th frame it
        /// removes the effect if the hero's power has fallen below its maximum. This catches a
        /// clearPower call made while the hero data was still full.
        /// </summary>
        private void OnUpdate()
        {
            if (this.fullPowerCard)
            {
                this.frameCount++;
                if (this.frameCount % 10 == 0)
                {
                    this.frameCount = 0;
                    if (this.hero.getPower() < this.hero.getMaxPower())
                    {
                        this.clearPowerFullEffect();
                    }
                }
            }
        }

        /// <summary>
        /// True once at least 0.35 s of unscaled time has passed since the press, so battle speed
        /// changes do not affect it. A press at 5.0 and a release at 5.2 give 0.2, which is false,
        /// so the release counts as a tap.
        /// </summary>
        private bool isClickCD()
        {
            return Time.unscaledTime - this.downTime >= 0.35f;
        }

        /// <summary>
        /// Enlarging the card to 1.05 gives press feedback; OnUpMonster restores scale one.
        /// </summary>
        private void OnDownMonster(GameObject obj)
        {
            this.downTime = Time.unscaledTime;
            this.isDown = true;
            this.gameObject.transform.localScale = new Vector3(1.05f, 1.05f, 1f);
        }

        /// <summary>
        /// Closes an open tip first. A hold that passed the 0.35 s threshold returns before
        /// onClick, so a long press never also triggers the skill.
        /// </summary>
        private void OnUpMonster(GameObject obj)
        {
            this.gameObject.transform.localScale = Vector3.one;
            if (this.isShowTip)
            {
                if (this.battleScene != null)
                {
                    this.battleScene.onShowHeroTip(null);
                }
                this.isShowTip = false;
            }
            this.isDown = false;
            if (this.isClickCD())
            {
                return;
            }
            this.onClick();
        }

        /// <summary>
        /// Subscribed by BeforeInit. While the card is held it opens the hero tip once the hold
        /// passes the threshold, unless a guide is running. After release it closes a tip that is
        /// still flagged as open.
        /// </summary>
        private void Update()
        {
            if (this.isDown)
            {
                if (!this.isShowTip && this.isClickCD() && !GuideManager.Instance.IsGuide)
                {
                    this.isShowTip = true;
                    if (this.battleScene != null)
                    {
                        this.battleScene.onShowHeroTip(this.hero);
                    }
                }
                return;
            }
            if (this.isShowTip)
            {
                if (this.battleScene != null)
                {
                    this.battleScene.onShowHeroTip(null);
                }
                this.isShowTip = false;
            }
        }

        /// <summary>
        /// Raising adds or reuses a Canvas with sorting order 20 so the card draws above its
        /// siblings, and restarts a 6 s timer that removes it again. Lowering removes the Canvas
        /// now and cancels that timer. skillAttackMovie raises the card for its jump and lowers it
        /// after landing.
        /// </summary>
        public void ChangeLayer(bool isChange)
        {
            if (isChange)
            {
                Canvas canvas = UnityUtil.TouchComponent<Canvas>(this.gameObject);
                canvas.overrideSorting = true;
                canvas.sortingOrder = 20;
                if (this.chageLayerC != null)
                {
                    UnityUtil.StopCoroution(this.chageLayerC);
                }
                this.chageLayerC = UnityUtil.SetTimeOut(6f, delegate
                {
                    if (this.gameObject != null)
                    {
                        UnityUtil.RemoveComponent<Canvas>(this.gameObject);
                    }
                    this.chageLayerC = null;
                }, 0);
                return;
            }
            UnityUtil.RemoveComponent<Canvas>(this.gameObject);
            if (this.chageLayerC != null)
            {
                UnityUtil.StopCoroution(this.chageLayerC);
                this.chageLayerC = null;
            }
        }

        /// <summary>
        /// The effect is only removed if the hero is no longer full or is dead; the raised Canvas
        /// is dropped in every case.
        /// </summary>
        public void RefreshPowerView()
        {
            this.clearPowerFullEffect();
            if (this.gameObject != null)
            {
                UnityUtil.RemoveComponent<Canvas>(this.gameObject);
            }
        }

        /// <summary>
        /// Ignores taps during auto battle, while the board is locked, while something is moving,
        /// or when input is refused. With an item selected, only items whose skill has friendly
        /// targets react: the item fires on this hero if its selection marker is active, and the
        /// tap is cleared either way. Without an item, the tap triggers the hero's own skill.
        /// </summary>
        private void onClick()
        {
            if (Match3Manager.isAutoBattle)
            {
                return;
            }
            if (Match3Manager.isLocked)
            {
                return;
            }
            if (HotSingleton<SysModel>.Instance.isMoving)
            {
                return;
            }
            if (!BattleRenderBridge.CheckCanAddInput())
            {
                return;
            }
            BattleManager instance = HotSingleton<BattleManager>.Instance;
            BattleModel battleInfo = instance.battleInfo;
            if (battleInfo.itemChoose)
            {
                ConfItem confItem = ConfItem.Get(battleInfo.itemChoose.sn);
                ConfSkill confSkill = ConfSkill.Get(confItem.skill);
                if (confSkill.targetFriend != null && confSkill.targetFriend.Length != 0)
                {
                    if (this.waitingChoose())
                    {
                        battleInfo.itemTarget = this.hero;
                        instance.itemSkillAttack(battleInfo.itemChoose);
                    }
                    HotSingleton<BattleManager>.Instance.battleInfo.clearTap();
                }
            }
            else
            {
                HotSingleton<BattleManager>.Instance.HeroSkillAttack(this.hero);
            }
            if (Singleton<GuideManager>.Instance.Id == 20007 || Singleton<GuideManager>.Instance.Id == 1030002)
            {
                Singleton<GuideManager>.Instance.Next();
            }
        }

        /// <summary>
        /// Splits realDamage into a part absorbed by the HpUI shield and a remainder. For example,
        /// 120 against a 50 shield gives 50 absorbed and 70 left, and 30 against 50 gives 30
        /// absorbed and 0 left. The bar and label are then redrawn from hero data, the callback
        /// runs, and a number appears only when damage is positive.
        /// </summary>
        public void showDamageUI(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, string textFont = "")
        {
            int shieldAbsorbed = 0;
            if (realDamage >= hpUI.getShieldHp())
            {
                shieldAbsorbed = (int)hpUI.getShieldHp();
            }
            else
            {
                shieldAbsorbed = realDamage;
            }
            realDamage -= shieldAbsorbed;
            this.reduceHp(realDamage, shieldAbsorbed);
            EventHelper.Instance.Do(callBack);
            if (damage > 0)
            {
                DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
                freeDamageUIItem.transform.SetParent(MatchEffectManager.screenBattle.hurtTextGroup);
                if (!string.IsNullOrEmpty(buffImage) && isBuff)
                {
                    // Buff numbers are placed 0.1 right of the card and 0.5 above oldY, so they do
                    // not take part in stacking.
                    freeDamageUIItem.transform.position = new Vector3(this.transform.position.x + 0.1f, this.oldY + 0.5f, this.transform.position.z);
                }
                else
                {
                    // Hits at 0.0, 0.1 and 0.2 s get posIndex 0, 1 and 2, giving offsets 0, 0.2
                    // and 0.4; a hit 0.25 s or more after the last one starts again at 0.
                    if (Time.unscaledTime - this.textShowTime < 0.25)
                    {
                        this.posIndex++;
                    }
                    else
                    {
                        this.posIndex = 0;
                    }
                    this.textShowTime = Time.unscaledTime;
                    if (this.transform != null)
                    {
                        TextPos.x = this.transform.position.x;
                        TextPos.y = this.transform.position.y + this.posIndex * 0.2f;
                        TextPos.z = this.transform.position.z;
                    }
                  
                    freeDamageUIItem.transform.position = TextPos;
                }
                freeDamageUIItem.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                freeDamageUIItem.show(damage.ToString(), string.IsNullOrEmpty(textFont) ? DamageUI.strengthSkin : textFont, null, buffImage);
                // Moved first among the hurt text group's children, so later siblings draw over
                // it.
                freeDamageUIItem.rectTransform.SetAsFirstSibling();
            }
        }

        /// <summary>
        /// delayTime is in milliseconds, so 250 waits 0.25 s; the text font is always left empty,
        /// which selects strengthSkin.
        /// </summary>
        public void showDamageUIWithDelayTime(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, int delayTime = 0)
        {
            UnityUtil.DelayTimeCall((float)delayTime / 1000f, this.monoSkin, delegate
            {
                this.showDamageUI(realDamage, damage, callBack, buffImage, isBuff, "");
            }, null);
        }

        /// <summary>
        /// Non-repeat miss texts are registered in hurtTextContent and skipped while the same text
        /// is still on screen. The completion callback removes the first matching entry, so the
        /// same miss can show again after the previous one ends. Texts with other skins are not
        /// registered.
        /// </summary>
        public void showHurtText(string damageText, string damageSkin, bool repeat = false, Action callbackComplete = null)
        {
            if (!repeat && damageSkin == DamageUI.missSkin)
            {
                for (int i = 0; i < this.hurtTextContent.Count; i++)
                {
                    if (this.hurtTextContent[i] == damageText)
                    {
                        return;
                    }
                }
                this.hurtTextContent.Add(damageText);
            }
            DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
            freeDamageUIItem.transform.SetParent(MatchEffectManager.screenBattle.hurtTextGroup);
            // This position is replaced a few lines down by the stacked TextPos.
            freeDamageUIItem.transform.position = this.transform.position;
            if (Time.unscaledTime - this.textShowTime < 0.25)
            {
                this.posIndex++;
            }
            else
            {
                this.posIndex = 0;
            }
            this.textShowTime = Time.unscaledTime;
         
            TextPos.x = this.transform.position.x;
            TextPos.y = this.transform.position.y + this.posIndex * 0.2f;
            TextPos.z = this.transform.position.z;
            freeDamageUIItem.transform.position = TextPos;
            freeDamageUIItem.rectTransform.localScale = new Vector3(1f, 1f, 1f);
            freeDamageUIItem.show(damageText, damageSkin, delegate
            {
                int textIndex = -1;
                for (int j = 0; j < this.hurtTextContent.Count; j++)
                {
                    if (this.hurtTextContent[j] == damageText)
                    {
                        textIndex = j;
                        break;
                    }
                }
                if (textIndex != -1)
                {
                    this.hurtTextContent.RemoveAt(textIndex);
                }
            }, "");
            freeDamageUIItem.rectTransform.SetAsFirstSibling();
        }

        public void SetHpUIColor(Color color, bool isReset)
        {
            this.hpUI.SetHpImageColor(color, isReset);
        }

        /// <summary>
        /// hurtTime is passed to hurtEffect in milliseconds; the callBack argument here is not
        /// forwarded, and showDamageUI gets null.
        /// </summary>
        public void buffHurt(int realDamage, int damage, Action callBack = null, string buffImage = "", float hurtTime = 0f, bool isbuff = true)
        {
            this.showDamageUI(realDamage, damage, null, buffImage, isbuff, "");
            this.hurtEffect(hurtTime);
        }

        /// <summary>
        /// Schedules one red flash per hit, each delayed by hurtInterval[i] milliseconds (zero runs
        /// it now), and separately applies damage after damageTime milliseconds. hurtInterval must
        /// have at least hurtAmount entries, and so must cutTime when it is not empty. A damage of
        /// -1 only runs the callback; 0 or more also redraws hp and shows a number when positive.
        /// </summary>
        public void skillHurt(ConfImpact confImpact, int hurtAmount, int[] hurtInterval, int damageTime, int damage, int realDamage, Action callBack = null, Action effctCallBack = null, string damageIcon = "", string textFont = "")
        {
            // hitTime is one variable declared outside the loop, so a delayed flash reads the
            // value it holds when the timer fires, not the value from its own iteration.
            float hitTime = 0f;
            for (int i = 0; i < hurtAmount; i++)
            {
                if (confImpact.cutTime.Length != 0)
                {
                    hitTime = (float)confImpact.cutTime[i];
                }
                int hurtDelay = hurtInterval[i];
                if (hurtDelay == 0)
                {
                    this.hurtEffect(hitTime);
                }
                else
                {
                    TimeUtil.SetTimeOut((float)hurtDelay / 1000f, delegate
                    {
                        this.hurtEffect(hitTime);
                    }, 0);
                }
            }
            TimeUtil.SetTimeOut((float)damageTime / 1000f, delegate
            {
                if (damage > -1)
                {
                    this.showDamageUI(realDamage, damage, callBack, damageIcon, false, textFont);
                }
                else
                {
                    EventHelper.Instance.Do(callBack);
                }
                // With no hits scheduled, a single flash still plays at damage time, using the
                // first cutTime entry when there is one.
                if (hurtAmount == 0)
                {
                    if (confImpact.cutTime.Length != 0)
                    {
                        hitTime = (float)confImpact.cutTime[0];
                    }
    
                    this.hurtEffect(hitTime);
                }
            }, 0);
        }

        /// <summary>
        /// After delay milliseconds it redraws the bar for the recover and blue skins and shows the
        /// value as a floating number in lableType's style. The callback runs after the number is
        /// spawned, unlike showDamageUI, which runs it before. The timer returns early if transform
        /// is gone.
        /// </summary>
        public void skillRecover(int value, float delay, Action callBack = null, string buffImage = "", float hitTime = 0f, string lableType = "huixue_fnt", bool isBuff = true)
        {
            TimeUtil.SetTimeOut(delay / 1000f, delegate
            {
                if (this.transform == null)
                {
                    return;
                }
                if (lableType.Equals(DamageUI.recoverSkin))
                {
                    // addHp ignores its arguments and redraws from hero data, so the value passed
                    // only matters for the number shown.
                    this.addHp(0, 0);
                }
                else if (lableType.Equals(DamageUI.BlueSkin))
                {
                    this.addHp(0, value);
                }
                DamageUI freeDamageUIItem = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
                freeDamageUIItem.transform.SetParent(MatchEffectManager.screenBattle.hurtTextGroup);
                if (!string.IsNullOrEmpty(buffImage) && isBuff)
                {
                    // Buff recover numbers sit 0.2 above oldY, lower than the 0.5 used for buff
                    // damage.
                    freeDamageUIItem.transform.position = new Vector3(this.transform.position.x + 0.1f, this.oldY + 0.2f, this.transform.position.z);
                }
                else
                {
                    if (Time.unscaledTime - this.textShowTime < 0.25)
                    {
                        this.posIndex++;
                    }
                    else
                    {
                        this.posIndex = 0;
                    }
                    this.textShowTime = Time.unscaledTime;
                
                    TextPos.x = this.transform.position.x;
                    TextPos.y = this.transform.position.y + this.posIndex * 0.2f;
                    TextPos.z = this.transform.position.z;
                    freeDamageUIItem.transform.position = TextPos;
                }
                freeDamageUIItem.rectTransform.localScale = new Vector3(1f, 1f, 1f);
                freeDamageUIItem.show(value.ToString(), lableType, null, buffImage);
                freeDamageUIItem.rectTransform.SetAsFirstSibling();
                EventHelper.Instance.Do(callBack);
            }, 0);
        }

        /// <summary>
        /// A red flash in three steps. After 3 frames the overlay fades from transparent to opaque
        /// over 0.15 s. It then holds for hitTime milliseconds plus 6 frames and fades out over
        /// 0.32 s, and the mask is turned off when the fade-out completes. A hitTime of 200 holds
        /// 0.2 s; zero or less becomes 0.1, which holds only 0.0001 s. Each stage stops if the
        /// MonoSkin has been destroyed.
        /// </summary>
        private void hurtEffect(float hitTime)
        {
            if (this.tw != null)
            {
                // Kill(false) stops the previous flash where it is without jumping to its end, so
                // its completion does not run and turn the mask off.
                this.tw.Kill(false);
            }
            this.SetHeroImageMask(true);
            UnityUtil.DelayFrameCall(3, this.monoSkin, delegate
            {
                if (!this)
                {
                    return;
                }
                this.heroImageMask.color = new Color32(131, 0, 0, 0);
                this.tw = this.heroImageMask.DOColor(new Color32(131, 0, 0, byte.MaxValue), 0.15f);
                this.tw.Play<Tweener>();
                if (hitTime <= 0f)
                {
                    hitTime = 0.1f;
                }
                UnityUtil.DelayTimeCall(hitTime / 1000f, this.monoSkin, delegate
                {
                    if (!this)
                    {
                        return;
                    }
    
                    UnityUtil.DelayFrameCall(6, this.monoSkin, delegate
                    {
                        if (!this)
                        {
                            return;
                        }
                        this.heroImageMask.transform.DOKill(false);
                        this.tw = this.heroImageMask.DOColor(new Color(this.heroImageMask.color.r, this.heroImageMask.color.g, this.heroImageMask.color.b, 0f), 0.32f);
                        this.tw.SetEase(Ease.Linear);
                        this.tw.OnComplete(delegate
                        {
                            this.SetHeroImageMask(false);
                        });
                        this.tw.Play<Tweener>();
                    });
                }, null);
            }, null);
        }

        /// <summary>
        /// White version of hurtEffect with a 0.16 s fade-out. A running tween is completed rather
        /// than cut, so its own end state is reached first. These stages do not check whether the
        /// card still exists.
        /// </summary>
        private void RecoverEffect(float hitTime)
        {
            if (this.tw != null && this.tw.IsPlaying())
            {
                this.tw.Kill(true);
            }
            this.SetHeroImageMask(true);
            UnityUtil.DelayFrameCall(3, this.monoSkin, delegate
            {
                this.heroImageMask.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
                this.tw = this.heroImageMask.DOColor(new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue), 0.15f);
                this.tw.Play<Tweener>();
                if (hitTime <= 0f)
                {
                    hitTime = 0.1f;
                }
                UnityUtil.DelayTimeCall(hitTime / 1000f, this.monoSkin, delegate
                {
                    UnityUtil.DelayFrameCall(6, this.monoSkin, delegate
                    {
                        this.heroImageMask.transform.DOKill(false);
                        this.tw = this.heroImageMask.DOColor(new Color(this.heroImageMask.color.r, this.heroImageMask.color.g, this.heroImageMask.color.b, 0f), 0.16f);
                        this.tw.SetEase(Ease.Linear);
                        this.tw.OnComplete(delegate
                        {
                            this.SetHeroImageMask(false);
                        });
                        this.tw.Play<Tweener>();
                    });
                }, null);
            }, null);
        }

        /// <summary>
        /// Unlike RecoverEffect, which raises a non-positive hitTime to 0.1, this skips the flash
        /// entirely.
        /// </summary>
        public void ShowWhiteColor(float hitTime)
        {
            if (hitTime <= 0f)
            {
                return;
            }
            this.RecoverEffect(hitTime);
        }

        /// <summary>
        /// A one-frame white pulse used when a skill fires: the overlay fades in for one frame,
        /// then fades out over 0.16 s from whatever colour it reached.
        /// </summary>
        private void SkillEffect()
        {
            this.SetHeroImageMask(true);
            this.heroImageMask.DOKill(false);
            this.heroImageMask.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
            this.tw = this.heroImageMask.DOColor(new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue), 0.15f);
            this.tw.Play<Tweener>();
            UnityUtil.DelayFrameCall(1, this.monoSkin, delegate
            {
                this.heroImageMask.transform.DOKill(false);
                this.tw = this.heroImageMask.DOColor(new Color(this.heroImageMask.color.r, this.heroImageMask.color.g, this.heroImageMask.color.b, 0f), 0.16f);
                this.tw.SetEase(Ease.Linear);
                this.tw.OnComplete(delegate
                {
                    this.SetHeroImageMask(false);
                });
                this.tw.Play<Tweener>();
            });
        }

        /// <summary>
        /// Plays the caster side of a skill. The charge effect starts now, and the white pulse and
        /// skillEndCallBack run after bulletTime milliseconds. If cardJump is positive, the card
        /// jumps after cardJump milliseconds. clearPower runs at once, at call time, not after the
        /// animation.
        /// </summary>
        public void skillAttackMovie(Action skillEndCallBack)
        {
            ConfSkill skill = ConfSkill.Get(this.hero.GetSkillId());
            if (this.bulletImpact == null)
            {
                this.bulletImpact = HotBattleUtils.GetBulletImpact(skill.impactEnemy);
                if (this.bulletImpact != null)
                {
                    this.bullet = HotConfBullet.Get(this.bulletImpact.bulletID[0]);
                }
            }
            // A configured gather effect replaces the default charge effect, which is placed at
            // the card with z 10.
            if (skill.gatherEffectCard > 0)
            {
                MatchEffectManager.showSKillEffect(this.hero, skill.gatherEffectCard, 0, null, null);
            }
            else
            {
                MatchEffectManager.HeroSkillJuqiEff(new Vector3(this.transform.position.x, this.transform.position.y, 10f), this.hero.getRelation(), delegate
                {
                });
            }
            UnityUtil.DelayTimeCall((float)skill.bulletTime * 0.001f, this.monoSkin, delegate
            {
                this.SkillEffect();
                if (skillEndCallBack != null)
                {
                    skillEndCallBack();
                }
            }, null);
            if (skill.cardJump > 0)
            {
                TimeUtil.SetTimeOut((float)skill.cardJump * 0.001f, delegate
                {
                    // DOKill(true) completes any earlier bounce first. The hp bar dips 10 units
                    // over 0.07 s and comes back over 0.15 s.
                    this.hpUI.GetRectTransform().DOKill(true);
                    Tweener tweenerCore = this.hpUI.GetRectTransform().DOAnchorPos(new Vector2(this.hpUI.GetRectTransform().anchoredPosition.x, this.hpUI.GetRectTransform().anchoredPosition.y - 10f), 0.07f, false);
                    tweenerCore.SetEase(Ease.Linear);
                    RectTransform tempHpUIRect = this.hpUI.GetRectTransform();
                    // The captured rect is checked when the tween completes, so a destroyed bar is
                    // not tweened.
                    tweenerCore.OnComplete(delegate
                    {
                        if (!tempHpUIRect)
                        {
                            return;
                        }
                        Tweener tweenerCore3 = tempHpUIRect.DOAnchorPos(new Vector2(tempHpUIRect.anchoredPosition.x, tempHpUIRect.anchoredPosition.y + 10f), 0.15f, false);
                        tweenerCore3.SetEase(Ease.Linear);
                        tweenerCore3.Play<Tweener>();
                    });
                    tweenerCore.Play<Tweener>();
                    this.hpLabel.DOKill(true);
                    Tweener tweenerCore2 = this.hpLabel.rectTransform.DOAnchorPos(new Vector2(this.hpLabel.rectTransform.anchoredPosition.x, this.hpLabel.rectTransform.anchoredPosition.y - 10f), 0.07f, false);
                    tweenerCore2.SetEase(Ease.Linear);
                    RectTransform tempHpLabelRect = this.hpLabel.rectTransform;
                    tweenerCore2.OnComplete(delegate
                    {
                        if (!tempHpLabelRect)
                        {
                            return;
                        }
                        Tweener tweenerCore3 = tempHpLabelRect.DOAnchorPos(new Vector2(tempHpLabelRect.anchoredPosition.x, tempHpLabelRect.anchoredPosition.y + 10f), 0.15f, false);
                        tweenerCore3.SetEase(Ease.Linear);
                        tweenerCore3.Play<Tweener>();
                    });
                    tweenerCore2.Play<Tweener>();
                    // The card rises 40 units over 0.1 s while scaling to 1.1, then drops 40 over
                    // 0.1 s while scaling back to 1. isJumping stays true between the rise and the
                    // landing.
                    float jumpY = this.rectTransform.anchoredPosition.y + 40f;
                    this.rectTransform.DOKill(true);
                    // The card is raised above its siblings only for a missing bullet or one whose
                    // type is neither 2 nor 7. ChangeLayer's own 6 s timer removes the Canvas if
                    // the lowering below does not run.
                    if (this.bullet == null || (this.bullet.type != 2 && this.bullet.type != 7))
                    {
                        UnityUtil.DelayTimeCall(0.05f, this.monoSkin, delegate
                        {
                            this.ChangeLayer(true);
                        }, null);
                    }
                    this.tw = this.rectTransform.DOAnchorPos(new Vector2(this.rectTransform.anchoredPosition.x, jumpY), 0.1f, false);
                    this.tw.SetEase(Ease.Linear);
                    this.tw.Play<Tweener>();
                    this.isJumping = true;
                    this.tw.OnComplete(delegate
                    {
                        if (!this.rectTransform)
                        {
                            this.isJumping = false;
                            return;
                        }
                        DG.Tweening.Tweener tweener = this.rectTransform.DOAnchorPos(new Vector2(this.rectTransform.anchoredPosition.x, this.rectTransform.anchoredPosition.y - 40f), 0.1f, false);
                        tweener.SetEase(Ease.Linear);
                        tweener.Play<DG.Tweening.Tweener>();
                        tweener.OnComplete(delegate
                        {
                            this.isJumping = false;
                            // A full-power effect that appeared mid-jump is placed over the card
                            // only now, after landing.
                            if (this.OnCardJumpComplete != null)
                            {
                                this.OnCardJumpComplete();
                                this.OnCardJumpComplete = null;
                            }
                        });
                        DG.Tweening.Tweener tweener2 = this.rectTransform.DOScale(new Vector3(1f, 1f, 1f), 0.1f);
                        tweener2.SetEase(Ease.Linear);
                        tweener2.Play<DG.Tweening.Tweener>();
                        // After landing, the card is lowered when the skill has a screen effect,
                        // or under the same bullet condition used for raising.
                        if (skill.screenEffect != 0)
                        {
                            UnityUtil.DelayTimeCall(0.05f, this.monoSkin, delegate
                            {
                                this.ChangeLayer(false);
                            }, null);
                        }
                        else if (this.bullet == null || (this.bullet.type != 2 && this.bullet.type != 7))
                        {
                            UnityUtil.DelayTimeCall(0.05f, this.monoSkin, delegate
                            {
                                this.ChangeLayer(false);
                            }, null);
                        }
                    });
                    Sequence sequence = DOTween.Sequence();
                    if (rectTransform != null)
                    {
                        var scale = rectTransform.DOScale(new Vector3(1.1f, 1.1f, 1f), 0.1f);
                        scale.SetEase(Ease.Linear);
                        sequence.Append(scale);
                    }
                    sequence.Play<Sequence>();
                }, 0);
            }
            this.clearPower();
        }

        /// <summary>
        /// cutCurHp is passed to Set2BHpRate; the maximum hp, current hp and shield are then
        /// redrawn from hero data.
        /// </summary>
        public void RefreshHp(int cutCurHp = 0, bool isForceRefreshHpUI = false)
        {
            this.hpUI.Set2BHpRate(this.hero, cutCurHp);
            this.hpUI.UpdateMaxHpValue(this.hero.getMaxHp());
            this.hpUI.setNewHp((float)this.hero.getHp(), this.hero.getShieldHp());
            this.hpLabel.text = this.hero.getHp().ToString();
        }

        public void RefreshMaxHp()
        {
            this.hpUI.Set2BHpRate(this.hero, 0);
            this.hpLabel.text = this.hero.getHp().ToString();
        }

        /// <summary>
        /// Redraws the bar and label from hero data; the arguments do not change what is written. A
        /// dead hero shows 0 and an empty shield.
        /// </summary>
        public void addHp(int hp, int addShieldHp)
        {
            if (this.hero.isDead())
            {
                this.hpUI.setNewHp(0f, 0);
                this.hpLabel.text = "0";
                return;
            }
            long curHp = this.hero.getHp();
            int shieldHp = this.hero.getShieldHp();
            this.hpUI.setNewHp((float)curHp, shieldHp);
            this.hpLabel.text = curHp.ToString();
        }

        /// <summary>
        /// Returns without redrawing when both amounts are zero or less, as after a fully dodged
        /// hit. A dead hero, or one whose talent snapshot succeeded, is shown at 0. Otherwise it
        /// redraws from hero data, with hp narrowed from long to int.
        /// </summary>
        public void reduceHp(int hp, int addShieldHp)
        {
            if (hp <= 0 && addShieldHp <= 0)
            {
                return;
            }
            if (this.hero.isDead() || (this.hero.TalentSnapshot != null && this.hero.TalentSnapshot.TalentSuccess))
            {
                this.hpUI.setNewHp(0f, 0);
                this.hpLabel.text = "0";
                return;
            }
            int curHp = (int)this.hero.getHp();
            int shieldHp = this.hero.getShieldHp();
            this.hpUI.setNewHp((float)curHp, shieldHp);
            this.hpLabel.text = curHp.ToString();
        }

        /// <summary>
        /// Reads the value the HpUI holds, not the hero data.
        /// </summary>
        public int getHp()
        {
            return (int)this.hpUI.getHp();
        }

        /// <summary>
        /// Does nothing if the card is destroyed or the hero has no hp. Otherwise it fills the
        /// displayed power to the maximum and, only if no effect exists yet, spawns the burst
        /// effect and plays a sound. If the card is mid-jump, the effect is moved over the card
        /// when it lands.
        /// </summary>
        public void fullPower()
        {
            if (!this)
            {
                return;
            }
            if (this.hero.getHp() <= 0L)
            {
                return;
            }
            this.setPower(this.hero.getMaxPower());
            if (this.fullPowerCard == null)
            {
                this.fullPowerCard = MatchEffectManager.showHeroenergyfullburst(this.transform.position);
                SoundManager.Instance.PlaySound(25);
                if (this.isJumping)
                {
                    this.OnCardJumpComplete = new DG.Tweening.TweenCallback(this.BattleHero_OnCardJumpComplete);
                }
            }
        }

        private void BattleHero_OnCardJumpComplete()
        {
            // Uses the same 0.13 upward offset as SaveOtherOldPos.
            this.fullPowerCard.transform.position = this.transform.position + 0.13f * Vector3.up;
        }

        /// <summary>
        /// Reports whether the effect exists, not the power numbers; OnUpdate can lag up to 10
        /// frames behind the data.
        /// </summary>
        public bool isFullPower()
        {
            return this.fullPowerCard != null;
        }

        /// <summary>
        /// Sets only the displayed power to 0. The effect survives while the hero data is still
        /// full and alive; OnUpdate removes it once the data drops.
        /// </summary>
        public void clearPower()
        {
            this.clearPowerFullEffect();
            this.setPower(0);
        }

        /// <summary>
        /// Keeps the effect while the hero is at maximum power with hp above 0. In every other case
        /// it returns the effect to the pool and forgets it.
        /// </summary>
        public void clearPowerFullEffect()
        {
            if (this.hero.getPower() >= this.hero.getMaxPower() && this.hero.getHp() > 0L)
            {
                return;
            }
            if (this.fullPowerCard)
            {
                PoolInstantiater.UnSpawn(true, this.fullPowerCard, null, false);
            }
            this.fullPowerCard = null;
        }

        /// <summary>
        /// Writes only the bar; the hero's power data is unchanged.
        /// </summary>
        public void setPower(int power)
        {
            if (this.hpUI && this.hpUI.gameObject)
            {
                this.hpUI.setPower(power, this.hero);
            }
        }

        /// <summary>
        /// Moves the displayed power down by power but not below the hero's current power when that
        /// is positive. With display 80 and hero power 60, reducing by 30 gives 50, which is raised
        /// to 60; reducing by 10 gives 70, which is kept. A hero at 0 is shown at 0 at once, and a
        /// full hero first syncs the display to its data.
        /// </summary>
        public void ReducePower(int power)
        {
            if (!this.hpUI || !this.hpUI.gameObject)
            {
                return;
            }
            if (this.hero.getPower() == 0)
            {
                this.hpUI.setPower(this.hero.getPower(), this.hero);
                return;
            }
            if (this.hero.isFullPower())
            {
                this.hpUI.setPower(this.hero.getPower(), this.hero);
            }
            this.reduceCurPower = (int)this.hpUI.GetPower() - power;
            if (this.reduceCurPower <= 0)
            {
                if (this.hero.getPower() > 0)
                {
                    this.reduceCurPower = this.hero.getPower();
                }
            }
            else if (this.reduceCurPower < this.hero.getPower())
            {
                this.reduceCurPower = this.hero.getPower();
            }
            this.hpUI.setPower(this.reduceCurPower, this.hero);
        }

        /// <summary>
        /// Moves the displayed power up by power, capped at the hero's current power. Reaching the
        /// maximum clamps to it and triggers fullPower. With display 40, hero power 60 and maximum
        /// 100, adding 30 gives 70, which is capped to 60.
        /// </summary>
        public void AddPower(int power)
        {
            if (!this.hpUI || !this.hpUI.gameObject)
            {
                return;
            }
            if (this.hero.getPower() == 0)
            {
                this.hpUI.setPower(this.hero.getPower(), this.hero);
                return;
            }
            this.addCurPower = (int)this.hpUI.GetPower() + power;
            if (this.addCurPower > this.hero.getPower())
            {
                this.addCurPower = this.hero.getPower();
            }
            if (this.addCurPower >= this.hero.getMaxPower())
            {
                this.addCurPower = this.hero.getMaxPower();
                this.fullPower();
            }
            this.hpUI.setPower(this.addCurPower, this.hero);
        }

        /// <summary>
        /// Plays the death effect at the card with z 10 and switches the card shader. The
        /// full-power effect is removed only if the hero data already shows hp at or below 0 or
        /// power below the maximum.
        /// </summary>
        public void setDead()
        {
            MatchEffectManager.HeroDeadSkill(new Vector3(this.transform.position.x, this.transform.position.y, 10f));
            ShaderManager.SetEffect(this.transform, ShaderType.vein);
            this.hpUI.setDead();
            this.clearPowerFullEffect();
            this.hpLabel.text = "0";
        }

        /// <summary>
        /// Restores the shader, bar and label and the full image alpha; a hero revived at maximum
        /// power gets its burst effect back.
        /// </summary>
        public void revive(int hp)
        {
            ShaderManager.SetEffect(this.transform, ShaderType.simple);
            this.hpUI.revive(hp, this.hero.getPower());
            this.hpLabel.text = hp.ToString();
            if (this.hero.getPower() == this.hero.getMaxPower())
            {
                this.fullPower();
            }
            this.heroImage.color = Color.white;
        }

        private void ReviveColor()
        {
            ShaderManager.SetEffect(this.transform, ShaderType.simple);
            this.hpUI.ReviveColor();
        }

        public bool waitingChoose()
        {
            return !(null == this.selectItemMovie) && this.selectItemMovie.activeSelf;
        }

        /// <summary>
        /// Creates the pooled marker at the card with z 10 on first use and reactivates it
        /// afterwards; clearItemChoose returns it to the pool.
        /// </summary>
        public void itemChoose()
        {
            if (null == this.selectItemMovie)
            {
                this.selectItemMovie = MatchEffectManager.selectTargetEffect_UseItem(new Vector3(this.transform.position.x, this.transform.position.y, 10f));
            }
            this.selectItemMovie.SetActive(true);
        }

        public void clearItemChoose()
        {
            if (this.selectItemMovie)
            {
                PoolInstantiater.UnSpawn(true, this.selectItemMovie, null, false);
                this.selectItemMovie = null;
            }
        }

        /// <summary>
        /// Adds no effect for a dead or zero-hp hero, or when one is already shown.
        /// </summary>
        public void AddTauntMovie()
        {
            if (this.hero.isDead() || this.hero.getHp() == 0L || this.TauntMovie != null)
            {
                return;
            }
            this.TauntMovie = MatchEffectManager.TauntTargetEffect(new Vector2(this.transform.position.x, this.transform.position.y));
        }

        public void RemoveTauntMovie()
        {
            if (this.TauntMovie)
            {
                PoolInstantiater.UnSpawn(true, this.TauntMovie, null, false);
                // After release, the effect is reparented under the pool manager so it no longer
                // follows this card.
                this.TauntMovie.transform.SetParent(PoolManager.SingleTon().transform);
                this.TauntMovie = null;
            }
        }

        public void ShowSilenceUI(bool isSilence, bool isRevive = false)
        {
            this.hpUI.PowerSilence(isSilence, isRevive);
        }

        public bool IsFullHp => this.hero.getHp() >= this.hero.getMaxHp();

        public void SetUseItemGuideTarget()
        {
            GuideManager.Instance.Add(1030002, this.gameObject.GetComponent<RectTransform>(), null);
        }

        public RectTransform GetMinionGroup()
        {
            return this.MinionGroup;
        }
		
        private void OnDisable()
        { 
        }

        private void OnDestroy()
        {

        }

        /// <summary>
        /// Undoes init for reuse or teardown. It unloads the recorded sprites, moves the hp bar and
        /// label back under the card, clears power, taunt and item marker, drops the raised Canvas,
        /// and forgets the cached bullet so the next skill resolves it again. Press state is also
        /// reset so a held press does not outlive the card.
        /// </summary>
        public void DestroyResource()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            this.hpUI.transform.SetParent(this.transform);
            this.hpLabel.transform.SetParent(this.transform);
            this.hero.clearPower();
            this.RemoveTauntMovie();
            this.clearItemChoose();
            this.ChangeLayer(false);
            this.bulletImpact = null;
            this.bullet = null;
            this.downTime = 0f;
            this.isShowTip = false;
            this.isDown = false;
        }

        /// <summary>
        /// Squashes the card horizontally to nothing over 0.1 s and back over 0.1 s; the captured
        /// transform is checked before the second half.
        /// </summary>
        public void DodgeDamage()
        {

            DG.Tweening.Tweener tweener = this.rectTransform.DOScaleX(0f, 0.1f);
            tweener.SetEase(Ease.Linear);
            Transform temprectTransform = this.rectTransform;
            tweener.OnComplete(delegate
            {
                if (!temprectTransform)
                {
                    return;
                }
                DG.Tweening.Tweener tweener2 = temprectTransform.DOScaleX(1f, 0.1f);
                tweener2.SetEase(Ease.Linear);
                tweener2.Play<DG.Tweening.Tweener>();
            });
            tweener.Play<DG.Tweening.Tweener>();
        }

        /// <summary>
        /// Dims the hero to 30% alpha and shows 0 hp; GhostToNormal restores full alpha and redraws
        /// hp from data.
        /// </summary>
        public void DeadGhost()
        {
            this.heroImage.color = new Color(1f, 1f, 1f, 0.3f);
            this.hpLabel.text = "0";
        }

        public void SkillGhost()
        {
            this.heroImage.color = new Color(1f, 1f, 1f, 0.3f);
        }

        public void GhostToNormal()
        {
            this.heroImage.color = Color.white;
            this.RefreshHp(0, false);
        }

        public void SetMinionGroup(bool bb)
        {
            this.MinionGroupLayout.enabled = bb;
        }

        /// <summary>
        /// Shows the attack bonus earned from how often this hero was used against the world boss.
        /// The last entry matching the hero id wins, because the search does not stop early. A
        /// count above the last table row's attackTimes uses that row's bonus; otherwise only a row
        /// with exactly that count applies. With no entry, or an empty list, the zero-use row is
        /// used. If the last row has attackTimes 5 and bonus 20, a count of 7 shows +20%.
        /// </summary>
        private void ShowWorldBossBuffInfo()
        {
            if (this.hero != null && HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo != null)
            {
                this.RectBuffInfo.SetActive(true);
                List<HotMsg.DHeroUseCount> heroUseCount = HotSingleton<WorldBossModel>.Instance.mSCWorldBossMainInfo.heroUseCount;
                if (heroUseCount.Count > 0)
                {
                    HotMsg.DHeroUseCount dHeroUseCount = null;
                    for (int i = 0; i < heroUseCount.Count; i++)
                    {
                        HotMsg.DHeroUseCount dHeroUseCount2 = heroUseCount[i];
                        if (dHeroUseCount2.heroId == this.hero.DheroData.Dhero.id)
                        {
                            dHeroUseCount = dHeroUseCount2;
                        }
                    }
                    if (dHeroUseCount != null)
                    {
                        int count = HotConfTimesBuff.array.Count;
                        if (dHeroUseCount.count > HotConfTimesBuff.array[count - 1].attackTimes)
                        {
                            this.ShowBuffByValue(HotConfTimesBuff.array[count - 1].attackBonus);
                        }
                        else
                        {
                            for (int j = 0; j < HotConfTimesBuff.array.Count; j++)
                            {
                                HotConfTimesBuff hotConfTimesBuff = HotConfTimesBuff.array[j];
                                if (hotConfTimesBuff.attackTimes == dHeroUseCount.count)
                                {
                                    this.ShowBuffByValue(hotConfTimesBuff.attackBonus);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        this.ChargeBuffData();
                    }
                }
                else
                {
                    this.ChargeBuffData();
                }
            }
        }

        /// <summary>
        /// Applies the first table row whose attackTimes is 0, for heroes with no recorded uses.
        /// </summary>
        private void ChargeBuffData()
        {
            for (int i = 0; i < HotConfTimesBuff.array.Count; i++)
            {
                HotConfTimesBuff hotConfTimesBuff = HotConfTimesBuff.array[i];
                if (hotConfTimesBuff.attackTimes == 0)
                {
                    this.ShowBuffByValue(hotConfTimesBuff.attackBonus);
                    break;
                }
            }
        }

        /// <summary>
        /// Positive values show the buff art with a plus sign, so 15 shows "+15%". Negative values
        /// show the debuff art, so -10 shows "-10%". Zero hides the whole panel.
        /// </summary>
        private void ShowBuffByValue(int attackBonus)
        {
            this.RectBuffInfo.SetActive(Mathf.Abs(attackBonus) != 0);
            this.RectBuff.SetActive(attackBonus > 0);
            this.RectDebuff.SetActive(attackBonus < 0);
            if (attackBonus > 0)
            {
                this.Text_BuffTip.text = string.Format("+{0}%", attackBonus);
            }
            else
            {
                this.Text_BuffTip.text = attackBonus.ToString() + "%";
            }
        }

        public void EnterHiding()
        {
            this.heroImage.color = new Color(1f, 1f, 1f, 0.3f);
        }

        public void ReturnNormal()
        {
            this.heroImage.color = new Color(1f, 1f, 1f, 1f);
        }
        /// <summary>
        /// Finds TargetEffect on its root once and keeps it; a missing root or a failed lookup logs
        /// an error and returns. None hides the effect; Random and Certain play their variants.
        /// </summary>
        public void PlayTargetEffect(TargetEffectType type)
        {
            if (this.targetEffect == null)
            {
                if (this.TargetEffectRoot != null)
                {
                    this.targetEffect = TargetEffect.GetByComponent(this.TargetEffectRoot);
                }
                else
                {
                    LogUtil.LogError("目标特效的根节点不见了");
                    return;
                }
            }
            if (this.targetEffect == null)
            {
                LogUtil.LogError("目标特效的根节点没有挂载MonoSkin组件");
                return;
            }
            switch (type)
            {
                case TargetEffectType.None:
                    this.targetEffect.SetDisactive();
                    return;
                case TargetEffectType.Random:
                    this.targetEffect.PlayRandom();
                    return;
                case TargetEffectType.Certain:
                    this.targetEffect.PlayCertain();
                    return;
                default:
                    return;
            }
        }

        /// <summary>
        /// Has no effect unless RefreshFamilyIcon has made the text visible; null or empty input
        /// blanks it.
        /// </summary>
        public void SetFamilyIconText(string text)
        {
            if (!this.FamilyIconText.gameObject.activeInHierarchy)
            {
                return;
            }
            if (string.IsNullOrEmpty(text))
            {
                this.FamilyIconText.text = "";
                return;
            }
            this.FamilyIconText.text = text;
        }

#region  MonoSkin初始化BattleHero方法

public BattleHero()
{

}
/// <summary>
/// Binds only when the object carries a MonoSkin; otherwise every reference stays null.
/// </summary>
public BattleHero(GameObject go)
{
    MonoSkin com = go.GetComponent<MonoSkin>();
    if (com != null)
    {
        SetMonoSkin(com);
    }
}
public BattleHero(MonoSkin monoSkin)
{
    SetMonoSkin(monoSkin);
}

/// <summary>
/// Stores this wrapper as the skin's bindData, so GetByComponent returns it later, and looks up
/// each child widget by name. hpUI and rectTransform are not set here; BeforeInit sets them. Each
/// call adds another OnUpdate subscription, so bind a wrapper to a skin once.
/// </summary>
public void SetMonoSkin(MonoSkin monoSkin)
{
    monoSkin.bindData = this;
    this.monoSkin = monoSkin;
    this.gameObject = monoSkin.gameObject;
    this.transform = monoSkin.transform;
    this.bg1 = monoSkin.GetComponentInMonoSkin<Image>("bg1");
    this.heroImage = monoSkin.GetComponentInMonoSkin<Image>("heroImage");
    this.heroImageMaskScript = monoSkin.GetComponentInMonoSkin<Mask>("heroImageMaskScript");
    this.heroImageMask = monoSkin.GetComponentInMonoSkin<Image>("heroImageMask");
    this.bgKuang = monoSkin.GetComponentInMonoSkin<Image>("bgKuang");
    this.bgKuang2 = monoSkin.GetComponentInMonoSkin<Image>("bgKuang2");
    this.itemChooseGroup = monoSkin.GetComponentInMonoSkin<Image>("itemChooseGroup");
    this.hpUIGo = monoSkin.GetGameObject("hpUIGo");
    this.hpLabel = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("hpLabel");
    this.buffGroup = monoSkin.GetGameObject("buffGroup");
    this.ParticalPos = monoSkin.GetComponentInMonoSkin<RectTransform>("ParticalPos");
    this.MinionGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("MinionGroup");
    this.MinionGroupLayout = monoSkin.GetComponentInMonoSkin<HorizontalLayoutGroup>("MinionGroupLayout");
    this.FamilyIconImage = monoSkin.GetComponentInMonoSkin<Image>("FamilyIconImage");
    this.Image_ColorBlindness = monoSkin.GetComponentInMonoSkin<Image>("Image_ColorBlindness");
    this.RectBuffInfo = monoSkin.GetGameObject("RectBuffInfo");
    this.RectBuff = monoSkin.GetGameObject("RectBuff");
    this.RectDebuff = monoSkin.GetGameObject("RectDebuff");
    this.Text_BuffTip = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_BuffTip");
    this.TargetEffectRoot = monoSkin.GetGameObject("TargetEffectRoot");
    this.FamilyIconText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("FamilyIconText");
    this.AfterSetMonoSkin();
}

public void AfterSetMonoSkin()
{
    this.monoSkin.OnUpdateEvent += this.OnUpdate;
}

/// <summary>
/// True only when the wrapper exists and its MonoSkin passes Unity's destroyed-object check; the
/// `if (this)` and `!this` tests in delayed callbacks rely on this.
/// </summary>
public static implicit operator bool(BattleHero value)
{
    return value != null && value.monoSkin;
}

/// <summary>
/// Reuses the wrapper already stored on the skin. Otherwise it creates one, which stores itself on
/// the skin, so later lookups return the same object.
/// </summary>
public static BattleHero GetByComponent(GameObject go)
{
    MonoSkin com = go.GetComponent<MonoSkin>();
    if (com != null && com.bindData is BattleHero)
    {
        return com.bindData as BattleHero;
    }
    else
    {
        return new BattleHero(com);
    }
}




#endregion

    }
}
