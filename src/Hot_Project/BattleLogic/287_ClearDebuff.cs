/*
 * Clears a target's debuffs and turns the cleared count into follow-up effects, then records what
 * the animation must replay. Execute adds the cleared count to the caller's running total and
 * calls Impact267 on the caster with that count. Depending on confImpact.data1, it then either
 * deals hits to random enemies or changes the target's power. Each follow-up's animation data goes
 * into sameTimeShow or BattleUnitHurtDataList on an ImpactClearDeBuffAnimParam. Its ExecuteAnim
 * plays the enemy hits first, then the target's protect or buff animation with the hit effect, and
 * finally waits for the queued effects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class ImpactClearDebuff : ImpactFuncInterface
    {
        /// <summary>
        /// Shared instance created on first getInstance call.
        /// </summary>
        private static ImpactClearDebuff instance;

        /// <summary>
        /// clearDebuffCount is passed by ref so one caller can total cleared debuffs across several
        /// targets; immune targets add nothing.
        /// </summary>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, BattleLogicModel model, AbstractBattleUnit mine, ref int clearDebuffCount)
        {
            ImpactClearDeBuffAnimParam param = new ImpactClearDeBuffAnimParam() {ConfImpact = confImpact, IsImmune = false};
            // Any resist signal returns early with only the target position set; no debuff is
            // cleared and no follow-up runs.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                param.IsImmune = true;
                param.param4Buffs.target = BattleUnitPos.Allocate(t);
                return param;
            }

            int clearedCount = t.clearDebuff(); 
            clearDebuffCount += clearedCount;
            if (clearedCount > 0)
            {
                // Impact267 runs on the caster with the cleared count, and its result is queued
                // first in sameTimeShow.
                object param267 =
                    Impact267_AddBuffLevelByParam.getInstance().Execute(model, mine, clearedCount);
                param.sameTimeShow.Add(param267);
                
                // Only checked when something was cleared; the unit's pending effect moves into
                // this param and the field is nulled so it is not queued twice.
                if (t.clearBuffEffectAnimParam != null)
                {
                    param.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                    t.clearBuffEffectAnimParam = null;
                }
                
                // Mode 1 deals one hit of data2 damage per cleared debuff; for example 3 cleared
                // debuffs give 3 hits, each on its own randomly drawn enemy.
                if (confImpact.data1 == 1)
                {
                    for (int i = 0; i < clearedCount; i++)
                    {
                        // The enemy list is fetched again on every hit, so a hit that changes the
                        // list affects the next draw; with no enemies the hit is skipped.
                        List<AbstractBattleUnit> enemies = mine.getEnemies();
                        if (enemies != null && enemies.Count > 0)
                        {
                            int count = enemies.Count;
                            // The target is drawn from the battle's random source with
                            // SELECT_TARGET, and the enemy count is passed as the bound.
                            int targetIndex = model.rand.nextInt(model, count, BattleRandomType.SELECT_TARGET, -1, count, false);
                            AbstractBattleUnit abstractBattleUnit = enemies[targetIndex];
                            HurtParam hp = new HurtParam
                            {
                                damage = confImpact.data2, 
                                realDamage = 0, 
                                playAnimDamage = 0, 
                                isSpecialSkill = true
                            };
                            // realDamage and playAnimDamage start at 0 and are read back after
                            // Hurt, so the recorded values are whatever Hurt leaves in them.
                            abstractBattleUnit.Hurt(hp);
                            
                            BattleUnitHurtData battleUnitHurtData = new BattleUnitHurtData();
                            battleUnitHurtData.target = BattleUnitSnapshot.Allocate(abstractBattleUnit);
                            battleUnitHurtData.RealDamage = hp.realDamage;
                            battleUnitHurtData.PlayAnimDamage = hp.playAnimDamage;
                            // Captures the unit's hurt animation param right after this hit, so
                            // each entry keeps its own.
                            battleUnitHurtData.BattleUnitHurtAnimParam = abstractBattleUnit.MBattleUnitHurtAnimParam;
                            param.BattleUnitHurtDataList.Add(battleUnitHurtData);
                        }
                    }
                }
                else if (confImpact.data1 == 2)
                {
                    // Mode 2 changes power by data2 per cleared debuff, capped at data3 debuffs;
                    // for example, 5 cleared, a cap of 3 and 10 per debuff give a change of 30.
                    int number = confImpact.data3; // 最大驱散次数
                    int powerPerDebuff = confImpact.data2;

                    int cappedCount = clearedCount <= number ? clearedCount : number;
                    int powerChange = powerPerDebuff * cappedCount;
                    object sameTimeShow = 
                        ImpactSetPower.getInstance().Execute(t, powerChange, model, confImpact);
                    // ImpactSetPower may return null, and in that case nothing is queued.
                    if (sameTimeShow != null)
                    {
                        param.sameTimeShow.Add(sameTimeShow);
                    }
                }

                // A hero clearing an ally's debuffs voids the recorded task success unless that
                // hero is the one the task record names.
                if (!mine.isMonster() && mine.isMonster() == t.isMonster() && model.task_recordUseImpact4HeroParam.IsSuccess  && model.task_recordUseImpact4HeroParam.heroConfId != mine.getConfId())
                {
                    model.task_recordUseImpact4HeroParam.IsSuccess = false;
                }
            }
            
            // Recorded after the clear and the follow-ups, so the buff animation shows the
            // target's final state.
            param.param4Buffs.Allocate(t, true);
            
            return param;
        }

        public static ImpactClearDebuff getInstance()
        {
            if (instance == null)
            {
                instance = new ImpactClearDebuff();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Per-hit record from mode 1: the struck unit's snapshot, the two damage numbers read after
    /// Hurt, and its hurt animation param.
    /// </summary>
    public class BattleUnitHurtData
    {
        public BattleUnitSnapshot target;
        public int RealDamage;
        public int PlayAnimDamage;
        public BattleUnitHurtAnimParam BattleUnitHurtAnimParam;
    }
    
    public class ImpactClearDeBuffAnimParam : AnimParamBase
    {
        public bool IsImmune;
        public ConfImpact ConfImpact;
        public AnimParam4Buffs param4Buffs = new AnimParam4Buffs();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
        public List<BattleUnitHurtData> BattleUnitHurtDataList = new List<BattleUnitHurtData>();
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // Enemy hits from mode 1 play first; each hurt animation is started as its own
            // coroutine and not awaited.
            if (ConfImpact.data1 == 1)
            {
                for (int i = 0; i < BattleUnitHurtDataList.Count; i++)
                {
                    var value = BattleUnitHurtDataList[i];
                    BattleHuman battleHuman = BattleManager.Instance.battleInfo.GetBattleHuman(value.target);
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(value.BattleUnitHurtAnimParam, ConfImpact));

                    // A struck unit no longer on screen still has its hurt animation started, but
                    // gets no sync, damage number or hurt movie.
                    if (battleHuman != null)
                    {
                        battleHuman.SyncWithLogic(value.target);
                        battleHuman.GetUI().showDamageUI(value.RealDamage, value.PlayAnimDamage, null, ConfImpact.buffIcon);
                        battleHuman.HurtMovie(null, null, null, null);
                    }
                }
            }

            // Looked up after the enemy hits, so those play even when the main target is gone.
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(param4Buffs.target);
            if (target == null)
            {
                yield break;
            }
            if (IsImmune)
            {
                target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin);
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
            else
            {
                // The buff animation runs as its own coroutine, so the hit effect below is
                // scheduled without waiting for it.
                BattleManager.Instance.BattleScene.StartCoroutine(param4Buffs.ExecuteAnim());
                if (ConfImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(ConfImpact.delayEffect2 / 1000f, () =>
                    {
                        MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                        ShowWhiteColor(ConfImpact, target);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(target, ConfImpact.hitEffect[0], ConfImpact.delayEffect2);
                    ShowWhiteColor(ConfImpact, target);
                }
            }
            // Both branches end by waiting for the queued effects, in the order they were added:
            // Impact267, the clear effect, then the power change.
            yield return sameTimeShow.ExecuteAnim();
        }
    }


}
