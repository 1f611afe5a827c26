/*
 * Tracks one battle item's id, remaining amount and a round-based ban. The ban is counted down by
 * reduceBanRound and lifts when it reaches zero.
 */
namespace Hot_Project.BattleLogic
{
	public class BattleItem
	{
		private int sn;

		private int amount;

		private bool isBan;

		private int leftBanRound;

		public BattleItem(BattleItemInitInfo data)
		{
				this.sn = data.sn;
				this.amount = data.amount;
		}

		public bool canUse()
		{
			// Usable requires a non-zero id and a positive amount; the ban flag is not consulted.
			return this.sn != 0 && this.amount > 0;
		}

		public void reduceAmount()
		{
			this.amount--;
		}

		public int getSn()
		{
			return this.sn;
		}

		public int getAmount()
		{
			return this.amount;
		}

		public void setAmount(int amount)
		{
				this.amount = amount;
		}

		public void reduceBanRound()
		{
			if (!this.isBan)
			{
				return;
			}
			// A ban of 0 rounds is lifted on the first call.
			if (this.leftBanRound > 0)
			{
				this.leftBanRound--;
			}
			if (this.leftBanRound <= 0)
			{
				this.isBan = false;
			}
		}

		public bool isEmpty()
		{
			return this.sn == 0 || this.amount == 0;
		}

		public void banItem(int banRound)
		{
			this.isBan = true;
			this.leftBanRound = banRound;
		}
	}
}
