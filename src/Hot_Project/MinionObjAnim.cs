/*
 * Keeps the body image's material in step with the minion's Animation clips. It binds to a
 * MonoSkin the same way MinionObj does, and on binding hooks the skin's update and message events,
 * then resets fill phase 0, alpha 1 and white fill into the material. Every tenth frame, Update
 * checks which of three clips is playing. It writes material properties only when that clip
 * differs from the last one handled, tracked in _lastSetReason. The "Cao" and "DeadAnimEnd"
 * messages replay the idle clip or forward to ParentObj. MinionObj creates this helper in
 * BeforeInit and calls InitMaterial from Init.
 */
using UnityEngine;
using DG.Tweening;

namespace Hot_Project
{
    public class MinionObjAnim
    {
        public UnityEngine.Animation animation;
        public UnityEngine.UI.Image BodyImage;
        private Material material;
        public float ColorFillPhase;
        public float ColorAlpha;
        public Color FillColor;
        /// <summary>
        /// Starts as minionStart, the enum's zero value, so the first Update that sees the start
        /// clip finds no change and writes nothing.
        /// </summary>
        private AnimState _lastSetReason;
        /// <summary>
        /// Set by MinionObj.BeforeInit. DeadAnimEnd dereferences it.
        /// </summary>
        public MinionObj ParentObj;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;

        #region 构造函数
        public MinionObjAnim() { }
        public MinionObjAnim(GameObject go) { MonoSkin monoSkin = go.GetComponent<MonoSkin>(); if (monoSkin != null) { SetMonoSkin(monoSkin); } }
        public MinionObjAnim(MonoSkin monoSkin) { this.SetMonoSkin(monoSkin); }
        #endregion

        #region 设置MonoSkin
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            // This is the body image's own MonoSkin, separate from the one MinionObj binds on the
            // minion root.
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;

            // The lookups must come before AfterSetMonoSkin, because Init reads
            // BodyImage.material.
            animation = monoSkin.GetComponentInMonoSkin<UnityEngine.Animation>("animation");
            BodyImage = monoSkin.GetComponentInMonoSkin<UnityEngine.UI.Image>("BodyImage");

            AfterSetMonoSkin();
        }
        #endregion

        public void AfterSetMonoSkin()
        {
            //需要注销调的时候再来
            BeforeInit();

            //添加组件
            monoSkin.OnUpdateEvent += Update;
            // Only "Cao" and "DeadAnimEnd" are acted on; any other message is ignored.
            monoSkin.OnReceiveUnityMessageEvent += OnReceiveUnityMessage;
        }
        private void BeforeInit()
        {
            Init();
        }
        public enum AnimState
        {
            minionStart,
            minionDeadAnim,
            minionAnim,
        }
        /// <summary>
        /// Acts only when the body shader is not "UI/White". It then clears the effect on the
        /// parent, reapplies gray to the body, and lets Init fetch the material again and rewrite
        /// its values.
        /// </summary>
        public void InitMaterial()
        {
            if (BodyImage.material.shader.name != "UI/White")
            {
                ShaderManager.SetEffect(BodyImage.transform.parent, ShaderType.Null);
                ShaderManager.SetEffect(BodyImage.transform, ShaderType.FriendGray);
                Init();
            }
        }

        private void Init()
        {
            ColorFillPhase = 0;
            ColorAlpha = 1;
            FillColor = Color.white;

            // This reference is cached. Update writes to it, not to whatever BodyImage.material
            // holds later.
            material = BodyImage.material;
            material.SetFloat("Alpha", ColorAlpha);
            material.SetFloat("FillPhase", ColorFillPhase);
            material.SetColor("_Color", FillColor);
        }

        public void Cao()
        {
            animation.Play("minionAnim");
        }

        public void DeadAnimEnd()
        {
            ParentObj.DeadAnimEnd();
        }

        /// <summary>
        /// Does work only on frames divisible by 10: frame 30 runs and frames 31 to 39 return. A
        /// clip change can therefore be noticed up to nine frames late.
        /// </summary>
        void Update()
        {
            //FixIL 多次调用
            if (Time.frameCount % 10 != 0)
            {
                return;
            }

            // The checks run in a fixed order, so if several clips report playing, the start clip
            // wins, then the death clip.
            if (animation.IsPlaying("minionStart"))
            {
                if (_lastSetReason != AnimState.minionStart)
                {
                    _lastSetReason = AnimState.minionStart;

                    if (material != null)
                    {
                        material.SetColor("_Color", Color.white);
                        material.SetFloat("_Alpha", ColorAlpha);
                        material.SetFloat("_FillPhase", ColorFillPhase);
                    }
                }
            }
            else if (animation.IsPlaying("minionDeadAnim"))
            {
                if (_lastSetReason != AnimState.minionDeadAnim)
                {
                    _lastSetReason = AnimState.minionDeadAnim;

                    if (material != null)
                    {
                        material.SetFloat("_Alpha", ColorAlpha);
                        material.SetFloat("_FillPhase", ColorFillPhase);
                        material.SetColor("_Color", FillColor);
                    }
                }
            }
            else if (animation.IsPlaying("minionAnim"))
            {
                if (_lastSetReason != AnimState.minionAnim)
                {
                    _lastSetReason = AnimState.minionAnim;
                    // The fill phase is cleared only when it is above zero, and only on entering
                    // the idle clip.
                    if (material.GetFloat("_FillPhase") > 0)
                    {
                        material.SetFloat("_FillPhase", 0);
                    }
                }
            }
        }

        void OnReceiveUnityMessage(string msg)
        {
            switch (msg)
            {
                case "Cao":
                    Cao();
                    break;
                case "DeadAnimEnd":
                    DeadAnimEnd();
                    break;
            }
        }

        #region MinionObjAnim静态属性
        /// <summary>
        /// 是否有效
        /// </summary>
        /// <param name="value"></param>
        /// <returns>不是null && monoSkin未销毁</returns>
        public static implicit operator bool(MinionObjAnim value) { return value != null && value.monoSkin; }

        /// <summary>
        /// gameObject的组件绑定 (如果没有则会创建)
        /// </summary>
        /// <returns></returns>
        public static MinionObjAnim GetByComponent(GameObject go)
        {
            // Same three-case lookup as MinionObj.GetByComponent, but for this helper type.
            MonoSkin monoSkin = go.GetComponent<MonoSkin>();
            if (monoSkin != null)
            {
                if (monoSkin.bindData is MinionObjAnim)
                {
                    return monoSkin.bindData as MinionObjAnim;
                }
                else
                {
                    //MonoSkin绑定了DataBase,因为是静态方法所以返回一个新的
                    return new MinionObjAnim(monoSkin);
                }
            }
            else
            {
                return new MinionObjAnim(go.AddComponent<MonoSkin>());
            }
        }
        #endregion
    }
}
