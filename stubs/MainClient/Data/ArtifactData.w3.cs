// Stand-in for the main client's artifact data: filled from an equipment message of the server.
public partial class ArtifactData
{
    public void SetArtifactData(msg.DEquipment equip)
    {
        Id = equip.id;
        Sn = equip.confId;
        Level = equip.level;
        Exp = equip.exp;
        Locked = equip.locked;
        Rank = equip.rank;
        ConfArtifacts = ConfArtifacts.Get(Sn);
    }
}
