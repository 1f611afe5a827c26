// Stand-in for the main client's game data: further members the hot windows read.
public partial class AllianceWarInfo
{
    public int MaxEnergy;
}
