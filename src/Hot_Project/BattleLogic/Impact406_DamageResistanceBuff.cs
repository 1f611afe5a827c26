/*
 * Replaces incoming damage with a fixed value while a resistance buff lasts, and removes the buff
 * after a set number of hits. Execute takes damage by ref, so the caller's value changes only when
 * the buff is present and a non-null animation is returned.
 */
using DG.Tweening;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact406_DamageResistanceBuff : ImpactFuncInterface
    {
        static Impact406_DamageResistanceBuff instance = null;

        public object Execute(AbstractBattleUnit mine, ref int damage)
        {
            var buff = mine.getBuffWithType((int)ImpactType.Impact406_DamageResistanceBuff, 0, false);
            if (buff == null)
            {
                return null;
            }

            var conf = buff.getConf();
            var hitLimit = conf.data1;
            if (buff.attackedNum > hitLimit)
            {
                return null;
            }
            var anim = new Impact406AnimParam();
            buff.attackedNum++;
            // data2 replaces the damage outright rather than reducing it.
            damage = conf.data2;
            // Example: with data1 = 3, the third absorbed hit clears the buff by its sn and
            // records the refreshed buff display.
            if (buff.attackedNum == hitLimit)
            {
                mine.clearBuffWithImpactSn(conf.sn);
                var buffAnim = new AnimParam4Buffs();
                buffAnim.Allocate(mine, true);
                anim.sameTimeShow.Add(buffAnim);
            }
            return anim;
        }

        public static Impact406_DamageResistanceBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact406_DamageResistanceBuff();
            }

            return instance;
        }
    }
}
