/*
 * Moves beneficial buffs from a target to randomly chosen living opponents of that target, and
 * heals each receiver by a configured amount per buff received. Execute_TransAllBuff first applies
 * its config as a buff on the target, then handles every eligible buff at once.
 * Execute_TransOneBuff handles one given buff and takes its config from the Impact481 buff already
 * on the target. If the target cannot have buffs stolen, both methods show a resist and apply each
 * of the target's Impact513 buffs as a power change instead. Moved buffs are flagged so neither
 * method moves them twice, and they are cleared from the target only after the receivers got them
 * and were healed.
 */
namespace Hot_Project.BattleLogic
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// 转移增益buff再起到治疗效果
    /// </summary>
    public class Impact481_TransBuffAndRecover : ImpactFuncInterface
    {
        /// <summary>
        /// Created on the first getInstance call and shared afterwards.
        /// </summary>
        private static Impact481_TransBuffAndRecover instance;

        public object Execute_TransAllBuff(AbstractBattleUnit target, AbstractBattleUnit mine, BattleLogicModel model, ConfImpact impact481Conf)
        {
            // 基础校验
            if (target == null || target.Hp <= 0 || target.isDead()) return null;
            if (mine == null || mine.Hp <= 0 || mine.isDead()) return null;
            if (model == null) return null;
            if (impact481Conf == null) return null;

            // 动画参数
            Impact481AnimParam anim = new Impact481AnimParam { sameTimeShow = new AnimParam4SameTimeShow() };

            // Applies impact481Conf as a buff on the target, with mine as source, before any
            // transfer check, so it happens even when the method later returns null.
            object impact125AnimParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, impact481Conf, 1, mine, model,
                0, 0, null, null, -1, -1, -1);
            if (impact125AnimParam != null) anim.sameTimeShow.Add(impact125AnimParam);

            // 情况一：目标无法被盗取Buff
            if (!target.isCanBeStolenBuff())
            {
                // 抵抗动画
                AnimParam4Resist animResist = new AnimParam4Resist();
                // The resist is shown on the target whether or not it has any Impact513 buffs.
                animResist.target = BattleUnitPos.Allocate(target);
                anim.sameTimeShow.Add(animResist);

                // Each Impact513 buff on the target makes it pay a share of its max power.
                List<BattleBuff> buffs513 = target.getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff);
                for (int i = 0; i < buffs513.Count; i++)
                {
                    BattleBuff buff = buffs513[i];
                    if (buff == null) continue;
                    ConfImpact impact = buff.getConf();
                    if (impact == null) continue;
                    // rate is indexed by buff level, so level 1 reads rate[0]. The value passed on
                    // is rate% of max power, truncated toward zero: max power 1000 and rate 30
                    // give 300.
                    int rate = impact.rate[buff.getLevel() - 1];
                    // 取对方“最大怒气”的 rate%
                    int fullPowerCosting = (int)(target.getMaxPower() * rate / 100.0f);
                    object impact213AnimParam = ImpactSetPower.getInstance().Execute(target, fullPowerCosting, model, impact);
                    if (impact213AnimParam != null) anim.sameTimeShow.Add(impact213AnimParam);
                }
                return anim;
            }

            // 情况二：目标可被盗取Buff
            List<BattleBuff> allBuff = target.getBuffs();
            // With no buffs there is nothing to move, and null is returned.
            if (allBuff == null || allBuff.Count <= 0) return null;

            // 收集对方存活单位
            List<AbstractBattleUnit> aliveOpps = model.getAliveOpponent(target);
            if (aliveOpps == null || aliveOpps.Count <= 0) return null;

            // 记录：每个敌方单位“转移到的Buff数量”
            Dictionary<AbstractBattleUnit, int> oppTransCount = new Dictionary<AbstractBattleUnit, int>();
            // Only opponents alive at this point get a counter slot; a receiver picked later
            // without a slot is skipped.
            for (int i = 0; i < aliveOpps.Count; i++)
            {
                AbstractBattleUnit opp = aliveOpps[i];
                if (opp == null || opp.Hp <= 0 || opp.isDead()) continue;
                oppTransCount[opp] = 0;
            }

            // “真正被转走并加到敌人身上”的buff集合（用于清除）
            List<BattleBuff> truelyClearBuff = new List<BattleBuff>();

            for (int i = 0; i < allBuff.Count; i++)
            {
                BattleBuff buff = allBuff[i];
                if (buff == null || buff.getConf() == null) continue;
                
                 // A buff already moved by this effect stays where it is. Only buffs whose
                 // buffType or buffType2 is Buff are moved, and protected buffs are kept.
                 if (buff.IsTransferByImpact481) 
                     continue;

                // 只转移“增益”
                if (buff.getConf().buffType != (int)BuffType2.Buff && buff.getConf().buffType2 != (int)BuffType2.Buff) continue;

                if (buff.IsProtectFromClear) continue;

                // 随机选一个敌方单位来获得这个Buff
                int oppIdx = model.rand.nextInt(model, aliveOpps.Count, BattleRandomType.SELECT_FRIENDS);
                AbstractBattleUnit receiver = aliveOpps[oppIdx];
                if (receiver == null || receiver.Hp <= 0 || receiver.isDead()) continue;

                // 目标免疫Buff，则抵抗demo，但这个Buff不会消除也不会回血
                if (!receiver.isCanSkillBuff())
                {
                    // An immune receiver gets the Impact139 animation, while the buff stays on the
                    // target and adds no healing.
                    object banBuffAnimParam = Impact139_BanBuffDamage.getInstance().Execute(model, receiver);
                    if (banBuffAnimParam != null)
                        anim.sameTimeShow.Add(banBuffAnimParam);
                    continue;
                }

                // 统计：转移成功
                if (!oppTransCount.ContainsKey(receiver)) continue;
                // Counts feed the per-receiver healing below.
                oppTransCount[receiver]++;
                // The flag is on the buff object itself, so later calls of either method skip it.
                buff.IsTransferByImpact481 = true;
                
                // 标记此 Buff 将被转移（最终都要交由原目标 ClearBuff，避免“幽灵Buff”）
                truelyClearBuff.Add(buff);

                // 给对方附加此Buff
                if (buff.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    // Impact328 buffs go through their own transfer routine with the buff's
                    // startHuman; all others are added to the receiver directly.
                    receiver.addBuff(buff);
                    
                    AnimParam4Buffs animParam = new AnimParam4Buffs();
                    animParam.Allocate(receiver, true, false);
                    anim.sameTimeShow.Add(animParam);
                    
                    // The receiver's add-buff animation is appended only when addBuff left one.
                    if (receiver.MBattleUnitAddBuffAnimParam != null) 
                        anim.sameTimeShow.Add(receiver.MBattleUnitAddBuffAnimParam);
                }
                else
                {
                    object impact328AnimParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteAddEnhanceDragonSlayerBuff(receiver, buff.startHuman, model, buff);
                    if (impact328AnimParam != null)
                        anim.sameTimeShow.Add(impact328AnimParam);
                }
            }

            // 为每个对方单位执行治疗
            for (int i = 0; i < aliveOpps.Count; i++)
            {
                AbstractBattleUnit opponent = aliveOpps[i];
                int clearCount;
                if (opponent != null && opponent.Hp > 0 && !opponent.isDead() && oppTransCount.TryGetValue(opponent, out clearCount) && clearCount != 0)
                {
                    // Healing is data1 per buff received: data1 200 and three buffs give 600.
                    int recover = impact481Conf.data1 * clearCount;
                    object animParam = ImpactRecover.getInstance().Execute(opponent, recover, impact481Conf);
                    if (animParam != null) anim.sameTimeShow.Add(animParam);
                }
            }

            // 真正清除目标身上的增益 Buff
            for (int i = 0; i < truelyClearBuff.Count; i++)
            {
                BattleBuff buff = truelyClearBuff[i];

                // Runs only after every receiver got its buff and was healed, and only for buffs
                // counted as moved; immune or skipped buffs stay on the target.
                target.clearBuffAction(buff);
                // Impact328 buffs also need their own clear routine on the target after
                // clearBuffAction.
                if (buff.conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    object impact328AnimParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteClearEnhanceDragonSlayerBuff(target, model, buff);
                    if (impact328AnimParam != null)
                        anim.sameTimeShow.Add(impact328AnimParam);
                }
            }

            // A final buff bar refresh for the target shows all removals at once.
            AnimParam4Buffs animParam4 = new AnimParam4Buffs();
            animParam4.Allocate(target, true, false);
            anim.sameTimeShow.Add(animParam4);

            return anim;
        }

        /// <summary>
        /// Moves one given buff from target. The Impact481 buff on target supplies the config, and
        /// buffUnit is the buff cleared from target.
        /// </summary>
        public object Execute_TransOneBuff(AbstractBattleUnit target, BattleLogicModel model, BattleBuff buffUnit)
        {
            // 基础校验
            if (target == null || target.Hp <= 0 || target.isDead()) return null;
            if (model == null) return null;


            // 动画参数
            Impact481AnimParam anim = new Impact481AnimParam { sameTimeShow = new AnimParam4SameTimeShow() };

            // Without an Impact481 buff on target, nothing happens.
            BattleBuff Impact481 = target.getBuffWithType((int)ImpactType.Impact481_TransBuffAndRecover, 0, false);
            if (Impact481 == null) return null;

            ConfImpact impact481Conf = Impact481.getConf();
            if (impact481Conf == null) return null;

            if (buffUnit == null || buffUnit.getConf() == null) return null;
            // The same eligibility rules as the all-buff loop apply: not yet moved, beneficial by
            // either type field, and not protected.
            if (buffUnit.IsTransferByImpact481) return null;
            // 只转移“增益”
            if (buffUnit.getConf().buffType != (int)BuffType2.Buff && buffUnit.getConf().buffType2 != (int)BuffType2.Buff) return null;

            if (buffUnit.IsProtectFromClear) return null;

            // 情况一：目标无法被盗取Buff
            if (!target.isCanBeStolenBuff())
            {
                // 抵抗动画
                AnimParam4Resist animResist = new AnimParam4Resist();
                animResist.target = BattleUnitPos.Allocate(target);
                anim.sameTimeShow.Add(animResist);

                // Same Impact513 power payment as in Execute_TransAllBuff.
                List<BattleBuff> buffs513 = target.getBuffWithType((int)ImpactType.Impact513_ResistTransferBuff);
                for (int i = 0; i < buffs513.Count; i++)
                {
                    BattleBuff buff = buffs513[i];
                    if (buff == null) continue;
                    ConfImpact impact = buff.getConf();
                    if (impact == null) continue;
                    int rate = impact.rate[buff.getLevel() - 1];
                    // 取对方“最大怒气”的 rate%
                    int fullPowerCosting = (int)(target.getMaxPower() * rate / 100.0f);
                    object impact213AnimParam = ImpactSetPower.getInstance().Execute(target, fullPowerCosting, model, impact);
                    if (impact213AnimParam != null) anim.sameTimeShow.Add(impact213AnimParam);
                }
                return anim;
            }


            // 收集对方存活单位
            List<AbstractBattleUnit> aliveOpps = model.getAliveOpponent(target);
            if (aliveOpps == null || aliveOpps.Count <= 0) return null;

            // “真正被转走并加到敌人身上”的buff集合（用于清除）
            List<BattleBuff> truelyClearBuff = new List<BattleBuff>();


            // 随机选一个敌方单位来获得这个Buff
            int oppIdx = model.rand.nextInt(model, aliveOpps.Count, BattleRandomType.SELECT_FRIENDS);
            // One random living opponent receives the buff.
            AbstractBattleUnit receiver = aliveOpps[oppIdx];
            if (receiver == null || receiver.Hp <= 0 || receiver.isDead()) return null;

            // 目标免疫Buff，则抵抗demo，但这个Buff不会消除也不会回血
            if (!receiver.isCanSkillBuff())
            {
                object banBuffAnimParam = Impact139_BanBuffDamage.getInstance().Execute(model, receiver);
                if (banBuffAnimParam != null)
                    anim.sameTimeShow.Add(banBuffAnimParam);
                // Here the Impact139 animation is returned on its own instead of the wrapper, and
                // the buff stays on target.
                return banBuffAnimParam;
            }

            // Flagged before the add, so later calls of either method skip this buff object.
            buffUnit.IsTransferByImpact481 = true;

            // The list holds at most this one buff.
            truelyClearBuff.Add(buffUnit);

            if (buffUnit.conf.type != (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
            {
                receiver.addBuff(buffUnit);

                AnimParam4Buffs animParam = new AnimParam4Buffs();
                animParam.Allocate(receiver, true, false);
                anim.sameTimeShow.Add(animParam);

                if (receiver.MBattleUnitAddBuffAnimParam != null)
                    anim.sameTimeShow.Add(receiver.MBattleUnitAddBuffAnimParam);
            }
            else
            {
                object impact328AnimParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteAddEnhanceDragonSlayerBuff(receiver, buffUnit.startHuman, model, buffUnit);
                if (impact328AnimParam != null)
                    anim.sameTimeShow.Add(impact328AnimParam);
            }

            // 为获得Buff的敌方单位执行治疗
            int recover = impact481Conf.data1;
            // One buff was moved, so the heal is data1 once.
            object animParam2 = ImpactRecover.getInstance().Execute(receiver, recover, impact481Conf);
            if (animParam2 != null) anim.sameTimeShow.Add(animParam2);


            // 真正清除目标身上的增益 Buff
            for (int i = 0; i < truelyClearBuff.Count; i++)
            {
                BattleBuff buff = truelyClearBuff[i];

                // Cleared from target only after the receiver got the buff and was healed.
                target.clearBuffAction(buff);
                if (buff.conf.type == (int)ImpactType.Impact328_EnhanceDragonSlayerBuff)
                {
                    object impact328AnimParam = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance().ExecuteClearEnhanceDragonSlayerBuff(target, model, buff);
                    if (impact328AnimParam != null)
                        anim.sameTimeShow.Add(impact328AnimParam);
                }
            }

            AnimParam4Buffs animParam4 = new AnimParam4Buffs();
            animParam4.Allocate(target, true, false);
            anim.sameTimeShow.Add(animParam4);

            return anim;
        }

        /// <summary>
        /// Returns the shared instance, creating it on the first call.
        /// </summary>
        public static Impact481_TransBuffAndRecover getInstance()
        {
            if (instance == null)
            {
                instance = new Impact481_TransBuffAndRecover();
            }
            return instance;
        }
    }
}
