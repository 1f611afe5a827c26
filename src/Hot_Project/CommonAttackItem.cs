/*
 * Controls one attacking troop marker made of four images. It fades and scales the marker in,
 * computes a travel speed from the combo count and the current match-list value, and gives that
 * motion to a CommonAttackItemHotProxy component. When the proxy reports arrival, the item cleans
 * up and runs the caller's callback. While moving, the item is registered with BattleManager, and
 * the Locked flag (reported by IsHide) is cleared by ShowAnim and set again on arrival or Destroy.
 * Sprites loaded by updateImg are recorded in a RecordUnloadAssetsTable that Destroy releases.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project
{
    public class CommonAttackItem
    {
        public bool IsHide()
        {
            return this.Locked;
        }
        /// <summary>
        /// All four images show the same CardJob sprite named by imageRes. Each load gets its own
        /// unload record, so four entries are added.
        /// </summary>
        public void updateImg()
        {
            this.troopImage1.sprite = ReplaceAssetManager.LoadSprite(IconType.CardJob, this.imageRes);
            this.troopImage2.sprite = ReplaceAssetManager.LoadSprite(IconType.CardJob, this.imageRes);
            this.troopImage3.sprite = ReplaceAssetManager.LoadSprite(IconType.CardJob, this.imageRes);
            this.troopImage4.sprite = ReplaceAssetManager.LoadSprite(IconType.CardJob, this.imageRes);
            // Destroy nulls the table, so it is recreated here if the item is reused after that.
            if (this._needUnload == null)
            {
                this._needUnload = new RecordUnloadAssetsTable();
            }
            this._needUnload.AddUnloadSprite(IconType.CardJob);
            this._needUnload.AddUnloadSprite(IconType.CardJob);
            this._needUnload.AddUnloadSprite(IconType.CardJob);
            this._needUnload.AddUnloadSprite(IconType.CardJob);
        }
        
        /// <summary>
        /// Each image is forced to alpha 0 and faded to 1 over 0.14 s while the whole item scales
        /// from 0.5 to 1. DOKill first stops any fade still running from an earlier call.
        /// </summary>
        public void ShowAnim()
        {
            this.Locked = false;
            this.troopImage1.DOKill(false);
            Color color = this.troopImage1.color;
            color.a = 0f;
            this.troopImage1.color = color;
            this.troopImage1.DOFade(1f, 0.14f).SetEase(Ease.Linear).Play();
            this.troopImage2.DOKill(false);
            Color color2 = this.troopImage2.color;
            color2.a = 0f;
            this.troopImage2.color = color2;
            this.troopImage2.DOFade(1f, 0.14f).SetEase(Ease.Linear).Play();
            this.troopImage3.DOKill(false);
            Color color3 = this.troopImage3.color;
            color3.a = 0f;
            this.troopImage3.color = color3;
            this.troopImage3.DOFade(1f, 0.14f).SetEase(Ease.Linear).Play();
            this.troopImage4.DOKill(false);
            Color color4 = this.troopImage4.color;
            color4.a = 0f;
            this.troopImage4.color = color4;
            this.troopImage4.DOFade(1f, 0.14f).SetEase(Ease.Linear).Play();
            this.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            this.transform.DOScale(new Vector3(1f, 1f, 1f), 0.14f).SetEase(Ease.Linear).Play();
        }
        
        /// <summary>
        /// The step is the larger of two values read from matchMoveList: one indexed by ComboNum
        /// (clamped to 1..10, minus 1) and one by the match-list value (clamped to at most 12,
        /// minus 3, floored at 0). Both indices stay in 0..9. For example, ComboNum 4 gives index
        /// 3, so 0.1/14 ≈ 0.0071. A match list of 8 gives index 5, so 0.1/10 = 0.01. Addspeed is
        /// then 0.01 and the starting speed is 0.05.
        /// </summary>
        public void PlayMove(System.Action callBack, float endPos, bool _hasTarget)
        {
            HotSingleton<BattleManager>.Instance.AddMoveTroop(this);
            this.matchList = Mathf.Min(12, HotSingleton<Calculate4>.Instance.GetCurMatchList()) - 3;
            this.speed = 0f;
            int comboIndex = Mathf.Min(10, SysModel.ComboNum) - 1;
            comboIndex = Mathf.Max(0, comboIndex);
            float comboStep = 0.1f / (float)CommonAttackItem.matchMoveList[comboIndex];
            this.matchList = Mathf.Max(0, this.matchList);
            float matchStep = 0.1f / (float)CommonAttackItem.matchMoveList[this.matchList];
            this.Addspeed = Mathf.Max(comboStep, matchStep);
            if (this.Addspeed > 0.1f)
            {
                this.Addspeed = 0.1f;
            }
            this.speed = this.Addspeed * 5f;
            this.CallBack = callBack;
            // The stored target sits 0.8 units below the requested end position.
            this.endPos = endPos - 0.8f;
            this.hasTarget = _hasTarget;
            this.dis = endPos - this.transform.position.y - 0.8f;
            this.HotProxyPlayMove();
        }

        /// <summary>
        /// Copies the motion values into the proxy and enables it. OnItemArrived is the proxy's
        /// arrival callback, so this item's cleanup runs from there.
        /// </summary>
        private void HotProxyPlayMove()
        {
            this.hotProxy.enabled = true;
            hotProxy.Addspeed = Addspeed;
            hotProxy.speed = speed;
            hotProxy.Locked = Locked;
            hotProxy.endPos = endPos;
            hotProxy.matchTopPosY = MatchEffectManager.screenBattle.MatchTopPosY;
            hotProxy.OnArrived = OnItemArrived;
            hotProxy.hasTarget = hasTarget;
        }
        
        /// <summary>
        /// Order matters: the callback is dispatched before CallBack is nulled, and the item is
        /// locked and the proxy disabled last.
        /// </summary>
        private void OnItemArrived()
        {
            // When there was no target, a MatchEffectManager effect plays at the arrival point.
            if (!this.hasTarget)
            {
                MatchEffectManager.showBingzhongzhuangji_kong(this.transform.position);
            }
            this.endPos = 0f;
            HotSingleton<BattleManager>.Instance.RemoveMoveTroop(this);
            EventHelper.Instance.Do(this.CallBack);
            this.PlaySpecialSound();
            this.Locked = true;
            this.CallBack = null;
            this.hotProxy.enabled = false;
        }
        
        /// <summary>
        /// The id is reset after playing, so each special sound set on the item plays only once.
        /// </summary>
        private void PlaySpecialSound()
        {
            if (this.SpecialSoundId > 0)
            {
                SoundManager.Instance.PlaySound(this.SpecialSoundId);
                this.SpecialSoundId = 0;
            }
        }

        /// <summary>
        /// Releases every sprite recorded by updateImg and drops the callback so a pending arrival
        /// cannot invoke it.
        /// </summary>
        public void Destroy()
        {
            this.Locked = true;
            this.CallBack = null;
            ReplaceAssetManager.UnloadAll(this._needUnload);
            this._needUnload = null;
        }

        public CommonAttackItem()
        {
        }

        public CommonAttackItem(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null)
            {
                this.SetMonoSkin(component);
            }
        }

        public CommonAttackItem(MonoSkin monoSkin)
        {
            this.SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Binds this wrapper as the skin's bindData and looks up the four images and the proxy by
        /// their string keys.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            this.troopImage1 = monoSkin.GetComponentInMonoSkin<Image>("troopImage1");
            this.troopImage2 = monoSkin.GetComponentInMonoSkin<Image>("troopImage2");
            this.troopImage3 = monoSkin.GetComponentInMonoSkin<Image>("troopImage3");
            this.troopImage4 = monoSkin.GetComponentInMonoSkin<Image>("troopImage4");
            this.hotProxy = monoSkin.GetComponentInMonoSkin<CommonAttackItemHotProxy>("hotProxy");
            this.AfterSetMonoSkin();
        }
        public void AfterSetMonoSkin()
        {
        }
        public static implicit operator bool(CommonAttackItem value)
        {
            return value != null && value.monoSkin;
        }
        /// <summary>
        /// Returns the wrapper already bound to the skin, or creates and binds a new one.
        /// </summary>
        public static CommonAttackItem GetByComponent(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null && component.bindData is CommonAttackItem)
            {
                return component.bindData as CommonAttackItem;
            }
            return new CommonAttackItem(component);
        }

        /// <summary>
        /// Both tables hold ten divisors that shrink as the index rises, so higher indices give a
        /// larger step. PlayMove reads only matchMoveList.
        /// </summary>
        static CommonAttackItem()
        {
            CommonAttackItem.comboMoveList = new List<int> { 20, 18, 17, 16, 15, 14, 13, 12, 11, 10 };
            CommonAttackItem.matchMoveList = new List<int> { 20, 18, 16, 14, 12, 10, 9, 9, 8, 8 };
        }

        public CommonAttackItemHotProxy hotProxy;
        public Image troopImage1;
        public Image troopImage2;
        public Image troopImage3;
        public Image troopImage4;
        
        /// <summary>
        /// The RectTransform is fetched once on first access and cached in _rect.
        /// </summary>
        public RectTransform rectTransform
        {
            get
            {
                if (this._rect == null)
                {
                    this._rect = this.gameObject.GetComponent<RectTransform>();
                }
                return this._rect;
            }
        }
        
        private RectTransform _rect;
        public string imageRes;
        private bool Locked;
        private int matchList;
        private float speed;
        private float Addspeed;
        private float endPos;
        public System.Action CallBack;
        private bool hasTarget;
        private static List<int> comboMoveList;
        
        private static List<int> matchMoveList;
        
        private float dis;

        private RecordUnloadAssetsTable _needUnload = new RecordUnloadAssetsTable();
        /// <summary>
        /// Stores only the sprite name; no skin is bound, so SetMonoSkin must still be called
        /// before any animation or movement.
        /// </summary>
        public CommonAttackItem(string imageRes)
        {
            this.imageRes = imageRes;
        }
        
        public int SpecialSoundId = 0;

        public MonoSkin monoSkin;
        public GameObject gameObject;
        public Transform transform;
    }
}
