/*
 * Transfers the debuffs recorded on a weakness-mark buff onto target t, or hurts t when nothing is
 * recorded. Execute either re-adds each recorded debuff to t with mine as the source and empties
 * the record, or applies a flat data2 special-skill hit. Both paths end with a snapshot of t for
 * Impact354AnimParam.
 */
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 安娜弱点标记,如果被弱点标记了则将属性转移到这个人身上，没有弱点标记则造成伤害
    /// 弱点标记逻辑放到ImpactSkillAttackContinue中，因为伤害后才有标记，只有伤害实施后才能转移debuff
    /// </summary>
    public class Impact354_RecordDebuff : ImpactFuncInterface
    {
        private static Impact354_RecordDebuff instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit t, BattleLogicModel model, BattleBuff buff)
        {
            // Missing units or a missing buff return null with no effect.
            if (mine == null || t == null)
            {
                return null;
            }
            if (buff == null)
            {
                return null;
            }

            ConfImpact confImpact = buff.getConf();
            Impact354AnimParam result = new Impact354AnimParam
            {
                ConfImpact = confImpact
            };
            var recordDic = buff.debuffRecordDic;
            if (recordDic.Count > 0)
            {
                //取出记录的属性添加到t身上
                foreach (var de in recordDic)
                {
                    var debuff = de.Value;
                    // Each recorded debuff is re-added with its own config, level and skill id.
                    // Every result is collected into one same-time show, which is created on first
                    // use.
                    var animParam = ImpactAddBuff
                        .getInstance().Execute(-1, -1, false, t, debuff.getConf(), debuff.getLevel(),
                            mine, model, debuff.getSkillId());
                    if (result.AddBuffListAnimParam == null)
                    {
                        result.AddBuffListAnimParam = new AnimParam4SameTimeShow();
                    }

                    result.AddBuffListAnimParam.Add(animParam);
                }
                // Clearing only after the foreach finishes avoids changing the collection while it
                // is being enumerated. Once the record is cleared, the next call with this buff
                // takes the damage path.
                buff.debuffRecordDic.Clear();
            }
            else   //造成伤害
            {
                int damage = confImpact.data2;
                HurtParam hurtParam = new HurtParam()
                {
                    damage = damage,
                    realDamage = 0,
                    playAnimDamage = 0,
                    isSpecialSkill = true
                };
                // Hurt fills the playAnimDamage and realDamage fields that are read just below.
                t.Hurt(hurtParam);
                result.hurtDataAnim = new HurtDataAnimParam()
                {
                    damage = hurtParam.playAnimDamage,
                    playDamage = hurtParam.realDamage,
                    confImpact = confImpact,
                    BattleUnitHurtAnimParam = t.MBattleUnitHurtAnimParam
                };
            }
            result.t = BattleUnitSnapshot.Allocate(t);
            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact354_RecordDebuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact354_RecordDebuff();
            }

            return instance;
        }
    }
}
