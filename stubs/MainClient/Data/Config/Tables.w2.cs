// Stand-in for the main client's config tables: the fields the hero, building and gift windows read.

public partial class ConfBuilding
{
    public int buildingClass;
    public string name;
}
