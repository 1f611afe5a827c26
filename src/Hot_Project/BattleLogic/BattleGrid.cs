/*
 * Holds one grid column (gridX) and the monsters placed on it, letting callers add, remove or
 * clear monsters and read either the full list or only the ones still alive.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class BattleGrid
    {
        private int gridX;

        private List<BattleMonster> enemys = new List<BattleMonster>();

        public void clear(BattleMonster e)
        {
            enemys.Remove(e);
        }

        public void clearAll()
        {
            enemys.Clear();
        }

        public void addEnemy(BattleMonster e)
        {
            enemys.Add(e);
        }

        /// <summary>
        /// Returns the stored list itself, so any change the caller makes to it changes this grid.
        /// </summary>
        public List<BattleMonster> getEnemys()
        {
            return enemys;
        }

        /// <summary>
        /// FindAll builds a new list; a monster counts as alive only when its Hp is not zero and
        /// TalentSuccess is false.
        /// </summary>
        public List<BattleMonster> getAliveEnemys()
        {
            return enemys.FindAll((BattleMonster e) => e.Hp != 0 && !e.TalentSuccess);
        }

        public int getGridX()
        {
            return gridX;
        }

        public void setGridX(int gridX)
        {
            this.gridX = gridX;
        }
    }
}
