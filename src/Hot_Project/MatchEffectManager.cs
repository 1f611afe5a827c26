/*
 * Spawns and drives the battle screen's visual effects. Pooled particle prefabs and Spine
 * skeletons are fetched from PoolInstantiater, parented under the cached ScreenBattle's
 * EffectGroup or TuoweiGroup, then positioned and rotated, usually together with a SoundManager
 * sound. Timing comes from TimeUtil and UnityUtil timeouts and from DOTween tweens, which later
 * unspawn objects, fade trails or fire completion callbacks through EventHelper. Skill bullets and
 * effects read their prefab name, sound and placement from HotConfEffect rows looked up by id, and
 * many of them still call the completion callback on failure paths so the battle flow can
 * continue. The shared static state is the lazily fetched ScreenBattle and BattleEndCallBack,
 * which the victory and defeat sequences set and clear after firing.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Spine;
using Spine.Unity;

namespace Hot_Project
{
    /// <summary>
    /// All members are static, so callers use the class without an instance; objects that this
    /// class releases go back through PoolInstantiater.UnSpawn.
    /// </summary>
    public class MatchEffectManager
    {
        /// <summary>
        /// Uniform local scale given to several particle prefabs after parenting under EffectGroup;
        /// TauntTargetEffect, showBingzhongzhuangji and the buff effects all set localScale to
        /// (113, 113, 113).
        /// </summary>
        private static UnityEngine.Vector3 ScaleVec = new UnityEngine.Vector3(113, 113, 113);
        /// <summary>
        /// Sound ids for the troop hit effect. showBingzhongzhuangji draws Random.Range(1, 3),
        /// which on ints yields 1 or 2, and plays entry index - 1, so each of the two entries is
        /// picked with equal chance.
        /// </summary>
        private static int[] baseHitInts = new int[2]
        {
            22,
            23
        };
        /// <summary>
        /// Depth offset added to every totem position in ShowTotemEffect; a pos of (1, 2, 10)
        /// becomes (1, 2, 5).
        /// </summary>
        private static UnityEngine.Vector3 totemVec = new UnityEngine.Vector3(0, 0, -5);
        /// <summary>
        /// Backing field for screenBattle; it is null until the first read, or after the setter
        /// clears it.
        /// </summary>
        private static ScreenBattle sb;
        /// <summary>
        /// Resolves the battle screen from ScreenManager on first access and caches it. Assigning
        /// null makes the next read fetch it again, and assigning another instance sends every
        /// later effect to that screen's groups.
        /// </summary>
        public static ScreenBattle screenBattle
        {
            get
            {
                if (sb == null)
                {
                    sb = (ScreenBattle)ScreenManager.GetScreen(ScreenID.Battle);
                }
                return sb;
            }
            set
            {
                sb = value;
            }
        }

        /// <summary>
        /// Pending end-of-battle action set by ShowVictoryAnim and ShowDefailAnim. It unspawns the
        /// result effects, sends the VorD notification with value 2 and runs the caller's callback.
        /// The timer in each of those methods runs it once and then sets the field to null.
        /// </summary>
        public static Action BattleEndCallBack;

        /// <summary>
        /// Spawns the looping Spine target cursor at pos under EffectGroup. Alpha and TrackTime are
        /// reset because the object comes from a pool and may carry track state from an earlier
        /// use. Without the reset, a reused cursor could start mid-loop or faded. The returned
        /// object is not unspawned here, so releasing it is up to the caller.
        /// </summary>
        public static GameObject selectTargetEffect(UnityEngine.Vector3 pos)
        {
            GameObject obj = PoolInstantiater.GetPoolSpineObject("guangbiao", UnityEngine.Vector3.zero, true, 6, 1);
            obj.transform.SetParent(screenBattle.EffectGroup);
            obj.transform.position = pos;
            TrackEntry state = obj.GetComponentInChildren<SkeletonAnimation>().state.SetAnimation(0, "animation", true);
            state.Alpha = 1;
            state.TrackTime = 0;
            return obj;
        }

        /// <summary>
        /// Places the taunt marker at pos's x and y, with z forced to 10 and the shared 113 scale.
        /// The position is assigned after SetParent, so the final world position does not depend on
        /// what parenting preserved.
        /// </summary>
        public static GameObject TauntTargetEffect(UnityEngine.Vector3 pos)
        {
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_buff_taunt", pos, false, true, 1, true, -1);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new Vector3(pos.x, pos.y, 10);
            effObj.transform.localScale = ScaleVec;
            return effObj;
        }

        /// <summary>
        /// Same flow as selectTargetEffect, but for a UI skeleton (SkeletonGraphic). Parenting with
        /// worldPositionStays false keeps the prefab's local scale and rotation relative to
        /// EffectGroup, and the world position is then set to pos.
        /// </summary>
        public static GameObject selectTargetEffect_UseItem(UnityEngine.Vector3 pos)
        {
            GameObject obj = PoolInstantiater.GetPoolSpineObject("guangquan", UnityEngine.Vector3.zero, true, 6, 1);
            obj.transform.SetParent(screenBattle.EffectGroup,false);
            obj.transform.position = pos;
            TrackEntry state = obj.GetComponentInChildren<SkeletonGraphic>().AnimationState.SetAnimation(0, "animation", true);
            state.Alpha = 1;
            state.TrackTime = 0;
            return obj;
        }
        /// <summary>
        /// 兵种连线TUOWEI
        /// </summary>
        public static void showTuowei(CommonAttackItem matchItem, int type, int addHeight, float endY)
        {
            // The trail starts at the item's current x and y at z 10. tempPos also stays fixed as
            // the anchor from which later stretch distances are measured.
            UnityEngine.Vector3 tempPos = new UnityEngine.Vector3(matchItem.transform.position.x, matchItem.transform.position.y, 10f);
            // The prefab name is built from type; for example, type 3 gives guangtiao_3.
            GameObject effObj = PoolInstantiater.GetPoolSpineObject(string.Format("guangtiao_{0}", type), tempPos, false, 1, 1);
            SkeletonAnimation SkenAnim = effObj.GetComponentInChildren<SkeletonAnimation>();
            // Plays the animation once from frame 0 and resets the skeleton tint to opaque white,
            // because a pooled object may keep the faded colour from an earlier fade-out.
            var state = SkenAnim.state.SetAnimation(0, "animation", false);
            state.TrackTime = 0;
            SkenAnim.skeleton.SetColor(Color.white);
            effObj.transform.SetParent(screenBattle.TuoweiGroup);
            float height = 1.5f;
            // Tween length in seconds is the vertical distance left to endY divided by 1.5. An
            // item at y = -2 heading for endY = 1 gives -(-2 - 1) / 1.5 = 2 s.
            float time = -(matchItem.transform.position.y - endY) / height;
            // Kills any tween left on the pooled transform before starting a new one, so two
            // OnUpdate handlers never drive the same trail.
            effObj.transform.DOKill();
            // The rotation target is zero. The real work happens in OnUpdate, which runs on each
            // tween update for `time` seconds and moves and stretches the trail.
            Tweener tweener = effObj.transform.DOLocalRotate(UnityEngine.Vector3.zero, time, RotateMode.Fast);
            tweener.SetEase(Ease.Linear);
            tweener.OnUpdate(() =>
            {
                // Each update snaps the trail to the moving item, so its base follows the item.
                effObj.transform.position = matchItem.transform.position;
                // The branch below runs on the first update where matchItem.IsHide() returns
                // false: it stops the tween and schedules the shrink-and-fade. Otherwise the code
                // after it stretches the trail.
                if (!matchItem.IsHide())
                {
                    effObj.transform.DOKill();
                    // The fade-out is staggered by addHeight, so addHeight 3 waits 0.15 s. A
                    // second timer returns the object to the pool 0.35 s after that, just after
                    // the 0.3 s shrink ends.
                    TimeUtil.SetTimeOut(0.05f * addHeight, () =>
                    {
                        TimeUtil.SetTimeOut(0.35f, () =>
                        {
                            PoolInstantiater.UnSpawn(true, effObj);
                        });
                        effObj.transform.DOKill();
                        // Shrinks the y scale to 0 over 0.3 s while keeping x and z, which
                        // collapses the trail.
                        Tweener scaleTween = effObj.transform.DOScale(new UnityEngine.Vector3(effObj.transform.localScale.x, 0, effObj.transform.localScale.z), 0.3f);
                        scaleTween.SetEase(Ease.Linear);
                        float alpha = 1f;
                        scaleTween.OnUpdate(() =>
                        {
                            // alpha drops by 0.05 on each scale-tween update and is clamped at 0,
                            // so from 1 it reaches 0 after 20 updates. At a high frame rate, that
                            // can happen before the 0.3 s shrink finishes.
                            alpha = alpha - 0.05f;
                            if (alpha < 0)
                            {
                                alpha = 0;
                            }
                            SkenAnim.skeleton.SetColor(new Color(1f, 1f, 1f, alpha));
                        });
                        scaleTween.Play();
                    });
                    return;
                }
                // Stretch length grows with how far the item has moved from tempPos, plus
                // addHeight. A distance of 0.5 with addHeight 0 gives a y scale of 120 + 0.5 ×
                // 1100 = 670.
                float dis = UnityEngine.Vector2.Distance(tempPos, matchItem.transform.position) + addHeight;
                effObj.transform.localScale = new UnityEngine.Vector3(effObj.transform.localScale.x, 120 + (dis * 1100), effObj.transform.localScale.z);
            });
            tweener.OnComplete(() =>
            {

            });
            tweener.Play();

            // The object is activated last, after its animation, parent and tween are configured.
            effObj.SetActive(true);
        }

        /// <summary>
        /// Newer trail for a troop: the tuowei1 Image inside the pooled effect_battle_troops_{type}
        /// prefab stretches upward from the item's start point while the item moves, then shrinks
        /// and fades once the item hides. A null or destroyed matchItem returns at once, as does a
        /// prefab lacking that child path or its Image.
        /// </summary>
        public static void showNewTuowei(CommonAttackItem matchItem, int type, int addHeight, float endY)
        {
            if (!matchItem) return;
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(matchItem.transform.position.x, matchItem.transform.position.y, 10f);
            GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("effect_battle_troops_{0}", type), pos, false, true, 1, false);
            effObj.transform.SetParent(screenBattle.TuoweiGroup);

            Image curTuowei = null;
            // 切换到当前，显示effect，刷新position
            Transform t = effObj.transform.Find(string.Format("{0}(Clone)/tuowei1", effObj.name));
            if (!t)
                return;
            t.gameObject.SetActive(true);
            curTuowei = t.GetComponent<Image>();

            if (!curTuowei)
                return;

            // The trail sits 0.6 units above the item, both here and in every later update.
            var target = new UnityEngine.Vector3(0, 0.6f);
            effObj.transform.localScale = UnityEngine.Vector3.one;
            effObj.transform.position = pos + target;
            // SetAsLastSibling makes the trail the last child of TuoweiGroup, so under UI draw
            // order it renders above earlier trails.
            effObj.transform.SetAsLastSibling();
            effObj.gameObject.SetActive(true);
            //起始长度1.2
            curTuowei.rectTransform.localScale = new UnityEngine.Vector3(1.2f, 0.1f, 1);
            curTuowei.color = new Color(curTuowei.color.r, curTuowei.color.g, curTuowei.color.b, 0.35f);
            //半圆高100px, 后面飞行高度是一个一个叠加的
            curTuowei.rectTransform.sizeDelta = new UnityEngine.Vector2(100f, (110 + addHeight * 100) / 0.1f);

            // Same duration rule as showTuowei: the distance to endY divided by 1.5.
            var time = -(matchItem.transform.position.y - endY) / 1.5f;

            effObj.transform.DOKill();
            var tweener = effObj.transform.DOLocalRotate(UnityEngine.Vector3.zero, time, RotateMode.Fast);
            tweener.SetEase(Ease.Linear);

            // The item's starting anchored y and the trail's starting alpha (0.35) are captured
            // once. The closures below read and change these shared locals.
            var localPosY = matchItem.rectTransform.anchoredPosition.y;
            var alpha = curTuowei.color.a;
            tweener.OnUpdate(() =>
            {
                effObj.transform.position = matchItem.transform.position + target;

                // While the troop image is not fully opaque, the trail loses 0.01 alpha per update
                // with its colour reset to white; from 0.35, it takes 35 such updates to reach 0.
                if(matchItem.troopImage1.color.a < 1)
                {
                    alpha = alpha - 0.01f;
                    curTuowei.color = new Color(1f, 1f, 1f, alpha);
                }
                    
                // Once the item reports hidden, tweens stop. After a stagger of 0.05 s per
                // addHeight step, the Image shrinks to zero height over 0.4 s while alpha falls by
                // 0.05 per update. The object is unspawned and deactivated 0.45 s after the
                // stagger, just after the shrink ends.
                if (matchItem.IsHide())
                {
                    effObj.transform.DOKill();
                    TimeUtil.SetTimeOut(0.05f * addHeight, () =>
                    {
                        var e1 = effObj;
                        TimeUtil.SetTimeOut(0.45f, () =>
                        {
                            PoolInstantiater.UnSpawn(true, e1);
                            if (e1 != null)
                            {
                                e1.gameObject.SetActive(false);
                            }
                        });

                        // Kills tweens on the Image's transform only; the outer effObj tween was
                        // already killed above.
                        curTuowei.transform.DOKill();
                        var scaleTween = curTuowei.transform.DOScale(new UnityEngine.Vector3(curTuowei.transform.localScale.x, 0, curTuowei.transform.localScale.z), 0.4f);
                        scaleTween.SetEase(Ease.Linear);
                        
                        scaleTween.OnUpdate(() =>
                        {
                            alpha = alpha - 0.05f;
                            if (alpha < 0)
                            {
                                alpha = 0;
                            }
                            curTuowei.color = new Color(curTuowei.color.r, curTuowei.color.g, curTuowei.color.b, alpha);
                        });
                        scaleTween.Play();
                    });
                    return;
                }
                // While the item is visible, the trail grows by how far its anchored y has moved
                // since the start. A move of 50 with addHeight 2 gives (50 + 110 + 200) / 0.1 =
                // 3600, a visible height of 360.
                curTuowei.rectTransform.sizeDelta = new UnityEngine.Vector2(100, ((matchItem.rectTransform.anchoredPosition.y - localPosY + 110 + addHeight * 100) / 0.1f));
            });
            tweener.Play();

            effObj.SetActive(true);
        }

        /// <summary>
        /// 消除能量点
        /// </summary>
        public static void showPowerPoint(UnityEngine.Vector3 start, UnityEngine.Vector3 end, int relation, Action completeCallBack, Transform testPos)
        {
            // Flight of an energy point. The prefab holds one child per relation, named s plus the
            // number (relation 2 uses child s2), and that child carries both the ParMove mover and
            // the ParticleSystem. If the prefab or the ParMove is missing, the error is logged and
            // completeCallBack is called at once so the caller is not left waiting.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_energypoint", start, false, true, 1, true, 10);
            if (effObj == null)
            {
                HotLog.Error(string.Format("能量点预制体:effect_battle_energypoint没找到"));
                if (completeCallBack != null)
                {
                    completeCallBack();
                }
                return;
            }
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = UnityEngine.Vector3.one;
            effObj.transform.position = start;

            ParMove parMove = GameObjectUtil.FindChildComponent<ParMove>(effObj, "s" + relation);
            if (parMove == null)
            {
                HotLog.Error(string.Format("能量点对象上没有组件ParMove"));
                if (completeCallBack != null)
                {
                    completeCallBack();
                }
                return;
            }
            UnityUtil.ActiveChildren(parMove.transform.parent);
            parMove.gameObject.SetActive(true);
            // completeCallBack is stored on ParMove instead of being called here. The 3 s cap
            // scheduled next unspawns the effect and triggers the callback through
            // DoCallBackAction if the flight has not ended by then.
            parMove.CallBack = completeCallBack;
            //执行飞行时间上限
            UnityUtil.DelayTimeCall(3f, parMove, () =>
            {
                if (effObj != null)
                {
                    PoolInstantiater.UnSpawn(true, effObj);
                }

                if (parMove != null)
                {
                    parMove.DoCallBackAction();
                }
            });

            //配置每个方向的目标点
            testPos.transform.position = new UnityEngine.Vector3(testPos.transform.position.x, testPos.transform.position.y, parMove.transform.position.z);
            // The target transform, already moved to ParMove's depth with its x and y unchanged,
            // becomes the flight target and, below, trigger collider 0 of the particle system.
            parMove.SetTarget(testPos.transform);

            ParticleSystem partSys = GameObjectUtil.FindChildComponent<ParticleSystem>(effObj, "s" + relation);
            if (partSys != null)
            {
                // Registers testPos as trigger collider 0, so particles reaching it fire the
                // system's trigger module. A missing ParticleSystem is only logged, and the flight
                // still plays.
                partSys.trigger.SetCollider(0, testPos.transform);
            }
            else
            {
                HotLog.Error(string.Format("能量点预制体以及子物体上没有组件ParticleSystem"));
            }
            parMove.Play();
        }

        #region 怪物死亡

        /// <summary>
        /// 播放怪物死亡特效
        /// </summary>
        public static GameObject PlayDeadEffect(UnityEngine.Vector3 pos, Action comAction)
        {
            // The death effect is placed at pos with z forced to 10. comAction runs through
            // EventHelper 2 s later, and the effect is returned without being unspawned here.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathmonster", pos, false, true, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, 10);
            TimeUtil.SetTimeOut(2f, () =>
            {
                //只为通知回调
                EventHelper.Instance.Do(comAction);
            });
            return effObj;
        }

        public static GameObject PlayDeadWuEffect(UnityEngine.Vector3 pos, Action comAction)
        {
            // Fog variant of the death effect, placed at z 10; no timer is scheduled in this
            // method.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathfog", pos, false, true, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, 10);
            return effObj;
        }


        /// <summary>
        /// BOSS 死亡···
        /// </summary>
        public static GameObject PlayBossDeadEffect(UnityEngine.Vector3 pos, Action comAction)
        {
            // The boss death effect keeps pos's own z, unlike the monster variants that force z
            // 10; comAction runs 2 s later through EventHelper.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathboss", pos, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = UnityEngine.Vector3.one;
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, pos.z);
            TimeUtil.SetTimeOut(2f, () =>
            {
                //只为通知回调
                EventHelper.Instance.Do(comAction);
            });
            return effObj;
        }


        #region 巨型死亡特效
        /// <summary>
        /// Same placement and 2 s callback as PlayBossDeadEffect, using the titan prefab.
        /// </summary>
        public static GameObject PlayTitanDeadEffect(UnityEngine.Vector3 pos, Action comAction)
        {
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathtitan", pos, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = UnityEngine.Vector3.one;
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, pos.z);
            TimeUtil.SetTimeOut(2f, () =>
            {
                //只为通知回调
                EventHelper.Instance.Do(comAction);
            });
            return effObj;
        }
        #endregion

        /// <summary>
        /// Placed 0.6 units below pos, keeping pos's z.
        /// </summary>
        public static GameObject PlayBossDeadStartEffect(UnityEngine.Vector3 pos)
        {
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathgather", pos, false, true, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y - 0.6f, pos.z);
            return effObj;
        }
        #endregion
        #region 兵种伤害

        /// <summary>
        /// 兵种伤害
        /// </summary>
        public static void showBingzhongzhuangji_kong(UnityEngine.Vector3 pos)
        {
            // Miss variant of the troop hit effect, placed exactly at pos.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_troops_empty", pos, false, true, 1, true, 2);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, pos.z);
        }

        /// <summary>
        /// 兵种伤害
        /// </summary>
        public static void showBingzhongzhuangji(UnityEngine.Vector3 pos)
        {
            // Random.Range(0, 4) on ints returns 0 to 3. Values 0, 1 and 2 flip the effect with a
            // y rotation of 180, which is three chances in four.
            int effectNum = UnityEngine.Random.Range(0, 4);
            int rotationy = 0;
            if (effectNum <= 2)
            {
                rotationy = 180;
            }
            // effectNum is reused as a z tilt from -45 to -36 degrees, because Range(0, 10) gives
            // 0 to 9.
            effectNum = UnityEngine.Random.Range(0, 10) - 45;
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_gold_nick", pos, false, true, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup, true);
            effObj.transform.localScale = ScaleVec;
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y, 10f);
            UnityEngine.Vector3 oldLocalRotation = effObj.transform.localRotation.eulerAngles;
            // Keeps the current x euler angle and replaces y and z with the random flip and tilt.
            effObj.transform.rotation = UnityEngine.Quaternion.Euler(oldLocalRotation.x, rotationy, effectNum);

            int index = UnityEngine.Random.Range(1, 3);
            SoundManager.Instance.PlaySound(baseHitInts[index - 1]);
        }

        /// <summary>
        /// 英雄伤害
        /// </summary>
        public static void showBingzhongzhuangji_hero(UnityEngine.Vector3 pos)
        {
            // Hero hit effect, raised 0.5 above pos at z 10, with the shared 113 scale and a z
            // rotation of 180.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_red_nick", pos, false, true, 1, true, 6);
            effObj.transform.SetParent(screenBattle.EffectGroup, true);
            effObj.transform.localScale = ScaleVec;
            effObj.transform.position = new UnityEngine.Vector3(pos.x, pos.y + 0.5f, 10f);
            UnityEngine.Vector3 oldLocalRotation = effObj.transform.localRotation.eulerAngles;
            effObj.transform.rotation = UnityEngine.Quaternion.Euler(oldLocalRotation.x, oldLocalRotation.x, 180);
        }
        #endregion

        /// <summary>
        /// 特殊道具爆炸特效，上下左右4个方向
        /// </summary>
        public static void showBoomEffect(MatchItem matchItem)
        {
            // The whole setup runs inside try/catch. Any exception is logged by its message only,
            // and the method returns without rethrowing.
            try
            {
                SoundManager.Instance.PlaySound(9);
                matchItem.ClearSuperBoomArr();
                UnityEngine.Vector3 pos = new UnityEngine.Vector3(matchItem.transform.position.x, matchItem.transform.position.y, 10f);
                // The prefab is chosen by item type; for example, _Type 4 gives
                // effect_battle_crossboom_4.
                GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("effect_battle_crossboom_{0}", matchItem._Type), pos);
                effObj.transform.SetParent(screenBattle.EffectGroup);
                effObj.transform.position = pos;
                effObj.transform.localScale = new UnityEngine.Vector3(113.6f, 113.6f, 113.6f);

                var effSuper = UnityUtil.TouchComponent<EffectSuperBoom>(effObj);

                // Each of the four arms is shown only when SysModel returns an item for the
                // neighbouring grid cell: OrderX - 1 and + 1 for left and right, OrderY - 1 for up
                // and + 1 for down. An item with no left neighbour, for instance, gets no left
                // arm.
                MatchItem leftItem = HotSingleton<SysModel>.Instance.getItem(matchItem.OrderX - 1, matchItem.OrderY);
                GameObject left = effSuper.LeftObj;
                if (leftItem)
                {
                    left.gameObject.SetActive(true);
                }
                else
                {
                    left.gameObject.SetActive(false);
                }

                MatchItem rightItem = HotSingleton<SysModel>.Instance.getItem(matchItem.OrderX + 1, matchItem.OrderY);
                GameObject right = effSuper.RightObj;
                if (rightItem)
                {
                    right.gameObject.SetActive(true);
                }
                else
                {
                    right.gameObject.SetActive(false);
                }

                MatchItem upItem = HotSingleton<SysModel>.Instance.getItem(matchItem.OrderX, matchItem.OrderY - 1);
                GameObject up = effSuper.UpObj;
                if (upItem)
                {
                    up.gameObject.SetActive(true);
                }
                else
                {
                    up.gameObject.SetActive(false);
                }

                MatchItem downItem = HotSingleton<SysModel>.Instance.getItem(matchItem.OrderX, matchItem.OrderY + 1);
                GameObject down = effSuper.DownObj;
                if (downItem)
                {
                    down.gameObject.SetActive(true);
                }
                else
                {
                    down.gameObject.SetActive(false);
                }
            }
            catch (System.Exception ex)
            {

                LogUtil.LogError(ex.Message);
            }
        }

        #region 连击效果

        /// <summary>
        /// 闪电开始
        /// </summary>
        public static void playShandianStart(UnityEngine.Vector3 pos, int type, Action comFun)
        {
            // Plays sound 10 and then invokes comFun synchronously, before returning.
            SoundManager.Instance.PlaySound(10);
            comFun();
        }

        /// <summary>
        /// 英雄能量满后爆发
        /// </summary>
        public static GameObject showHeroenergyfullburst(UnityEngine.Vector3 pos)
        {
            // Two effects are spawned: the burst at pos with scale 113.6, and a second one 0.13
            // above pos at z 10. The second one is activated explicitly and is the only one
            // returned to the caller.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_energyfull", pos, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
            effObj.transform.localScale = new UnityEngine.Vector3(113.6f, 113.6f, 113.6f);

            var effObj1 = PoolInstantiater.GetPoolObject("effect_battle_energyfulling", pos, false, true, 1, false, 12);
            effObj1.transform.SetParent(screenBattle.EffectGroup, false);
            effObj1.transform.position = new UnityEngine.Vector3(pos.x, pos.y + 0.13f, 10f);
            effObj1.SetActive(true);
            return effObj1;
        }
        #endregion
        #region 匹配类特效

        /// <summary>
        /// 匹配类 3.0版本
        /// </summary>
        public static void ShowMatchNewEffect(MatchItem item)
        {
            // The outline effect is chosen by item type, placed at the item's x and y at z 10, and
            // returned to the pool after 0.35 s.
            GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("wailuokuo_{0}", item._Type), UnityEngine.Vector3.zero, false, true, 1, false, 2);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new UnityEngine.Vector3(item.transform.position.x, item.transform.position.y, 10f);
            TimeUtil.SetTimeOut(0.35f, () =>
            {
                PoolInstantiater.UnSpawn(true, effObj);
            });

        }

        /// <summary>
        /// 匹配类 3.0版本翻转特效
        /// </summary>
        public static float ShowMatchFanzhuanEff(UnityEngine.Vector3 pos, int type)
        {
            // Returns 0.52 whether or not the prefab exists, so callers can wait the same time for
            // the flip in both cases.
            GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("effect_battle_overturn_{0}", type), UnityEngine.Vector3.zero, false, true);
            if (effObj == null)
            {
                HotLog.Error(string.Format("地块翻转找不到预制体effect_battle_overturn_{0}", type));
                return 0.52f;
            }
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
            effObj.transform.localScale = ScaleVec;
            return 0.52f;
        }

        /// <summary>
        /// 地块翻转时，新类型翻转特效
        /// </summary>
        public static void ShowMatchFanzhuanDianEff(UnityEngine.Vector3 pos, int type)
        {
        }

        /// <summary>
        /// 匹配类 spine
        /// </summary>
        public static float ShowMatchNewSpine(MatchItem item)
        {
            // Uses the item's world position and type, and passes on the 0.52 s duration.
            return ShowMatchFanzhuanEff(item.WorldPos, item._Type);
        }
        #endregion
        #region 人物技能

        /// <summary>
        /// 英雄被复仇 技能
        /// </summary>
        public static void HeroDeadSkill(UnityEngine.Vector3 pos)
        {
            // Plays sound 29 and places the hero death effect at pos in world space; the effect is
            // not unspawned here.
            SoundManager.Instance.PlaySound(29);
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_deathhero", UnityEngine.Vector3.zero, false, true);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
        }
        #endregion
        #region 敌人技能

        /// <summary>
        /// 怪物将要攻击时的效果
        /// </summary>
        public static GameObject ShowEnemyWillAttackEff(UnityEngine.Vector3 pos)
        {
            // Parented under the enemy stage rather than EffectGroup. The world position is
            // applied first and then the local z is overwritten with -100, so x and y follow pos
            // while depth stays fixed relative to the stage.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_battle_hitready", UnityEngine.Vector3.zero, false, false);
            effObj.transform.SetParent(screenBattle.enemyStage.transform);
            effObj.transform.position = pos;
            effObj.transform.localPosition = new UnityEngine.Vector3(effObj.transform.localPosition.x, effObj.transform.localPosition.y, -100f);
            return effObj;
        }
        #endregion

        #region 进化
        /// <summary>
        /// Attaches a named effect to trans with worldPositionStays false, so offset is measured in
        /// trans's local space and the effect moves with trans.
        /// </summary>
        public static GameObject ShowEvolutionEff(Transform trans, UnityEngine.Vector3 offset, string effectName)
        {
            GameObject effObj = PoolInstantiater.GetPoolObject(effectName, UnityEngine.Vector3.zero, false, false);
            effObj.transform.SetParent(trans, false);
            effObj.transform.localPosition = offset;
            return effObj;
        }
        #endregion
        #region 蓄力前摇技能特效
        /// <summary>
        /// BOSS 技能释放特效
        /// </summary>
        public static void BossSkillJuqiEff(UnityEngine.Vector3 pos, int type, Action callBack)
        {
            // Plays sound 33 and shows effect_gather_{type} at pos. After 1.5 s it unspawns the
            // effect and then runs callBack, so the caller resumes once the charge-up ends.
            SoundManager.Instance.PlaySound(33);
            GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("effect_gather_{0}", type), UnityEngine.Vector3.zero, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
            TimeUtil.SetTimeOut(1.5f, () =>
            {
                PoolInstantiater.UnSpawn(true, effObj);
                EventHelper.Instance.Do(callBack);
            });
        }

        /// <summary>
        /// 英雄 技能释放特效
        /// </summary>
        public static void HeroSkillJuqiEff(UnityEngine.Vector3 pos, int type, Action callBack)
        {
            // Same sequence as BossSkillJuqiEff.
            SoundManager.Instance.PlaySound(33);
            GameObject effObj = PoolInstantiater.GetPoolObject(string.Format("effect_gather_{0}", type), UnityEngine.Vector3.zero, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
            TimeUtil.SetTimeOut(1.5f, () =>
            {
                PoolInstantiater.UnSpawn(true, effObj);
                EventHelper.Instance.Do(callBack);
            });
        }
        #endregion
        #region 技能特效

        public static void ShowTotemEffect(bool isEnemy, UnityEngine.Vector3 pos, int screenEffect, int delayTime, int startTime, Action callBack)
        {
            // An id of 0 means no screen effect. It returns without invoking callBack, as do the
            // missing-config and empty-name cases below.
            if (screenEffect == 0)
            {
                return;
            }
            HotConfEffect Confeff = HotConfEffect.Get(screenEffect);

            if (Confeff == null)
            {
                LogUtil.LogWarning("not find effect in confEffect id" + screenEffect);
                return;
            }
            string effname = Confeff.effectStart;
            if (string.IsNullOrEmpty(effname))
            {
                return;
            }
            // pos is shifted by totemVec before any branch, so all three effect types use the
            // z-shifted position.
            pos += totemVec;
            // effectType picks the branch; types other than 1, 2 and 3 do nothing. Config times
            // are milliseconds scaled by 0.001, so startTime 500 waits 0.5 s before the sound and
            // spawn.
            if (Confeff.effectType == 2)
            {
                TimeUtil.SetTimeOut(startTime * 0.001f, () =>
                {
                    SoundManager.Instance.PlaySound(Confeff.audioId);
                    // Type 2 uses only the first 17 characters of effectStart as the prefab name,
                    // so the name needs at least 17 characters or Substring throws. callBack fires
                    // after half of delayTime (delayTime 1000 gives 0.5 s), and the effect is
                    // unspawned right after it.
                    GameObject effObj = PoolInstantiater.GetPoolObject(effname.Substring(0, 17), UnityEngine.Vector3.zero, false, true, 1, true, 105);
                    effObj.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj.transform.position = pos;

                    TimeUtil.SetTimeOut(delayTime * 0.001f / 2, () =>
                    {
                        EventHelper.Instance.Do(callBack);
                        PoolInstantiater.UnSpawn(true, effObj);
                    });
                });
            }
            else if (Confeff.effectType == 1)
            {
                // Type 1 runs callBack after the full delayTime and does not unspawn the effect
                // here. When totemPos is 1, the player side keeps zero rotation and the enemy side
                // is rotated 180 degrees about z.
                TimeUtil.SetTimeOut(startTime * 0.001f, () =>
                {
                    SoundManager.Instance.PlaySound(Confeff.audioId);
                    GameObject effObj = PoolInstantiater.GetPoolObject(effname, UnityEngine.Vector3.zero, false, true, 1, true, 105);
                    effObj.transform.SetParent(screenBattle.EffectGroup);
                    effObj.transform.position = pos;
                    TimeUtil.SetTimeOut(delayTime * 0.001f, () =>
                    {
                        EventHelper.Instance.Do(callBack);
                    });
                    if (Confeff.totemPos == 1)
                    {
                        if (!isEnemy)
                        {
                            effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 0);
                        }
                        else
                        {
                            effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 180);
                        }
                    }
                });
            }
            else if (Confeff.effectType == 3)
            {
                // Type 3 parents with worldPositionStays false, then sets the world position. It
                // fires callBack after delayTime and neither rotates nor unspawns the effect.
                TimeUtil.SetTimeOut(startTime * 0.001f, () =>
                {
                    SoundManager.Instance.PlaySound(Confeff.audioId);
                    GameObject effObj = PoolInstantiater.GetPoolObject(effname, UnityEngine.Vector3.zero, false, true, 1, true, 105);
                    effObj.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj.transform.position = pos;
                    TimeUtil.SetTimeOut(delayTime * 0.001f, () =>
                    {
                        EventHelper.Instance.Do(callBack);
                    });
                });
            }
        }

        /// <summary>
        /// Straight-flying bullet. Each failed precondition (missing effect row, start, end,
        /// EffectGroup or prefab) logs and calls completeCallBack through EventHelper, so the skill
        /// chain continues.
        /// </summary>
        public static void ShowSKillBullet1(SkillPoint start, SkillPoint end, HotConfBullet conf, Action completeCallBack)
        {
            int speed = conf.speed;
            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);

            if (effectConf == null)
            {
                LogUtil.LogError("effect表中没有sn:" + conf.effect);
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            if (start == null)
            {
                LogUtil.LogError("子弹的起始点对象(start)为空");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }

            if (end == null)
            {
                LogUtil.LogError("子弹的结束点(end)为空");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }

            if (screenBattle.EffectGroup == null)
            {
                HotLog.Error(string.Format("screenBattle.EffectGroup为空,不能设为父对象,{0},战斗中是2", ScreenManager.CurrentScreen));
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            SoundManager.Instance.PlaySound(effectConf.audioId);

            GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 5);
            if (effObj == null)
            {
                LogUtil.LogError("特效预制体:" + effectConf.effectStart + "不存在");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = start.getSkillStartPoint();
            UnityEngine.Vector3 startScene = Camera.main.WorldToScreenPoint(start.getSkillStartPoint());
            UnityEngine.Vector3 endScene = Camera.main.WorldToScreenPoint(end.getSkillEndPoint());
            float xlong = Mathf.Abs(startScene.x - endScene.x);
            float ylong = Mathf.Abs(startScene.y - endScene.y);
            // Flight length is measured in screen pixels through the main camera. For example,
            // start (100, 100) and end (400, 500) give sqrt(300² + 400²) = 500.
            float allLong = Mathf.Sqrt(Mathf.Pow(xlong, 2) + Mathf.Pow(ylong, 2));

            // conf.speed is pixels per second here: 500 px at speed 250 gives 2 s.
            float time = allLong / speed;
            float hudu = Mathf.Atan2(end.getSkillEndPoint().y - start.getSkillStartPoint().y, end.getSkillEndPoint().x - start.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
            float JiaoDu = Mathf.Rad2Deg * hudu;//弧度换成角度 以物体a为准 指向b的方向为这个角度 

            // The rotation adds 90 to the Atan2 angle. A target to the right (angle 0) gives z 90,
            // and a target straight up (angle 90) gives z 180.
            effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 90 + JiaoDu);
            // Time is divided by the UI aspect multiple and capped at 2 s. For example, 2 s with
            // RealMultiple 0.8 gives 2.5, which becomes 2.
            var timeOut = (time / LayerManager.Instance.UIAspectRatioInfo.RealMultiple);
            if( timeOut > 2)
            {
                timeOut = 2;
            }
            effObj.transform.DOKill();
            Tweener tween = effObj.transform.DOMove(end.getSkillEndPoint(), timeOut, false);
            tween.SetEase(Ease.Linear);
            
            // On arrival the callback runs first, then the bullet returns to the pool if it still
            // exists.
            tween.OnComplete(() =>
            {
                EventHelper.Instance.Do(completeCallBack);
                if (effObj)
                {
                    PoolInstantiater.UnSpawn(true, effObj);
                }
            });
            tween.Play();
        }

        /// <summary>
        /// Stretched beam bullet. The caster's layer is raised for delayTime milliseconds before
        /// the end and conf checks run, so it is raised even when those checks return early.
        /// completeCallBack runs as soon as the beam is placed, and no tween or unspawn happens in
        /// this method.
        /// </summary>
        public static void showSKillBullet2(SkillPoint start, SkillPoint end, HotConfBullet conf, Action completeCallBack, int delayTime)
        {
            Action comFun = completeCallBack;
            if (start == null)
            {
                LogUtil.LogError("技能的释放者start为空");
                EventHelper.Instance.Do(comFun);
                return;
            }
            StartChangeLayer(start, delayTime);
            if (end == null)
            {
                LogUtil.LogError("技能的目标end为空");
                EventHelper.Instance.Do(comFun);
                return;
            }

            if (conf == null)
            {
                LogUtil.LogError("输入的conf为空");
                EventHelper.Instance.Do(comFun);
                return;
            }

            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);

            if (effectConf == null)
            {
                LogUtil.LogError("effect表没有sn:" + conf.effect);
                EventHelper.Instance.Do(comFun);
                return;
            }
            SoundManager.Instance.PlaySound(effectConf.audioId);
            GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 5);
            if (effObj == null)
            {
                LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                EventHelper.Instance.Do(comFun);
                return;
            }
            // Beam length is the x/y distance between the two start points. The first child's y
            // scale is distance / 5.5, so a distance of 11 gives scale 2.
            float dis = UnityEngine.Vector2.Distance(new UnityEngine.Vector2(start.getSkillStartPoint().x, start.getSkillStartPoint().y), new UnityEngine.Vector2(end.getSkillStartPoint().x, end.getSkillStartPoint().y));
            Transform travelEffect = effObj.transform.GetChild(0);

            float tempY = dis / 5.5f;
            travelEffect.transform.localScale = new UnityEngine.Vector3(travelEffect.transform.localScale.x, tempY, travelEffect.transform.localScale.z);

            effObj.transform.SetParent(screenBattle.EffectGroup);
            // The beam starts 0.5 below the caster's start point, keeping its z.
            effObj.transform.position = new UnityEngine.Vector3(start.getSkillStartPoint().x, start.getSkillStartPoint().y - 0.5f, start.getSkillStartPoint().z);
            //两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
            float hudu = Mathf.Atan2(end.getSkillEndPoint().y - start.getSkillStartPoint().y, end.getSkillEndPoint().x - start.getSkillStartPoint().x - 0.1f);
            //弧度换成角度 以物体a为准 指向b的方向为这个角度 
            float JiaoDu = Mathf.Rad2Deg * hudu;

            effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 90 + JiaoDu);
            EventHelper.Instance.Do(comFun);
        }

        /// <summary>
        /// Raises the caster and the hero HP bar together, then lowers both after delayTime
        /// milliseconds (delayTime 800 gives 0.8 s).
        /// </summary>
        private static void StartChangeLayer(SkillPoint start, int delayTime)
        {
            if (start == null)
            {
                LogUtil.LogError("层级切换的目标start不能为空");
                return;
            }
            start.ChangeLayer(true);
            screenBattle.ChangeHeroHpLayer(true);
            TimeUtil.SetTimeOut(delayTime / 1000f, () =>
            {
                screenBattle.ChangeHeroHpLayer(false);
                start.ChangeLayer(false);
            });
        }

        /// <summary>
        /// Places the bullet at pos moved 2 units lower in z. The enemy side keeps zero rotation
        /// and the player side is turned 180 degrees, and the callback runs right away.
        /// </summary>
        public static void showSKillBullet3(UnityEngine.Vector3 pos, HotConfBullet conf, Action completeCallBack, bool isEnemy)
        {
            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);

            if (effectConf == null)
            {
                LogUtil.LogError("effect表没有sn:" + conf.effect);
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            SoundManager.Instance.PlaySound(effectConf.audioId);
            GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 5);
            if (effObj == null)
            {
                LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }

            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos - new UnityEngine.Vector3(0, 0, 2);

            if (isEnemy)
            {
                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 0);
            }
            else
            {
                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 180);
            }
            EventHelper.Instance.Do(completeCallBack);
        }

        /// <summary>
        /// 直接能量生效
        /// </summary>
        public static void showSKillBullet5(SkillPoint start, SkillPoint end, HotConfBullet conf, Action completeCallBack)
        {
            // effectType selects the presentation. For any type other than 1 or 2, only the sound
            // plays and completeCallBack is not invoked.
            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);

            if (effectConf == null)
            {
                LogUtil.LogError("effect表没有sn:" + conf.effect);
                EventHelper.Instance.Do(completeCallBack);
                return;
            }

            SoundManager.Instance.PlaySound(effectConf.audioId);

            if (effectConf.effectType == 1)//从释放者（start）到被释放者（end）播放动画，被释放者（end）无动画
            {
                if (start == null)
                {
                    LogUtil.LogError("技能的释放者start为空");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                if (end == null)
                {
                    LogUtil.LogError("技能的目标end为空");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                if (screenBattle.EffectGroup == null)
                {
                    HotLog.Error(string.Format("screenBattle.EffectGroup为空,不能设为父对象,{0},战斗中是2", ScreenManager.CurrentScreen));
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                // Type 1: the particle effect sits at the caster's end point, aimed from the
                // caster's start point to the target's end point, and the callback runs
                // immediately.
                GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 5);
                if (effObj == null)
                {
                    LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                effObj.transform.SetParent(screenBattle.EffectGroup);
                effObj.transform.position = start.getSkillEndPoint();
                float hudu = Mathf.Atan2(end.getSkillEndPoint().y - start.getSkillStartPoint().y, end.getSkillEndPoint().x - start.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
                float JiaoDu = Mathf.Rad2Deg * hudu;//弧度换成角度 以物体a为准 指向b的方向为这个角度 

                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 90 + JiaoDu);
                EventHelper.Instance.Do(completeCallBack);
            }
            else if (effectConf.effectType == 2)//从释放者（start）到被释放者（end）闪电形动画，被释放者（end）播放动画
            {
                if (start == null)
                {
                    LogUtil.LogError("技能的释放者start为空");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                if (end == null)
                {
                    LogUtil.LogError("技能的目标end为空");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                if (screenBattle.EffectGroup == null)
                {
                    HotLog.Error(string.Format("screenBattle.EffectGroup为空,不能设为父对象,{0},战斗中是2", ScreenManager.CurrentScreen));
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                // Type 2 uses a Spine prefab at the caster's end point with z 10 and plays it once
                // from frame 0. It unspawns the prefab after the animation's Duration in seconds,
                // then resets Alpha so a reused object starts opaque.
                GameObject effObj = PoolInstantiater.GetPoolSpineObject(effectConf.effectStart, UnityEngine.Vector3.zero, true, 5, 1);
                if (effObj == null)
                {
                    LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                    EventHelper.Instance.Do(completeCallBack);
                    return;
                }
                effObj.transform.SetParent(screenBattle.EffectGroup);
                UnityEngine.Vector3 tempW = start.getSkillEndPoint();
                effObj.transform.position = new UnityEngine.Vector3(tempW.x, tempW.y, 10);

                SkeletonAnimation SkenAnim = effObj.GetComponentInChildren<SkeletonAnimation>();

                TrackEntry state = SkenAnim.state.SetAnimation(0, "animation", false);
                state.Alpha = 1;
                state.TrackTime = 0;
                TimeUtil.SetTimeOut(state.Animation.Duration, () =>
                {
                    PoolInstantiater.UnSpawn(true, effObj);
                    state.Alpha = 1;
                });


                float hudu = Mathf.Atan2(end.getSkillEndPoint().y - start.getSkillStartPoint().y, end.getSkillEndPoint().x - start.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
                float JiaoDu = Mathf.Rad2Deg * hudu;//弧度换成角度 以物体a为准 指向b的方向为这个角度 

                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 90 + JiaoDu);
                EventHelper.Instance.Do(completeCallBack);
            }
        }

        public static void showSKillBullet6(SkillPoint start, SkillPoint end, HotConfBullet conf, Action completeCallBack)
        {
            // A missing start or end calls the callback directly, without EventHelper, and logs
            // nothing.
            if ((end == null) || (start == null))
            {
                if (completeCallBack != null)
                {
                    completeCallBack();
                }
                return;
            }
            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);

            if (effectConf == null)
            {
                LogUtil.LogError("effect表没有sn:" + conf.effect);
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            if (screenBattle.EffectGroup == null)
            {
                HotLog.Error(string.Format("screenBattle.EffectGroup为空,不能设为父对象,{0},战斗中是2", ScreenManager.CurrentScreen));
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            SoundManager.Instance.PlaySound(effectConf.audioId);
            GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 5);
            if (effObj == null)
            {
                LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }

            effObj.transform.SetParent(screenBattle.EffectGroup);
            // Placed at the target's start point rather than the caster's, and aimed along the
            // caster's start point to the target's end point.
            effObj.transform.position = end.getSkillStartPoint();
            float hudu = Mathf.Atan2(end.getSkillEndPoint().y - start.getSkillStartPoint().y, end.getSkillEndPoint().x - start.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
            float JiaoDu = Mathf.Rad2Deg * hudu;//弧度换成角度 以物体a为准 指向b的方向为这个角度 
            
            effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, 90 + JiaoDu);
            EventHelper.Instance.Do(completeCallBack);
        }

        /// <summary>
        /// 射线类
        /// </summary>
        public static void showSKillBullet7(SkillPoint start, SkillPoint end, HotConfBullet conf, Action completeCallBack)
        {
            // conf.speed is the ray's travel time in milliseconds here, not a rate. Speed 300 with
            // linkTime 200 gives a 0.3 s move and cleanup at 0.5 s.
            float moveTime = conf.speed / 1000f;
            float disTime = (conf.speed + conf.linkTime) / 1000f;
            HotConfEffect effectConf = HotConfEffect.Get(conf.effect);
            if (effectConf == null)
            {
                LogUtil.LogError("effect表没有sn:" + conf.effect);
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            if (start == null)
            {
                LogUtil.LogError("技能的释放者start为空");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            if (end == null)
            {
                LogUtil.LogError("技能的目标end为空");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            if (screenBattle.EffectGroup == null)
            {
                HotLog.Error(string.Format("screenBattle.EffectGroup为空,不能设为父对象,{0},战斗中是2", ScreenManager.CurrentScreen));
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            SoundManager.Instance.PlaySound(effectConf.audioId);

            // The prefab name is fixed; effectConf supplies only the sound and the name used in
            // log messages.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_tong_ray_purple_01", UnityEngine.Vector3.zero, false, true, 1, true, 5);
            if (effObj == null)
            {
                LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "找不到了");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = new UnityEngine.Vector3(start.getSkillStartPoint().x, start.getSkillStartPoint().y - 0.5f, start.getSkillStartPoint().z);
            // The prefab must contain the children baodian, Trail and shifa. If any lookup fails,
            // the method logs, runs the callback and returns.
            GameObject baodian = GameObjectUtil.FindChild(effObj, "baodian");
            GameObject line = GameObjectUtil.FindChild(effObj, "Trail");
            GameObject context = GameObjectUtil.FindChild(effObj, "shifa");
            if (baodian == null || line == null || context == null)
            {
                LogUtil.LogError("子弹的预制体:" + effectConf.effectStart + "上子物体baodian,Trail,shifa中有一个没了");
                EventHelper.Instance.Do(completeCallBack);
                return;
            }
            Transform startPos = context.transform;
            UnityEngine.Vector3 tempW = start.getSkillStartPoint();
            // All three children start at the caster's start point; baodian stays hidden until the
            // trail arrives.
            baodian.transform.position = line.transform.position = tempW;
            startPos.position = tempW;
            baodian.SetActive(false);
            // The trail move starts one frame later, after Clear() removes existing trail points.
            // This keeps the trail from drawing a streak from wherever the pooled Trail sat before
            // it was moved to the caster.
            UnityUtil.SetFrameOut(1, () =>
            {
               line.GetComponent<TrailRenderer>().Clear();
               Tweener tween = line.transform.DOMove(end.getSkillStartPoint(), moveTime,false);
                // On arrival, baodian is moved to the trail's end and shown. The Unity null checks
                // cover the case where either object was destroyed in the meantime.
                tween.OnComplete(() =>
                {
                    if(baodian && line)
                    {
                        baodian.transform.position = line.transform.position;
                    }
                   
                    if (baodian)
                    {
                        baodian.SetActive(true);
                    }
                });
                tween.Play();
            });
            // The callback runs before the ray has moved. Layers are raised now and restored,
            // along with the unspawn, after disTime.
            EventHelper.Instance.Do(completeCallBack);
            start.ChangeLayer(true);
            screenBattle.ChangeHeroHpLayer(true);
            TimeUtil.SetTimeOut(disTime, () =>
            {
                PoolInstantiater.UnSpawn(true, effObj);
                screenBattle.ChangeHeroHpLayer(false);
                start.ChangeLayer(false);
            });
        }


        /// <summary>
        /// 特效；o:特效释放者；effectId:特效表中sn；delayTime：释放特效前延时时间（单位，毫秒）；startHero：（等于表示特效对象和o等于一样，不等表示广播播放动画的特效）。
        /// </summary>
        public static void showSKillEffect(SkillPoint o, int effectId, int delayTime = 0, SkillPoint startHuman = null, Action timeCallBack = null)
        {
            HotConfEffect effectConf = HotConfEffect.Get(effectId);

            if (effectConf == null)
            {
                EventHelper.Instance.Do(timeCallBack);
                return;
            }
            if (o == null)
            {
                EventHelper.Instance.Do(timeCallBack);
                return;
            }
            // JiaoDu stays 0 unless startHuman is given and effectPos is 2, in which case it is
            // the Atan2 angle from startHuman's start to o's end, minus 90; a target straight
            // above gives 90 - 90 = 0. The config angle is then subtracted, so angle 15 gives -15.
            float JiaoDu = 0;
            if (startHuman != null && effectConf.effectPos == 2)//从怪物到英雄执行特效表现，英雄为目标
            {
                float hudu = Mathf.Atan2(o.getSkillEndPoint().y - startHuman.getSkillStartPoint().y, o.getSkillEndPoint().x - startHuman.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
                JiaoDu = Mathf.Rad2Deg * hudu - 90;//弧度换成角度 以物体a为准 指向b的方向为这个角度 
            }
            JiaoDu = JiaoDu - effectConf.angle;
            // delayTime is in milliseconds. When it is positive, the sound, spawn and callback all
            // happen after delayTime / 1000 s; otherwise they happen at once.
            if (delayTime > 0)
            {
                UnityUtil.SetTimeOut(delayTime / 1000f, () =>
                {
                    SoundManager.Instance.PlaySound(effectConf.audioId);
                    GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 50);
                    // effectPos 1 places the effect at o's bottom point, and any other value at
                    // its end point. The position is set before parenting, and SetParent keeps
                    // world position by default, so the placement survives.
                    if (effectConf.effectPos == 1)//底部；
                    {
                        effObj.transform.position = o.getSkillBottomPoint();
                    }
                    else
                    {
                        effObj.transform.position = o.getSkillEndPoint();
                    }
                    effObj.transform.SetParent(screenBattle.EffectGroup);
                   
                    effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, JiaoDu);
                    EventHelper.Instance.Do(timeCallBack);
                });
            }
            else
            {
                SoundManager.Instance.PlaySound(effectConf.audioId);
                GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 50);
                if (effectConf.effectPos == 1)//底部；
                {
                    effObj.transform.position = o.getSkillBottomPoint();
                }
                else
                {
                    effObj.transform.position = o.getSkillEndPoint();
                }
                effObj.transform.SetParent(screenBattle.EffectGroup);
                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, JiaoDu);
                EventHelper.Instance.Do(timeCallBack);
            }
        }

        /// <summary>
        /// Same angle and placement rules as showSKillEffect without the delay, but taking
        /// BattleHuman. Unlike showSKillEffect, the early returns for a missing row or a null o do
        /// not call timeCallBack.
        /// </summary>
        public static void showSKillEffectNew(BattleHuman o, int effectId, int delayTime = 0, BattleHuman startHuman = null, Action timeCallBack = null)
        {
            HotConfEffect effectConf = HotConfEffect.Get(effectId);

            if (effectConf == null)
            {
                return;
            }
            if (o == null)
            {
                return;
            }
            float JiaoDu = 0;
            if (startHuman != null && effectConf.effectPos == 2)//从怪物到英雄执行特效表现，英雄为目标
            {
                float hudu = Mathf.Atan2(o.getSkillEndPoint().y - startHuman.getSkillStartPoint().y, o.getSkillEndPoint().x - startHuman.getSkillStartPoint().x);//两个物体的位置映射到正交坐标系中的位置 求弧度的公式   
                JiaoDu = Mathf.Rad2Deg * hudu - 90;//弧度换成角度 以物体a为准 指向b的方向为这个角度 
            }
            JiaoDu = JiaoDu - effectConf.angle;
            {
                SoundManager.Instance.PlaySound(effectConf.audioId);
                GameObject effObj = PoolInstantiater.GetPoolObject(effectConf.effectStart, UnityEngine.Vector3.zero, false, true, 1, true, 50);
                if (effectConf.effectPos == 1)//底部；
                {
                    effObj.transform.position = o.getSkillBottomPoint();
                }
                else
                {
                    effObj.transform.position = o.getSkillEndPoint();
                }
                effObj.transform.SetParent(screenBattle.EffectGroup);
                effObj.transform.rotation = UnityEngine.Quaternion.Euler(0, 0, JiaoDu);
                EventHelper.Instance.Do(timeCallBack);
            }
        }
        /// <summary>
        /// effectId is a prefab name here. An empty name or a null o returns without calling
        /// timeCallBack.
        /// </summary>
        public static void showSKillEffectNew2(SkillPoint o, string effectId, Action timeCallBack = null)
        {
            if (string.IsNullOrEmpty(effectId))
            {
                return;
            }
            if (o == null)
            {
                return;
            }
            GameObject effObj = PoolInstantiater.GetPoolObject(effectId, UnityEngine.Vector3.zero, false, true, 1, true, 50);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            effObj.transform.position = o.getSkillEndPoint();
            EventHelper.Instance.Do(timeCallBack);
        }

        #endregion
        /// <summary>
        /// Victory sequence. The Spine banner is fetched at x 2000, then moved to the origin and
        /// activated one frame later, when the background and the staged FX_victory_he bursts also
        /// start. VorD notifications go out with 1 at 1.3 s and with 2 when BattleEndCallBack runs.
        /// </summary>
        public static void ShowVictoryAnim(Action callBack)
        {
            GameObject effObj3 = null;
            GameObject effObj4 = null;
            GameObject effObj5 = null;
            GameObject effObj = PoolInstantiater.GetPoolSpineObject("victorySpine", new UnityEngine.Vector3(2000, 1, 1), true, 10, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            SkeletonAnimation SkenAnim = effObj.GetComponentInChildren<SkeletonAnimation>();
            TrackEntry state = SkenAnim.state.SetAnimation(0, "animation", false);
            state.TrackTime = 0;

            // BattleEndCallBack captures the locals effObj3 to effObj5, which the delayed spawns
            // assign later. effObj5 is reassigned by each burst, so at cleanup it holds the last
            // one spawned.
            BattleEndCallBack = () =>
            {
                state.TrackTime = 0;
                PoolInstantiater.UnSpawn(true, effObj);
                PoolInstantiater.UnSpawn(true, effObj3);
                PoolInstantiater.UnSpawn(true, effObj4);
                PoolInstantiater.UnSpawn(true, effObj5);

                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 2);
                callBack();
            };

            // The end time is the animation Duration plus 2 s, so a 3 s animation ends at 5 s. The
            // action runs first, then the static field is cleared.
            TimeUtil.SetTimeOut(state.Animation.Duration + 2, () =>
            {
                EventHelper.Instance.Do(BattleEndCallBack);
                BattleEndCallBack = null;
            });

            // Runs one frame later, tied to SkenAnim; until then the banner stays at x 2000.
            UnityUtil.DelayFrameCall(1, SkenAnim, () =>
            {
                effObj.transform.position = new UnityEngine.Vector3(0, 0, 0);
                effObj.SetActive(true);
                effObj3 = PoolInstantiater.GetPoolObject("FX_victory_bg", UnityEngine.Vector3.zero, false, true);
                effObj3.transform.SetParent(screenBattle.EffectGroup, false);
                effObj3.transform.position = SkenAnim.transform.position;
                // Bursts start 0.16, 0.75 and 1.3 s after the delayed frame. The first two use
                // sorting value 9 and the last uses 11.
                UnityUtil.SetTimeOut(0.16f, () =>
                {
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    effectObject.setParticleSystemSortingLayerByActor2(9);
                });
                UnityUtil.SetTimeOut(0.75f, () =>
                {
                    effObj4 = PoolInstantiater.GetPoolObject("FX_victory", UnityEngine.Vector3.zero, false, true);
                    effObj4.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj4.transform.position = SkenAnim.transform.position;
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    effectObject.setParticleSystemSortingLayerByActor2(9);
                });
                UnityUtil.SetTimeOut(1.3f, () =>
                {
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    effectObject.setParticleSystemSortingLayerByActor2(11);
                });
            });

            // VorD 1 is sent 1.3 s after the call, on its own timer, separate from the
            // frame-delayed chain.
            UnityUtil.SetTimeOut(1.3f, () =>
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 1);
            });

        }

        /// <summary>
        /// Defeat sequence. It works like victory but with one background effect, a VorD 0
        /// notification after 25 frames, and the end action scheduled at Duration - 3 s.
        /// </summary>
        public static void ShowDefailAnim(Action callBack)
        {
            GameObject effObj3 = null;
            GameObject effObj = PoolInstantiater.GetPoolSpineObject("defailSpine", new UnityEngine.Vector3(2000, 1, 1), true, 23, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            SkeletonAnimation SkenAnim = effObj.GetComponentInChildren<SkeletonAnimation>();
            TrackEntry state = SkenAnim.state.SetAnimation(0, "animation", false);
            state.TrackTime = 0;

            BattleEndCallBack = () =>
            {
                state.TrackTime = 0;
                PoolInstantiater.UnSpawn(true, effObj);
                PoolInstantiater.UnSpawn(true, effObj3);
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 2);
                callBack();
            };

            TimeUtil.SetTimeOut(state.Animation.Duration - 3, () =>
            {
                EventHelper.Instance.Do(BattleEndCallBack);
                BattleEndCallBack = null;
            });

            UnityUtil.DelayFrameCall(1, SkenAnim, () =>
            {
                effObj.transform.position = new UnityEngine.Vector3(0, 0, 0);
                effObj.SetActive(true);
                effObj3 = PoolInstantiater.GetPoolObject("FX_failure_bg", UnityEngine.Vector3.zero, false, true);
                effObj3.transform.SetParent(screenBattle.EffectGroup, false);
                effObj3.transform.position = SkenAnim.transform.position;
            });

            // Counted in frames, not seconds, so the delay depends on frame rate: 25 frames at 50
            // fps is 0.5 s.
            UnityUtil.SetFrameOut(25, () =>
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 0);
            });
        }
        #region 胜利巨人
        /// <summary>
        /// TITAN 巨人死亡
        /// </summary>
        public static void ShowTitanAnim(Action callBack)
        {
            // Titan victory reuses the victory visuals but not BattleEndCallBack. callBack runs at
            // Duration + 1.6 s, and cleanup plus VorD 2 follow at Duration + 2 s, so the caller's
            // callback comes 0.4 s before the effects are removed. Each burst's EffectObject is
            // checked for null before use.
            GameObject effObj3 = null;
            GameObject effObj4 = null;
            GameObject effObj5 = null;
            GameObject effObj = PoolInstantiater.GetPoolSpineObject("victorySpine", new UnityEngine.Vector3(2000, 1, 1), true, 10, 1);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            SkeletonAnimation SkenAnim = effObj.GetComponentInChildren<SkeletonAnimation>();
            TrackEntry state = SkenAnim.state.SetAnimation(0, "animation", false);
            state.TrackTime = 0;
            TimeUtil.SetTimeOut(state.Animation.Duration + 1.6f, () =>
            {
                callBack();
            });
            TimeUtil.SetTimeOut(state.Animation.Duration + 2f, () =>
            {
                state.TrackTime = 0;
                PoolInstantiater.UnSpawn(true, effObj);
                PoolInstantiater.UnSpawn(true, effObj3);
                PoolInstantiater.UnSpawn(true, effObj4);
                PoolInstantiater.UnSpawn(true, effObj5);
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 2);
            });

            UnityUtil.DelayFrameCall(1, SkenAnim, () =>
            {
                effObj.transform.position = new UnityEngine.Vector3(0, 0, 0);
                effObj.SetActive(true);
                effObj3 = PoolInstantiater.GetPoolObject("FX_victory_bg", UnityEngine.Vector3.zero, false, true);
                effObj3.transform.SetParent(screenBattle.EffectGroup, false);
                effObj3.transform.position = SkenAnim.transform.position;
                UnityUtil.SetTimeOut(0.16f, () =>
                {
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    if (effectObject != null)
                    {
                        effectObject.setParticleSystemSortingLayerByActor2(9);
                    }
                });
                UnityUtil.SetTimeOut(0.75f, () =>
                {
                    effObj4 = PoolInstantiater.GetPoolObject("FX_victory", UnityEngine.Vector3.zero, false, true);
                    effObj4.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj4.transform.position = SkenAnim.transform.position;
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    if (effectObject != null)
                    {
                        effectObject.setParticleSystemSortingLayerByActor2(9);
                    }
                });
                UnityUtil.SetTimeOut(1.3f, () =>
                {
                    effObj5 = PoolInstantiater.GetPoolObject("FX_victory_he", UnityEngine.Vector3.zero, false, true);
                    effObj5.transform.SetParent(screenBattle.EffectGroup, false);
                    effObj5.transform.position = SkenAnim.transform.position;
                    EffectObject effectObject = effObj5.GetComponent<EffectObject>();
                    if (effectObject != null)
                    {
                        effectObject.setParticleSystemSortingLayerByActor2(11);
                    }
                });
            });

            UnityUtil.SetTimeOut(1.3f, () =>
            {
                NotificationManager.Instance.Notify("ApplicationCMD_SHOW_BATTLE_VorD", 1);
            });

        }
        #endregion

        #region 复活
        /// <summary>
        /// 复活特效
        /// </summary>
        public static void ShowReviveHeroEffect(UnityEngine.Vector3 pos)
        {
            // The position is set before parenting, then the shared 113 scale is applied.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_buff_gold_01", UnityEngine.Vector3.zero, false, true, 1, true, 50);
            effObj.transform.position = pos;
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = ScaleVec;
        }
        #endregion

        #region 能量获得
        /// <summary>
        /// 能量获得
        /// </summary>
        public static void ShowAddPowerEffect(UnityEngine.Vector3 pos)
        {
            // Same setup as the revive effect, using the blue buff prefab.
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_buff_blue_01", UnityEngine.Vector3.zero, false, true, 1, true, 50);
            effObj.transform.position = pos;
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = ScaleVec;
        }
        #endregion
        
        /// <summary>
        /// 3.0新增 3个显示守望者出生时不同的效果
        /// </summary>
        /// <param name="effectName"></param>
        /// <param name="transformPosition"></param>
        public static void ShowObserverBornEffect(string effectName, UnityEngine.Vector3 transformPosition)
        {
            // effectName is the prefab to spawn; placement and scale follow the buff effects
            // above.
            GameObject effObj = PoolInstantiater.GetPoolObject(effectName, UnityEngine.Vector3.zero, false, true, 1, true, 50);
            effObj.transform.position = transformPosition;
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.localScale = ScaleVec;
        }

        

        /// <summary>
        /// 地块爆炸时显示加宝石
        /// </summary>
        public static GameObject showMatchItemGemTip(SkillPoint o, string effectId, UnityEngine.Color color, Action timeCallBack = null)
        {
            // Returns null for an empty name. Otherwise it recolours the tip's text, places the
            // object at o's end point and returns it.
            if (string.IsNullOrEmpty(effectId))
            {
                return null;
            }

            GameObject effObj = PoolInstantiater.GetPoolObject(effectId, UnityEngine.Vector3.zero, false, true, 1, true, 50);
            effObj.transform.SetParent(screenBattle.EffectGroup, false);
            effObj.GetComponentInChildren<TextMeshProUGUI>().color = color;
            effObj.transform.position = o.getSkillEndPoint();

            return effObj;
        }

        /// <summary>
        /// 使用地块南瓜爆炸特殊道具爆炸特效，6块地块
        /// </summary>
        public static void showPumpkinBoomEffect(MatchItem matchItem)
        {
            // Like showBoomEffect, but with a fixed prefab, no per-direction arms and no try/catch
            // around the setup.
            SoundManager.Instance.PlaySound(9);
            matchItem.ClearSuperBoomArr();
            UnityEngine.Vector3 pos = new UnityEngine.Vector3(matchItem.transform.position.x, matchItem.transform.position.y, 10f);
            GameObject effObj = PoolInstantiater.GetPoolObject("effect_impact_pumpkinboomer", pos, false, true, 1, true, 5);
            effObj.transform.SetParent(screenBattle.EffectGroup);
            effObj.transform.position = pos;
            effObj.transform.localScale = new UnityEngine.Vector3(113.6f, 113.6f, 113.6f);
        }
    }
}
