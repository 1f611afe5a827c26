/*
 * Holds one shared table of five slot weights and draws a weighted slot from it. One of the Set
 * methods rebuilds the table and clears the cached total. getRandomNum then sums the weights when
 * needed and returns a 1-based slot number.
 */
namespace Hot_Project
{
    using System.Collections.Generic;

    public class LevelModel
    {
        /// <summary>
        /// Five weights, one per slot. The default gives every slot an equal chance.
        /// </summary>
        private static List<int> probabilityList = new List<int>(new[] {10, 10, 10, 10, 10});
        /// <summary>
        /// Cached sum of the weights. Zero or less makes getRandomNum add them up again.
        /// </summary>
        private static int totalProbability;

        public static void SetElement(int[] a)
        {
            totalProbability = 0;
            probabilityList = new List<int>(new[] {0, 0, 0, 0, 0});
            for (int i = 0; i < a.Length; i++)
            {
                // Each value must be 1 to 5, and duplicates stack, so {2, 2} gives the second slot
                // weight 20 and the others 0.
                probabilityList[a[i] - 1] += 10;
            }
        }

        public static void SetElementPro(List<int> a)
        {
            totalProbability = 0;
            probabilityList = new List<int>() { 20, 20, 20, 20, 20 };
            // Slots past a.Count keep weight 20, and more than five entries would index past the
            // list.
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] > 1)
                {
                    probabilityList[i] = HotConfInitialBlock.Get(a[i]).InitialBlockRate;
                }
                else
                {
                    probabilityList[i] = HotConfInitialBlock.Get(1).InitialBlockRate;
                }
            }
        }

        public static void SetElementProAllianceWar(List<int> a)
        {
            totalProbability = 0;
            probabilityList = new List<int>() { 20, 20, 20, 20, 20 };
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] > 1)
                {
                    probabilityList[i] = HotConfInitialBlock.Get(a[i]).InitialBlockRateAW;
                }
                else
                {
                    probabilityList[i] = HotConfInitialBlock.Get(1).InitialBlockRateAW;
                }
            }
        }

        public static int getRandomNum(BattleLogic.BattleRandomClass randomType, params object[] msgParam)
        {
            if (totalProbability <= 0)
            {
                foreach (int p in probabilityList)
                {
                    totalProbability += p;
                }
            }

            int pos = -1;
            // Walks the cumulative weights: with {10, 20, 0, 0, 0} and point 15, slot 1 fails (15
            // is not below 10), point drops to 5, slot 2 takes it and 2 is returned.
            int point = RandomBattle.GetRandomValue(totalProbability, randomType, msgParam);
            for (int i = 0; i < probabilityList.Count; i++)
            {
                if (point < probabilityList[i])
                {
                    pos = i;
                    break;
                }

                point -= probabilityList[i];
            }

            // If no slot took the point, the last slot is used.
            if (pos == -1)
            {
                pos = probabilityList.Count - 1;
            }

            return pos + 1;
        }

        /// <summary>
        /// Returns a fixed value and ignores the argument, as the two methods below do.
        /// </summary>
        public static int getRandomLv(int lv)
        {
            return 5;
        }

        public static int getXlv(int lv)
        {
            return 7;
        }

        public static int getYlv(int lv)
        {
            return 5;
        }
    }
}
