using System.Collections.Generic;
using Hot_Project.BattleLogic;
using Xunit;

// The enhancing of a side's dragon gems: a battle of type 12 with one hero against one monster
// started as in BattleTests, three of the hero's gems made on the board by the gem impact, then
// the two-gem enhance cast by the hero or handed to it with a stolen buff.
[Collection("Start")]
public class GemEnhanceTests {
    const int HeroConf = 9111, MonsterSn = 9211, ArraySn = 101;

    static BattleLogicModel Start() {
        ConfHero.Add(new ConfHero { sn = HeroConf, hp = 100000, atk = 1, defence = 100, relation = 1, manaPool = 100, manaStack = 1, star = 1, titleLv = new int[0], heroTaskid = new int[0] });
        ConfMonster.Add(new ConfMonster { sn = MonsterSn, hp = 100, atk = 1, defence = 100, relation = 2, manaPool = 100, skillLv = 1, star = 1, atkSkill = 9401 });
        for (int colour = 1; colour <= 5; colour++)
            ConfRelation.Add(new ConfRelation { sn = colour, relationData = new float[5] });
        ConfConstants.Add(new ConfConstants { sn = "REALM_LOW_HEALTH_TRIGGER", value = "30" });
        ConfConstants.Add(new ConfConstants { sn = "IMPACT_HURT_LIST", value = "1,26,27,28,29,30" });
        var round = new BattleInitRound { wave = 1, array = ArraySn };
        round.monsters.Add(new BattleInitMonster { sn = MonsterSn, hp = 1000000, roundRemain = 1 });
        var info = new BattleInitInfo {
            seed = 7, levelID = 1, battleType = 12,
            battleHeros = new List<BattleHeroInitInfo> { new BattleHeroInitInfo { heroId = 1, confId = HeroConf, rank = 1, level = 1, positionId = 1, skillLevel = 1 } },
            enemyStartInfo = new BattleEnemyInitInfo { pveRounds = new List<BattleInitRound> { round } },
        };
        info.Init();
        ConfigUtil.Folder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Config");
        Hot_Project.HotConfFact.ReloadConfig();
        Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Clear();
        BattleLogicManager.inst().Init();
        var model = new BattleLogicModel();
        model.Init(info);
        // Three of the hero's gems, none of them enhanced yet.
        var gem = ConfImpact.Add(new ConfImpact { sn = 9320, type = 200, rate = new[] { 0 }, num = new[] { 0 } });
        var hero = model.getAllHeros()[0];
        for (int i = 0; i < 3; i++)
            Assert.NotNull(new Impact200CreateDragonSlayerGem().LogicFun(0, false, hero, gem, 1, hero, model));
        return model;
    }

    static ConfImpact TwoGemBuff() =>
        ConfImpact.Add(new ConfImpact { sn = 9328, type = (int)ImpactType.Impact328_EnhanceDragonSlayerBuff, data2 = 1, rate = new[] { 0 }, num = new[] { 0 }, successRate = 100, talentRate = new int[0], bulletID = new int[0] });

    static List<int> EnhancedBy(BattleLogicModel model, AbstractBattleUnit unit) =>
        model.getGridsModel().cellArr.FindAll(c => c.getMiData().getEhanceDragonHuman() == unit).ConvertAll(c => c.unitId);

    [Fact]
    public void TheTwoGemEnhanceMarksOnlyTheTwoGemsItShows() {
        var model = Start();
        var hero = model.getAllHeros()[0];
        hero.addBuff(new BattleBuff(TwoGemBuff(), 1));
        var cast = new ConfImpact { sn = 9327, type = (int)ImpactType.Impact327_EnhanceDragonSlayer, data2 = 1 };
        var shown = Assert.IsType<Impact327TwoAnimParam>(Impact327_EnhanceDragonSlayer.getInstance().Execute(hero, hero, cast, model));
        Assert.Equal(2, shown.matchItemUnidList.Count);
        Assert.Equal(shown.matchItemUnidList, EnhancedBy(model, hero));
    }

    [Fact]
    public void AStolenTwoGemBuffMarksTwoGemsAndClearsThemAll() {
        var model = Start();
        var hero = model.getAllHeros()[0];
        var transfer = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance();
        Assert.IsType<Impact328TransferAnimParam>(transfer.ExecuteAddEnhanceDragonSlayerBuff(hero, model.enemies[0], model, new BattleBuff(TwoGemBuff(), 1)));
        Assert.Equal(2, EnhancedBy(model, hero).Count);
        transfer.ExecuteClearEnhanceDragonSlayerBuff(hero, model, hero.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0));
        Assert.Empty(EnhancedBy(model, hero));
    }
}
