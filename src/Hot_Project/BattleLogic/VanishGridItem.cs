/*
 * Takes value snapshots of grid cells. VanishGridItem copies a BattleGridItem's type, position,
 * level and flags, plus snapshots of its pumpkin, dream and special-gem cell data; from a
 * BattleSolderGrid it copies a smaller set. MatchItemDataSnapshot copies the fields of a
 * MatchItemData and turns its related units into BattleUnitPos values. ItemSort orders items by y.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class VanishGridItem
    {
        public int type;
        public int x;
        public int y;
        public int unitId;
        public BattleGridItemAddData addData;
        public int level;
        public bool isRealChange;
        public int isOldSpicelChange;

        public MatchItemDataSnapshot pumkinDataSnapshot;
        public MatchItemDataSnapshot dreamCellSnapshot;
        public MatchItemDataSnapshot specialGemCellSnapshot;

        public VanishGridItem(BattleGridItem grid)
        {
            type = grid.type;
            x = grid.orderX;
            y = grid.orderY;
            unitId = grid.unitId;
            addData = grid.addData;
            level = grid.level;
            isRealChange = grid.isRealChange;
            isOldSpicelChange = grid.isOldSpicelChange;
            pumkinDataSnapshot = MatchItemDataSnapshot.Allocate(grid.getPumpkinData());
            dreamCellSnapshot = MatchItemDataSnapshot.Allocate(grid.DreamCell);
            specialGemCellSnapshot = MatchItemDataSnapshot.Allocate(grid.getSpecialCellData());
            
        }
        
        /// <summary>
        /// Copies only type, position and addData, so unitId and level stay 0 and the snapshots
        /// stay null. isRealChange comes from sendDic, which throws KeyNotFoundException if grid is
        /// not a key.
        /// </summary>
        public VanishGridItem(Dictionary<BattleSolderGrid,bool>  sendDic,BattleSolderGrid grid)
        {
            type = grid.type;
            x = grid.orderX;
            y = grid.orderY;
            addData = grid.addData;
            isRealChange = sendDic[grid];
        }


        /// <summary>
        /// Compares y only, so List.Sort puts lower y first. Items with equal y compare as equal,
        /// and List.Sort does not keep their order.
        /// </summary>
        public static int ItemSort(VanishGridItem item1, VanishGridItem item2)
        {
            if (item1.y > item2.y)
            {
                return 1;
            }
            else if (item1.y == item2.y)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }

	public class MatchItemDataSnapshot
	{
		public int round;
		public DragonSlayerGemType relation;
		public ConfImpact config;
		public BattleUnitPos father;
		public BattleUnitPos ehanceDragonHuman;
		public SpecialGemType specialGemType;
		public SpecialGemOwnerType specialGemOwnerType;

		/// <summary>
		/// Returns null for null data, so a VanishGridItem snapshot field is null when the cell has
		/// no such data.
		/// </summary>
		public static MatchItemDataSnapshot Allocate(MatchItemData data)
		{
			if (data != null)
			{
				MatchItemDataSnapshot snapshot = new MatchItemDataSnapshot
				{
					round = data.Round,
					config = data.getConfImpact(),
					relation = data.getGemType(),
					father = BattleUnitPos.Allocate(data.getFather()),
					ehanceDragonHuman = BattleUnitPos.Allocate(data.getEhanceDragonHuman()),
					specialGemType = data.getSpecialGemType(),
					specialGemOwnerType = data.getSpecialGemOwnerType()
				};
				return snapshot;
			}

			return null;
		}
	}
}
