// Stand-in for the main client's config tables: the fields the code reads, over rows put in
// through Add (see ConfTable).
using System.Collections.Generic;

public partial class ConfActiveCoordinate : ConfTable<ConfActiveCoordinate>
{
}

public partial class ConfActiveInfo : ConfTable<ConfActiveInfo>
{
}

public partial class ConfActiveList : ConfTable<ConfActiveList>
{
}

public partial class ConfActiveRefresh : ConfTable<ConfActiveRefresh>
{
}

public partial class ConfAllianceActivitiesPersonal : ConfTable<ConfAllianceActivitiesPersonal>
{
}

public partial class ConfAllianceActivitiesRank : ConfTable<ConfAllianceActivitiesRank>
{
}

public partial class ConfAllianceActivitiesStage : ConfTable<ConfAllianceActivitiesStage>
{
}

public partial class ConfAllianceActivitiesTask : ConfTable<ConfAllianceActivitiesTask>
{
}

public partial class ConfAllianceBoss : ConfTable<ConfAllianceBoss>
{
}

public partial class ConfAllianceFlag : ConfTable<ConfAllianceFlag>
{
}

public partial class ConfAllianceJurisdiction : ConfTable<ConfAllianceJurisdiction, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

}

public partial class ConfAllianceLanguage : ConfTable<ConfAllianceLanguage>
{
}

public partial class ConfAllianceNotice : ConfTable<ConfAllianceNotice>
{
}

public partial class ConfAllianceRank : ConfTable<ConfAllianceRank>
{
}

public partial class ConfAllianceWarEnergy : ConfTable<ConfAllianceWarEnergy>
{
}

public partial class ConfAllianceWarSkill : ConfTable<ConfAllianceWarSkill>
{
}

public partial class ConfArtifacts : ConfTable<ConfArtifacts>
{
}

public partial class ConfArtifactsEvolve : ConfTable<ConfArtifactsEvolve>
{
}

public partial class ConfArtifactsUpLevel : ConfTable<ConfArtifactsUpLevel>
{
}

public partial class ConfAssistAttribute : ConfTable<ConfAssistAttribute>
{
}

public partial class ConfAudio : ConfTable<ConfAudio>
{
}

public partial class ConfBalanceActive : ConfTable<ConfBalanceActive>
{
}

public partial class ConfBalanceBonus : ConfTable<ConfBalanceBonus>
{
}

public partial class ConfBalanceDefence : ConfTable<ConfBalanceDefence>
{
}

public partial class ConfBalanceRank : ConfTable<ConfBalanceRank>
{
}

public partial class ConfBattleMap : ConfTable<ConfBattleMap>
{
}

public partial class ConfBattlepassNewQuest : ConfTable<ConfBattlepassNewQuest>
{
}

public partial class ConfBreakThroughCondition : ConfTable<ConfBreakThroughCondition>
{
}

public partial class ConfBreakThroughTask : ConfTable<ConfBreakThroughTask>
{
}

public partial class ConfBuffUp : ConfTable<ConfBuffUp>
{
}

public partial class ConfBuilding : ConfTable<ConfBuilding>
{
}

public partial class ConfChampionship : ConfTable<ConfChampionship>
{
}

public partial class ConfChampionshipRank : ConfTable<ConfChampionshipRank>
{
}

public partial class ConfChampionshipRewardPoint : ConfTable<ConfChampionshipRewardPoint>
{
}

public partial class ConfChampionshipTask : ConfTable<ConfChampionshipTask>
{
}

public partial class ConfChapterList : ConfTable<ConfChapterList>
{
}

public partial class ConfClass : ConfTable<ConfClass>
{
}

public partial class ConfConstants : ConfTable<ConfConstants, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

    public string value;
}

public partial class ConfCraftFormula : ConfTable<ConfCraftFormula>
{
}

public partial class ConfDisenchantLoot : ConfTable<ConfDisenchantLoot>
{
}

public partial class ConfDrops : ConfTable<ConfDrops>
{
}

public partial class ConfElement : ConfTable<ConfElement>
{
}

public partial class ConfEmoji : ConfTable<ConfEmoji>
{
}

public partial class ConfExchangeHero : ConfTable<ConfExchangeHero>
{
}

public partial class ConfExchangeHeroGroups : ConfTable<ConfExchangeHeroGroups>
{
}

public partial class ConfFamily : ConfTable<ConfFamily>
{
}

public partial class ConfFilterWord : ConfTable<ConfFilterWord>
{
}

public partial class ConfGameFunction : ConfTable<ConfGameFunction, string>
{
    public string sn;

    protected override string Key { get { return sn; } }

}

public partial class ConfGameResource : ConfTable<ConfGameResource>
{
}

public partial class ConfGiftBag : ConfTable<ConfGiftBag>
{
}

public partial class ConfHeadPhoto : ConfTable<ConfHeadPhoto>
{
}

public partial class ConfHeadPhotoEffect : ConfTable<ConfHeadPhotoEffect>
{
}

public partial class ConfHero : ConfTable<ConfHero>
{
}

public partial class ConfHeroBag : ConfTable<ConfHeroBag>
{
}

public partial class ConfHeroBreakLevel : ConfTable<ConfHeroBreakLevel>
{
}

public partial class ConfHeroBreakOpen : ConfTable<ConfHeroBreakOpen>
{
}

public partial class ConfHeroEvolve : ConfTable<ConfHeroEvolve>
{
}

public partial class ConfHeroUpLevel : ConfTable<ConfHeroUpLevel>
{
}

public partial class ConfHeroUpgrade : ConfTable<ConfHeroUpgrade>
{
}

public partial class ConfHuman : ConfTable<ConfHuman>
{
}

public partial class ConfHumanAttribute : ConfTable<ConfHumanAttribute>
{
}

public partial class ConfImpact : ConfTable<ConfImpact>
{
}

public partial class ConfItem : ConfTable<ConfItem>
{
}

public partial class ConfItemDrop : ConfTable<ConfItemDrop>
{
}

public partial class ConfLanguageMapping : ConfTable<ConfLanguageMapping>
{
}

public partial class ConfLevelData : ConfTable<ConfLevelData>
{
}

public partial class ConfLevelInfo : ConfTable<ConfLevelInfo>
{
}

public partial class ConfMail : ConfTable<ConfMail>
{
}

public partial class ConfMineActiveShow : ConfTable<ConfMineActiveShow>
{
}

public partial class ConfMineTemplate : ConfTable<ConfMineTemplate>
{
}

public partial class ConfMonster : ConfTable<ConfMonster>
{
}

public partial class ConfMonthHero : ConfTable<ConfMonthHero>
{
}

public partial class ConfMonthShow : ConfTable<ConfMonthShow>
{
}

public partial class ConfRaidRank : ConfTable<ConfRaidRank>
{
}

public partial class ConfRaidRerollCost : ConfTable<ConfRaidRerollCost>
{
}

public partial class ConfRealm : ConfTable<ConfRealm>
{
}

public partial class ConfRechargePackage : ConfTable<ConfRechargePackage>
{
}

public partial class ConfRelation : ConfTable<ConfRelation>
{
}

public partial class ConfSell : ConfTable<ConfSell>
{
}

public partial class ConfSkill : ConfTable<ConfSkill>
{
}

public partial class ConfSpecialAttack : ConfTable<ConfSpecialAttack>
{
}

public partial class ConfSummonGems : ConfTable<ConfSummonGems>
{
}

public partial class ConfSummonGemsGoods : ConfTable<ConfSummonGemsGoods>
{
}

public partial class ConfSummonGroups : ConfTable<ConfSummonGroups>
{
}

public partial class ConfTalent : ConfTable<ConfTalent>
{
}

public partial class ConfTalentGrid : ConfTable<ConfTalentGrid>
{
}

public partial class ConfTaskScore : ConfTable<ConfTaskScore>
{
}

public partial class ConfTournamentDefence : ConfTable<ConfTournamentDefence>
{
}

public partial class ConfTournamentRank : ConfTable<ConfTournamentRank>
{
}

public partial class ConfTrainningFormula : ConfTable<ConfTrainningFormula>
{
}

public partial class ConfTroops : ConfTable<ConfTroops>
{
}

public partial class ConfTroopsEvolve : ConfTable<ConfTroopsEvolve>
{
}

public partial class ConfUiHelp : ConfTable<ConfUiHelp>
{
}

public partial class ConfYearHero : ConfTable<ConfYearHero>
{
}
