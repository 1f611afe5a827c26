/*
 * Provides a damage bonus from the 263 buff, made of its level rate plus a per-layer amount.
 * Execute does nothing and returns null, while GetAddRate reads the caster's buff.
 */
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 额外造成的伤害加成,112号宝石
    /// </summary>
    public class Impact263_DamageAdd : ImpactFuncInterface
    {
        private static Impact263_DamageAdd instance;

        public object Execute(BattleLogicModel model)
        {
            return null;
        }

        public static Impact263_DamageAdd getInstance()
        {
            if (instance == null)
            {
                instance = new Impact263_DamageAdd();
            }
            return instance;
        }


        /// <summary>
        /// 造成的伤害的加成
        /// </summary>
        /// <param name="mine"></param>
        /// <returns></returns>
        public int GetAddRate(AbstractBattleUnit mine)
        {
            int addRate = 0;
            BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact263_DamageAdd, 0, false);
            if (buff != null)
            {
                int tempRate = buff.GetRateByLevel();
                // The layer count is clamped to data1 on the buff itself, so this read also
                // changes the stored count.
                if (buff.AddNumber > buff.conf.data1)
                {
                    buff.AddNumber = buff.conf.data1;
                }
                // Example: level rate 20, data2 5 and four layers with data1 3 give 20 + 5*3 = 35.
                int tempNumAdd = buff.conf.data2 * buff.AddNumber;
                addRate = tempRate + tempNumAdd;
                HotLog.Info("#伤害# 263 造成的伤害加成为{0},当时层数为:{1}", addRate, buff.AddNumber);
            }
            return addRate;
        }
    }
}
