/*
 * Replaces every non-demon minion on the target with a new minion of SN data1, owned by the
 * caster's side and inheriting the removed minion's Inherit id. Execute removes the old minions,
 * adds the new ones and refreshes the target's minion list, recording everything in an
 * Impact293AnimParam. That param's ExecuteAnim schedules the add animations, waits for them to be
 * scheduled, starts the death animations and shows the hit effect. A recursion flag limits
 * playback to a sync and the hit effect.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 将目标身上非恶魔的士兵替换为指定士兵
    ///data1:替换成的士兵SN
    /// </summary>
    public class Impact293_ReplaceMinion : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance, created on the first getInstance call.
        /// </summary>
        private static Impact293_ReplaceMinion instance;

        public object Execute(AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model, bool isRecursion = false)
        {
            // A target that resists gets a resist animation, and nothing else changes.
            if (BattleLogicUtils.isResistDemonMinion(t))
            {
                return new AnimParam4Resist() { target = BattleUnitPos.Allocate(t) };
            }
            var ret = new Impact293AnimParam() { ConfImpact = confImpact };
            // A dead target or one with 0 Hp yields null before any minion is touched.
            if (t.isDead() || t.Hp == 0)
            {
                return null;
            }
            List<int> removeMinionIndexs = new List<int>(); //统计被顶下来的士兵index
            List<int> godFatherIds = new List<int>(); //统计被顶下来的士兵的GodFather
            List<int> replaceMinionIds = new List<int>();//统计被顶下来的士兵id；
            var allMinionList = t.getMinionList();
            // Walking backward keeps removeMinion(i) from shifting slots not yet visited, so
            // indexes are recorded in descending order. For example, [demon, B, C] removes C at 2,
            // then B at 1.
            for (int i = allMinionList.Count - 1; i >= 0; i--)
            {
                BattleMinion minion = allMinionList[i];
                if (!minion.IsDemon)
                {
                    //处理死亡逻辑
                    minion.Hp = 0;
                    minion.MinionDeadNoEffect();
                    t.removeMinion(i);
                    removeMinionIndexs.Add(i);
                    replaceMinionIds.Add(minion.id);
                    godFatherIds.Add(minion.Inherit);//继承被顶下来的士兵的ownerid
                    if (minion.MBattleUnitDeadAnimParam != null)
                    {
                        if (ret.ClearMinionListAnimParam == null)
                        {
                            ret.ClearMinionListAnimParam = new AnimParam4SameTimeShow();
                        }
                        ret.ClearMinionListAnimParam.Add(minion.MBattleUnitDeadAnimParam);
                    }
                    if (model.pushLog)
                    {
                        model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.RemoveMinion, new int[] { minion.getConfId(), minion.Hp, minion.isMonster() ? 1 : 2, minion.getGodFather().getConfId(), minion.getGodFather().getPosition() }));
                    }
                }
            }

            List<int> addIndexs = new List<int>(); //真正增加的index
            // Indices are sorted ascending before use; godFatherIds is reversed to stay aligned with them.
            BattleLogicUtils.Sort(removeMinionIndexs, (a, b) =>
            {
                return a.CompareTo(b);
            });
            // For example, indexes [2, 1] sort to [1, 2], and godfathers [gC, gB] reverse to [gB,
            // gC], so slot 1 inherits from B.
            godFatherIds.Reverse();
            for (int i = 0; i < removeMinionIndexs.Count; i++)
            {
                // One new minion per removed slot, all of SN data1.
                HotConfMinion confMinion = HotConfMinion.Get(confImpact.data1);
                // A minion caster passes its godfather as the owner, so the new minions belong to
                // the real unit.
                var minion = new BattleMinion(confMinion, mine.isMinion() ? mine.getGodFather() : mine, t, model, godFatherIds[i])
                {
                    ConfImpact293 = confImpact,
                };
                if (model.pushLog)
                {
                    model.detailLogs.Add(new BattleServerDetailLog(BattleDetailLogType.AddMinion, new int[] { confMinion.sn, minion.Hp, minion.isMonster() ? 1 : 2, minion.getGodFather().getConfId(), minion.getGodFather().getPosition() }));
                }
                t.AddMinion(minion, null, false, isRecursion);
                // This records the loop counter, not the slot; two replacements give [0, 1] here
                // while replaceIndexList is [1, 2].
                addIndexs.Add(i);
                if (ret.AddMinionAnimParamList == null)
                {
                    ret.AddMinionAnimParamList = new List<BattleUnitAddMinionAnimParam>();
                }
                // The target's add animation is read after AddMinion and gets every replaced id
                // once. A null entry can be added to the list, and ExecuteAnim skips it.
                if (t.AddMinionAnimParam != null)
                {
                    for (int j = 0; j < replaceMinionIds.Count; j++)
                    {
                        if (!t.AddMinionAnimParam.RemoveMinionIds.Contains(replaceMinionIds[j]))
                            t.AddMinionAnimParam.RemoveMinionIds.Add(replaceMinionIds[j]);
                    }
                }
                ret.AddMinionAnimParamList.Add(t.AddMinionAnimParam);
            }
            // The logic-side list is refreshed with the same two index lists that the view uses
            // later.
            t.RefreshReplaceMinionList(addIndexs, removeMinionIndexs);

            ret.isRecursion = isRecursion;
            // The snapshot is taken after all changes, so the view syncs to the final minion set.
            ret.t = BattleUnitSnapshot.Allocate(t);
            ret.replaceIndexList = removeMinionIndexs;
            ret.addIndexList = addIndexs;
            return ret;
        }

        public static Impact293_ReplaceMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact293_ReplaceMinion();
            }

            return instance;
        }
    }


    /// <summary>
    /// View-side playback of one minion replacement.
    /// </summary>
    public class Impact293AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public List<BattleUnitAddMinionAnimParam> AddMinionAnimParamList = null;
        public List<int> replaceIndexList = new List<int>();
        public List<int> addIndexList = new List<int>();

        public AnimParam4SameTimeShow ClearMinionListAnimParam = null;

        //是否在回合内的回溯
        public bool isRecursion;

        /// <summary>
        /// With isRecursion set, only the sync, the minion-group check and the hit effect run; add
        /// and death animations are skipped.
        /// </summary>
        public override IEnumerator ExecuteAnim()
        {
            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            if (isRecursion)
            {
                EventHelper.Instance.Do(target.CheckMinionGroup);
                if (this.ConfImpact.hitEffect.Length > 0)
                {
                    if (this.ConfImpact.delayEffect2 > 0)
                    {
                        yield return new UnityEngine.WaitForSeconds((float)this.ConfImpact.delayEffect2 / 1000);
                    }
                    MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                    ShowWhiteColor(this.ConfImpact, target);
                }
                yield break;//跳过非回溯逻辑;
            }

            if (AddMinionAnimParamList != null)
            {
                for (int i = 0; i < AddMinionAnimParamList.Count; i++)
                {
                    BattleUnitAddMinionAnimParam minionAnimParam = AddMinionAnimParamList[i];
                    if (minionAnimParam != null)
                    {
                        HotSingleton<BattleTask>.Instance.Schedule(() =>
                        {
                            HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(minionAnimParam.ExecuteAnim());
                        });
                    }
                }
            }

            // 等待所有士兵的添加动画调度完成
            bool hasAddAllMinion = false;
            // The flag is set by the last scheduled action; the coroutine polls once per frame
            // until it runs, then the view refreshes with the logic's index lists.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                hasAddAllMinion = true;
                if (target != null)
                    target.RefreshReplaceMinionList(addIndexList, replaceIndexList);
            });
            while (!hasAddAllMinion)
                yield return null;

            // Death animations start in their own coroutine and are not awaited.
            if (ClearMinionListAnimParam != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(ClearMinionListAnimParam.ExecuteAnim());
            }

            EventHelper.Instance.Do(target.CheckMinionGroup);
            // delayEffect2 is in milliseconds and is waited out here before the effect, and it is
            // also passed to showSKillEffectNew.
            if (this.ConfImpact.hitEffect.Length > 0)
            {
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    yield return new UnityEngine.WaitForSeconds((float)this.ConfImpact.delayEffect2 / 1000);
                }
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
                ShowWhiteColor(this.ConfImpact, target);
            }
        }
    }
}
