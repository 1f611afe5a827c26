/*
 * Per-cell data that moves with a gem when cells swap: owner unit, dragon-slayer gem type, impact
 * config, enhancing unit, round counter, and special-gem owner, type and enhanced flag. Apart from
 * getIsSpecialGemEnhanced, every member is a plain getter or setter with no checks.
 */
namespace Hot_Project.BattleLogic;

public class MatchItemData
{
    private AbstractBattleUnit father;
    private DragonSlayerGemType gemType;
    private ConfImpact confImpact;
    private AbstractBattleUnit ehanceDragonHuman;

    int round = 0;
    public int Round
    {
        get { return round; }
        set { round = value; }
    }

    public SpecialGemOwnerType getSpecialGemOwnerType() { return specialGemOwnerType; }

    public void setSpecialGemOwnerType(SpecialGemOwnerType type) { specialGemOwnerType = type; }

    public SpecialGemType getSpecialGemType() { return specialGemType; }

    public void setSpecialGemType(SpecialGemType type) { specialGemType = type; }

    /// <summary>
    /// Reports enhanced only when the flag is set and neither the gem type nor the owner type is
    /// its enum default, so the flag alone on an untyped gem reads false.
    /// </summary>
    public bool getIsSpecialGemEnhanced()
    {
        return (specialGemType != default(SpecialGemType)) && (specialGemOwnerType != default(SpecialGemOwnerType)) && isSpecialGemEnhanced;
    }

    private SpecialGemOwnerType specialGemOwnerType;
    private SpecialGemType specialGemType;
    private bool isSpecialGemEnhanced;
    public AbstractBattleUnit getFather()
    {
        return father;
    }
    public void setFather(AbstractBattleUnit father)
    {
        this.father = father;
    }
    public DragonSlayerGemType getGemType()
    {
        return gemType;
    }
    public void setGemType(DragonSlayerGemType gemType)
    {
        this.gemType = gemType;
    }
    public AbstractBattleUnit getEhanceDragonHuman()
    {
        return ehanceDragonHuman;
    }
    public void setEhanceDragonHuman(AbstractBattleUnit ehanceDragonHuman)
    {
        this.ehanceDragonHuman = ehanceDragonHuman;
    }
    public ConfImpact getConfImpact()
    {
        return confImpact;
    }
    public void setConfImpact(ConfImpact confImpact)
    {
        this.confImpact = confImpact;
    }

    public void SetEnhanceSpecialGem(bool value)
    {
        isSpecialGemEnhanced = value;
    }
}
