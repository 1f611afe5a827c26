/*
 * Heals a unit by each amount in a list and may hurt it back afterwards. Execute calls Recover
 * once per damageList entry and sums both the requested amounts and the amounts Recover returns.
 * It updates the caster's per-battle recovery entry and impact totals. For DAMAGE_RECEIVE and
 * DAMAGE_RECEIVE_NEW impacts it then applies the hurt amounts from reboundHurtRateList.
 * Impact150AnimParam plays every recover animation with its floating number, then the hurt
 * animations and the hit effect, and after 0.6 s refreshes the HP bar.
 */
using System.Collections.Generic;
using UnityEngine;
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact150 : ImpactFuncInterface
        {
            static Impact150 instance;


            public static Impact150 getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact150();
                }
                return instance;
            }


            public object Execute(BattleLogicModel model, AbstractBattleUnit mine,
                AbstractBattleUnit t, List<int> damageList,
                ConfImpact confImpact, List<int> reboundHurtRateList)
            {

                var animParam = new Impact150AnimParam
                {
                    MConfImpact = confImpact,
                    BattleUnitRecoverAnimParamList = new List<BattleUnitRecoverAnimParam>(),
                    BattleUnitHurtAnimParamList = new List<BattleUnitHurtAnimParam>(),
                };

                var totalRecover = 0;
                var totalRealRecover = 0;
                for (int i = 0; i < damageList.Count; i++)
                {
                    var recover = t.Recover(damageList[i], RecoverType.RecoverSkill);
                    // totalRecover sums the requested amounts and totalRealRecover sums what
                    // Recover returned. For example, entries 100 and 50 that return 100 and 20
                    // give 150 and 120.
                    totalRecover += damageList[i];
                    totalRealRecover += recover;

                    // The unit's recover param is read after each call, so there is one animation
                    // entry per heal.
                    animParam.BattleUnitRecoverAnimParamList.Add(t.MBattleUnitRecoverAnimParam);
                }
                // Only a caster whose conf id already has an entry gets the real recovery added.
                if(model.totalRecoverOnce.ContainsKey(mine.getConfId()))
                {
                    var param = model.totalRecoverOnce[mine.getConfId()];
                    param.CurRecover += totalRealRecover;
                    // The entry is read, changed and stored back, which keeps the update even if
                    // the stored type is a struct.
                    model.totalRecoverOnce[mine.getConfId()] = param;
                }


                // The recorded total is the requested amount, not the amount actually healed.
                BattleLogicUtils.RecordImpactTotalAmount4Hero(model, mine.getConfId(), confImpact.type, totalRecover);
                // DAMAGE_RECEIVE hurts t for every entry whether or not t is the caster.
                if (confImpact.type == (int)BattleLogic.ImpactType.DAMAGE_RECEIVE)
                {
                    for (int i = 0; i < reboundHurtRateList.Count; i++)
                    {
                        // Each value is passed to Hurt directly as the damage amount.
                        t.Hurt(new HurtParam { damage = reboundHurtRateList[i], isSpecialSkill = true });

                        animParam.BattleUnitHurtAnimParamList.Add(t.MBattleUnitHurtAnimParam);
                    }
                    if(model.task_SingleSkillRecoverHp.ContainsKey(mine.heroId))
                    {
                        var param = model.task_SingleSkillRecoverHp[mine.heroId];
                        if(!param.IsSuccess)
                        {
                            // The task is compared with the requested total and marked done once;
                            // a later failure never clears it.
                            if(totalRecover>=param.taskHp)
                            {
                                param.IsSuccess = true;
                                model.task_SingleSkillRecoverHp[mine.heroId] = param;
                            }
                        }
                    }
                }
                else if (confImpact.type == (int)BattleLogic.ImpactType.DAMAGE_RECEIVE_NEW)
                {
                    // DAMAGE_RECEIVE_NEW applies the hurts only when the caster targets itself.
                    if (t == mine)
                    {
                        for (int i = 0; i < reboundHurtRateList.Count; i++)
                        {
                            t.Hurt(new HurtParam { damage = reboundHurtRateList[i], isSpecialSkill = true });

                            animParam.BattleUnitHurtAnimParamList.Add(t.MBattleUnitHurtAnimParam);
                        }
                    }
                }

                // The snapshot is taken after both the heals and the hurts.
                animParam.t = BattleUnitSnapshot.Allocate(t);
                return animParam;
            }
        }

        public class Impact150AnimParam : BaseBattleImpactAnimParam
        {
            public ConfImpact MConfImpact;
            public List<BattleUnitRecoverAnimParam> BattleUnitRecoverAnimParamList;
            public List<BattleUnitHurtAnimParam> BattleUnitHurtAnimParamList;
            public override System.Collections.IEnumerator ExecuteAnim()
            {
                var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }
                target.SyncWithLogic(t);
                var confImpact = MConfImpact;
                float cutTime = 0;
                // Only the first cutTime entry is used; an empty array leaves 0.
                if (confImpact.cutTime.Length > 0)
                {
                    cutTime = confImpact.cutTime[0];
                }

                for (int i = 0; i < BattleUnitRecoverAnimParamList.Count; i++)
                {
                    var item = BattleUnitRecoverAnimParamList[i];
                    if (item != null)
                    {
                        // Each recover animation is pointed at the snapshot before it starts.
                        item.buffTarget = t;
                        HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(item.ExecuteAnim());
                        target.GetUI().skillRecover(item.RealRecover, confImpact.delayTime, null, string.Empty, cutTime);
                    }
                }

                for (int i = 0; i < BattleUnitHurtAnimParamList.Count; i++)
                {
                    var item = BattleUnitHurtAnimParamList[i];
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(item, confImpact));
                }
                if (confImpact.hitEffect.Length > 0)
                {
                    MatchEffectManager.showSKillEffect(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, null);
                }

                // A fixed 0.6 s wait lets the floating numbers and hurt animations begin before
                // the HP bar refreshes.
                yield return new WaitForSeconds(0.6f);
                target.GetUI().RefreshHp();
                target.PlayImpact107Action();
            }
        }
    }
}
