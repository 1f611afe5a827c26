/*
 * Accumulates the statistics of one finished battle: outcome, per-enemy kill counts, per-item use
 * counts, highest combo, hit-point totals, timing, score and round limits. addDeadEnemy and
 * addItemUse increment counters keyed by id, setMaxCombo keeps a running maximum, and the
 * remaining accessors read or overwrite single fields.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class BattleCountResult
	{
		public Dictionary<int, int> deadEnemy = new Dictionary<int, int>();

		public bool win;

		public Dictionary<int, int> itemUse = new Dictionary<int, int>();

		public int useTime;

		public int serverResult;

		public int highestCombo;

		public int enemyRemainHp;

		public int enemyTotalHp;

		public int battleUseTime;

		public int heroTotalHp;

		public int heroRemainHp;

		public int failAmount;

		public int totalScore;

		public int battleDefeatReason;

		public int roundTime;

		public int roundLimit;

		public Dictionary<int, int> hpRemain = new Dictionary<int, int>();

		public List<HeroBreakTaskResult> breakTaskResults = new List<HeroBreakTaskResult>();

		public void setMaxCombo(int combo)
		{
			// Keeps the largest combo offered. Smaller or equal values are ignored, while
			// setHighestCombo overwrites unconditionally.
			if (combo > this.highestCombo)
			{
				this.highestCombo = combo;
			}
		}

		public void addItemUse(int itemId)
		{
			// The first use creates the entry at 0 and then adds one, so the first call leaves 1
			// and the second leaves 2.
			if (!this.itemUse.ContainsKey(itemId))
			{
				this.itemUse[itemId] = 0;
			}
			this.itemUse[itemId] = this.itemUse[itemId] + 1;
		}

		public void addDeadEnemy(int enemyId)
		{
			// Kill counts use the same keying: each call for an enemy id adds one.
			if (!this.deadEnemy.ContainsKey(enemyId))
			{
				this.deadEnemy[enemyId] = 0;
			}
			this.deadEnemy[enemyId] = this.deadEnemy[enemyId] + 1;
		}

		public bool isWin()
		{
			return this.win;
		}

		public void setWin(bool win)
		{
				this.win = win;
		}

		public Dictionary<int, int> getDeadEnemy()
		{
			return this.deadEnemy;
		}

		public void setDeadEnemy(Dictionary<int, int> deadEnemy)
		{
				// Replaces the dictionary reference rather than copying it, so later addDeadEnemy
				// calls write into the caller's dictionary.
				this.deadEnemy = deadEnemy;
		}

		public int getHighestCombo()
		{
			return this.highestCombo;
		}

		public void setHighestCombo(int highestCombo)
		{
				this.highestCombo = highestCombo;
		}

		public void setItemUse(Dictionary<int, int> itemUse)
		{
				this.itemUse = itemUse;
		}

		public int getUseTime()
		{
			return this.useTime;
		}

		public void setUseTime(int useTime)
		{
				this.useTime = useTime;
		}

		public int getServerResult()
		{
			return this.serverResult;
		}

		public void setServerResult(int serverResult)
		{
				this.serverResult = serverResult;
		}

		public int getEnemyRemainHp()
		{
			return this.enemyRemainHp;
		}

		public void setEnemyRemainHp(int enemyRemainHp)
		{
				this.enemyRemainHp = enemyRemainHp;
		}

		public int getEnemyTotalHp()
		{
			return this.enemyTotalHp;
		}

		public void setEnemyTotalHp(int enemyTotalHp)
		{
				this.enemyTotalHp = enemyTotalHp;
		}

		public int getBattleUseTime()
		{
			return this.battleUseTime;
		}

		public void setBattleUseTime(int battleUseTime)
		{
				this.battleUseTime = battleUseTime;
		}

		public int getHeroTotalHp()
		{
			return this.heroTotalHp;
		}

		public void setHeroTotalHp(int heroTotalHp)
		{
				this.heroTotalHp = heroTotalHp;
		}

		public int getHeroRemainHp()
		{
			return this.heroRemainHp;
		}

		public void setHeroRemainHp(int heroRemainHp)
		{
				this.heroRemainHp = heroRemainHp;
		}

		public int getFailAmount()
		{
			return this.failAmount;
		}

		public void setFailAmount(int failAmount)
		{
				this.failAmount = failAmount;
		}

		public int getTotalScore()
		{
			return this.totalScore;
		}

		public void setTotalScore(int totalScore)
		{
				this.totalScore = totalScore;
		}

		public Dictionary<int, int> getHpRemain()
		{
			return this.hpRemain;
		}

		public void setHpRemain(Dictionary<int, int> hpRemain)
		{
				this.hpRemain = hpRemain;
		}
	}
}
