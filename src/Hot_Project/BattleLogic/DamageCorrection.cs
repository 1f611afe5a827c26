/*
 * Scales a damage value by a percentage and adds a flat amount, returning at least 1.
 */
using Hot_Project.BattleLogic;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class DamageCorrection
    {
        public int rate;
        public int num;
        public int Excute(int damage)
        {
            // With rate 20, num 5 and damage 100, integer maths gives 100*120/100+5 = 125.
            int result = damage * (rate + 100) / 100 + num;
            HotLog.Info("#伤害# 屠龙宝石伤害修正,额外增加{0}%,额外增加{1},原始值是:{2}得值是:{3}", rate, num, damage, result);
            if (result <= 0)
            {
                return 1;
            }
            return result;
        }
    }
}
