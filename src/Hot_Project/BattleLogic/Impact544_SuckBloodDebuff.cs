/*
 * Applies a life-draining debuff each round and removes it on request. Execute deals true damage
 * equal to a percent of the target's max HP plus a flat amount. It heals the buff's starting unit
 * by the same amount if that unit is still alive. ClearDebuff strips from a unit every type 544
 * buff whose data1 is 1 and returns one buff-display refresh.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 吸血Debuff，每回合扣除XX%+XX血量，施法者恢复等量血量
    /// </summary>
    public class Impact544_SuckBloodDebuff : ImpactFuncInterface
    {
        private static Impact544_SuckBloodDebuff instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, BattleBuff buff, ConfImpact confImpact)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;

            if (confImpact == null)
                return null;

            // Rejects buffs of any other type, so the level index below always comes from a 544
            // buff.
            if (buff == null || buff.getType() != (int)ImpactType.Impact544_SuckBloodDebuff)
                return null;
        
            if (model == null)
                return null;

            Impact544AnimParam animParam = new Impact544AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            // Holds the percent part of the damage: max HP 2000 with rate 5 gives 100. With num
            // 100, the total recoverValue becomes 200.
            int maxHp = (int)(confImpact.rate[buff.getLevel() - 1] * target.getMaxHp() / 100f);
            int hurtValue = confImpact.num[buff.getLevel() - 1];
            int recoverValue = maxHp + hurtValue;
            
            var hurtAnim = ImpactRealHurt.getInstance().Execute(target, confImpact, recoverValue, true, HurtSource.HurtSkill);
            if (hurtAnim != null)
                animParam.SameTimeShow.Add(hurtAnim);
            
            var fromTarget = buff.getStartHuman();
            if (fromTarget != null && fromTarget.Hp > 0 && !fromTarget.isDead())
            {
                // The heal uses the computed amount, not the damage actually dealt. It is skipped
                // when the starting unit is missing, at 0 HP or dead.
                var recoverAnim = ImpactRecover.getInstance().Execute(fromTarget, recoverValue, confImpact, false, false);
                if (recoverAnim != null)
                    animParam.SameTimeShow.Add(recoverAnim);
            }
            
            return animParam;
        }

        /// <summary>
        /// Collects the matching buffs into a separate list first and clears them afterwards.
        /// Returns null when none has data1 1.
        /// </summary>
        public object ClearDebuff(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
                return null;
        
            if (model == null)
                return null;

            var buffs = target.getBuffWithType((int)ImpactType.Impact544_SuckBloodDebuff);
            if (buffs == null || buffs.Count <= 0)
                return null;
            
            List<BattleBuff> tmpBuffs = new List<BattleBuff>();
            for (int i = 0, n = buffs.Count; i < n; i++)
            {
                var buff = buffs[i];
                if (buff == null)
                    continue;
                
                var confImpact = buff.getConf();
                if (confImpact == null)
                    continue;

                if (confImpact.data1 == 1)          // 施法者死亡是否改变显示
                    tmpBuffs.Add(buff);
            }

            if (tmpBuffs.Count <= 0)
                return null;
            
            Impact544AnimParam animParam = new Impact544AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0, n = tmpBuffs.Count; i < n; i++)
            {
                var tmpBuff = tmpBuffs[i];
                // Removal goes by config sn, the same way the other impacts here clear buffs.
                target.clearBuffWithImpactSnSafety(tmpBuff.conf.sn);
            }
        
            AnimParam4Buffs buffsAnimParam = new AnimParam4Buffs();
            buffsAnimParam.Allocate(target, true, false);
            animParam.SameTimeShow.Add(buffsAnimParam);

            return animParam;
        }

        public static Impact544_SuckBloodDebuff getInstance()
        {
            if (instance == null)
                instance = new Impact544_SuckBloodDebuff();
            return instance;
        }
    }
    
    public class Impact544AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public AnimParam4DelayTimeShow DelayTimeShow;
        
        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                var battleScene =  HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
}
