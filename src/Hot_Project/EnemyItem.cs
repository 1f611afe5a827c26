/*
 * Drives the on-screen view of one enemy in a battle. It binds to a MonoSkin prefab, resolves its
 * named child widgets, builds the Spine body, and sends HP, mana and round display either to a
 * small HP bar or to a boss HP panel, depending on the enemy's boss tier. Setup runs SetMonoSkin,
 * then SetEnemyData, then Init, which moves UI pieces into a shared UIGroup over several staggered
 * frames. During combat, tick eases back the knock-back, shrinks the hit circle and fades the
 * flash shader, while the hurt, heal and text methods place pooled floating numbers in a rotating
 * grid of cells. The death paths return pooled effects, play shader fades and spawn capped drops,
 * and revive undoes that hidden state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Hot_Project
{
    /// <summary>
    /// Wraps a MonoSkin-based prefab instead of deriving from MonoBehaviour. gameObject, transform
    /// and the Update hook all come from the bound MonoSkin, so almost every member needs
    /// SetMonoSkin to have run first.
    /// </summary>
    public class EnemyItem : IBattleUnit
    {
        /// <summary>
        /// Distance in anchored-position units that attackAction moves the body down and
        /// attackEndAction moves it back up. It is a mutable static, so one value is shared by
        /// every enemy.
        /// </summary>
        public static int ATTACK_LENGTH = 50;
        /// <summary>
        /// Height above npcOriginalY that BackPos tweens the body to on a hit. tick then lowers the
        /// body 3 units per call until it reaches rest, so a value of 6 settles in two calls once
        /// the tween has finished.
        /// </summary>
        public static int BACK_LENGTH = 6;

        /// <summary>
        /// Starting scale of each drop item; drop tweens it up to full size over 0.2 seconds before
        /// collection starts.
        /// </summary>
        Vector2 dropScale = new Vector2(0.4f, 0.4f);
        /// <summary>
        /// Tag passed to drop and DropItem.Init. drop compares the tag against this value to choose
        /// between the box target point and the material target point.
        /// </summary>
        string dropBoxName = "box";
        string dropMaterialName = "Material";
        /// <summary>
        /// CircleAnim tints chosen by the enemy's relation value 1 to 5 in Init. Any other relation
        /// value leaves the circle's current color unchanged.
        /// </summary>
        Color32 color1 = new Color32(255, 136, 136, 110);
        Color32 color2 = new Color32(164, 255, 136, 110);
        Color32 color3 = new Color32(136, 223, 255, 110);
        Color32 color4 = new Color32(237, 136, 255, 110);
        Color32 color5 = new Color32(255, 248, 136, 110);

        private RectTransform _rectTransform;
        /// <summary>
        /// Fetches the RectTransform on first use and caches it. The check uses Unity's object
        /// truth test, so a destroyed component is looked up again.
        /// </summary>
        public RectTransform rectTransform
        {
            get
            {
                if (!_rectTransform) {
                    _rectTransform = transform.GetComponent<RectTransform>();
                }
                return _rectTransform;
            }
        }
        public Image npcImage;

        public GameObject buffGroup;

        public GameObject HpUIGo;
        public GameObject BossHpGroupGo;
        public GameObject BossHpGroup_worldBoss;

        public HpUI hpLabel;
        public HpBossUI hpBossLabel;
        public HpBossUI hpWorldBossLabel;

        public RectTransform damageContent;
        public RectTransform damageTextContent;
        public RectTransform powerContent;

        public TMPro.TextMeshProUGUI roundLabel;

        public BattleEnemy enemyData;

        public RectTransform circleGroup;
        public RectTransform roundGroup;

        public Image circleImage;
        public Image xiaoBaojian;

        public Image CircleAnim;
        public Animation AttackMinAnim;
        public Image AttackMinImage;

        public Animation NpcIdleAnim;

        public RectTransform MinionGroup;
        public HorizontalLayoutGroup MinionGroupLayout;

        /// <summary>
        /// Resting anchored Y of npcGroup, captured on every Init. Knock-back, attack moves and
        /// tick all measure from this value, so calling Init while the body is displaced moves the
        /// rest point.
        /// </summary>
        private float npcOriginalY;
        /// <summary>
        /// Records the sprites and pooled objects this item loaded, so DestroyResource can release
        /// them together. After that call the field is null.
        /// </summary>
        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        private ScreenBattle battleScene;

        public TMPro.TextMeshProUGUI Text_WorldBosDesc;

        public GameObject TargetEffectRoot;
        private TargetEffect targetEffect;

        /// <summary>
        /// Kept from Init so RefreshOtherPos can run Init again with the same callback. The fade-in
        /// tween invokes it when it completes.
        /// </summary>
        private CallBackContext refreshFinishCallBack;

        public GameObject itemChooseGroup;

        /// <summary>
        /// Callbacks run in order once tick brings the body back to rest, or all at once when
        /// playDead starts.
        /// </summary>
        private List<CommonAttackContext> hurtCallBackQueue = new List<CommonAttackContext>();
        /// <summary>
        /// Texts currently floating above this enemy. SameShowHurtText skips a text already in the
        /// list unless repeat is set, and each entry is removed when its DamageUI reports
        /// completion.
        /// </summary>
        private List<string> hurtTextContent = new List<string>();
        private float imageWidth;
        private float imageHeight;

        GameObject bossEff;
        GameObject circleEff;
        GameObject yujingEff;
        GameObject evolutionEff;
        /// <summary>
        /// Set the first time the boss aura is created in Init's delayed callback. It also decides
        /// whether a later Init rebuilds the UI root for a boss.
        /// </summary>
        bool isInit = false;
        public Image npcImageMask;

        /// <summary>
        /// Number of tick calls to hold the enlarged hit circle before shrinking resumes.
        /// hurtEffect sets 3, the death paths set 30, and CommonHurtSame sets 0 for an immediate
        /// shrink.
        /// </summary>
        private int DelayCircleNum = 0;
        /// <summary>
        /// While above zero, tick leaves the flash phase alone. hurtEffect and ShowWhiteColor set
        /// it to 1, and a timer resets it to 0 after hitTime milliseconds.
        /// </summary>
        private int DelayColorNum = 0;
        /// <summary>
        /// While true, tick skips the circle shrink and the flash fade, so the death animations own
        /// those values. It is cleared when the death sequence ends.
        /// </summary>
        private bool isStartDead = false;

        GameObject selectMovie;
        GameObject TauntMovie;
        GameObject selectItemMovie;

        public TMPro.TextMeshProUGUI SkillNameText;

        public RectTransform npcGroup;
        public RectTransform npcGroupClick;
        public RectTransform npcGroupImage;
        private RectTransform damaTC;
        private GameObject EnemyObj;
        private Spine.TrackEntry EnemyObjState;
        private Material material;
        /// <summary>
        /// Cached yields reused by the death coroutines: 0.44 seconds for the circle fade and 0.7
        /// seconds before drops spawn.
        /// </summary>
        private YieldInstruction wait044Seconds = new WaitForSeconds(0.44f);
        private YieldInstruction wait1d7Seconds = new WaitForSeconds(0.7f);
        private SkeletonGraphic SkenAnim;
        private Animation deadAnimation;

        /// <summary>
        /// Press state for the long-press tip. OnDownMonster records the unscaled time, Update
        /// shows the tip once the press has lasted 0.35 seconds, and OnUpMonster closes the tip and
        /// resets the state.
        /// </summary>
        private float downTime = 0;
        private bool isShowTip = false;
        private bool isDown = false;
        
        public MonoSkin monoSkin;

        /// <summary>
        /// World position of npcGroup captured in Init when isCreateOrRefresh is true; drop
        /// scatters items around this point.
        /// </summary>
        private Vector2 globalDropPoint;

        private Material _xiaobaojianMaterial = null;
        /// <summary>
        /// Per-instance copy of the CircleAnim material; each InitBody call creates a new one.
        /// </summary>
        private Material _circleMaterial = null;
        public Image Image_ColorBlindness;
        public Image FamilyIconImage;
        public TMPro.TextMeshProUGUI FamilyIconText;


        #region monoskin

        /// <summary>
        /// Filled from the bound MonoSkin in SetMonoSkin. The rest of the class uses these fields
        /// as it would use MonoBehaviour members.
        /// </summary>
        public GameObject gameObject;
        public Transform transform;

        #endregion
        
        /// <summary>
        /// HP panel used for boss tiers. It is the regular boss panel by default and the world-boss
        /// panel when ConfMonster.boss is 3. NonSerialized, so only code assigns it.
        /// </summary>
        [NonSerialized]
        public HpBossUI mainBossHp;

        /// <summary>
        /// Container created under battleScene.EnemyHpGroup by InitUIRoot. Init moves the HP bar,
        /// round group, buffs, minions and icons into it, so they follow the position SetUiGroupPos
        /// copies from this item.
        /// </summary>
        public GameObject UIGroup;
        
        /// <summary>
        /// Leaves every reference unset, so SetMonoSkin must be called before the item is used.
        /// </summary>
        public EnemyItem() { }
        /// <summary>
        /// Binds only when the object carries a MonoSkin. Otherwise the item stays unbound and its
        /// bool conversion returns false.
        /// </summary>
        public EnemyItem(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null)
            {
                SetMonoSkin(ms);
            }
        }
        public EnemyItem(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// True only when the wrapper exists and its MonoSkin passes Unity's object check, so `if
        /// (item)` fails once the view is destroyed.
        /// </summary>
        public static implicit operator bool(EnemyItem value)
        {
            return value != null && value.monoSkin;
        }

        /// <summary>
        /// Returns the item already bound to this MonoSkin, so repeated lookups share one instance
        /// and its state. Otherwise it builds a new item from ms, which needs ms to be non-null
        /// because SetMonoSkin writes to it.
        /// </summary>
        public static EnemyItem GetByComponent(GameObject go)
        {
            MonoSkin ms = go.GetComponent<MonoSkin>();
            if (ms != null && ms.bindData is EnemyItem)
            {
                return ms.bindData as EnemyItem;
            }
            return new EnemyItem(ms);
        }

        /// <summary>
        /// Ensures Update is added to OnUpdateEvent only once, even if SetMonoSkin runs again on
        /// the same item.
        /// </summary>
        private bool hasAddListener = false;

        /// <summary>
        /// Local position of MinionGroup after it moves into UIGroup; InitMinionGroupPos applies
        /// its offsets relative to this point.
        /// </summary>
        private Vector3 minionRootPos;
        
        /// <summary>
        /// Links both ways: monoSkin.bindData points back here, which GetByComponent relies on. It
        /// then resolves each child widget by the name registered in the MonoSkin. AfterSetMonoSkin
        /// must run last, because it wraps the HP GameObjects looked up here.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            gameObject = monoSkin.gameObject;
            transform = monoSkin.transform;
            npcImage = monoSkin.GetComponentInMonoSkin<Image>("npcImage");
            
            buffGroup = monoSkin.GetGameObject("buffGroup");
            
            damageContent = monoSkin.GetComponentInMonoSkin<RectTransform>("damageContent");
            damageTextContent = monoSkin.GetComponentInMonoSkin<RectTransform>("damageTextContent");
            powerContent = monoSkin.GetComponentInMonoSkin<RectTransform>("powerContent");
            
            roundLabel = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("roundLabel");
            
            circleGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("circleGroup");
            roundGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("roundGroup");
            circleImage = monoSkin.GetComponentInMonoSkin<Image>("circleImage");
            xiaoBaojian = monoSkin.GetComponentInMonoSkin<Image>("xiaoBaojian");
            
            CircleAnim = monoSkin.GetComponentInMonoSkin<Image>("CircleAnim");
            AttackMinAnim = monoSkin.GetComponentInMonoSkin<Animation>("AttackMinAnim");
            AttackMinImage = monoSkin.GetComponentInMonoSkin<Image>("AttackMinImage");
            
            NpcIdleAnim = monoSkin.GetComponentInMonoSkin<Animation>("NpcIdleAnim");
            
            MinionGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("MinionGroup");
            MinionGroupLayout = monoSkin.GetComponentInMonoSkin<HorizontalLayoutGroup>("MinionGroupLayout");

            Text_WorldBosDesc = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("Text_WorldBosDesc");
            
            itemChooseGroup = monoSkin.GetGameObject("itemChooseGroup");

            npcImageMask = monoSkin.GetComponentInMonoSkin<Image>("npcImageMask");
            
            SkillNameText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("SkillNameText");
            
            npcGroup = monoSkin.GetComponentInMonoSkin<RectTransform>("npcGroup");
            npcGroupClick = monoSkin.GetComponentInMonoSkin<RectTransform>("npcGroupClick");
            npcGroupImage = monoSkin.GetComponentInMonoSkin<RectTransform>("npcGroupImage");
            Image_ColorBlindness = monoSkin.GetComponentInMonoSkin<Image>("Image_ColorBlindness");
            FamilyIconImage = monoSkin.GetComponentInMonoSkin<Image>("FamilyIconImage");
            HpUIGo = monoSkin.GetGameObject("HpUIGo");
            BossHpGroupGo = monoSkin.GetGameObject("BossHpGroupGo");
            BossHpGroup_worldBoss = monoSkin.GetGameObject("BossHpGroup_worldBoss");
            TargetEffectRoot = monoSkin.GetGameObject("TargetEffectRoot");
            FamilyIconText = monoSkin.GetComponentInMonoSkin<TMPro.TextMeshProUGUI>("FamilyIconText");
            AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
            BeforeInit();
        }
        
        /// <summary>
        /// Wraps the three HP GameObjects in their view classes and subscribes Update to the
        /// MonoSkin's per-frame event, guarded by hasAddListener.
        /// </summary>
        private void BeforeInit()
        {
            hpLabel = HpUI.GetByComponent(HpUIGo);
            hpBossLabel = HpBossUI.GetByComponent(BossHpGroupGo);
            hpWorldBossLabel = HpBossUI.GetByComponent(BossHpGroup_worldBoss);
            if (!hasAddListener) {
                monoSkin.OnUpdateEvent += Update;
                hasAddListener = true;
            }
        }
        
        //设置敌人数据
        public void SetEnemyData(BattleEnemy _enemy, ConfMonster cf = null)
        {
            enemyData = _enemy;
            mainBossHp = hpBossLabel;
            if (cf != null) {
                if (cf.boss > 1) {
                    if (cf.boss == 2) {
                        mainBossHp = hpBossLabel;
                    }
                    else if (cf.boss == 3) {
                        mainBossHp = hpWorldBossLabel;
                    }

                    if (mainBossHp) {
                        mainBossHp.gameObject.SetActive(true);
                    }
                }
                else {
                    if (mainBossHp) {
                        mainBossHp.gameObject.SetActive(false);
                    }
                }
                hpLabel.gameObject.SetActive(cf.boss <= 1);
            }
        }
        
        //初始化NPC身体模型
        private void InitBody()
        {
            if (EnemyObj == null) {
                if (battleScene.GetBattleType == BattleLogic.BattleType.WORLDBOSS_BATTLE) {
                    GameObject spinePrefab = AssetItemManager_Spine.Instance.GetAssetItem(enemyData.npcImage);
                    EnemyObj = GameObject.Instantiate(spinePrefab, npcGroup, false);
                    EnemyObj.TouchComponent<SpineObject>().setParticleSystemSortingLayerByActor(4);
                }
                else {
                    EnemyObj = PoolInstantiater.GetPoolSpineObject(enemyData.npcImage, Vector3.zero);
                }
                EnemyObj.transform.SetParent(npcGroup, false);
                // Puts the body at npcGroup's world position, 0.025 units higher and at z -1.
                EnemyObj.transform.position = new Vector3(npcGroup.transform.position.x,
                    npcGroup.transform.position.y + 0.025f, -1);
                SkenAnim = EnemyObj.GetComponentInChildren<SkeletonGraphic>();

                _needUnload.AddUnloadPoolGameObject(EnemyObj);
            }

            // The Flash shader's _FillColor and _FillPhase are what tick, hurtEffect and the death
            // coroutines animate, always through this material reference.
            ShaderManager.SetEffect(SkenAnim.transform, ShaderType.Flash);
            material = SkenAnim.material;
            material.SetColor("_FillColor", Color.white);
            material.SetFloat("_FillPhase", 0);

            TrackEntry trackEntry = SkenAnim.AnimationState.SetAnimation(0, "animation", true);
            SkenAnim.color = Color.white;
            // A zero-length Spine clip gives no idle motion, so the legacy NpcIdleAnim plays
            // instead. Otherwise NpcIdleAnim is disabled so the two don't stack.
            if (trackEntry.Animation.Duration > 0)
            {
                NpcIdleAnim.enabled = false;
            }
            else {
                NpcIdleAnim.enabled = true;
                NpcIdleAnim.Play();
            }
            
            // The body is hidden when the enemy is dead or its HP is exactly zero.
            EnemyObj.SetGameActive(!enemyData.isDead() && enemyData.getHp() != 0);

            //修复遮挡关系
            Canvas canvas = EnemyObj.GetComponent<Canvas>();
            // World bosses get their own Canvas, with overrideSorting applied one frame later
            // through SetFrameOut. Any other enemy has a Canvas found on its body destroyed, so
            // its sorting falls back to the parent.
            if (enemyData.confMonster != null && enemyData.confMonster.boss == (int)ConfBoss.WorldBoss) {
                if (canvas == null) {
                    Canvas tempCanvas = EnemyObj.AddComponent<Canvas>();
                    UnityUtil.SetFrameOut(1, () => {
                        tempCanvas.overrideSorting = true;
                        tempCanvas.sortingOrder = 1;
                    });
                }
            }
            else {
                if (canvas != null) {
                    UnityEngine.Object.Destroy(canvas);
                }
            }

            // Captures AttackMinImage's material before StopXiaoBaojian writes _TimeScale 0 into
            // it. StartPlayXiaoBaojian later clones this material.
            _origXiaobaojianMat = AttackMinImage.material;

            StopXiaoBaojian();
            
            _circleMaterial = new Material(CircleAnim.material);
            CircleAnim.material = _circleMaterial;

            InitColorBlindness();
        }

        /// <summary>
        /// Shows the relation icon only when the player setting and the application flag are both
        /// on. BigBoss and WorldBoss place it at (-246, -163), other bosses at (-90, -139), and
        /// non-bosses keep the prefab position.
        /// </summary>
        private void InitColorBlindness()
        {
            if (PlayerModel.Instance.ColorBlindnessSetting && Singleton<ApplicationModel>.Instance.ColorBlindnessClose)
            {
                Image_ColorBlindness.gameObject.SetActive(true);
                Image_ColorBlindness.sprite = ReplaceAssetManager.LoadSprite(IconType.Relation, $"{enemyData.relation}_4_sm");

                if (enemyData.boss)
                {
                    if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
                    {
                        Image_ColorBlindness.rectTransform.anchoredPosition3D = new Vector3(-246, -163, 0);
                    }
                    else
                    {
                        Image_ColorBlindness.rectTransform.anchoredPosition3D = new Vector3(-90, -139, 0);
                    }
                }
            }
            else
            {
                Image_ColorBlindness.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Each call creates a new material copy with _TimeScale 2 and leaves the original at 0, so
        /// StopXiaoBaojian can restore the stopped state by swapping the original back.
        /// </summary>
        void StartPlayXiaoBaojian()
        {
            Material mat = new Material(_origXiaobaojianMat);
            mat.SetFloat("_TimeScale",2);
            AttackMinImage.material = mat;
        }

        /// <summary>
        /// Needs _origXiaobaojianMat, which only InitBody assigns.
        /// </summary>
        void StopXiaoBaojian()
        {
            _origXiaobaojianMat.SetFloat("_TimeScale",0.0f);
            AttackMinImage.material = _origXiaobaojianMat;
        }

        //初始化
        public void Init(CallBackContext refreshFinishCallBack, bool isDead = false, bool isCreateOrRefresh = true)
        {
            battleScene = ScreenManager.GetScreen(ScreenID.Battle) as ScreenBattle;
            if (battleScene == null) return;
            
            this.refreshFinishCallBack = refreshFinishCallBack;

            npcOriginalY = npcGroup.anchoredPosition.y;
            
            // The circle sprite is chosen by relation, and its icon type is recorded for
            // unloading.
            circleImage.sprite = ReplaceAssetManager.LoadSprite(IconType.EnemyCircle,  "enemy_collision_marker_" + enemyData.getRelation());
            _needUnload.AddUnloadSprite(IconType.EnemyCircle);

            if (!isDead) {
                SetEvolutionEffect();
            }

            InitBody();

            if (isCreateOrRefresh) {
                // Multiplies the current localScale, so each create call compounds. Example:
                // npcScale 1.2 on scale 1 gives 1.2, and a second call with isCreateOrRefresh true
                // gives 1.44.
                float scale = enemyData.npcScale * npcGroup.localScale.x;
                
                npcGroup.localScale = new Vector3(scale, scale, 1);
                // Visible size of the body after scaling. Example: a 200-wide group at scale 1.2
                // gives 240.
                imageWidth = npcGroup.sizeDelta.x * scale;
                imageHeight = npcGroup.sizeDelta.y * scale;

                globalDropPoint = npcGroup.transform.position;
                
                // The circle scale is derived from circleImage's own current scale and applied to
                // both the static circle and the animated one, so they stay the same size.
                float scale1 = enemyData.npcCircleScale * circleImage.rectTransform.localScale.x;
                RectTransform circleAnimObj = CircleAnim.rectTransform;
                RectTransform circleImageObj = circleImage.rectTransform;
                Vector3 npcCircleScale = new Vector3(scale1, scale1, 1);
                circleImageObj.localScale = npcCircleScale;
                circleAnimObj.localScale = npcCircleScale;
            }

            // BigBoss and WorldBoss initialise mainBossHp, passing whether it is the world-boss
            // layout. Every other tier initialises the small bar in the "enemy" state, including
            // mana stacks and shields. Visibility then follows Boss() > 1.
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss) {
                mainBossHp.init(enemyData.getHp(), enemyData.getMaxHp(), enemyData.getPower(), enemyData.getMaxPower(), enemyData.boss, enemyData.Boss() == (int)ConfBoss.WorldBoss);
            }
            else {
                hpLabel.currentState = "enemy";
                hpLabel.init(enemyData.getHp(), enemyData.getMaxHp(), enemyData.getPower(), enemyData.getMaxPower(), enemyData.ManaStack, enemyData.boss, isCreateOrRefresh);
            }
            hpLabel.gameObject.SetActive(enemyData.Boss() <= 1);
            mainBossHp.gameObject.SetActive(enemyData.Boss() > 1);

            // Relation values outside 1 to 5 match no case and leave CircleAnim's existing color.
            switch (enemyData.getRelation()) {
                case 1:
                    CircleAnim.color = color1;
                    break;
                case 2:
                    CircleAnim.color = color2;
                    break;
                case 3:
                    CircleAnim.color = color3;
                    break;
                case 4:
                    CircleAnim.color = color4;
                    break;
                case 5:
                    CircleAnim.color = color5;
                    break;
            }


            // The boss aura is created once, 5 frames later (0 when dead), at the circle's
            // position under the screen's EffectGroup. Later Inits only move it.
            UnityUtil.DelayFrameCall(isDead ? 0 : 5, monoSkin, () => {
                //如果BOSS特效，则创建特效
                if (enemyData.boss) {
                    if (!isInit) {
                        isInit = true;
                        GameObject go = PoolInstantiater.GetPoolObject("effect_battle_bossaura_" + enemyData.getRelation(), Vector3.zero,
                            false, true, 1, true, 1);
                        go.transform.SetParent(battleScene.EffectGroup);
                        go.transform.position = circleImage.transform.position;
                        bossEff = go;
                    }
                    if (bossEff) {
                        bossEff.transform.position = circleImage.transform.position;
                    }
                }
            });

            // Decides whether the round badge shows a countdown, "S" or nothing, and whether the
            // warning effect appears.
            refreshRound();

            // Fades npcImage from alpha 0 to 1 over 0.3 seconds and mirrors that alpha into the
            // Spine body on each update. The stored refresh callback fires when the fade
            // completes.
            npcImage.color = new Color(npcImage.color.r, npcImage.color.g, npcImage.color.b, 0);
            Tweener t = npcImage.DOColor(new Color(npcImage.color.r, npcImage.color.g, npcImage.color.b, 1), 0.3f);
            t.OnUpdate(() => {
                SkenAnim.color = new Color(1, 1, 1, npcImage.color.a);
            });
            t.OnComplete(() => {
                refreshFinishCallBack.doCallBack();
            });
            t.Play();

            // Press and release on the click area feed the long-press tip and the tap targeting
            // handled in OnUpMonster.
            UIEventListener.Get(npcGroupClick.gameObject).onDown = OnDownMonster;
            UIEventListener.Get(npcGroupClick.gameObject).onUp = OnUpMonster;

            UnityUtil.ClearChildrenImmediate(buffGroup.transform);

            // isInit is only set for bosses, so non-bosses always rebuild the UI root. A boss
            // skips the rebuild once its aura exists, unless its tier is 1 or lower.
            if (!isInit) {
                InitUIRoot();
            }
            else {
                if (enemyData.Boss() <= 1) {
                    InitUIRoot();
                }
            }

            // Staggered reparenting into UIGroup: frame 1 HP bar as first child, frame 2 round
            // group, frame 3 buffs, frame 4 circle under heroStageBG, frame 6 minions, frame 7
            // colour-blind icon, frame 8 family icon, frame 9 warning markers. Each is moved last
            // in turn and its z is reset to 0.
            UnityUtil.DelayFrameCall(isDead ? 0 : 1, monoSkin, () => {
                RectTransform damaC = damageContent.GetComponent<RectTransform>();
                damaTC = damageTextContent.GetComponent<RectTransform>();
                // v is the enemy's hit-point height, forced to 60 without a monster config. With
                // 60, the damage text sits at 60, the damage numbers at 102, the skill name at 120
                // and the click area is 192 tall.
                var v = enemyData.HitPoint();

                hpLabel.transform.SetParent(UIGroup.transform);
                hpLabel.transform.SetSiblingIndex(0);
                hpLabel.transform.localPosition = new Vector3(hpLabel.transform.localPosition.x, hpLabel.transform.localPosition.y, 0);
                if (enemyData.confMonster == null) {
                    v = 60;
                }
                // damaTC is first assigned here, one frame after Init. SaveOtherOldPos,
                // skillRecover and other readers of damaTC depend on this callback having run.
                damaTC.anchoredPosition = new Vector2(damaTC.anchoredPosition.x, v);
                damaC.anchoredPosition = new Vector2(damaC.anchoredPosition.x, v * 1.7f);
                var skillTextGroup = SkillNameText.transform.parent.GetComponent<RectTransform>();
                skillTextGroup.anchoredPosition = new Vector2(skillTextGroup.anchoredPosition.x, v * 2);

                float sizeX = circleImage.rectTransform.sizeDelta.x * circleImage.rectTransform.localScale.x;
                // World bosses use a fixed 350 by 240 click area. Other enemies use the circle's
                // scaled width for the click area.
                if (enemyData.confMonster != null && enemyData.confMonster.boss == (int)ConfBoss.WorldBoss) {
                    npcGroupImage.sizeDelta = new Vector3(350, 240, 0);
                }
                else {
                    npcGroupImage.sizeDelta = new Vector3(sizeX, v * 3.2f, 0);
                }
                
            });

            UnityUtil.DelayFrameCall(isDead ? 0 : 2, monoSkin, () => {
                roundGroup.transform.SetParent(UIGroup.transform);
                roundGroup.transform.SetAsLastSibling();
                roundGroup.transform.localPosition = new Vector3(roundGroup.transform.localPosition.x, roundGroup.transform.localPosition.y, 0);
            });

            UnityUtil.DelayFrameCall(isDead ? 0 : 3, monoSkin, () => {
                buffGroup.transform.SetParent(UIGroup.transform);
                buffGroup.transform.SetAsLastSibling();
                buffGroup.transform.localPosition = new Vector3(buffGroup.transform.localPosition.x, buffGroup.transform.localPosition.y, 0);
            });

            UnityUtil.DelayFrameCall(isDead ? 0 : 4, monoSkin, () => {
                circleGroup.SetParent(battleScene.heroStageBG.transform);
                circleGroup.anchoredPosition3D = new Vector3(circleGroup.anchoredPosition3D.x, circleGroup.anchoredPosition3D.y, 0);
            });

            // After moving the minions under UIGroup, this records their root position so
            // InitMinionGroupPos applies its offsets once.
            UnityUtil.DelayFrameCall(isDead ? 0 : 6, monoSkin, () => {
                if (MinionGroup) {
                    MinionGroup.transform.SetParent(UIGroup.transform);
                    MinionGroup.transform.SetAsLastSibling();
                }
                minionRootPos = MinionGroup.transform.localPosition;
                InitMinionGroupPos();
            });
            UnityUtil.DelayFrameCall(isDead ? 0 : 7, monoSkin, () => {
                Image_ColorBlindness.transform.SetParent(UIGroup.transform);
                Image_ColorBlindness.transform.SetAsLastSibling();
                Image_ColorBlindness.rectTransform.anchoredPosition3D = new Vector3(
                    Image_ColorBlindness.rectTransform.anchoredPosition3D.x, Image_ColorBlindness.rectTransform.anchoredPosition3D.y, 0);
            });
            
            UnityUtil.DelayFrameCall(isDead ? 0 : 8, monoSkin, () => {
                FamilyIconImage.transform.SetParent(UIGroup.transform);
                FamilyIconImage.transform.SetAsLastSibling();
                FamilyIconImage.rectTransform.anchoredPosition3D = new Vector3(
                    FamilyIconImage.rectTransform.anchoredPosition3D.x, FamilyIconImage.rectTransform.anchoredPosition3D.y, 0);
            });
            
            // Places xiaoBaojian and any warning effect on the background image of whichever HP
            // view is active for this tier.
            UnityUtil.DelayFrameCall(isDead ? 0 : 9, monoSkin, () => {
                if (enemyData.Boss() > 1) {
                    Vector3 pos = mainBossHp.enemyBgImage.transform.position;
                    xiaoBaojian.transform.position = pos;
                    if (yujingEff) {
                        yujingEff.transform.position = pos;
                    }
                }
                else {
                    Vector3 yujingPos = hpLabel.enemyBgImage.transform.position;
                    if (yujingEff) {
                        yujingEff.transform.position = yujingPos;
                    }
                    xiaoBaojian.transform.position = yujingPos;
                }

                xiaoBaojian.transform.SetAsLastSibling();
            });

            // The skill name bubble starts hidden. A boss with a special skill shows that skill's
            // localised name on mainBossHp, and a missing monster config looks up skill 0.
            SkillNameText.transform.parent.gameObject.SetActive(false);
            var boss = enemyData.confMonster;
            ConfSkill specialConfSkill = ConfSkill.Get(boss?.specialSkill ?? 0);
            if (specialConfSkill != null)
            {
                SetWorldBossSkillNameText(LanguageManager.Instance.GetLanguageText(specialConfSkill.name));
            }
            
            // Order matters here. RefreshRealmIcon hides the icon and shows a realm icon if one is
            // set, then RefreshFamilyIcon may replace it with the ghost family icon and show its
            // text.
            FamilyIconText.gameObject.SetActive(false);

            RefreshRealmIcon();
            
            RefreshFamilyIcon();
        }

        /// <summary>
        /// Creates the container once, named from the enemy's Sn and position. Later calls only
        /// reposition it and update its visibility.
        /// </summary>
        public void InitUIRoot() {
            if (!this.UIGroup) {
                this.UIGroup = new GameObject($"EnemyUI_{enemyData.Sn}_{enemyData.GetPosition}");
                this.UIGroup.transform.SetParent(battleScene.EnemyHpGroup, false);
            }

            SetUiGroupPos();
        }

        /// <summary>
        /// Copies this item's world position and hides the container while the enemy is dead.
        /// </summary>
        private void SetUiGroupPos() {
            this.UIGroup.transform.position = this.transform.position;
            this.UIGroup.gameObject.SetActive(!enemyData.isDead());
        }

        /// <summary>
        /// Only hero-based enemies with a configured battleEffect for their relation, star and
        /// grade show the effect, created once at (0, 60, -100) under circleGroup. Otherwise any
        /// existing effect is returned to the pool and reparented under PoolManager.
        /// </summary>
        private void SetEvolutionEffect() {
            int grade = enemyData.GetGrade();
            ConfHeroEvolve evolutionShowEffect = null;
            if (enemyData.confHero != null) {
                evolutionShowEffect = CommonUtil.GetConfHeroEvolve(enemyData.confHero.relation, enemyData.confHero.star, grade);
            }
            
            if (evolutionShowEffect != null && enemyData.confHero != null &&
                !string.IsNullOrEmpty(evolutionShowEffect.battleEffect))
            {
                if (!evolutionEff)
                {
                    evolutionEff = MatchEffectManager.ShowEvolutionEff(circleGroup.transform,
                        new Vector3(0, 60, -100), evolutionShowEffect.battleEffect);
                }

                evolutionEff.SetActive(true);
            }
            else
            {
                if (evolutionEff)
                {
                    PoolInstantiater.UnSpawn(true, evolutionEff, null, false);
                    evolutionEff.transform.SetParent(PoolManager.SingleTon().transform);
                }
                evolutionEff = null;
            }
        }

        /// <summary>
        /// Only the Ghost family shows an icon here. The text starts at "0%", and SetFamilyIconText
        /// updates it later only while it is visible.
        /// </summary>
        public void RefreshFamilyIcon() {
            if (enemyData.confHero == null) {
                return;
            }
            if (enemyData.confHero.family == (int) ConfFamily.Ghost) {
                ConfFamily confFamily = ConfFamily.Get(enemyData.confHero.family);
                if (confFamily == null) {
                    return;
                }
                FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Family_ICON, confFamily.icon);
                FamilyIconImage.gameObject.SetActive(true);
                FamilyIconText.text = "0%";
                FamilyIconText.gameObject.SetActive(true);
                _needUnload.AddUnloadSprite(IconType.Family_ICON);
            }
        }
        
        /// <summary>
        /// Hides the icon first, then shows the realm icon when RealMId is positive; a RealMId of 0
        /// or less leaves it hidden.
        /// </summary>
        public void RefreshRealmIcon()
        {
            FamilyIconImage.gameObject.SetActive(false);
            if (enemyData.RealMId <= 0) {
                return;
            }

            ConfRealm confRealm = ConfRealm.Get(enemyData.RealMId);
            FamilyIconImage.sprite = ReplaceAssetManager.LoadSprite(IconType.Family_ICON, confRealm.icon);
            FamilyIconImage.gameObject.SetActive(true);
            _needUnload.AddUnloadSprite(IconType.Family_ICON);
        }

        //刷新法力值UI
        public void RefreshMana()
        {
            if (enemyData.Boss() == (int) ConfBoss.BigBoss || enemyData.Boss() == (int) ConfBoss.WorldBoss)
            {
                mainBossHp.RefreshPowerMana(enemyData.getPower(), enemyData.getMaxPower());
            }
            else
            {
                hpLabel.RefreshPowerMana(enemyData.getPower(), enemyData.getMaxPower(), enemyData);
            }
        }
        
        //刷新法力值UI
        public void RefreshManaMax(int maxPower)
        {
            enemyData.RefreshMaxPower(maxPower);
            RefreshMana();
        }

        public void RefreshMaxPowerState()
        {
        }

        /// <summary>
        /// Snapshot taken before a relayout so another item can restore from it through
        /// RefreshOtherPos. It reads damaTC, so it needs Init's frame-1 callback to have run.
        /// </summary>
        public void SaveOtherOldPos()
        {
            if (bossEff != null)
            {
                BossEffPos = bossEff.transform.localPosition;
            }

            roundGroupPos = roundGroup.transform.localPosition;
            hpLabelPos = hpLabel.transform.localPosition;
            buffGroupPos = buffGroup.transform.localPosition;
            circleGroupPos = circleGroup.anchoredPosition3D;
            roundLabelPos = roundLabel.rectTransform.anchoredPosition3D;
            MinionGroupPos = MinionGroup.anchoredPosition3D;
            selectMoviePos = new Vector3(npcGroup.localPosition.x, damaTC.transform.localPosition.y + 0.4f, 0);
            
        }

        /// <summary>
        /// Re-runs Init without rescaling and with the saved callback. A selected enemy gets its
        /// marker rebuilt at the new position. circleGroup takes the snapshot saved on the other
        /// item, which must be an EnemyItem, and the HP display is then redrawn.
        /// </summary>
        public void RefreshOtherPos(IBattleUnit item)
        {
            Init(refreshFinishCallBack, enemyData.isDead(), false);
            if (selectMovie)
            {
                cancelSelect();
                select();
            }

            enemyData.ClearOldImagePoint();

            var enemyItem = item as EnemyItem;
            circleGroup.anchoredPosition3D = enemyItem.circleGroupPos;
            RefreshHp();
        }

        /// <summary>
        /// Positions captured by SaveOtherOldPos; RefreshOtherPos on another item reads
        /// circleGroupPos from here.
        /// </summary>
        public Vector3 BossEffPos;
        public Vector3 hpLabelPos = new Vector3(0, 0, 0);
        public Vector3 roundGroupPos = new Vector3(0, 0, 0);
        public Vector3 buffGroupPos = new Vector3(0, 0, 0);
        public Vector3 circleGroupPos = new Vector3(0, 0, 0);
        public Vector3 roundLabelPos = new Vector3(0, 0, 0);
        public Vector3 MinionGroupPos = new Vector3(0, 0, 0);
        public Vector3 selectMoviePos = new Vector3(0, 0, 0);
        public Vector3 yujingEffPos;

        private bool isMinionGroupInited = false;

        /// <summary>
        /// The current move tween of npcGroup. Each new move or hit calls Kill(true), which
        /// completes the old tween before replacing it.
        /// </summary>
        private Tweener tw_npcGroup = null;

        /// <summary>
        /// areaSep and areaSepY are shared by damage numbers, heals and hurt texts, so each float
        /// lands in the next column and one or two rows further on. Example: from cell (0, 0) the
        /// next float goes to (1, 1) or (1, 2).
        /// </summary>
        int areaSep = 0;//代表显示飘血第几个区间，一共3个区间
        int areaSepY = 0;//代表显示飘血第几个区间，一共4个区间
        bool mirror = false;

        /// <summary>
        /// Time of the last impact effect; CommonHurtSame uses it to allow at most one every 0.1
        /// seconds.
        /// </summary>
        private float oldTime = 0;

        /// <summary>
        /// Runs once per item. BigBoss and WorldBoss shift the minions by (-162, -40), other
        /// enemies drop 28 units while the element counter buff is visible, and otherwise the
        /// minions stay at the root.
        /// </summary>
        private void InitMinionGroupPos()
        {
            if (!MinionGroup) {
                return;
            }
            if (isMinionGroupInited)
                return;

            isMinionGroupInited = true;

            if (enemyData != null && enemyData.Boss() == (int)ConfBoss.BigBoss)
            {
                MinionGroup.transform.localPosition = minionRootPos + new Vector3(-162, -40, 0);
            }
            else if(enemyData != null && enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                MinionGroup.transform.localPosition = minionRootPos + new Vector3(-162, -40, 0);
            }
            else if (hpLabel && hpLabel.ElementCounterBuff.gameObject.activeSelf)
            {
                MinionGroup.transform.localPosition = minionRootPos + Vector3.down * 28;
            }
            else
            {
                MinionGroup.transform.localPosition = minionRootPos;
            }
        }
        
        /// <summary>
        /// True once 0.35 seconds of unscaled time have passed since the press. Example: press at
        /// 10.0 and release at 10.2 gives false, so the release counts as a tap.
        /// </summary>
        private bool isClickCD() {
            if(Time.unscaledTime - downTime >= 0.35f) {
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// Static count of drops in flight across all enemies; normalDeadFade uses it to scale
        /// drops down when more than 30 would be on screen.
        /// </summary>
        private static int _dropItemNum = 0;

        private void OnDownMonster(GameObject obj)
        {
            downTime = Time.unscaledTime;
            isDown = true;
        }

        /// <summary>
        /// Always closes an open tip first. A long press stops there. A tap with a chosen item on a
        /// living enemy uses the item, but only when its skill targets enemies and the item marker
        /// is active. Otherwise a selectable enemy becomes the target and gets a marker unless it
        /// is a ghost.
        /// </summary>
        private void OnUpMonster(GameObject obj)
        {
            if (isShowTip)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_BATTLE_MONSTER_TIP", null);
                isShowTip = false;
            }

            isDown = false;

            if(isClickCD()) {
                return;
            }
            
            var bm = HotSingleton<BattleManager>.Instance;
            BattleModel bi = bm.battleInfo;
            
            if (bi.itemChoose && enemyData.getHp() > 0)
            {
                ConfSkill confSkill = ConfSkill.Get(ConfItem.Get(bi.itemChoose.sn).skill);
                if (confSkill.targetEnemy != null && confSkill.targetEnemy.Length > 0)
                {
                    if (waitingChoose())
                    {
                        bi.itemTarget = enemyData;
                        bm.itemSkillAttack(bi.itemChoose);
                    }
                }
            }
            else
            {
                if (!HotBattleUtils.IsCanSelect(enemyData))
                {
                    return;
                }

                bi.chooseTarget(enemyData);

                if (selectMovie == null && !enemyData.IsGhostState())
                {
                    select();
                }
            }
            
            HotSingleton<BattleManager>.Instance.battleInfo.clearTap();
        }

        /// <summary>
        /// The bubble hides again one second later on a timer tied to the MonoSkin.
        /// </summary>
        public void ShowSkillName(string skillName) {
            SkillNameText.text = LanguageManager.Instance.GetLanguageText(skillName.ToString());
            SkillNameText.transform.parent.gameObject.SetActive(true);
            UnityUtil.DelayTimeCall(1f, monoSkin, () => {
                SkillNameText.transform.parent.gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Reads the item marker's active state, so it needs itemChoose to have created the marker
        /// first.
        /// </summary>
        public bool waitingChoose()
        {
            return selectItemMovie.activeSelf;
        }

        private Material _origXiaobaojianMat;
        
        /// <summary>
        /// Three steps. It drops the recoil 3 units per call and flushes the hurt callbacks at
        /// rest. It shrinks a circle larger than 1 by 0.1 once DelayCircleNum reaches zero. It
        /// fades the flash by 0.3 per call, so 1 becomes 0.7, 0.4, 0.1, then clamps to 0. Observer
        /// lists are ticked last.
        /// </summary>
        public void tick()
        {
            if (npcGroup == null) return;

            if (npcOriginalY < npcGroup.anchoredPosition.y)
            {
                float npcY = npcGroup.anchoredPosition.y - 3;
                npcGroup.anchoredPosition = new Vector2(npcGroup.anchoredPosition.x, npcY);
                if (npcGroup.anchoredPosition.y <= npcOriginalY)
                {
                    npcGroup.anchoredPosition = new Vector2(npcGroup.anchoredPosition.x, npcOriginalY);

                    while (hurtCallBackQueue.Count > 0)
                    {
                        CommonAttackContext c = hurtCallBackQueue[0];
                        c.doCallBack();
                        hurtCallBackQueue.Remove(c);
                    }
                }
            }

            if (circleGroup == null) { return; }
                
            if (!isStartDead) {
                if (DelayCircleNum <= 0) {
                    if (circleGroup.localScale.x > 1.0f) {
                        float sc = circleGroup.localScale.x - 0.1f;
                        circleGroup.localScale = new Vector3(sc, sc, 1);
                        if (circleGroup.localScale.x < 1.0f) {
                            circleGroup.localScale = new Vector3(1, 1, 1);
                        }
                    }
                }
                else {
                    DelayCircleNum--;
                }

                if (DelayColorNum <= 0) {
                    float vv = material.GetFloat("_FillPhase");
                    if (vv > 0) {
                        vv -= 0.3f;
                        material.SetFloat("_FillPhase", vv);

                        if (vv <= 0) {
                            material.SetFloat("_FillPhase", 0);
                        }
                    }
                }
            }

            // A null observer list returns early, so the dead-observer list is skipped that call
            // as well.
            if (enemyData == null || enemyData.ObserverDataList == null)
                return;

            for (int i = 0; i < enemyData.ObserverDataList.Count; i++)
            {
                BattleObserverData item = enemyData.ObserverDataList[i];
                if (item != null)
                    item.tick();
            }

            if (enemyData == null || enemyData.DeadObserverDataList == null)
                return;

            for (int i = 0; i < enemyData.DeadObserverDataList.Count; i++)
            {
                BattleObserverData item = enemyData.DeadObserverDataList[i];
                if (item != null)
                    item.tick();
            }
        }

        /// <summary>
        /// Moves the body down ATTACK_LENGTH over 0.2 seconds. The target is computed before the
        /// previous tween is completed. The callback runs on its own 0.2-second timer, not on tween
        /// completion, so it still fires if a hit kills the tween.
        /// </summary>
        public void attackAction(Action callBack)
        {
            if (npcGroup == null) return;

            float npcY = npcGroup.anchoredPosition.y - ATTACK_LENGTH;

            if (tw_npcGroup != null) { tw_npcGroup.Kill(true); tw_npcGroup = null; }

            tw_npcGroup = npcGroup.DOAnchorPos(new Vector2(npcGroup.anchoredPosition.x, npcY), 0.2f);
            tw_npcGroup.SetEase(Ease.Linear);
            UnityUtil.DelayTimeCall(0.2f, monoSkin, callBack);
            tw_npcGroup.OnComplete(() => {
                tw_npcGroup = null;
            });
            tw_npcGroup.Play();
        }

        /// <summary>
        /// Mirror of attackAction that moves the body up by ATTACK_LENGTH; unlike attackAction, it
        /// has no npcGroup check.
        /// </summary>
        public void attackEndAction(Action callBack)
        {
            float npcY = npcGroup.anchoredPosition.y + ATTACK_LENGTH;

            if (tw_npcGroup != null) { tw_npcGroup.Kill(true); tw_npcGroup = null; }

            tw_npcGroup = npcGroup.DOAnchorPos(new Vector2(npcGroup.anchoredPosition.x, npcY), 0.2f);
            tw_npcGroup.SetEase(Ease.Linear);
            UnityUtil.DelayTimeCall(0.2f, monoSkin, callBack);
            tw_npcGroup.OnComplete(() => {
                tw_npcGroup = null;
            });
            tw_npcGroup.Play();
        }

        //刷新血量UI
        public void RefreshHp(int cutCurHp = 0, bool isForceRefreshHpUI = false)
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.Set2BHpRate(enemyData, cutCurHp, isForceRefreshHpUI);
                mainBossHp.UpdateMaxHpValue(enemyData.getMaxHp());
                mainBossHp.setNewHp(enemyData.getHp());
            }
            else
            {
                hpLabel.Set2BHpRate(enemyData, cutCurHp);
                hpLabel.UpdateMaxHpValue(enemyData.getMaxHp());
                hpLabel.setNewHp(enemyData.getHp(), enemyData.getShieldHp());
            }
        }

        /// <summary>
        /// Affects only the small HP bar, including for bosses.
        /// </summary>
        public void SetHpUIColor(Color color, bool isReset)
        {
            hpLabel.SetHpImageColor(color, isReset);
        }

        //刷新最大血量
        public void RefreshMaxHp()
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.UpdateMaxHpValue(enemyData.getMaxHp());
            }
            else
            {
                hpLabel.UpdateMaxHpValue(enemyData.getMaxHp());
            }
        }

        //加血
        public void addHp()
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.setNewHp(enemyData.getHp());
            }
            else
            {
                hpLabel.setNewHp(enemyData.getHp(), enemyData.getShieldHp());
            }
        }

        //减血
        public void reduceHp()
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.setNewHp(enemyData.getHp());
            }
            else
            {
                hpLabel.setNewHp(enemyData.getHp(), enemyData.getShieldHp());
            }
        }

        /// <summary>
        /// Returns the HP the view currently shows, truncated to int, which can lag behind
        /// enemyData while the bar animates.
        /// </summary>
        public int getHp()
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                return (int)mainBossHp.getHp();
            }
            return (int)hpLabel.getHp();
        }

        /// <summary>
        /// An impact effect plays when the body sits more than 2 units below its recoil peak, at
        /// most once per 0.1 seconds. At rest the gap is 6, so it plays. Right after recoil the gap
        /// is 0, so it doesn't. It then kills the move tween, starts the recoil on the next frame,
        /// enlarges the circle with no hold and sets the flash to full.
        /// </summary>
        private void CommonHurtSame(int realDamage, int damage, CommonAttackContext callback, string damageText,
            string damageSkin)
        {
            if (npcOriginalY + EnemyItem.BACK_LENGTH - npcGroup.anchoredPosition.y > 2)
            {
                if (oldTime == 0 || Time.time - oldTime >= 0.1f)
                {
                    oldTime = Time.time;
                    enemyData.showZhuangjiEffect();
                }
            }

            if (tw_npcGroup != null) {
                tw_npcGroup.Kill(true);
                tw_npcGroup = null;
            }

            UnityUtil.SetFrameOut(1, BackPos);

            circleGroup.localScale = new Vector3(1.3f, 1.3f, 1);
            DelayCircleNum = 0;
            material.SetFloat("_FillPhase", 1);

            // A 3 by 4 grid over damageContent with a -50 x shift. Example: a 300 by 200 content
            // and cell (1, 2) give x between 50 and 150 and y between 100 and 150. The number is
            // placed here, then moved to hurtTextGroup at the same world position.
            if (damage > 0) {
                int columns = 3;
                int rows = 4;
                float columnWidth = damageContent.sizeDelta.x / columns;
                float rowsHeight = damageContent.sizeDelta.y / rows;

                DamageUI di = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
                float x = areaSep * columnWidth + Random.Range(0, columnWidth) - 50;
                float y = areaSepY * rowsHeight + Random.Range(0, rowsHeight);
                di.transform.SetParent(damageContent);
                di.rectTransform.localScale = new Vector3(1, 1, 1);
                di.rectTransform.anchoredPosition = new Vector2(x, y);
                Vector2 pos = new Vector2(di.rectTransform.transform.position.x,
                    di.rectTransform.transform.position.y);
                di.transform.SetParent(battleScene.hurtTextGroup);
                di.rectTransform.position = pos;
                di.show(damage.ToString(), damageSkin, null, "");
                // HP is redrawn only when damage is positive, and the grid advances after the
                // number is shown.
                reduceHp();

                areaSep = (areaSep + 1) % columns;
                areaSepY = (areaSepY + 1 + Random.Range(0, 2)) % rows;
            }
        }

        //普通伤害飘字及受击
        public void commonHurt(int realDamage, int damage, CommonAttackContext callback, string damageText, string damageSkin, Vector3 pos)
        {
            CommonHurtSame(realDamage, damage, callback, damageText, damageSkin);
            if (!String.IsNullOrEmpty(damageText))
            {
                ShowHurtTextPos(damageText, damageSkin, pos);
            }
        }
        
        //普通伤害飘字及受击
        public void commonHurt(int realDamage, int damage, CommonAttackContext callback, string damageText = null,
            string damageSkin = null)
        {
            CommonHurtSame(realDamage, damage, callback, damageText, damageSkin);
            if (!string.IsNullOrEmpty(damageText))
            {
                showHurtText(damageText, damageSkin);
            }
        }

        //技能伤害飘字及受击
        public void skillHurt(ConfImpact confImpact, int hurtAmount, int[] hurtInterval, int damageTime, int damage, int realDamage, Action callBack = null, Action effctCallBack = null,
            string damageIcon = "", string textFont = "")
        {
            float hurtTime = 0;

            for (int i = 0; i < hurtAmount; i++)
            {
                if (confImpact.cutTime.Length > 0)
                    hurtTime = confImpact.cutTime[i];
                
                int oneHurtDelayTime = hurtInterval[i];
                if (oneHurtDelayTime == 0) {
                    hurtEffect(hurtTime);
                } else {
                    float time = oneHurtDelayTime / 1000f;
                    TimeUtil.SetTimeOut(time, () => {
                        hurtEffect(hurtTime);
                    });
                }
            }

            // At damageTime milliseconds, a damage of -1 or less only runs the callback; otherwise
            // it shows the number. With zero hits, a single flash plays here. realDamage is added
            // to the world-boss or alliance-titan total for real enemies that are not observers.
            TimeUtil.SetTimeOut(damageTime / 1000f, () => {
                if (damage > -1) {
                    showDamageUI(realDamage, damage, callBack, damageIcon, false, textFont);
                }
                else {
                    EventHelper.Instance.Do(callBack);
                }

                if (hurtAmount == 0) {
                    if (confImpact.cutTime.Length > 0)
                        hurtTime = confImpact.cutTime[0];
                    hurtEffect(hurtTime);
                }

                // 世界BOSS 总伤害计算
                if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleLogic.BattleType.WORLDBOSS_BATTLE && enemyData.IsEnemy && !enemyData.IsObserver)
                {
                    HotSingleton<BattleManager>.Instance.WorldBossTotalDamage += realDamage;
                    NotificationManager.Instance.Notify("ApplicationCMD_WORLD_BOSS_TOTAL_DAMAGE");
                }
                
                // 联盟巨兽 总伤害计算
                if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleLogic.BattleType.ALLIANCE_TITAN && enemyData.IsEnemy && !enemyData.IsObserver)
                {
                    HotSingleton<BattleManager>.Instance.AllianceTitanTotalDamage += realDamage;
                    NotificationManager.Instance.Notify("ApplicationCMD_ALLIANCE_TITAN_TOTAL_DAMAGE");
                }
            });
        }

        //buff、debuff伤害飘字
        public void buffHurt(int realDamage, int damage, Action callBack = null, string buffImage = "", float hurtTime = 0, bool isbuff = true)
        {
            showDamageUI(realDamage, damage, null, buffImage, isbuff);
            hurtEffect(hurtTime);
            
            // 世界BOSS 总伤害计算
            if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleLogic.BattleType.WORLDBOSS_BATTLE && enemyData.IsEnemy && !enemyData.IsObserver)
            {
                HotSingleton<BattleManager>.Instance.WorldBossTotalDamage += realDamage;
                NotificationManager.Instance.Notify("ApplicationCMD_WORLD_BOSS_TOTAL_DAMAGE");
            }
                        
            // 联盟巨兽 总伤害计算
            if (HotSingleton<BattleManager>.Instance.currentBattleType == BattleLogic.BattleType.ALLIANCE_TITAN && enemyData.IsEnemy && !enemyData.IsObserver)
            {
                HotSingleton<BattleManager>.Instance.AllianceTitanTotalDamage += realDamage;
                NotificationManager.Instance.Notify("ApplicationCMD_ALLIANCE_TITAN_TOTAL_DAMAGE");
            }
        }

        /// <summary>
        /// 伤害飘字
        /// </summary>
        public void showDamageUI(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, string textFont = "")
        {
            if (damageContent == null)
                return;

            reduceHp();
            EventHelper.Instance.Do(callBack);
            if (damage > 0) {
                int columns = 3;
                int rows = 4;
                float columnWidth = damageContent.sizeDelta.x / columns;
                float rowsHeight = damageContent.sizeDelta.y / rows;

                DamageUI di = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
                float x = areaSep * columnWidth + Random.Range(0, columnWidth) - 50;
                float y = areaSepY * rowsHeight + Random.Range(0, rowsHeight);
                di.transform.SetParent(damageContent);
                di.rectTransform.localScale = new Vector3(1, 1, 1);
                di.rectTransform.anchoredPosition = new Vector2(x, y);
                Vector2 pos = new Vector2(di.rectTransform.transform.position.x,
                    di.rectTransform.transform.position.y);
                di.rectTransform.position = pos;
                areaSep = (areaSep + 1) % columns;
                areaSepY = (areaSepY + 1 + Random.Range(0, 2)) % rows;
                
                di.transform.SetParent(battleScene.hurtTextGroup);
                di.show(damage.ToString(), string.IsNullOrEmpty(textFont) ? DamageUI.commonSkin : textFont, null, buffImage);
            }

        }

        //延迟显示伤害飘字
        public void showDamageUIWithDelayTime(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, int delayTime = 0)
        {
            if (damageContent == null)
                return;

            UnityUtil.DelayTimeCall(delayTime / 1000f, monoSkin, () => {
                showDamageUI(realDamage, damage, callBack, buffImage, isBuff);
            });
        }

        /// <summary>
        /// Shows the localised decay text at the origin of powerContent using the observer-death
        /// skin.
        /// </summary>
        public void ShowObserverDestroyUI(Action callBack = null)
        {
            DamageUI di = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
            di.transform.SetParent(powerContent);
            di.rectTransform.anchoredPosition3D = Vector3.zero;
            di.rectTransform.localScale = new Vector3(1, 1, 1);
            string decayText = LanguageManager.Instance.GetLanguageText("mythic_titan_mana_decay");
            di.show(decayText, DamageUI.ObserverDead, callBack);
        }

        //人的回弹
        private void BackPos()
        {
            if (npcGroup == null) return;

            float npcY = npcOriginalY + EnemyItem.BACK_LENGTH;

            npcGroup.DOAnchorPos(new Vector2(npcGroup.anchoredPosition.x, npcY), 0.03f);
        }

        //受击特效
        private void hurtEffect(float hitTime)
        {
            if (npcGroup == null) return;

            if (tw_npcGroup != null)
            {
                tw_npcGroup.Kill(true);
                tw_npcGroup = null;
            }

            UnityUtil.SetFrameOut(1, BackPos);

            circleGroup.localScale = new Vector3(1.3f, 1.3f, 1);
            DelayCircleNum = 3;
            material.SetFloat("_FillPhase", 1);

            if (hitTime > 0)
            {
                DelayColorNum = 1;
                UnityUtil.DelayTimeCall(hitTime / 1000f, monoSkin, () => {
                    DelayColorNum = 0;
                });
            }
            else
            {
                DelayColorNum = 0;
            }
        }

        /// <summary>
        /// Holds a full flash for hitTime milliseconds; a hitTime of 0 or less leaves the shader
        /// untouched.
        /// </summary>
        public void ShowWhiteColor(float hitTime)
        {
            if (hitTime <= 0)
                return;

            material.SetFloat("_FillPhase", 1);

            if (hitTime > 0)
            {
                DelayColorNum = 1;
                UnityUtil.DelayTimeCall(hitTime / 1000f, monoSkin, () => {
                    DelayColorNum = 0;
                });
            }
            else
            {
                DelayColorNum = 0;
            }
        }

        /// <summary>
        /// Always shows the number, even 0. A buff heal with an icon is pinned just right of the
        /// body at the damage text height and doesn't advance the grid. Other heals use the grid
        /// with its -50 shift.
        /// </summary>
        public void skillRecover(int damage, float delay, Action callBack = null, string buffImage = "", float hitTime = 0, string lableType = "huixue_fnt", bool isBuff = true) {
            if (damageContent == null)
                return;

            addHp();
            EventHelper.Instance.Do(callBack);
            int columns = 3;
            int rows = 4;
            float columnWidth = damageContent.sizeDelta.x / columns;
            float rowsHeight = damageContent.sizeDelta.y / rows;

            DamageUI di = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
            float x = areaSep * columnWidth + Random.Range(0, columnWidth) - 50;
            float y = areaSepY * rowsHeight + Random.Range(0, rowsHeight);
            di.transform.SetParent(damageContent);
            di.rectTransform.localScale = new Vector3(1, 1, 1);
            if (!string.IsNullOrEmpty(buffImage) && isBuff)
            {
                di.rectTransform.position = new Vector3(npcGroup.position.x + 0.1f, damaTC.position.y + 0.2f);
            }
            else
            {
                di.rectTransform.anchoredPosition = new Vector2(x, y);
                Vector2 pos = new Vector2(di.rectTransform.transform.position.x, di.rectTransform.transform.position.y);
                di.rectTransform.position = pos;
                areaSep = (areaSep + 1) % columns;
                areaSepY = (areaSepY + 1 + Random.Range(0, 2)) % rows;
            }
            di.transform.SetParent(battleScene.hurtTextGroup);
            di.show(damage.ToString(), lableType, null, buffImage);
        }

        /// <summary>
        /// Returns null when the same text is already floating and repeat is false. Otherwise it
        /// records the text and removes the first matching entry when the DamageUI calls back.
        /// </summary>
        private DamageUI SameShowHurtText(string damageText, string damageSkin, bool repeat = false)
        {
            if (!repeat) {
                for (int i = 0; i < hurtTextContent.Count; i++) {
                    if (hurtTextContent[i] == damageText) {
                        return null;
                    }
                }
            }

            hurtTextContent.Add(damageText);
            DamageUI di = BattlePreLoadRes.getFreeDamageUIItem(DamageUI.commonSkin);
            di.show(damageText, damageSkin, () => {
                int deleteIndex = -1;
                for (int i = 0; i < hurtTextContent.Count; i++) {
                    if (hurtTextContent[i] == damageText) {
                        deleteIndex = i;
                        break;
                    }
                }

                if (deleteIndex != -1) {
                    hurtTextContent.RemoveAt(deleteIndex);
                }
            });
            return di;
        }

        // 控制飘血层级，暂时只用于必杀
        public void ShowHurtTextPos(string damageText, string damageSkin, Vector3 pos, bool repeat = false) {
            var di = SameShowHurtText(damageText, damageSkin, repeat);
            if(di) {
                di.rectTransform.position = pos;
            }
        }
        
        /// <summary>
        /// Uses a 3 by 3 grid over damageTextContent. Only the row is used: x stays at the
        /// container's anchored x, so texts stack vertically. It is positioned, then reparented to
        /// hurtTextGroup.
        /// </summary>
        public void showHurtText(string damageText, string damageSkin, bool repeat = false, Action callbackComplete = null)
        {
            var di = SameShowHurtText(damageText, damageSkin, repeat);
            if (di == null)
            {
                return;
            }
            int columns = 3;
            int rows = 3;
            float columnWidth = damageTextContent.sizeDelta.x / columns;
            float rowsHeight = damageTextContent.sizeDelta.y / rows;

            float x = areaSep * columnWidth + Random.Range(0, columnWidth);
            float y = areaSepY * rowsHeight + Random.Range(0, rowsHeight);
            di.transform.SetParent(damageTextContent);
            di.rectTransform.localScale = new Vector3(1, 1, 1);
            di.rectTransform.anchoredPosition = new Vector2(damageTextContent.anchoredPosition.x, y);
            Vector2 pos = new Vector2(di.rectTransform.transform.position.x,
                di.rectTransform.transform.position.y);

            di.transform.SetParent(battleScene.hurtTextGroup);
            di.rectTransform.position = pos;
            areaSep = (areaSep + 1) % columns;
            areaSepY = (areaSepY + 1 + Random.Range(0, 2)) % rows;
        }

        //复活
        public void revive(int hp)
        {
            SkillNameText.transform.parent.gameObject.SetActive(false);
            monoSkin.StopAllCoroutines();
            EnemyItem _this = this;
            transform.localScale = Vector3.one;

            _this.npcGroup.gameObject.SetActive(true);
            _this.circleImage.gameObject.SetActive(true);
            _this.hpLabel.gameObject.SetActive(true);
            xiaoBaojian.gameObject.SetActive(true);
            hpLabel.gameObject.SetActive(true);
            roundLabel.gameObject.SetActive(true);
            if (MinionGroup) {
                MinionGroup.gameObject.SetActive(true);
            }
            CircleAnim.gameObject.SetActive(true);
            _this.hpLabel.revive(hp, enemyData.getPower());

            InitBody();
            refreshRound();

            circleImage.color = new Color(1, 1, 1, 1);

            if (BattleHumanEx.IsFullPowerMax(enemyData))
            {
                clearPowerFullEffect();
                _this.fullPower();
            }
            InitColorBlindness();
            InitUIRoot();
        }

        //播放死亡动画
        public void playDead(CallBackContext callBack = null)
        {
            isStartDead = true;

            if (circleEff) {
                PoolInstantiater.UnSpawn(true, circleEff, null, false);
                circleEff.transform.SetParent(PoolManager.SingleTon().transform);
                circleEff = null;
            }

            if (yujingEff) {
                PoolInstantiater.UnSpawn(true, yujingEff, null, false);
                yujingEff.transform.SetParent(PoolManager.SingleTon().transform);
                yujingEff = null;
            }

            if (evolutionEff) {
                PoolInstantiater.UnSpawn(true, evolutionEff, null, false);
                evolutionEff.transform.SetParent(PoolManager.SingleTon().transform);
                evolutionEff = null;
            }
            
            while (hurtCallBackQueue.Count > 0)
            {
                CommonAttackContext c = hurtCallBackQueue[0];
                c.doCallBack();
                hurtCallBackQueue.Remove(c);
            }

            bool wasSelected = selectMovie;
            if (enemyData.boss) {
                bossDead(callBack);
            }
            else {
                normolDead(callBack);
                MatchEffectManager.PlayDeadEffect(enemyData.getSkillEndPoint(), () => {
                });
            }

            roundLabel.gameObject.SetActive(false);
            if (wasSelected || selectMovie)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.clearTarget();
                cancelSelect();
            }
        }

        /// <summary>
        /// Plays the circle and body fades in parallel coroutines. Drops and the callback come from
        /// normalDeadFade. After 0.6 seconds the HP, icons, markers and minions are hidden.
        /// </summary>
        private void normolDead(CallBackContext callBack = null)
        {
            clearItemChoose();
            cancelSelect();
            monoSkin.StartCoroutine(normalDead());
            monoSkin.StartCoroutine(normalDeadFade(callBack));
            // 播放怪物死亡音效
            SoundManager.Instance.PlaySound(26);
            UnityUtil.DelayTimeCall(0.6f, monoSkin, () => {
                MatchEffectManager.PlayDeadWuEffect(npcGroup.position, () => {
                });

                Image_ColorBlindness.gameObject.SetActive(false);
                FamilyIconImage.gameObject.SetActive(false);
                FamilyIconText.gameObject.SetActive(false);
                hpLabel.gameObject.SetActive(false);
                mainBossHp.gameObject.SetActive(false);
                xiaoBaojian.gameObject.SetActive(false);
                if (MinionGroup) {
                    MinionGroup.gameObject.SetActive(false);
                }
            });
        }

        /// <summary>
        /// The circle holds its 1.3 scale for 30 ticks and darkens to 70% black over 0.5 seconds.
        /// After 0.44 seconds it fades out over 1 second and shrinks back over 0.8 seconds.
        /// </summary>
        private IEnumerator normalDead()
        {
            DelayCircleNum = 30;

            circleGroup.localScale = new Vector3(1.3f, 1.3f, 1);
            circleImage.DOKill();
            circleImage.DOColor(new Color(0, 0, 0, 0.7f), 0.5f).Play();
            yield return wait044Seconds;

            circleImage.DOKill();
            circleImage.DOColor(new Color(0, 0, 0, 0), 1f).Play();
            circleGroup.DOScale(new Vector3(1f, 1f, 1), 0.8f).Play();
            CircleAnim.gameObject.SetActive(false);
        }

        /// <summary>
        /// Counts one material per 50 units. Example: 3 boxes and 260 material give 5, so 8 are
        /// added. If the global count then reaches 40, each count is scaled by 0.75, giving 2 boxes
        /// and 3 materials. The caps of 7 apply after that. The screen totals use the unscaled
        /// amounts.
        /// </summary>
        private IEnumerator normalDeadFade(CallBackContext callBack)
        {
            StopXiaoBaojian();
            Color color = Color.white;
            xiaoBaojian.color = color;
            xiaoBaojian.DOColor(new Color(color.r, color.g, color.b, 0f), 0.4f).Play();

            if (!enemyData.boss)
            {
                monoSkin.StartCoroutine(EnemyDeadAnim());
            }

            int boxAmount = enemyData.boxAmount;
            int materialAmount = enemyData.MaterialAmount / 50;
            int addNum = boxAmount + materialAmount;

            _dropItemNum += addNum;

            yield return wait1d7Seconds;

            //同屏最多只显示30个掉落物品
            if (_dropItemNum > 30)
            {
                float n = 30f / _dropItemNum;
                boxAmount = (int) (boxAmount * n);
                materialAmount = (int) (materialAmount * n);
            }

            // The callback runs 0.7 seconds in, before the drops spawn. A non-boss with no HP left
            // then returns its body to the pool and collapses to scale 0.
            if (callBack != null)
            {
                callBack.doCallBack();
            }

            if (!enemyData.boss) {
                isStartDead = false;

                if(enemyData.getHp() <= 0) {
                    PoolInstantiater.UnSpawn(true, EnemyObj, null, false);
                    transform.localScale = Vector3.zero;
                }
            }

            //最多掉落7只宝箱
            if (boxAmount > 7)
            {
                boxAmount = 7;
            }
            //最多掉落7只肉铁
            if (materialAmount > 7)
            {
                materialAmount = 7;
            }

            for (int i = 0; i < boxAmount; i++)
            {
                drop(dropBoxName);
            }

            for (int i = 0; i < materialAmount; i++)
            {
                drop(dropMaterialName);
            }

            // After 1.5 seconds this enemy's share is removed from the global count, clamped at 0,
            // and the box and resource labels are updated.
            UnityUtil.DelayTimeCall(1.5f, monoSkin, () => {
                //同屏最多只显示30个掉落物品
                _dropItemNum -= addNum;

                if (_dropItemNum < 0)
                {
                    _dropItemNum = 0;
                }

                battleScene.dropAmount += enemyData.boxAmount;
                battleScene.boxAmount.text = battleScene.dropAmount.ToString();
                HotSingleton<BattleServerModel>.Instance.DropFoodAndIron += enemyData.MaterialAmount;
                battleScene.resAmount.text = HotSingleton<BattleServerModel>.Instance.DropFoodAndIron.ToString();
            });
        }

        /// <summary>
        /// Timeline: an immediate titan effect for BigBoss and WorldBoss, the start effect and the
        /// sound. BossDeadAnim starts at 0.35 seconds. The circle pulses at 0.65 seconds and resets
        /// at 0.85. The explosion sound plays at 0.8 seconds, and normolDead runs at 1.1 seconds
        /// without the callback.
        /// </summary>
        private void bossDead(CallBackContext callBack = null)
        {
            if (bossEff) {
                PoolInstantiater.UnSpawn(true, bossEff, null, false);
                bossEff.transform.SetParent(PoolManager.SingleTon().transform);
                bossEff = null;
            }

            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                MatchEffectManager.PlayTitanDeadEffect(transform.position, () => {
                });
            }

            MatchEffectManager.PlayBossDeadStartEffect(transform.position);
            // 播放Boss死亡音效
            SoundManager.Instance.PlaySound(27);

            TimeUtil.SetTimeOut(0.55f, () => {
                UnityUtil.DelayTimeCall(0.1f, monoSkin, () => {
                    DelayCircleNum = 30;
                    circleGroup.DOScale(new Vector3(1.3f, 1.3f, 1), 0.2f).Play();
                    circleImage.DOColor(new Color32(41, 33, 0, 255), 0.2f).Play();
                    UnityUtil.DelayTimeCall(0.2f, monoSkin, () => {
                        circleGroup.DOKill();
                        circleImage.DOKill();
                        npcImageMask.DOKill();
                        circleGroup.localScale = new Vector3(1, 1, 1);
                        circleImage.color = new Color(1, 1, 1, 1);
                        npcImageMask.color = new Color(1, 1, 1, 0);
                    });
                    UnityUtil.DelayTimeCall(0.45f, monoSkin, () => {
                        normolDead();
                    });
                });

                UnityUtil.DelayTimeCall(0.25f, monoSkin, () => {
                    // 播放Boss爆炸音效
                    SoundManager.Instance.PlaySound(28);
                    // 泰坦怪死亡，不需要特效，否则特效看起来会卡
                    if (enemyData.Boss() != (int)ConfBoss.BigBoss && enemyData.Boss() != (int)ConfBoss.WorldBoss)
                    {
                        MatchEffectManager.PlayBossDeadEffect(transform.position, () => {
                        });
                    }
                });
            });

            UnityUtil.DelayTimeCall(0.35f, monoSkin, () => {
                monoSkin.StartCoroutine(BossDeadAnim(callBack));
            });
        }
        
        /// <summary>
        /// targetFrameRate divided by 60. It scales frame counts and step sizes so the fades take
        /// about the same time at other frame rates. Example: at 30 fps the value is 0.5, so 6
        /// steps become 3 steps of 0.332.
        /// </summary>
        float timeFrame;

        /// <summary>
        /// Flashes white for one frame, ramps the fill phase to about 1 (0.166 times 6 frames at 60
        /// fps), turns the fill red over 12 frames, then fades the red and its alpha over 22
        /// frames.
        /// </summary>
        private IEnumerator EnemyDeadAnim()
        {
            WaitForEndOfFrame w = new WaitForEndOfFrame();
            timeFrame = Application.targetFrameRate / 60f;
            material.SetFloat("_FillPhase", 1);
            material.SetColor("_FillColor", Color.white);
            int count = 2;
            yield return w;
            material.SetFloat("_FillPhase", 0);
            material.SetColor("_FillColor", Color.white);

            float vv = 0;

            count = Mathf.CeilToInt(6 * timeFrame);
            while (count-- > 0) {
                material.SetFloat("_FillPhase", vv);

                vv += 0.166f / timeFrame;
                yield return w;
            }

            material.SetFloat("_FillPhase", 1);
            count = Mathf.CeilToInt(12 * timeFrame);
            vv = 1;
            while (count-- > 0) {
                material.SetColor("_FillColor", new Color(1, vv, vv, 1));
                vv -= 0.0833f / timeFrame;
                yield return w;
            }

            material.SetColor("_FillColor", new Color(1, 0, 0, 1));
            count = Mathf.CeilToInt(22 * timeFrame);
            vv = 1;
            while (count-- > 0) {
                material.SetColor("_FillColor", new Color(vv, 0, 0, vv));
                vv -= 0.046f / timeFrame;
                yield return w;
            }
        }

        Color fillColor;
        
        /// <summary>
        /// Ramps a red fill over 30 frames (0.034 times 30 is about 1), pauses two frames, flashes
        /// white, blends white to red over 25 frames, then red to black over 20, then fades the
        /// black out over 25. Only then does the callback run and the body hide when HP is 0 or
        /// less.
        /// </summary>
        private IEnumerator BossDeadAnim(CallBackContext callBack)
        {
            WaitForEndOfFrame w = new WaitForEndOfFrame();
            timeFrame = Application.targetFrameRate / 60f;
            material.SetFloat("_FillPhase", 0);
            material.SetColor("_FillColor", Color.red);

            int count = Mathf.CeilToInt(30 * timeFrame);
            float vv = 0;


            while (count-- > 0) {
                material.SetFloat("_FillPhase", vv);
                vv += 0.034f / timeFrame;
                yield return w;
            }

            material.SetFloat("_FillPhase", 0);
            material.SetColor("_FillColor", Color.white);
            count = 2;
            while (count-- > 0) {
                yield return w;
            }

            material.SetFloat("_FillPhase", 1);

            material.SetColor("_FillColor", Color.white);
            yield return w;

            count = Mathf.CeilToInt(25 * timeFrame);
            vv = 0;
            while (count-- > 0) {
                fillColor = Color.Lerp(Color.white, Color.red, vv);
                material.SetColor("_FillColor", fillColor);
                
                vv += 0.04f / timeFrame;
                yield return w;
            }

            material.SetColor("_FillColor", new Color(1, 0, 0, 1));
            count = Mathf.CeilToInt(20 * timeFrame);
            vv = 0;
            while (count-- > 0) {
                fillColor = Color.Lerp(Color.red, Color.black, vv);
                material.SetColor("_FillColor", fillColor);
                
                vv += 0.05f / timeFrame;
                yield return w;
            }

            count = Mathf.CeilToInt(25 * timeFrame);
            vv = 1;
            while (count-- > 0) {
                material.SetColor("_FillColor", new Color(0, 0, 0, vv));
                vv -= 0.04f / timeFrame;
                yield return w;
            }
            
            if (callBack != null)
            {
                callBack.doCallBack();
            }

            isStartDead = false;

            if (enemyData.getHp() <= 0) {
                PoolInstantiater.UnSpawn(true, EnemyObj, null, false);
                transform.localScale = Vector3.zero;
            }
        }

        /// <summary>
        /// Instant death with no animation, drops or callback. Every marker is returned and the
        /// body is unspawned and collapsed regardless of HP.
        /// </summary>
        public void PlayDeadQuickly()
        {
            Image_ColorBlindness.gameObject.SetActive(false);
            FamilyIconImage.gameObject.SetActive(false);
            FamilyIconText.gameObject.SetActive(false);
            hpLabel.gameObject.SetActive(false);
            mainBossHp.gameObject.SetActive(false);
            xiaoBaojian.gameObject.SetActive(false);
            CircleAnim.gameObject.SetActive(false);
            if (MinionGroup) {
                MinionGroup.gameObject.SetActive(false);
            }
            roundLabel.gameObject.SetActive(false);

            circleImage.color = new Color(0, 0, 0, 0);

            if (circleEff) {
                PoolInstantiater.UnSpawn(true, circleEff, null, false);
                circleEff.transform.SetParent(PoolManager.SingleTon().transform);
                circleEff = null;
            }

            if (yujingEff) {
                PoolInstantiater.UnSpawn(true, yujingEff, null, false);
                yujingEff.transform.SetParent(PoolManager.SingleTon().transform);
                yujingEff = null;
            }

            if (bossEff) {
                PoolInstantiater.UnSpawn(true, bossEff, null, false);
                bossEff.transform.SetParent(PoolManager.SingleTon().transform);
                bossEff = null;
            }
            if (evolutionEff) {
                PoolInstantiater.UnSpawn(true, evolutionEff, null, false);
                evolutionEff.transform.SetParent(PoolManager.SingleTon().transform);
                evolutionEff = null;
            }

            PoolInstantiater.UnSpawn(true, EnemyObj, null, false);
            transform.localScale = Vector3.zero;
        }

        //掉落宝箱、材料
        private void drop(string dropStatus)
        {
            int _pixelLength = 2;
            float itemYPos = 0;
            float dropItemX = globalDropPoint.y + 0.1f;
            float dropItemXPos = globalDropPoint.x - 0.5f - Random.Range(0, _pixelLength);
            float dropItemYPos = globalDropPoint.y + 0.5f + Random.Range(0, _pixelLength);

            Vector2 playerPointPos = new Vector2(dropItemXPos, dropItemYPos);
            Vector2 itemPoint = Vector2.zero;

            if (dropStatus == dropBoxName)
            {
                itemYPos = globalDropPoint.x - 0.15f;
                itemPoint = HotSingleton<BattleManager>.Instance.getBoxPoint();
            }
            else
            {
                itemYPos = globalDropPoint.x + 0.15f;
                itemPoint = HotSingleton<BattleManager>.Instance.getMarterialPoint();
            }

            Vector2 monsterPointPos = new Vector2(itemYPos, dropItemX);

            DropItem di = BattlePreLoadRes.GetFreeDropItem();
            di.Init(monsterPointPos, playerPointPos, itemPoint, dropStatus);
            di.rectTransform.localScale = dropScale;
            di.transform.SetParent(battleScene.TopUI, false);
            di.rectTransform.position = new Vector2(itemYPos, dropItemX + 0.3f);
            di.transform.DOMoveY(dropItemX, 0.2f);
            di.rectTransform.DOScale(Vector3.one, 0.2f).OnComplete(() => {
                if (di)
                {
                    di.StartCollect();
                }
            });
        }

        //选定
        public void select()
        {
            EnemyItem _this = this;
            
            if (_this.enemyData.isDead() || _this.enemyData.getHp() == 0 || selectMovie != null)
                return;
            
            //选中动画
            var damaTV = damageTextContent.GetComponent<RectTransform>();
            _this.selectMovie =
                MatchEffectManager.selectTargetEffect(
                    new Vector2(npcGroup.position.x, damaTV.transform.position.y + 0.4f));
        }

        //取消选定
        public void cancelSelect()
        {
            if (selectMovie)
            {
                PoolInstantiater.UnSpawn(true, selectMovie, null, false);
                selectMovie.transform.SetParent(PoolManager.SingleTon().transform);
                selectMovie = null;
            }
        }

        /// <summary>
        /// Same placement and guards as select, but keeps a separate taunt marker that
        /// RemoveTauntMovie returns to the pool.
        /// </summary>
        public void AddTauntMovie()
        {
            if (enemyData.isDead() || enemyData.getHp() == 0 || TauntMovie != null)
                return;
            
            //选中动画
            var damaTV = damageTextContent.GetComponent<RectTransform>();
            TauntMovie =
                MatchEffectManager.TauntTargetEffect(
                    new Vector2(npcGroup.position.x, damaTV.transform.position.y + 0.4f));
        }

        public void RemoveTauntMovie()
        {
            if (TauntMovie)
            {
                PoolInstantiater.UnSpawn(true, TauntMovie, null, false);
                TauntMovie.transform.SetParent(PoolManager.SingleTon().transform);
                TauntMovie = null;
            }

        }

        /// <summary>
        /// Shows maximum power, then applies the full-power badge and warning unless a control
        /// state blocks it.
        /// </summary>
        public void fullPower()
        {
            setPower(enemyData.getMaxPower());
            setPowerFullEffect();
        }

        /// <summary>
        /// Clears the badge first, so the countdown comes back, then shows zero power.
        /// </summary>
        public void clearPower()
        {
            clearPowerFullEffect();
            setPower(0);
        }

        //清除法力值满状态
        public void clearPowerFullEffect()
        {
            if (enemyData.round != 0)
            {
                roundLabel.text = enemyData.round.ToString();
                EventHelper.Instance.Do(showyujingEff);
            }
        }

        //设置法力值满状态
        public void setPowerFullEffect()
        {
            if (enemyData.silence)
            {
                return;
            }
            if (enemyData.sleep) {
                return;
            }

            if (enemyData.dizziness) {
                return;
            }

            roundLabel.text = "S";

            if (enemyData.getHp() <= 0)
            {
                return;
            }

            if (!yujingEff) {
                yujingEff = MatchEffectManager.ShowEnemyWillAttackEff(new Vector3(roundLabel.transform.position.x,roundLabel.transform.position.y,10));
            }

            StartPlayXiaoBaojian();
            yujingEff.SetActive(true);
        }

        //设置敌人即将动手状态
        private void showyujingEff()
        {
            if (enemyData.getHp() <= 0)
            {
                if (yujingEff)
                {
                    PoolInstantiater.UnSpawn(true, yujingEff, null, false);
                    yujingEff.transform.SetParent(PoolManager.SingleTon().transform);
                }
                yujingEff = null;
                return;
            }

            xiaoBaojian.gameObject.SetActive(true);

            if (enemyData.round != 1)
            {
                if (yujingEff)
                {
                    PoolInstantiater.UnSpawn(true, yujingEff, null, false);
                    yujingEff.transform.SetParent(PoolManager.SingleTon().transform);
                }
                yujingEff = null;

                xiaoBaojian.color = Color.white;
                StopXiaoBaojian();
                
                return;
            }

            if (enemyData.IsWeaked)
                return;

            if(!yujingEff) {
                yujingEff =  MatchEffectManager.ShowEnemyWillAttackEff(new Vector3(roundLabel.transform.position.x, roundLabel.transform.position.y, 10));
            }

            StartPlayXiaoBaojian();
            yujingEff.SetActive(true);
        }

        /// <summary>
        /// Acts only while a warning effect exists. false hides it without returning it to the
        /// pool, and true re-runs the round checks.
        /// </summary>
        public void SetYujingState(Boolean active)
        {
            if (yujingEff)
            {
                if (!active)
                {
                    yujingEff.gameObject.SetActive(active);
                    StopXiaoBaojian();
                }
                else
                {
                    showyujingEff();
                }
            }
        }

        //刷新行动度
        public void refreshRound()
        {
            if (BattleHumanEx.IsFullPowerMax(enemyData) && enemyData.silence == false && enemyData.sleep == false && enemyData.dizziness == false) {
                if (roundGroup) {
                    roundGroup.gameObject.SetActive(true);
                }
                setPowerFullEffect();
            } else if (enemyData.round != 0) {
                if (roundGroup) {
                    roundGroup.gameObject.SetActive(true);
                }

                roundLabel.text = enemyData.round.ToString();
                EventHelper.Instance.Do(showyujingEff);
            } else {
                if (roundGroup) {
                    roundGroup.gameObject.SetActive(false);
                }
            }
        }

        //设置法力值
        public void setPower(float power)
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.setPower(power);
            }
            else
            {
                hpLabel.setPower(power, enemyData);
            }
        }

        //********使用道具选中Npc时的动画
        public void itemChoose()
        {
            if (selectItemMovie == null) {
                var damaTV = damageTextContent.GetComponent<RectTransform>();
                selectItemMovie = MatchEffectManager.selectTargetEffect_UseItem(
                    new Vector3(npcGroup.position.x, damaTV.transform.position.y + 0.4f, 10));
            }
            selectItemMovie.SetActive(true);
        }

        //**清除使用道具选中Npc时的动画
        public void clearItemChoose()
        {
            if (selectItemMovie)
            {
                PoolInstantiater.UnSpawn(true, selectItemMovie, null, false);
                selectItemMovie = null;
            }
        }

        //显示技能封印动画
        public void ShowSilenceUI(bool isSilence, bool isRevive = false)
        {
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.PowerSilence(isSilence);
            }
            else
            {
                hpLabel.PowerSilence(isSilence, isRevive);
            }
        }

        /// <summary>
        /// Moves the weak point horizontally to world x and keeps its y.
        /// </summary>
        public void UpdateWeakPoint(float x)
        {
            mainBossHp.WeakPoint.gameObject.SetActive(true);
            mainBossHp.WeakPoint.position = new Vector2(x, mainBossHp.WeakPoint.position.y);
        }

        public float GetWeakPointY()
        {
            return mainBossHp.WeakPoint.position.y;
        }

        public void WeakAnim(bool isWeak)
        {
            SkenAnim.freeze = isWeak;
        }

        public Vector3 GetWeakPointPos()
        {
            return mainBossHp.WeakPoint.position;
        }

        public void SetBossCenterText(string text)
        {
            mainBossHp.SetCenterText(text);
        }

        public void SetWorldBossSkillNameText(string text)
        {
            mainBossHp.SetSkillName(text);
        }

        /// <summary>
        /// Uses absolute anchored x values, 50 and then 0, not offsets. It is not tracked in
        /// tw_npcGroup, and the return tween is skipped if npcGroup has been destroyed.
        /// </summary>
        public void DodgeDamage()
        {
            Tweener t = npcGroup.DOAnchorPos(new Vector2(50, npcGroup.anchoredPosition.y), 0.2f);
            t.SetEase(Ease.Linear);
            t.OnComplete(() => {
                if (!npcGroup)
                    return;
                Tweener ts = npcGroup.DOAnchorPos(new Vector2(0, npcGroup.anchoredPosition.y), 0.2f);
                ts.SetEase(Ease.Linear);
                ts.Play();
            });
            t.Play();
        }

        /// <summary>
        /// Shows the body at 40% alpha and marks the active HP view dead; GhostToNormal reverses
        /// both.
        /// </summary>
        public void DeadGhost()
        {
            SkenAnim.color = new Color(1, 1, 1, 0.4f);
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss)
            {
                mainBossHp.setDead();
            }
            else
            {
                hpLabel.setDead();
            }
        }

        public void SkillGhost()
        {
            SkenAnim.color = new Color(1, 1, 1, 0.4f);
        }

        public void GhostToNormal() {
            SkenAnim.color = Color.white;
            if (enemyData.Boss() == (int)ConfBoss.BigBoss || enemyData.Boss() == (int)ConfBoss.WorldBoss) {
                mainBossHp.revive(enemyData.getHp());
            } else {
                hpLabel.revive(enemyData.getHp(), enemyData.getPower());
            }
        }

        void Start()
        {
        }

        private void OnDestroy()
        {
        }

        /// <summary>
        /// Releases everything recorded in _needUnload and clears the table, so this is meant to
        /// run once.
        /// </summary>
        public void DestroyResource()
        {
            ReplaceAssetManager.UnloadAll(_needUnload);
            _needUnload = null;
        }

        /// <summary>
        /// Raises the tip once per press after 0.35 seconds. Monsters with a config use a
        /// notification, and other enemies use the screen's hero tip. isShowTip stays set until
        /// OnUpMonster closes the tip.
        /// </summary>
        void Update()
        {
            if (!isDown)
                return;

            if (isShowTip)
                return;
            
            if(!isClickCD())
                return;

            isShowTip = true;

            if (enemyData.confMonster != null)
            {
                NotificationManager.Instance.Notify("ApplicationCMD_BATTLE_MONSTER_TIP", new object[] {enemyData});
            }
            else
            {
                battleScene.onShowHeroTip(enemyData);
            }
        }

        public RectTransform GetMinionGroup()
        {
            return MinionGroup;
        }

        /// <summary>
        /// Enables or disables the minion row's horizontal layout.
        /// </summary>
        public void SetMinionGroup(bool bb)
        {
            MinionGroupLayout.enabled = bb;
        }

        public void EnterHiding() {
            SkenAnim.color = new Color(1, 1, 1, 0.4f);
        }

        public void ReturnNormal() {
            SkenAnim.color = new Color(1, 1, 1, 1);
        }

        /// <summary>
        /// Finds the TargetEffect on first use and logs an error, without playing anything, when
        /// the root or its MonoSkin is missing. None hides the effect, and Random and Certain play
        /// their variants.
        /// </summary>
        public void PlayTargetEffect(TargetEffectType type)
        {
            if (targetEffect == null)
            {
                if (TargetEffectRoot != null)
                    targetEffect = TargetEffect.GetByComponent(TargetEffectRoot);
                else
                {
                    LogUtil.LogError("目标特效的根节点不见了");
                    return;
                }
            }

            if (targetEffect == null)
            {
                LogUtil.LogError("目标特效的根节点没有挂载MonoSkin组件");
                return;
            }

            switch (type)
            {
                case TargetEffectType.None:
                    targetEffect.SetDisactive();
                    break;
                case TargetEffectType.Random:
                    targetEffect.PlayRandom();
                    break;
                case TargetEffectType.Certain:
                    targetEffect.PlayCertain();
                    break;
            }
        }

        /// <summary>
        /// Ignored while the text is hidden in the hierarchy; a null or empty text clears the
        /// label.
        /// </summary>
        public void SetFamilyIconText(string text) {
            if (!FamilyIconText.gameObject.activeInHierarchy) {
                return;
            }
            
            if (string.IsNullOrEmpty(text)) {
                FamilyIconText.text = "";
                return;
            }
            FamilyIconText.text = text;
        }
    }
}
