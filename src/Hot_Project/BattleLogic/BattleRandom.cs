/*
 * Seeded random source for battle logic, wrapping XRandom and counting draws in randAmount so that
 * a logged draw can be identified by its seed and draw number.
 */
using HotMsg;

namespace Hot_Project.BattleLogic
{
	public class BattleRandom
	{

		private XRandom random;

		private int randAmount = 0;
		private int seed;
		/**
	     * 总概率
	     */
		private int totalProbability = 0;

		public BattleRandom(int seed)
		{
			this.seed = seed;
			random = new XRandom(this.seed);
		}

		/// <summary>
		/// The counter restarts with the new generator, so logged draw numbers count from the new
		/// seed.
		/// </summary>
		public void SetSeed(int seed)
		{
			randAmount = 0;
			this.seed = seed;
			random = new XRandom(this.seed);
		}

		/// <summary>
		/// Picks a 1-based bucket weighted by probabilityList, which callers fill through
		/// getProbabilityList. The total is summed only while it is still 0. Example: weights 10,
		/// 20, 30, 0, 40 and a draw of 35 pass buckets 1 and 2 (35 - 10 - 20 = 5) and return 3.
		/// </summary>
		public int getRandomNum(BattleLogicModel model,BattleRandomType randomType, params object[] args)
		{
			if (totalProbability == 0) {
				for (int i = 0; i < probabilityList.Length; i++) {
					totalProbability += probabilityList [i];
				}
			}

			int random = nextInt(model, totalProbability, randomType,args);

			for (int i = 0; i < probabilityList.Length; i++) {
				if (random < probabilityList [i]) {
					return i+1;
				}
				random -= probabilityList [i];
			}
			return probabilityList.Length;
		}

		private string log;

		public int nextInt(BattleLogicModel model, int bound, BattleRandomType randomType ,params object[] args)
		{
			randAmount++;
			int value = random.nextInt(bound);
			if (model.pushLog){
				int[] lps = new int[] { (byte)randomType, seed, randAmount };
				model.detailLogs.Add (new BattleServerDetailLog (1, lps));
			}
			return value;
		}


		/// <summary>
		/// Unlike nextInt and GetRandomValue, this draw is not counted in randAmount.
		/// </summary>
		public int getRandomValue(int minValue, int maxValue)
		{
			return random.nextInt(maxValue - minValue) + minValue;
		}

		public int GetRandomValue(int maxValue,BattleRandomType randomType, params object[] msgParam){
			randAmount++;
			return random.nextInt(maxValue);
		}

		private int[] probabilityList = new int[5];

		public int[] getProbabilityList()
		{
			return probabilityList;
		}



	}

}
