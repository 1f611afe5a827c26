/*
 * Keeps a 7-by-3 grid of BattleGrid cells, indexed as grids[column][row], and records which
 * monsters stand in which cells. A monster's 1-based X positions and Y position become 0-based
 * indices, so a monster spanning several columns is registered in each of them.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class BattleMap
	{
		public static int X_GRID = 7;

		public static int Y_GRID = 3;

		public BattleGrid[][] grids;

		public BattleMap()
		{
			this.grids = new BattleGrid[BattleMap.X_GRID][];
			for (int i = 0; i < BattleMap.X_GRID; i++)
			{
				this.grids[i] = new BattleGrid[BattleMap.Y_GRID];
				for (int j = 0; j < BattleMap.Y_GRID; j++)
				{
					this.grids[i][j] = new BattleGrid();
				}
			}
		}

		public void clearMap()
		{
			for (int i = 0; i < this.grids.Length; i++)
			{
				BattleGrid[] columnGrids = this.grids[i];
				for (int j = 0; j < columnGrids.Length; j++)
				{
					columnGrids[j].clearAll();
				}
			}
		}

		public void clearEnemy(BattleMonster e)
		{
			for (int i = 0; i < e.getPositionX().Length; i++)
			{
				// Positions are 1-based: a monster at X 3, Y 1 is cleared from grids[2][0].
				int column = e.getPositionX()[i] - 1;
				int row = e.getPositionY() - 1;
				this.grids[column][row].clear(e);
			}
		}

		public void addEnemy(BattleMonster e)
		{
			int row = e.getPositionY() - 1;
			int[] positionXs = e.getPositionX();
			for (int i = 0; i < positionXs.Length; i++)
			{
				int column = positionXs[i] - 1;
				this.grids[column][row].addEnemy(e);
			}
		}

		public List<BattleMonster> getEnemys(int gridX)
		{
			BattleGrid[] columnGrids = this.grids[gridX];
			// Rows are scanned from index 2 down to 0 and the first non-empty row wins, so
			// monsters in row index 2 hide those in rows 0 and 1 of the same column; an empty
			// column yields a new empty list.
			for (int i = 2; i >= 0; i--)
			{
				List<BattleMonster> enemys = columnGrids[i].getEnemys();
				if (enemys != null && enemys.Count > 0)
				{
					return enemys;
				}
			}
			return new List<BattleMonster>();
		}

		public List<BattleMonster> getAliveEnemys(int gridX)
		{
			BattleGrid[] columnGrids = this.grids[gridX];
			// Same scan, but a row counts only if it holds alive monsters, so dead monsters in a
			// higher row don't stop the search.
			for (int i = 2; i >= 0; i--)
			{
				List<BattleMonster> aliveEnemys = columnGrids[i].getAliveEnemys();
				if (aliveEnemys != null && aliveEnemys.Count > 0)
				{
					return aliveEnemys;
				}
			}
			return new List<BattleMonster>();
		}
	}
}
