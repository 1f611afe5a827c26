/*
 * Wraps one minion's UI object in battle, reached through a MonoSkin component that it binds
 * itself to as bindData. SetMonoSkin, run by the constructors, looks up the body image, the two HP
 * bar images and the Animation by name. It then applies a gray shader and attaches a MinionObjAnim
 * to the body image, which links back through ParentObj. Init(BattleMinionData) must come after
 * that; it loads the sprite, shows the hero or enemy bar, sizes it from the hp ratio and plays the
 * start clip. SetDead plays the death clip; when the helper later receives "DeadAnimEnd",
 * DeadAnimEnd hands the object to BattlePreLoadRes.UnSpawnMinionItem.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Hot_Project
{
    public class MinionObj : IBattleUnit
    {
        public UnityEngine.UI.Image BodyImage;
        public UnityEngine.UI.Image HeroHpImage;
        public UnityEngine.UI.Image EnemyHpImage;
        public UnityEngine.Animation animation;
        /// <summary>
        /// Width of a full HP bar. SetHp scales it by current over max hp: 50 of 200 hp gives 0.25
        /// * 19 = 4.75.
        /// </summary>
        float TotleHpLen = 19;
        /// <summary>
        /// Bar height, kept the same for both bars and for every hp value, including the empty bar.
        /// </summary>
        float TotleHpheightLen = 2.43f;
        /// <summary>
        /// Null until Init. SetHp and SetHpEmpty do nothing while it is null, but getHp
        /// dereferences it and throws.
        /// </summary>
        BattleMinionData Data;
        private RectTransform _rectTransform;
        /// <summary>
        /// Scale and position for the body image, reapplied on every Init call.
        /// </summary>
        Vector2 imageScale = new Vector2(0.79f, 0.79f);
        Vector3 imagePos = new Vector3(0,5.3f,0);
        public MinionObjAnim AnimObj;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
        #region 构造函数
        public MinionObj() { }
        /// <summary>
        /// If the object has no MonoSkin, nothing is bound and every field stays null.
        /// GetByComponent adds a MonoSkin instead.
        /// </summary>
        public MinionObj(GameObject go) { MonoSkin monoSkin = go.GetComponent<MonoSkin>(); if (monoSkin != null) { SetMonoSkin(monoSkin); } }
        public MinionObj(MonoSkin monoSkin) { this.SetMonoSkin(monoSkin); }
        #endregion

        #region 设置MonoSkin
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // Storing this as bindData is how GetByComponent finds and reuses this instance later.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            // Each lookup is by a name registered on the MonoSkin. BeforeInit dereferences
            // BodyImage right after these lines, so the skin must supply it.
            BodyImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("BodyImage");
            HeroHpImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("HeroHpImage");
            EnemyHpImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("EnemyHpImage");
            animation = monoSkin.GetComponentInMonoSkin<UnityEngine.Animation>("animation");

            // This must run after the lookups, because BeforeInit works on BodyImage.
            AfterSetMonoSkin();
        }
        #endregion

        /// <summary>
        /// Runs BeforeInit, then subscribes OnDestory to the skin's destroy event. Each call adds
        /// one more subscription.
        /// </summary>
        public void AfterSetMonoSkin()
        {
            //需要注销调的时候再来
            BeforeInit();

            //添加组件
            monoSkin.OnDestoryEvent += OnDestory;
        }

        #region 初始化之前初始化变量
        private void BeforeInit()
        {
            // The gray effect set here is what MinionObjAnim.InitMaterial later checks the shader
            // name against.
            ShaderManager.SetEffect(BodyImage.transform, ShaderType.FriendGray);
            // Reuses the helper already bound to the body image's MonoSkin, or creates one.
            // ParentObj lets the helper's "DeadAnimEnd" message reach this object.
            AnimObj = MinionObjAnim.GetByComponent(BodyImage.gameObject);
            AnimObj.ParentObj = this;
        }
        #endregion
        /// <summary>
        /// Requires SetMonoSkin to have run, so that BodyImage, both bars, animation and AnimObj
        /// are set. The steps run in this order: sprite and placement, bar choice, bar size, color
        /// reset, material reset, and finally the start clip.
        /// </summary>
        public void Init(BattleMinionData _data)
        {
            _rectTransform = gameObject.GetComponent<RectTransform>();
            Data = _data;
            // The sprite comes from the icon named in the minion's config, loaded as a map icon.
            BodyImage.sprite = ReplaceAssetManager.LoadSprite(IconType.mapicon, Data.Config.icon);
            BodyImage.rectTransform.localScale = imageScale;
            BodyImage.rectTransform.anchoredPosition3D = imagePos;

            // Exactly one bar is visible, chosen by IsEnemy. SetHp sizes the same bar.
            HeroHpImage.gameObject.SetActive(!Data.IsEnemy);
            EnemyHpImage.gameObject.SetActive(Data.IsEnemy);
            SetHp();
            NormalBody();
            // Resets the body material's fill and alpha before the start clip plays.
            AnimObj.InitMaterial();
            playStarAnim();
        }
        void OnDestory()
        {
            //FixIL 删除报错
        }
        
        /// <summary>
        /// 播放开始动画
        /// </summary>
        void playStarAnim()
        {
            animation.Play("minionStart");
        }
        /// <summary>
        /// 设置血量
        /// </summary>
        public void SetHp()
        {
            if (Data != null)
            {
                // The cast makes this a float division, so 30 of 120 gives 0.25 rather than 0. A
                // max hp of 0 yields infinity or NaN instead of an exception.
                float nowHp = Data.getHp() / (float)Data.getMaxHp() * TotleHpLen;
                // Returns without resizing either bar when the enemy bar's RectTransform is null.
                if (EnemyHpImage.rectTransform == null)
                {
                    return;
                }
                // Only the width changes with hp; the height stays at TotleHpheightLen.
                if (Data.IsEnemy)
                {
                    EnemyHpImage.rectTransform.sizeDelta = new Vector2(nowHp, TotleHpheightLen);
                }
                else
                {
                    HeroHpImage.rectTransform.sizeDelta = new Vector2(nowHp, TotleHpheightLen);
                }

            }
        }
        /// <summary>
        /// Collapses the visible bar to zero width. SetDead calls it as the death clip starts.
        /// </summary>
        private void SetHpEmpty()
        {
            {
                if (Data != null)
                {
                    if (Data.IsEnemy)
                    {
                        EnemyHpImage.rectTransform.sizeDelta = new Vector2(0, TotleHpheightLen);
                    }
                    else
                    {
                        HeroHpImage.rectTransform.sizeDelta = new Vector2(0, TotleHpheightLen);
                    }
                }
            }
        }
        /// <summary>
        /// 更新 明记钟、遣返符 到forHurt0时造成伤害 解除禁锢
        /// </summary>
        public void tick()
        {

        }
        /// <summary>
        /// 显示飘字
        /// </summary>
        /// <param name="damageText">攻击力</param>
        /// <param name="damageSkin">皮肤名称</param>
        public void showHurtText(string damageText,string damageSkin,bool repeat=false,Action callbackComplete=null)
        {
            
        }
        /// <summary>
        /// 技能伤害
        /// </summary>
        /// <param name="confImpact">技能ID</param>
        /// <param name="damage">伤害量</param>
        /// <param name="damageTime">伤害次数</param>
        /// <param name="callBack"></param>
        /// <param name="effctCallBack"></param>
        public void skillHurt(ConfImpact confImpact,
                              int hurtAmount,
                              int[] hurtInterval,
                              int damageTime,
                              int damage,
                              int realDamage,
                              Action callBack = null,
                              Action effctCallBack = null,
                              string damageIcon="",
                              string textFont="")
        {
            
        }
        /// <summary>
        /// 伤害增益
        /// </summary>
        /// <param name="realDamage"></param>
        /// <param name="damage"></param>
        /// <param name="callBack"></param>
        /// <param name="buffImage"></param>
        /// <param name="isBuff"></param>
        public void showDamageUI(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, string textFont = "")
        {
            
        }
        /// <summary>
        /// 伤害
        /// </summary>
        /// <param name="realDamage"></param>
        /// <param name="damage"></param>
        /// <param name="callBack"></param>
        /// <param name="buffImage"></param>
        /// <param name="isBuff"></param>
        public void showDamageUIWithDelayTime(int realDamage, int damage, Action callBack = null, string buffImage = "", bool isBuff = false, int delayTime = 0)
        {
            
        }
        /// <summary>
        /// 技能回血（灵之媚珠）
        /// </summary>
        /// <param name="damage"></param>
        /// <param name="delay"></param>
        /// <param name="callBack"></param>
        /// <param name="buffImage"></param>
        public void skillRecover(int damage, float delay, Action callBack = null, string buffImage = "",float hitTime = 0, string lableType = "huixue_fnt", bool isBuff = true)
        {
            
        }
        /// <summary>
        /// Tints the body red, then NormalBody restores white 0.3 seconds later. The delay is
        /// scheduled through monoSkin.
        /// </summary>
        public void ShowWhiteColor(float hitTime)
        {
            // Unity's bool conversion is false once the Image has been destroyed, so the tint is
            // skipped then.
            if (BodyImage)
            {
                BodyImage.color = Color.red;
            }
            // The restore is scheduled even when BodyImage is missing.
            UnityUtil.DelayTimeCall(0.3f, monoSkin, NormalBody);
        }
        void NormalBody()
        {
            if (BodyImage)
            {
                BodyImage.color = Color.white;
            }
        }
        /// <summary>
        /// Throws before Init, because Data is still null.
        /// </summary>
        public int getHp()
        {
            return (int)Data.getHp();
        }
        /// <summary>
        /// 刷新血量
        /// </summary>
        public void RefreshHp(int cutCurHp = 0, bool isForceRefreshHpUI = false)
        {
            // Redraws the bar from Data's current values.
            SetHp();
        }
        /// <summary>
        /// 伤害增益
        /// </summary>
        /// <param name="realDamage"></param>
        /// <param name="damage"></param>
        /// <param name="callBack"></param>
        /// <param name="buffImage"></param>
        /// <param name="hurtTime"></param>
        public void buffHurt(int realDamage, int damage, Action callBack = null, string buffImage = "", float hurtTime = 0, bool isbuff = true)
        {
            
        }
        #region 刷新喽啰满体力特效(暂时不做)
        public RectTransform GetMinionGroup()
        {
            return null;
        }
        #endregion
        #region 刷新喽啰体力UI
        public void SaveOtherOldPos()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// 刷新喽啰体力UI
        /// </summary>
        /// <param name="item"></param>
        public void RefreshOtherPos(IBattleUnit item)
        {
            throw new NotImplementedException();
        }
        
        #endregion
        #region 刷新喽啰耗能UI
        /// <summary>
        /// 刷新喽啰z耗能UI
        /// </summary>
        public void RefreshMana()
        {
        }
        /// <summary>
        /// 刷新喽啰耗能上限UI
        /// </summary>
        /// <param name="maxPower"></param>
        public void RefreshManaMax(int maxPower)
        {
        }
        /// <summary>
        /// 刷新耗能满后的特效显示
        /// </summary>
        public void RefreshMaxPowerState()
        {
        }
        #endregion

        public void EnterHiding()
        {
            throw new NotImplementedException();
        }

        public void ReturnNormal()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// 刷新最大hp
        /// </summary>
        public void RefreshMaxHp()
        {
        }
        /// <summary>
        /// Starts the death clip and empties the bar. Removal happens later, in DeadAnimEnd.
        /// </summary>
        public void SetDead()
        {
            // False once the GameObject is destroyed, so a destroyed minion does not replay the
            // clip.
            if (gameObject)
            {
                animation.Play("minionDeadAnim");
                SetHpEmpty();
            }
        }
        public void DeadAnimEnd()
        {
            //FixIL 丢空引用
            if (this != null && gameObject != null)
            {
                // Hands the GameObject back to the battle preload code once the death clip reports
                // its end.
                BattlePreLoadRes.UnSpawnMinionItem(gameObject);
            }
        }
        public void AttackAction(Action callBack)
        {
            if (this == null)
            {
                return;
            }
            // The attack clip is optional, but the callback is still scheduled without it.
            if (animation != null)
            {
                animation.Play("minionAtkAnim");
            }
           
            if (callBack != null)
            {
                // The callback fires 0.08 seconds after the clip starts, not when the clip ends.
                // Without a callback nothing is scheduled.
                UnityUtil.DelayTimeCall(0.08f, monoSkin, callBack);
            }
        }
        public void AttackEndAction(Action callBack)
        {
            // Only forwards the callback to EventHelper; no clip is played here.
            EventHelper.Instance.Do(callBack);
        }
        public void GoBackPos()
        {
            // Returns to the idle clip. MinionObjAnim.Update sees this clip and clears the
            // material's fill phase.
            animation.Play("minionAnim");
        }

        public void PlayTargetEffect(TargetEffectType type)
        {
            
        }

        public void SetHpUIColor(Color color, bool isReset)
        {
        }

        #region MinionObj静态属性
        /// <summary>
        /// 是否有效
        /// </summary>
        /// <param name="value"></param>
        /// <returns>不是null && monoSkin未销毁</returns>
        public static implicit operator bool(MinionObj value) { return value != null && value.monoSkin; }

        /// <summary>
        /// gameObject的组件绑定 (如果没有则会创建)
        /// </summary>
        /// <returns></returns>
        public static MinionObj GetByComponent(GameObject go)
        {
            // Three cases: an existing MinionObj binding is returned as is, a skin bound to
            // something else is rebound to a new MinionObj, and a bare object gets a new MonoSkin.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                // Reusing the bound instance keeps its Data and AnimObj. In the other branch the
                // new MinionObj replaces the skin's bindData.
                if (monoSkin.bindData is MinionObj)
                {
                    return monoSkin.bindData as MinionObj;
                }
                else
                {
                    //MonoSkin绑定了DataBase,因为是静态方法所以返回一个新的
                    return new MinionObj(monoSkin);
                }
            }
            else
            {
                // No MonoSkin on the object yet, so one is added and bound.
                return new MinionObj(go.AddComponent<MonoSkin>());
            }
        }
        #endregion
    }
}
