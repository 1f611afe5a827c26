/*
 * An output event that snapshots the battle grid when constructed. For each of the XLEN by YLEN
 * cells, it copies the cell type into mapCells and the unitId into unitIdCells, both indexed [x,
 * y], and keeps the given begin-round animation parameter.
 */
namespace Hot_Project.BattleLogic {
    public class BattleMapInitOutputEvent : BattleOutputEvent {
        public BeginRoundAnimParam beginRoundAnimParam;
        public int[,] mapCells;
        public int[,] unitIdCells;

        public override BattleOutputEventType eventType {
            get { return BattleOutputEventType.MapInit; }
        }

        public BattleMapInitOutputEvent(BattleLogicModel model, BeginRoundAnimParam param) {
            BattleGridsModel gridsModel = model.getGridsModel();

            int xLen = BattleGridsModel.XLEN;
            int yLen = BattleGridsModel.YLEN;
            this.mapCells = new int[BattleGridsModel.XLEN, BattleGridsModel.YLEN];
            this.unitIdCells = new int[BattleGridsModel.XLEN, BattleGridsModel.YLEN];
            for (int i = 0; i < xLen; ++i) {
                for (int j = 0; j < yLen; ++j) {
                    // The values are copied as ints, so later changes to gridsModel do not alter
                    // this snapshot.
                    this.mapCells[i, j] = gridsModel.cellList[i][j].type;
                    this.unitIdCells[i, j] = gridsModel.cellList[i][j].unitId;
                }
            }
            this.beginRoundAnimParam = param;
        }
    }
}
