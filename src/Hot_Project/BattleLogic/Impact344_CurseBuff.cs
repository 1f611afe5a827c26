/*
 * Releases the damage stored on a unit's curse buff. Execute finds the buff returned by
 * GetResistBuff(344) on mine and takes its accumulated attacked damage. It splits that damage
 * evenly across the living units of the opposing side, hurting each one. For each hit it records a
 * HurtDataAnimParam, which Impact344AnimParam replays together with a buff snapshot of mine.
 */
namespace Hot_Project.BattleLogic
{
    using System.Collections.Generic;

    public class Impact344_CurseBuff : ImpactFuncInterface
    {
        private static Impact344_CurseBuff instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            // Without a unit there is nothing to release, so null is returned.
            if (mine == null)
            {
                return null;
            }
            //找出我方的带有诅咒的debuff
            BattleBuff resistDebuff = mine.GetResistBuff(344);
            // Without the curse buff there is no stored damage, so null is returned.
            if (resistDebuff == null)
            {
                return null;
            }
            var result = new Impact344AnimParam
            {
                hurtDataAnimParamList = new List<HurtDataAnimParam>()
            };
            // A monster hits the living heroes, and any other unit hits the living enemies.
            List<AbstractBattleUnit> targets;

            //目标单位
            if (mine.isMonster())
            {
                targets = model.getAliveHerosHuman();
            }
            else
            {
                targets = model.getAliveEnemiesHuman();
            }

            // Inside this block the stored damage is read and reset to 0 before the split, so it
            // is spent even when each share rounds to 0. With no targets, the result comes back
            // with an empty list and the stored damage is kept.
            if (targets != null && targets.Count > 0)
            {
                //记录debuff累积的伤害
                int baseDamage = resistDebuff.getAttackedNum();

                //清空debuff记录的伤害
                resistDebuff.attackedNum = 0;
                result.param4Buffs = new AnimParam4Buffs();
                result.param4Buffs.Allocate(mine, true, false);

                // The split uses integer division: 100 stored damage over 3 targets deals 33 each,
                // while 2 over 3 deals 0 and no one is hurt.
                int dmg = (int)(baseDamage / targets.Count);
                if (dmg > 0)
                {
                    for (var i = 0; i < targets.Count; i++)
                    {
                        var target = targets[i];
                        var hp = dmg;

                        HurtParam hurtParam = new HurtParam
                        {
                            damage = hp,
                            realDamage = 0,
                            playAnimDamage = 0,
                            isSpecialSkill = true
                        };
                        // Hurt fills realDamage and playAnimDamage in hurtParam. The anim param
                        // takes playAnimDamage as damage and realDamage as playDamage.
                        target.Hurt(hurtParam);
                        int realDamage = hurtParam.realDamage;
                        hp = hurtParam.playAnimDamage;
                        HurtDataAnimParam hurtDataParam = new HurtDataAnimParam
                        {
                            damage = hp,
                            playDamage = realDamage,
                            BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam,
                            hurtTarget = BattleUnitSnapshot.Allocate(target),
                            confImpact = resistDebuff.conf
                        };
                        result.hurtDataAnimParamList.Add(hurtDataParam);
                    }

                }
            }

            return result;
        }

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards.
        /// </summary>
        public static Impact344_CurseBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact344_CurseBuff();
            }

            return instance;
        }
    }
}
