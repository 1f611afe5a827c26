/*
 * Snapshot of a cell's type, position and bonus data; addData is a fresh copy, or null when the
 * cell has none.
 */
namespace Hot_Project.BattleLogic;

public class BattleSolderGrid
{
    public int type;

    public int orderX;

    public int orderY;

    public BattleGridItemAddData addData;

    public BattleSolderGrid(BattleGridItem tempCell)
    {
        type = tempCell.type;
        orderX = tempCell.orderX;
        orderY = tempCell.orderY;
        if (tempCell.addData != null)
        {
            addData = new BattleGridItemAddData();
            addData.Copy(tempCell.addData);
        }
    }
}
