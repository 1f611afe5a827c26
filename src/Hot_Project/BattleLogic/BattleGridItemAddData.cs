/*
 * Holds the enhancement a grid cell carries: buff lists for heroes and monsters, an attack bonus
 * with its type, and mana additions for each side. Clear zeroes everything in place and Copy
 * overwrites this record from another.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleGridItemAddData
    {
        public List<int> buffSnList4Hero = new List<int>();

        public List<int> buffSnlist4Monster = new List<int>();

        public int enhanceAtk;

        public int enhanceType;

        public int manaAdd4Hero;

        public int manaAdd4Monster;

        public void Clear()
        {
            enhanceAtk = 0;
            enhanceType = 0;
            manaAdd4Hero = 0;
            manaAdd4Monster = 0;
            buffSnList4Hero.Clear();
            buffSnlist4Monster.Clear();
        }

        /// <summary>
        /// Lists are emptied and refilled rather than reassigned, so this record never shares list
        /// instances with the source.
        /// </summary>
        public void Copy(BattleGridItemAddData data)
        {
            enhanceAtk = data.enhanceAtk;
            enhanceType = data.enhanceType;
            manaAdd4Hero = data.manaAdd4Hero;
            manaAdd4Monster = data.manaAdd4Monster;
            buffSnList4Hero.Clear();
            buffSnList4Hero.AddRange(data.buffSnList4Hero);
            buffSnlist4Monster.Clear();
            buffSnlist4Monster.AddRange(data.buffSnlist4Monster);
        }
    }
}
