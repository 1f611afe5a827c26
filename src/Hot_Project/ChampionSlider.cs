/*
 * Plays the reward feedback for championship points: when a notification reports new points, the
 * gain since the last recorded score becomes a capped number of flying icons headed for the
 * championship icon, which pulses as they land, followed by a "+N" tip. SetMonoSkin binds the
 * wrapper to its MonoSkin and must run before any effect, since it resolves every UI reference and
 * registers the two notification handlers. TxtScore is the shared baseline: it is seeded from
 * ChampionshipModel, overwritten by the init notification, and advanced after each effect so the
 * next effect counts only new points. FlyItems offers a separate Bezier flight that reuses icons
 * through a static pool.
 */
using DG.Tweening;
using SuperScrollView;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace Hot_Project
{
    public class ChampionSlider
    {
        public MonoSkin monoSkin;

        public GameObject gameObject;

        public Transform transform;

        public TextMeshProUGUI Text_MiddleaddLabelTip;


        [Header("飞奖励目标位置  锦标赛图标")]
        public GameObject Image_FlyTarget;

        public Transform viewRoot;

        [Header("Icon图标 记得设计data时先赋值")]


        private GameObject Obj_itemForFly;

        private int OldScore;

        private int TxtScore;

        /// <summary>
        /// Replaced by each DoShakeAni call; earlier pulses are not killed, so overlapping landings
        /// each start their own scale tween.
        /// </summary>
        private Sequence ShakeSequence;

        /// <summary>
        /// Stagger between launches in FlyItems, in seconds: item i starts after i times this
        /// value.
        /// </summary>
        public float flyItemAnimaParam_delayTime = 0.08f;

        /// <summary>
        /// Duration of each item's flight along its path in FlyItems, in seconds.
        /// </summary>
        public float flyItemAnimaParam_flyTimeTotal = 0.6f;

        public ChampionSlider()
        {

        }

        /// <summary>
        /// Leaves every field unset when go has no MonoSkin, so the instance cannot then play
        /// effects.
        /// </summary>
        public ChampionSlider(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null)
            {
                SetMonoSkin(component);
            }
        }

        public ChampionSlider(MonoSkin monoSkin)
        {
            SetMonoSkin(monoSkin);
        }

        /// <summary>
        /// Registers this object as the MonoSkin's bindData so GetByComponent can hand back the
        /// same wrapper later, then resolves the children by name.
        /// </summary>
        public void SetMonoSkin(MonoSkin monoSkin)
        {
            monoSkin.bindData = this;
            this.monoSkin = monoSkin;
            this.gameObject = monoSkin.gameObject;
            this.transform = monoSkin.transform;
            Text_MiddleaddLabelTip = monoSkin.GetComponentInMonoSkin<TextMeshProUGUI>("Text_MiddleaddLabelTip");
            Image_FlyTarget = monoSkin.GetGameObject("Image_FlyTarget");
            viewRoot = monoSkin.GetGameObject("viewRoot").transform;
            Obj_itemForFly = monoSkin.GetGameObject("Obj_itemForFly");
            // Removing before adding keeps a repeated SetMonoSkin from leaving duplicate handlers,
            // as long as NotificationManager matches handlers by delegate equality.
            this.RemoveListener();
            this.AddListener();
            // Seeding from the model means points earned before binding never fly; only later
            // gains count.
            TxtScore = HotSingleton<ChampionshipModel>.Instance.score;
        }

        /// <summary>
        /// Returns the wrapper already bound to go's MonoSkin if there is one, otherwise binds a
        /// new one; go is expected to carry a MonoSkin, since the fallback hands the component
        /// straight to SetMonoSkin.
        /// </summary>
        public static ChampionSlider GetByComponent(GameObject go)
        {
            MonoSkin component = go.GetComponent<MonoSkin>();
            if (component != null && component.bindData is ChampionSlider)
            {
                return component.bindData as ChampionSlider;
            }
            return new ChampionSlider(component);
        }



        /// <summary>
        /// Handler for the init notification: resets the baseline to the sent score so the next
        /// effect does not replay those points; payloads that are not int are ignored.
        /// </summary>
        private void SetScore(object value)
        {
            if (value is int)
            {
                TxtScore = (int)value;
            }
        }

        private void OnDestroy()
        {
            RemoveListener();

        }

        private void AddListener()
        {
            NotificationManager.Instance.Add("ApplicationCMD_ChampSliderEffect", new NotificationManager.MsgCallbackForVoid(SliderNormalEffect));
            NotificationManager.Instance.Add("ApplicationCMD_SetChampionSliderInit", new NotificationManager.MsgCallback(SetScore));
        }

        private void RemoveListener()
        {
            NotificationManager.Instance.Remove("ApplicationCMD_SetChampionSliderInit", new NotificationManager.MsgCallback(SetScore));
            NotificationManager.Instance.Remove("ApplicationCMD_ChampSliderEffect", new NotificationManager.MsgCallbackForVoid(SliderNormalEffect));
        }

        private void SliderNormalEffect()
        {
            // Gain is the model score minus the baseline, e.g. baseline 40 and score 47 give 7;
            // the baseline moves up at once, so a second notification before the flight ends sees
            // only newer points.
            int addedScore = HotSingleton<ChampionshipModel>.Instance.score - TxtScore;
            TxtScore = HotSingleton<ChampionshipModel>.Instance.score;
            // Items start at the world origin and end at the target icon's world position with z
            // flattened to 0.
            Vector3 startPos = Vector3.zero;
            Vector3 endPos = Image_FlyTarget.transform.position;        //奖池图标结束   
            endPos = new Vector3(endPos.x, endPos.y, 0);
            FlyItemsPlay(startPos, endPos, addedScore);
        }

        private void ShowAddActPointTip(int num)
        {
            if (num == 0)
            {
                LogUtil.LogError("积分获取为0  不用显示");
            }
            Text_MiddleaddLabelTip.gameObject.SetActive(num != 0);
        }

        /// <summary>
        /// Shows "+num": scale pops from 0 to 1 over 0.5 s with an overshoot while alpha rises to 1
        /// over 0.2 s, then after a 0.8 s hold it fades out over 0.2 s and hides, about 1.5 s in
        /// total.
        /// </summary>
        private void ShowMiddleAddActPointTip(int num)
        {
            if (num == 0)
            {
                LogUtil.LogError("积分获取为0  不用显示");
            }
            Text_MiddleaddLabelTip.text = string.Format("+{0}", num);
            Text_MiddleaddLabelTip.gameObject.SetActive(num != 0);
            Text_MiddleaddLabelTip.transform.localScale = Vector3.zero;
            Text_MiddleaddLabelTip.DOFade(1, 0.2f);
            Text_MiddleaddLabelTip.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetEase(Ease.OutBack).OnComplete(delegate
             {
                 Text_MiddleaddLabelTip.DOFade(0, 0.2f).SetDelay(0.8f).OnComplete(delegate
                 {
                     Text_MiddleaddLabelTip.gameObject.SetActive(false);
                 });
             });
        }


        /// <summary>
        /// Flies up to 10 copies of item from startPos to just below the fly target, calling first
        /// when the first copy lands and complete when all have landed. A count of 0 calls complete
        /// at once and flies nothing; a negative count, such as the default -1, also flies nothing.
        /// </summary>
        public void FlyItems(GameObject item, Transform parent, Vector3 startPos, Action first, Action complete, int flyItemNumIn = -1)
        {
            if (flyItemNumIn == 0)
            {
                if (complete != null) complete();
                LogUtil.LogError("积分获取为0  不用显示");
            }
            int flyItemNum = 0;
            if (flyItemNumIn > 0)
            {
                flyItemNum = GetFlyItemCount(flyItemNumIn);
            }
            var delayTime = flyItemAnimaParam_delayTime;
            var flyTimeTotal = flyItemAnimaParam_flyTimeTotal;
            var pvCount = 30;
            var ctrP1 = new Vector3();

            var count = 0;

            var instanceID = item.GetInstanceID();
            // The target is converted into viewRoot's local space and lowered 30 units; paths use
            // DOLocalPath, so parent should share viewRoot's space for the items to land on it.
            Vector3 endPosOtherPage = viewRoot.transform.InverseTransformPoint(Image_FlyTarget.transform.position);     //奖池目标位置 （需要飞到这个位置)
            endPosOtherPage = new Vector3(endPosOtherPage.x, endPosOtherPage.y - 30, 0);

            for (int i = 0; i < flyItemNum; i++)
            {
                var pv = new Vector3[pvCount];
                ctrP1.x = UnityEngine.Random.Range(-200f, 200f);
                // The control point sits a random -200..200 to the side and halfway up the
                // vertical gap, so each item arcs differently; e.g. start y 0 and end y 400 put
                // the control 200 above start.
                ctrP1.y = (endPosOtherPage.y - startPos.y) / 2;
                // 30 samples at t = p/30, so the last sample is t = 29/30; CatmullRom then smooths
                // the path through them.
                for (int p = 0; p < pvCount; p++)
                {
                    pv[p] = (GetBezier2Pos(startPos, startPos + ctrP1, endPosOtherPage, p / (float)pvCount));
                }
                Transform itemObj = null;

                // Pooled copies can be destroyed by Unity while they wait; dropping those first
                // keeps a dead Transform from being reused.
                if (ItemPools.ContainsKey(instanceID))
                {
                    ItemPools[instanceID].RemoveAll(t => t == null);
                }
                if (ItemPools.ContainsKey(instanceID) && ItemPools[instanceID].Count > 0)
                {
                    itemObj = ItemPools[instanceID][0];
                    ItemPools[instanceID].RemoveAt(0);
                }
                else
                {
                    itemObj = GameObject.Instantiate(item, parent).transform;
                }

                itemObj.localScale = Vector3.one;
                itemObj.gameObject.SetActive(true);
                itemObj.localPosition = startPos;

                // Launch i waits i times the delay, so 10 items with the defaults start across
                // 0.72 s and the last lands at 1.32 s; count is shared by all callbacks and
                // reaches flyItemNum only at the last landing.
                DOTween.Sequence().AppendInterval(i * delayTime).Append(itemObj.DOLocalPath(pv, flyTimeTotal, PathType.CatmullRom, PathMode.Full3D)).OnComplete(delegate
                {
                    if (!ItemPools.ContainsKey(instanceID))
                    {
                        ItemPools.Add(instanceID, new List<Transform>());
                    }
                    // Returned to the pool under the template's instance ID, so the next FlyItems
                    // call with the same template reuses it instead of instantiating.
                    ItemPools[instanceID].Add(itemObj);
                    itemObj.gameObject.SetActive(false);
                    count += 1;
                    DoShakeAni();
                    if (count == 1)
                    {
                        if (first != null)
                        {
                            first();
                        }
                    }
                    if (count >= flyItemNum)
                    {
                        complete?.Invoke();
                    }
                });
            }

        }

        /// <summary>
        /// Static, so pooled copies are shared by every ChampionSlider; keyed by the template's
        /// instance ID and trimmed only of destroyed entries.
        /// </summary>
        private static Dictionary<int, List<Transform>> ItemPools = new Dictionary<int, List<Transform>>();

        private void DoShakeAni()
        {
            ShakeSequence = DOTween.Sequence();
            // Scales to 1.15 in 0.04 s and the Yoyo loop plays it back, so the icon returns to its
            // prior scale after 0.08 s.
            ShakeSequence.Append(Image_FlyTarget.transform.DOScale(new UnityEngine.Vector3(1.15f, 1.15f, 1f), 0.04f)).SetLoops(2, LoopType.Yoyo);
            ShakeSequence.Play();
        }

        /// <summary>
        /// Hands the flight to ResourceHarvestManager with the capped count; the tip shows the
        /// uncapped flyCount, so 25 points fly 10 icons yet read "+25", and the baseline is
        /// resynced to the model once more.
        /// </summary>
        private void FlyItemsPlay(Vector3 startValue, Vector3 endValue, int flyCount = 0)
        {
            int flyItemNum = 0;
            if (flyCount > 0)
            {
                flyItemNum = GetFlyItemCount(flyCount);
            }
            Singleton<ResourceHarvestManager>.Instance.Play(startValue, endValue, IconType.IT_I_Currency, "Ui_Sell_frame_256", flyItemNum, delegate
            {
                DoShakeAni();
            }, delegate
            {
                ShowMiddleAddActPointTip(flyCount);
                TxtScore = HotSingleton<ChampionshipModel>.Instance.score;
            });
        }

        /// <summary>
        /// Caps the icons at 10: 3 gives 3 and 25 gives 10; zero or negative counts pass through
        /// unchanged, and callers treat them as no flight.
        /// </summary>
        public int GetFlyItemCount(int ChangeCount)
        {
            if (ChangeCount <= 10)
            {
                return ChangeCount;
            }
            return 10;
        }

        /// <summary>
        /// Quadratic Bezier (1−t)²p0 + 2t(1−t)p1 + t²p2: t = 0 gives p0, t = 1 gives p2, and t =
        /// 0.5 gives 0.25p0 + 0.5p1 + 0.25p2.
        /// </summary>
        public Vector3 GetBezier2Pos(Vector3 p0, Vector3 p1, Vector3 p2, float t)
        {
            float t2 = 1 - t;
            return t2 * t2 * p0 + 2 * t * t2 * p1 + t * t * p2;
        }

    }
}
