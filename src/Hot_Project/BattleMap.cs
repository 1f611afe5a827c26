/*
 * Splits the enemy stage rectangle into a 7 by 3 grid of BattleGrid cells, each holding the
 * enemies standing in it, and places enemies on screen from their 1-based grid coordinates. init
 * must run before any method that reads grids, and UpdateMapHeight reruns it, which leaves every
 * cell empty. An enemy covers one row (positionY) and a list of columns (positionX). addEnemy
 * registers it in each of those cells and centres it over the middle one, or between the two
 * middle ones. Column queries scan rows from index 2 down to 0 and return the first non-empty
 * cell.
 */
using UnityEngine;

using System.Collections.Generic;
namespace Hot_Project
{
   /// <summary>
   /// One map cell: the enemies currently in it, plus the anchor point (positionX, positionY) where
   /// an enemy placed in it is drawn.
   /// </summary>
   public class BattleGrid
    {
        private float gridX;
        private float gridY;
        private float x;
        private float y;
        private List<BattleEnemy> enemys = new List<BattleEnemy>();
        public float positionX;
        public float positionY;
        public BattleGrid(float gridX, float gridY, float x, float y,float positionX,float positionY)
        {
            this.gridX = gridX;
            this.gridY = gridY;
            this.x = x;
            this.y = y;
            this.positionX = positionX;
            this.positionY = positionY;
        }

        /// <summary>
        /// Compares by reference and removes only the first match; if e is not in the cell, nothing
        /// changes.
        /// </summary>
        public void clear(BattleEnemy e)
        {
            int index = -1;
            for (int i = 0; i < enemys.Count; i++)
            {
                if (enemys[i] == e)
                {
                    index = i;
                    break;
                }
            }
            if (index!= -1)
            {
                enemys.RemoveAt(index);
            }
        }

        public void clearAll()
        {
            enemys.Clear();
        }

        public void addEnemy(BattleEnemy e)
        {
            enemys.Add(e);
        }
        /// <summary>
        /// Returns the cell's own list rather than a copy, so a caller that edits it edits the
        /// cell.
        /// </summary>
        public List<BattleEnemy> getEnemys()
        {
            return enemys;
        }

        /// <summary>
        /// Builds a new list on each call. An enemy is left out if it is dead, if its talent
        /// snapshot reports success, if IsGhost_Skill_logic is set, or if its hp is exactly 0.
        /// </summary>
        public List<BattleEnemy> getAliveEnemys()
        {
            List<BattleEnemy> list = new List<BattleEnemy>();
            for (int i = 0; i < enemys.Count; i++)
            {
                BattleEnemy e = enemys[i];
                if (!e.isDead())
                {
                    if (e.TalentSnapshot!=null && e.TalentSnapshot.TalentSuccess)
                    {
                        continue;
                    }
                    if (e.IsGhost_Skill_logic)
                    {
                        continue;
                    }
                    if (e.getHp()!=0)
                    {
                        list.Add(e);
                    }
                }
            }
            return list;
        }
    }

    public class BattleMap
    {
        /// <summary>
        /// Static and public, so a change affects every map at its next init; the column scans
        /// below hard-code row index 2 as the start.
        /// </summary>
        public static int X_GRID = 7;
        public static int Y_GRID = 3;
        private float x;
        private float y;
        private float width;
        private float height;
        private float gridWidth;
        private float gridHeight;
        private List<List<BattleGrid>> grids;
        private RectTransform enemyStage;
        public BattleMap(RectTransform enemyStage, float width, float height, float x, float y)
        {
            this.width = width;
            this.height = height;
            this.x = x;
            this.y = y;
            this.enemyStage = enemyStage;
        }

        public void UpdateMapHeight(int height)
        {
            this.height = height;
            init();
        }

        /// <summary>
        /// Example: width 700 and x 0 give gridWidth 100; column 2 starts at gridx 200 and its
        /// anchor x is 250. Rows step downward (y minus j times gridHeight), and each anchor sits
        /// gridHeight + 5 above its row origin.
        /// </summary>
        public void init()
        {
            gridWidth = this.width / X_GRID;
            gridHeight = this.height / Y_GRID;
            // Reinitialising replaces every cell, so enemies registered before must be added
            // again, for example through AddGridData.
            if (grids != null)
            {
                grids.Clear();
            }
            else
            {
                grids = new List<List<BattleGrid>>();
            }
            for (int i = 0; i < X_GRID; i++)
            {
                List<BattleGrid> list = new List<BattleGrid>();
                grids.Add(list);
                for (int j = 0; j < Y_GRID; j++)
                {
                    float gridx = x + i * gridWidth;
                    float gridY = y - j * gridHeight;
                    list.Add(new BattleGrid(i, j, gridx, gridY,gridx + gridWidth/2f,gridY + gridHeight + 5));
                }
            }
            // Sets the stage's z to 0, both in anchored and in world space.
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, enemyStage.anchoredPosition.y, 0);
            enemyStage.position = new Vector3(enemyStage.position.x, enemyStage.position.y, 0f);
        }

        public void clearMap()
        {
            for (int i = 0; i < grids.Count ; i++)
            {
                var grid2b = grids[i];
                for (int j = 0; j < grid2b.Count; j++)
                {
                    grid2b[j].clearAll();
                }
            }
        }

        /// <summary>
        /// Coordinates are 1-based, so 1 is subtracted; a value outside 1..7 for columns or 1..3
        /// for rows throws ArgumentOutOfRangeException.
        /// </summary>
        public void clearEnemy(BattleEnemy e)
        {
            for (int j = 0; j < e.positionX.Count; j++)
            {
                int gridX = e.positionX[j] - 1;
                int gridY = e.positionY - 1;
                grids[gridX][gridY].clear(e);
            }
        }

        public void addEnemy(BattleEnemy e)
        {
            int gridY = e.positionY - 1;
            for (int j = 0; j < e.positionX.Count; j++)
            {
                int gridX = e.positionX[j] - 1;

                grids[gridX][gridY].addEnemy(e);
            }

            e.GetTransform().SetParent(enemyStage);
            // Even span: centre between the two middle cells. Example: positionX [3,4] gives v 1,
            // g1 column 3, g2 column 4, and x is rounded up halfway between their anchors. Odd
            // span [2,3,4] gives v 1 and uses column 3, rounded down.
            if (e.positionX.Count % 2 == 0)
            {
                int v = Mathf.FloorToInt((e.positionX.Count / 2f));
                var g1 = grids[e.positionX[v - 1] - 1][gridY];
                var g2 = grids[e.positionX[v] - 1][gridY];
                e.setX(Mathf.CeilToInt(g1.positionX + (g2.positionX - g1.positionX) / 2));
                e.setY(Mathf.CeilToInt(g1.positionY ));
            }
            else
            {
                int v = Mathf.FloorToInt((e.positionX.Count / 2f));
                var grid = grids[e.positionX[v] - 1][gridY];
                e.setX(Mathf.FloorToInt(grid.positionX));
                e.setY(Mathf.FloorToInt(grid.positionY));
            }

            e.GetTransform().localScale = new Vector3(1f,1f,1f);
            // Only the world z is reset; the x and y just set through setX and setY stay.
            e.GetTransform().position = new Vector3(e.GetTransform().position.x, e.GetTransform().position.y,0f);
        }

        /// <summary>
        /// Registers the enemy in its cells only, with no reparenting or repositioning.
        /// </summary>
        public void AddGridData(BattleEnemy e)
        {
            int gridY = e.positionY - 1;
            for (int j = 0; j < e.positionX.Count; j++)
            {
                int gridX = e.positionX[j] - 1;

                grids[gridX][gridY].addEnemy(e);
            }
        }

        /// <summary>
        /// Repeats addEnemy's placement without reparenting or registering, and zeroes the local z
        /// instead of the world z.
        /// </summary>
        public void UpdateEnemyPos(BattleEnemy e)
        {
            int gridY = e.positionY - 1;

            if (e.positionX.Count % 2 == 0)
            {
                int v = Mathf.FloorToInt((e.positionX.Count / 2f));
                var g1 = grids[e.positionX[v - 1] - 1][gridY];
                var g2 = grids[e.positionX[v] - 1][gridY];
                e.setX(Mathf.CeilToInt(g1.positionX + (g2.positionX - g1.positionX) / 2));
                e.setY(Mathf.CeilToInt(g1.positionY));
            }
            else
            {
                int v = Mathf.FloorToInt((e.positionX.Count / 2f));
                var grid = grids[e.positionX[v] - 1][gridY];
                e.setX(Mathf.FloorToInt(grid.positionX));
                e.setY(Mathf.FloorToInt(grid.positionY));
            }

            e.GetTransform().localScale = new Vector3(1f,1f,1f);
            e.GetTransform().localPosition = new Vector3(e.GetTransform().localPosition.x, e.GetTransform().localPosition.y,0f);
        }

        /// <summary>
        /// Row index 2 is the lowest on screen because rows step down in y. Returns that cell's own
        /// list, or null when every cell in the column is empty.
        /// </summary>
        public List<BattleEnemy> getEnemys(int gridX)
        {

            List<BattleGrid> column = grids[gridX];
            List<BattleEnemy> list = null;
            for (int i = 2; i>=0; i--)
            {
                var cellEnemies = column[i].getEnemys();
                if (cellEnemies.Count != 0)
                {
                    list = cellEnemies;
                    break;
                }
            }
            return list;
        }

        /// <summary>
        /// Returns a new list of alive enemies from the first non-empty row, scanning up from index
        /// 2, or null when no cell in the column has an alive enemy.
        /// </summary>
        public List<BattleEnemy> getAliveEnemys(int gridX)
        {
            List<BattleGrid> arr = this.grids[gridX];
            List<BattleEnemy> list = null;
            List<BattleEnemy> result;
            for (int i = 2; i >= 0; i--)
            {
                List<BattleEnemy> aliveEnemys = arr[i].getAliveEnemys();
                if (aliveEnemys.Count != 0)
                {
                    list = aliveEnemys;
                    break;
                }
            }
            if (list == null)
            {
                result = null;
            }
            else
            {
                result = new List<BattleEnemy>();
                for (int i= 0;i<list.Count;i++)
                {
                    result.Add(list[i]);
                }
            }
            return result;
        }
    }
}
