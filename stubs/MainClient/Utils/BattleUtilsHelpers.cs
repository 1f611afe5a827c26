// Stand-in for the main client's battle helper class Utils, as the battle logic calls it: a safe
// read of a per-level table entry and the combo bonus rate for a battle type.
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public static partial class Utils
    {
        /// <summary>The entry at index, or false (and default) when the index is outside the table.</summary>
        public static bool TryGetValue<T>(IList<T> table, int index, out T value)
        {
            if (table != null && index >= 0 && index < table.Count)
            {
                value = table[index];
                return true;
            }
            value = default(T);
            return false;
        }

        /// <summary>A combo row's bonus rate for the battle type (its ComboBRtype field of that
        /// number), else its general CombobonusRate.</summary>
        public static int GetRate(object comboConf, int battleType)
        {
            var type = comboConf.GetType();
            var field = type.GetField("ComboBRtype" + battleType) ?? type.GetField("CombobonusRate");
            return (int)field.GetValue(comboConf);
        }
    }
}
