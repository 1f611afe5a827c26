using System.Collections.Generic;
using Hot_Project.BattleLogic;
using Xunit;

// Skill impacts run on the units of a battle started through its own classes, as in BattleTests:
// one hero against one pve monster on the shipped board. The dragon gem enhance is cast by the
// hero, or handed to it with a stolen buff, after three of its gems are made on the board.
// In the Start collection: the config folder, the Conf* rows and the hot models are shared state.
[Collection("Start")]
public class ImpactTests {
    const int HeroConf = 9111, MonsterSn = 9211, ArraySn = 101;

    static BattleLogicModel Start() {
        ConfHero.Add(new ConfHero { sn = HeroConf, hp = 1000, atk = 1, defence = 100, relation = 1, manaPool = 100, manaStack = 1, star = 1, titleLv = new int[0], heroTaskid = new int[0] });
        ConfMonster.Add(new ConfMonster { sn = MonsterSn, hp = 1000, atk = 1, defence = 100, relation = 2, manaPool = 100, skillLv = 1, star = 1 });
        for (int gem = 1; gem <= 5; gem++)
            ConfRelation.Add(new ConfRelation { sn = gem, relationData = new float[5] });
        // The battle constants are read once, at the run's first battle: the rows BattleTests puts in.
        ConfConstants.Add(new ConfConstants { sn = "REALM_LOW_HEALTH_TRIGGER", value = "30" });
        ConfConstants.Add(new ConfConstants { sn = "IMPACT_HURT_LIST", value = "1,26,27,28,29,30" });
        ConfigUtil.Folder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Config");
        Hot_Project.HotConfFact.ReloadConfig();
        Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Clear();
        BattleLogicManager.inst().Init();
        var round = new BattleInitRound { wave = 1, array = ArraySn };
        round.monsters.Add(new BattleInitMonster { sn = MonsterSn, hp = 1000, roundRemain = 1 });
        var info = new BattleInitInfo {
            seed = 7, levelID = 1, battleType = 12,
            battleHeros = new List<BattleHeroInitInfo> { new BattleHeroInitInfo { heroId = 1, confId = HeroConf, rank = 1, level = 1, positionId = 1, skillLevel = 1 } },
            enemyStartInfo = new BattleEnemyInitInfo { pveRounds = new List<BattleInitRound> { round } },
        };
        info.Init();
        var model = new BattleLogicModel();
        model.Init(info);
        return model;
    }

    [Fact]
    public void APowerImpactWithoutATargetChangesNothing() {
        var impact = new ConfImpact { sn = 9501, type = 425, rate = new[] { 20 }, num = new[] { 10 }, hitEffect = new[] { 0 } };
        Assert.Null(Impact425.getInstance().LogicFun(-1, -1, false, null, impact, 1));
    }

    [Fact]
    public void BloodSuckingGivesACasterWithACutMaxHpTheDrainedAmount() {
        var model = Start();
        var hero = model.getAllHeros()[0];
        var monster = model.enemies[0];
        int realMaxHp = hero.getRealMaxHp();
        // The caster's max is cut 500 below its real max, and it drains 200 off the monster's 1000.
        hero.setCurMaxHp(realMaxHp - 500);
        var impact = ConfImpact.Add(new ConfImpact { sn = 9502, type = 527, num = new[] { 200 }, data1 = 10, hitEffect = new[] { 0 } });
        Assert.NotNull(Impact527_BloodSuckingAndRecover.getInstance().Execute(hero, monster, model, impact, 1));
        Assert.Equal(realMaxHp - 300, hero.getCurMaxHp());
        Assert.Equal(800, monster.getCurMaxHp());
    }

    // Three of the hero's gems, made by the gem impact, none of them enhanced yet.
    static BattleLogicModel StartWithThreeGems() {
        var model = Start();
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
        var model = StartWithThreeGems();
        var hero = model.getAllHeros()[0];
        hero.addBuff(new BattleBuff(TwoGemBuff(), 1));
        var cast = new ConfImpact { sn = 9327, type = (int)ImpactType.Impact327_EnhanceDragonSlayer, data2 = 1 };
        var shown = Assert.IsType<Impact327TwoAnimParam>(Impact327_EnhanceDragonSlayer.getInstance().Execute(hero, hero, cast, model));
        Assert.Equal(2, shown.matchItemUnidList.Count);
        Assert.Equal(shown.matchItemUnidList, EnhancedBy(model, hero));
    }

    [Fact]
    public void AStolenTwoGemBuffMarksTwoGemsAndClearsThemAll() {
        var model = StartWithThreeGems();
        var hero = model.getAllHeros()[0];
        var transfer = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance();
        Assert.IsType<Impact328TransferAnimParam>(transfer.ExecuteAddEnhanceDragonSlayerBuff(hero, model.enemies[0], model, new BattleBuff(TwoGemBuff(), 1)));
        Assert.Equal(2, EnhancedBy(model, hero).Count);
        transfer.ExecuteClearEnhanceDragonSlayerBuff(hero, model, hero.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0));
        Assert.Empty(EnhancedBy(model, hero));
    }
}
