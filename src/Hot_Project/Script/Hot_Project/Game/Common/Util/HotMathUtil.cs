/*
 * Shuffles a list in place, swapping from the end Fisher-Yates style with indexes drawn from
 * RandomBattle, and returns the same list object.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.Script.Hot_Project.Game.Common.Util {
    public static class HotMathUtil {
        public static List<T> RandomizeByRandomBattle<T>(List<T> arr){
            return RandomizeByRandomBattleValue(arr);

        }
        
        /// <summary>
        /// 伪随机数
        /// </summary>
        /// <param name="arr"></param>
        /// <returns></returns>
        static List<T> RandomizeByRandomBattleValue<T>(List<T> arr)
        {
            List<T> newArr= arr;
            // Example with three items: i starts at 3 and a j is drawn, then i drops to 2 and
            // items 2 and j are swapped unless they are equal. An empty list is returned
            // untouched.
            for (var i = newArr.Count; i != 0;)
            {
                var j = RandomBattle.GetRandomValue(i, global::Hot_Project.BattleLogic.BattleRandomTypeInfo.RANDOMIZE, i - 1, arr.Count);
                --i;
                if (i != j)
                {
                    var swap = newArr[i];
                    newArr[i] = newArr[j];
                    newArr[j] = swap;
                }
            }
            return newArr;
        }
    }
}
