/*
 * Recolours cells a limited number of times; each call sets the type and spends one count until
 * none are left.
 */
namespace Hot_Project.BattleLogic;

public class ForceColorData
{
    public int count;
    public int type;

    public ForceColorData(int count, int type)
    {
        this.count = count;
        this.type = type;
    }

    public void forceChangeColor(BattleGridItem cell)
    {
        if (count <= 0)
        {
            return;
        }

        cell.type = type;
        count--;
    }
}
