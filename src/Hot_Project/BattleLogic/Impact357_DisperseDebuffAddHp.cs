/*
 * Dispels buffs from a target and, for each buff removed, heals every friend of the acting unit,
 * up to a cap. The cap is shared across calls through a ref counter. Execute first checks immunity
 * values supplied by the caller and, if any is set, returns an immune-only record. Otherwise it
 * clears buffs, records one heal animation per friend per counted dispel, appends any dispel
 * effect left on the target and captures the target's buff state. Impact357AnimParam plays one
 * friend's heal number and recovery animation, then resyncs the displayed unit.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact357_DisperseDebuffAddHp : ImpactFuncInterface
    {
        private static Impact357_DisperseDebuffAddHp instance;

        /// <summary>
        /// Impact357clearBuffCount belongs to the caller and carries over between calls. The data2
        /// cap therefore applies to the running total across every call sharing the counter, not
        /// per target.
        /// </summary>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, AbstractBattleUnit mine, ref int Impact357clearBuffCount)
        {
            ImpactClearBuffAnimParam impactClearBuffAnimParam = new ImpactClearBuffAnimParam();
            impactClearBuffAnimParam.IsImmune = false;
            impactClearBuffAnimParam.ConfImpact = confImpact;

            // Any one of these blocks the dispel: either element value above -1, or isProtect. The
            // target is then marked immune and no buff is cleared.
            if (elementPCount > -1 || isProtect || elementReflectBuff > -1)
            {
                //免疫驱散，添加免疫的飘字
                impactClearBuffAnimParam.IsImmune = true;
                impactClearBuffAnimParam.param4Buffs.target = BattleUnitPos.Allocate(t);
                return impactClearBuffAnimParam;
            }

            // clearBuff returns how many buffs were removed. A result of zero skips the healing
            // loop, but the dispel effect and buff capture below still run.
            int clearBuffNum = t.clearBuff(mine.getConfId(), confImpact.type);

            List<AbstractBattleUnit> friends = mine.getFriends();
            impactClearBuffAnimParam.sameTimeShow = new AnimParam4SameTimeShow();
            
            for (int i = 0; i < clearBuffNum; i++)
            {
                Impact357clearBuffCount += 1;
                // Example: data2 = 3, counter at 2 on entry, two buffs cleared. The first raises
                // it to 3 and heals every friend; the second raises it to 4 and heals no one. The
                // counter keeps rising past the cap.
                if (Impact357clearBuffCount <= confImpact.data2)
                {
                    for (int j = 0; j < friends.Count; j++)
                    {
                        AbstractBattleUnit friend = friends[j];
                        Impact357AnimParam impactAnimParam = new Impact357AnimParam();

                        int recover = 0;
                        // A friend that cannot be healed still gets Recover(0) and an animation
                        // record with recover 0.
                        if (friend.isCanRecoverHp())
                        {
                            recover = confImpact.data1;
                        }
                        friend.Recover(recover, RecoverType.RecoverSkill);

                        impactAnimParam.recoverDataAnimParam = new RecoverDataAnimParam()
                        {
                            recover = recover,
                            confImpact = confImpact,
                            target = BattleUnitSnapshot.Allocate(friend),
                            BattleUnitRecoverAnimParam = friend.MBattleUnitRecoverAnimParam
                        };

                        impactAnimParam.t = BattleUnitSnapshot.Allocate(friend);

                        impactClearBuffAnimParam.sameTimeShow.Add(impactAnimParam);
                    }
                }
            }

            if (t.clearBuffEffectAnimParam != null)
            {
                //添加驱散特效表现
                impactClearBuffAnimParam.sameTimeShow.Add(t.clearBuffEffectAnimParam);
                // Cleared after being handed over, so the same dispel effect is not queued again
                // by a later call.
                t.clearBuffEffectAnimParam = null;
            }

            // Taken after clearBuff, so the record reflects the target's buffs once dispelled.
            impactClearBuffAnimParam.param4Buffs.Allocate(t, false, false);

            return impactClearBuffAnimParam;
        }

        public static Impact357_DisperseDebuffAddHp getInstance()
        {
            if (instance == null)
            {
                instance = new Impact357_DisperseDebuffAddHp();
            }
            return instance;
        }
    }

    public class Impact357AnimParam : BaseBattleImpactAnimParam
    {
        public RecoverDataAnimParam recoverDataAnimParam;

        /// <summary>
        /// t and recoverDataAnimParam.target are two snapshots of the same friend, both taken after
        /// Recover.
        /// </summary>
        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (t == null)
            {
                yield break;
            }
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }

            if (recoverDataAnimParam != null)
            {
                RecoverDataAnimParam param = recoverDataAnimParam;
                BattleHuman recover = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(param.target);
                if (recover != null)
                {
                    recover.SyncWithLogic(param.target);
                    if (param.BattleUnitRecoverAnimParam != null)
                    {
                        // The heal number shows only for a living unit, but the recovery animation
                        // starts either way.
                        if (recover.getHp() > 0)
                        {
                            int recoverV = param.BattleUnitRecoverAnimParam.RealRecover;
                            recover.GetUI().skillRecover(recoverV, param.confImpact.delayTime, null, param.confImpact.buffIcon, 0, "huixue_fnt", false);
                        }
                        UIView battleScene = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                        battleScene.StartCoroutine(param.BattleUnitRecoverAnimParam.ExecuteAnim());
                    }
                }
            }

            target.SyncWithLogic(t);
        }
    }
}
