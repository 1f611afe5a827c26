/*
 * Adjusts a skill value in alliance titan battles according to a hidden type-408 buff on the first
 * enemy unit. Execute returns skillValue unchanged unless all of these hold: the battle type is
 * ALLIANCE_TITAN, the acting hero is not a monster, the first enemy is alive and carries the buff,
 * and the buff's resist type (data1) matches the requested type or list. When they hold, it scales
 * the value by percentages read from data2 to data4. The FirstDmgUp case also writes state back to
 * the buff, so each call counts as a hit.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact408_TitanSpecialResist : ImpactFuncInterface
    {
        static Impact408_TitanSpecialResist instance = null;
        public int Execute(TitanSpecialResistType titanResistType, BattleLogicModel model, bool isUp, int skillValue, AbstractBattleUnit heroMine = null, int kindValue = 0, List<TitanSpecialResistType> titanResistTypeList = null)
        {
            if (model == null)
            {
                return skillValue;
            }
            
            if (model.getBattleType() != BattleType.ALLIANCE_TITAN)
            {
                return skillValue;
            }
            
            if (heroMine != null && heroMine.isMonster())
            {
                return skillValue;
            }

            var enemies = model.getEnemies();
            var mine = enemies != null && enemies.Count > 0 ? enemies[0] : null;
            if (mine == null || mine.Hp <= 0)
            {
                return skillValue;
            }
            
            var buff = mine.getBuffsHideWithType(408);
            if (buff == null)
            {
                return skillValue;
            }
            
            var conf = buff.getConf();
            var selfResistType = (TitanSpecialResistType)conf.data1; 
            // Without a list, only the single titanResistType is compared; with a list,
            // titanResistType is ignored and membership decides.
            if (titanResistTypeList == null)
            {
                if (selfResistType != titanResistType)
                {
                    return skillValue;
                }
            }
            else if (!titanResistTypeList.Contains(selfResistType))
            {
                return skillValue;
            }

            switch ((TitanSpecialResistType) conf.data1)
            {
                case TitanSpecialResistType.AttackUpSkillDown:
                    if (isUp)
                    {
                        // Each percentage is truncated to int after multiplying; e.g. skillValue
                        // 150 with data2 = 20 gains 30 and becomes 180.
                        skillValue += (int) (skillValue * conf.data2 / 100f);
                    }
                    else
                    {
                        skillValue -= (int) (skillValue * conf.data3 / 100f);
                    }
                    break;
                
                case TitanSpecialResistType.MinionUpSkillDown:
                    if (isUp)
                    {
                        // kindValue 0 uses data2 and 1 uses data3; any other kind leaves the value
                        // unchanged on the up path.
                        if (kindValue == 0)
                        {
                            skillValue += (int) (skillValue * conf.data2 / 100f);
                        }
                        else if (kindValue == 1)
                        {
                            skillValue += (int) (skillValue * conf.data3 / 100f);
                        }
                    }
                    else
                    {
                        skillValue -= (int) (skillValue * conf.data4 / 100f);
                    }
                    break;
                
                case TitanSpecialResistType.BuffUpDeBuffDown:
                    if (heroMine != null)
                    {
                        var goodBuffCount = heroMine.getGoodBuffCount();
                        // The bonus per good buff is taken from the current value; e.g. 100 with
                        // data2 = 10 and 3 good buffs becomes 130.
                        skillValue += (int) (skillValue * conf.data2 / 100f) * goodBuffCount;
                    }

                    var deBuffCount = mine.getAllDeBuffCount();
                    // The debuff penalty is computed from the already boosted value: 130 with
                    // data3 = 5 and 2 debuffs loses (int)6.5 * 2 = 12, giving 118. The result is
                    // clamped at 0.
                    skillValue -= (int) (skillValue * conf.data3 / 100f) * deBuffCount;
                    if (skillValue <= 0)
                    {
                        skillValue = 0;
                    }
                    break;
                
                case TitanSpecialResistType.DemonUp:
                    var demonCount = mine.GetDemonMinionCount();
                    // Each demon minion adds data3 percent; with no demon minions the value drops
                    // by data2 percent instead.
                    if (demonCount > 0)
                    {
                        skillValue += (int) (skillValue * conf.data3 / 100f) * demonCount;
                    }
                    else
                    {
                        skillValue -= (int) (skillValue * conf.data2 / 100f);
                    }
                    break;
                
                case TitanSpecialResistType.FirstDmgUp:
                    // The hit counter is reset once per round, so the first hit of each round gets
                    // the data2 bonus.
                    if (buff.canTakeEffectThisRound(model))
                    {
                        buff.setPassedRound(model.roundTimes);
                        buff.attackedNum = 0;
                    }

                    if (buff.attackedNum <= 0)
                    {
                        skillValue += (int) (skillValue * conf.data2 / 100f);
                    }
                    else
                    {
                        // Later hits lose data3 percent per earlier hit, capped at data4: with
                        // data3 = 10 and data4 = 25, the 2nd, 3rd and 4th hits lose 10, 20 and 25
                        // percent.
                        var real = conf.data3 * buff.attackedNum;
                        if (real > conf.data4)
                        {
                            real = conf.data4;
                        }
                
                        skillValue -= (int) (skillValue * real / 100f);
                    }
                    // The counter is raised after the adjustment, so the value read above excludes
                    // the current hit.
                    buff.attackedNum++;
                    break;
            }
            return skillValue;
        }  
        
        public static Impact408_TitanSpecialResist getInstance()
        {
            if (instance == null)
            {
                instance = new Impact408_TitanSpecialResist();
            }

            return instance;
        }  
    }
}
