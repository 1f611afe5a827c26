/*
 * Raises the level of a buff named in config on a living unit, or adds that buff at the given
 * level if the unit lacks it. The unit must hold a 267 resist buff: its data1 is the sn of the
 * buff to raise and data2 the level ceiling. An add-buff animation param is returned either way.
 */
using UnityEngine;
using Hot_Project;
using Hot_Project.BattleLogic;
using ProtoBuf;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 增加指定buff的等级,不超过配置的上限
    /// </summary>
    public class Impact267_AddBuffLevelByParam:ImpactFuncInterface
    {
        private static Impact267_AddBuffLevelByParam instance;

        public object Execute(BattleLogicModel model,AbstractBattleUnit mine, int level)
        {
            if (mine == null)
            {
                return null;
            }
            if (mine.isDead())
            {
                return null;
            }
            BattleBuff buff = mine.GetResistBuff((int)ImpactType.Impact267_AddBuffLevelByParam);
            if (buff == null)
            {
                return null;
            }
            ConfImpact conf = buff.getConf();
            BattleBuff addBuff = mine.getBuffWithSn(conf.data1);
            BattleUnitAddBuffAnimParam animParam;
            if (addBuff == null)
            {
                // A new buff starts at level as given, with mine passed for both unit arguments;
                // the data2 ceiling is not applied on this path.
                addBuff = new BattleBuff(ConfImpact.Get(conf.data1), level, mine, mine);
                mine.addBuff(addBuff);
                // The animation param is the one addBuff left on the unit.
                animParam = mine.MBattleUnitAddBuffAnimParam;
            }
            else
            {
                // Example: level 3 plus 2 with data2 4 ends at 4.
                addBuff.level = addBuff.level + level;
                if (addBuff.level > conf.data2)
                {
                    addBuff.level = conf.data2;
                }
                animParam = new BattleUnitAddBuffAnimParam()
                {
                    Target = BattleUnitSnapshot.Allocate(mine),
                    BattleBuffSnapshot = BattleBuffSnapshot.Allocate(addBuff)
                };
            }
            return animParam;
        }

        public static Impact267_AddBuffLevelByParam getInstance()
        {
            if (instance == null)
            {
                instance = new Impact267_AddBuffLevelByParam();
            }
            return instance;
        }
    }
}
