/*
 * Runs the battle logic through its own classes, without a screen in all but one test. PutRows
 * adds Conf rows for one hero, one monster and the monster's attack skill. Info builds the init
 * info with one monster a wave. Start reloads the hot config, clears the server battle model,
 * hooks the event list into the output dispatcher, and initializes the manager and a new model.
 * FindMatch and Lines search the board for a swap that makes a line, and Play feeds such moves and
 * then an end input. Later tests call impacts, buffs and BattleLogicUtils directly on the units
 * Start built.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using Xunit;

// The battle simulation run through its own classes: a BattleInitInfo of battle type 12 with one
// hero against pve waves, match inputs found on the 7 x 5 board, and the output events it sends.
// In the Start collection: the config folder, the Conf* rows and the hot models are shared state.
[Collection("Start")]
public class BattleTests : System.IDisposable {
    /// <summary>
    /// Shared by the Conf rows and the init info, so the units the battle builds find their rows.
    /// </summary>
    const int HeroConf = 9101, MonsterSn = 9201, ArraySn = 101;

    /// <summary>
    /// Filled by the dispatcher during a test; each test gets its own list, since xUnit builds a
    /// new instance for each test.
    /// </summary>
    readonly List<BattleOutputEvent> events = new List<BattleOutputEvent>();

    /// <summary>
    /// These hp and atk values go into the Conf rows; the wave hp given to Info is set apart from
    /// them.
    /// </summary>
    static void PutRows(int heroHp, int heroAtk, int monsterAtk, int monsterHp = 100) {
        // The hero's relation 1 is the colour that Play asks FindMatch to prefer.
        ConfHero.Add(new ConfHero { sn = HeroConf, hp = heroHp, atk = heroAtk, defence = 100, relation = 1, manaPool = 100, manaStack = 1, star = 1, titleLv = new int[0], heroTaskid = new int[0] });
        ConfMonster.Add(new ConfMonster { sn = MonsterSn, hp = monsterHp, atk = monsterAtk, defence = 100, relation = 2, manaPool = 100, skillLv = 1, star = 1, atkSkill = 9401 });
        // The monster's common attack: one hurt impact on one enemy.
        ConfSkill.Add(new ConfSkill { sn = 9401, impactEnemy = new[] { 9402 }, targetEnemy = new[] { 1 }, impactFriend = new int[0], targetFriend = new int[0] });
        // The impact uses rate 100 and num 0, and succeeds with rate 100.
        ConfImpact.Add(new ConfImpact { sn = 9402, type = 1, rate = new[] { 100 }, num = new[] { 0 }, successRate = 100, bulletID = new int[0] });
        // Adds relation rows sn 1 to 5, each with five relationData values left at zero.
        for (int gem = 1; gem <= 5; gem++)
            ConfRelation.Add(new ConfRelation { sn = gem, relationData = new float[5] });
        ConfConstants.Add(new ConfConstants { sn = "REALM_LOW_HEALTH_TRIGGER", value = "30" });
        // The damage impact types: plain hurt, then the attack on each of the five colours, read by colour.
        ConfConstants.Add(new ConfConstants { sn = "IMPACT_HURT_LIST", value = "1,26,27,28,29,30" });
    }

    /// <summary>
    /// Builds one round per argument, with waves numbered from 1; Info(10, 10), for example, makes
    /// waves 1 and 2 with one hp-10 monster each.
    /// </summary>
    static BattleInitInfo Info(params int[] waveMonsterHp) {
        var rounds = new List<BattleInitRound>();
        for (int i = 0; i < waveMonsterHp.Length; i++) {
            var round = new BattleInitRound { wave = i + 1, array = ArraySn };
            round.monsters.Add(new BattleInitMonster { sn = MonsterSn, hp = waveMonsterHp[i], roundRemain = 1 });
            rounds.Add(round);
        }
        // Seed 7 fixes the board and the rolls, so the results repeat from run to run.
        var info = new BattleInitInfo {
            seed = 7, levelID = 1, battleType = 12,
            battleHeros = new List<BattleHeroInitInfo> { new BattleHeroInitInfo { heroId = 1, confId = HeroConf, rank = 1, level = 1, positionId = 1, skillLevel = 1 } },
            enemyStartInfo = new BattleEnemyInitInfo { pveRounds = rounds },
        };
        // The info is initialized before it is handed to a model.
        info.Init();
        return info;
    }

    /// <summary>
    /// xUnit calls Dispose after each test, removing the listener that Start registered.
    /// </summary>
    public void Dispose() {
        BattleOutputEventDispacther.UnRegister(events.Add);
    }

    BattleLogicModel Start(BattleInitInfo info) {
        // The board and the monster line-up read the shipped hot tables (Array row 101, the blocks).
        ConfigUtil.Folder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Config");
        // Reloaded after the folder is set, so the shipped tables are read from this test's Config
        // folder.
        Hot_Project.HotConfFact.ReloadConfig();
        // No battle the server sent is waiting for its result: inputs are recorded only for such a battle.
        Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Clear();
        // Registered before the manager and model are initialized, so the list also sees whatever
        // they send.
        BattleOutputEventDispacther.Register(events.Add);
        BattleLogicManager.inst().Init();
        var model = new BattleLogicModel();
        model.Init(info);
        return model;
    }

    // A swap of two neighbouring cells that lines up three or more of one type, the hero's colour first.
    static BattleMoveMatchInputEvent FindMatch(BattleLogicModel model, int colour) {
        var grids = model.getGridsModel();
        // Holds the first line found of any colour, in case none is of the preferred colour.
        BattleMoveMatchInputEvent any = null;
        // Each cell is paired with its neighbour at x + 1 and its neighbour at y + 1, so every
        // adjacent pair is tried once.
        for (int x = 0; x < BattleGridsModel.XLEN; x++)
            for (int y = 0; y < BattleGridsModel.YLEN; y++)
                foreach (var (dx, dy) in new[] { (1, 0), (0, 1) }) {
                    var a = grids.getItem(x, y);
                    var b = grids.getItem(x + dx, y + dy);
                    // Swapping two cells of the same type changes nothing, so such pairs are
                    // skipped.
                    if (a == null || b == null || a.type == b.type) continue;
                    // It first tests a's type landing where b is, then b's type landing where a
                    // is. The colour that makes a line is kept, or −1 if neither does.
                    int made = Lines(grids, b.orderX, b.orderY, a.type, a, b) ? a.type : Lines(grids, a.orderX, a.orderY, b.type, a, b) ? b.type : -1;
                    if (made < 0) continue;
                    // Stamped with the model's current waveAmount, which a move must carry to be
                    // played.
                    var move = new BattleMoveMatchInputEvent(x, y, x + dx, y + dy, 0, model.waveAmount);
                    if (made == colour) return move;
                    // The first line of another colour is kept only if nothing is kept yet.
                    any ??= move;
                }
        // Gives null when no swap makes a line; Play asserts against that.
        return any;
    }

    // Whether a cell of the given type put at (x, y), with a and b swapped, makes a line of three.
    static bool Lines(BattleGridsModel grids, int x, int y, int type, BattleGridItem a, BattleGridItem b) {
        // Reads the board as if a and b were already swapped. A missing cell gives −1, which ends
        // a run.
        int TypeAt(int i, int j) {
            var c = grids.getItem(i, j);
            if (c == null) return -1;
            if (c == a) return b.type;
            if (c == b) return a.type;
            return c.type;
        }
        // Counts the cells of the type that follow (x, y) step by step in one direction.
        int Run(int dx, int dy) {
            int n = 0;
            for (int i = x + dx, j = y + dy; TypeAt(i, j) == type; i += dx, j += dy) n++;
            return n;
        }
        // The placed cell and two more in a row or column make three. For example, one match on
        // each side gives Run(1, 0) + Run(−1, 0) = 2.
        return Run(1, 0) + Run(-1, 0) >= 2 || Run(0, 1) + Run(0, -1) >= 2;
    }

    /// <summary>
    /// Plays up to maxMoves of the preferred colour and stops early once the battle is finished.
    /// </summary>
    BattleEndOutputEvent Play(BattleLogicModel model, int maxMoves) {
        for (int i = 0; i < maxMoves && !model.isBattleFinish(); i++) {
            var move = FindMatch(model, 1);
            Assert.NotNull(move);
            BattleLogicManager.inst().CheckInput(move, model);
        }
        // The end input is sent even when the battle is already finished, and the last end event
        // is returned.
        BattleLogicManager.inst().CheckInput(new BattleEndInputEvent(0, model.waveAmount), model);
        return Assert.IsType<BattleEndOutputEvent>(events.FindLast(e => e is BattleEndOutputEvent));
    }

    [Fact]
    public void StrongHeroClearsTheOnlyWaveAndWins() {
        // An attack of 100000 against a single hp-10 monster.
        PutRows(heroHp: 100000, heroAtk: 100000, monsterAtk: 1);
        var model = Start(Info(10));
        var end = Play(model, 30);
        Assert.True(model.isBattleFinish());
        Assert.True(end.IsWin);
        // Every enemy left has hp at or below 0.
        Assert.All(model.enemies, m => Assert.True(m.Hp <= 0));
    }

    [Fact]
    public void WeakHeroFacingAStrongMonsterLoses() {
        // The hero has 1 hp and the monster 100000 attack.
        PutRows(heroHp: 1, heroAtk: 1, monsterAtk: 100000);
        var model = Start(Info(1000000));
        var end = Play(model, 30);
        Assert.False(end.IsWin);
        Assert.True(model.getAllHeros().TrueForAll(h => h.Hp <= 0));
    }

    [Fact]
    public void EndingBeforeTheBattleIsDecidedCountsAsALoss() {
        // Neither side can win soon, so the end input is sent at once.
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        BattleLogicManager.inst().CheckInput(new BattleEndInputEvent(0, model.waveAmount), model);
        Assert.True(model.isBattleFinish());
        Assert.False(Assert.IsType<BattleEndOutputEvent>(events.FindLast(e => e is BattleEndOutputEvent)).IsWin);
    }

    [Fact]
    public void ClearingTheFirstWaveBringsTheSecond() {
        PutRows(heroHp: 100000, heroAtk: 100000, monsterAtk: 1);
        // Two waves of one hp-10 monster each.
        var model = Start(Info(10, 10));
        Assert.Equal(1, model.getWave());
        // Moves are played until the wave changes, at most 30 of them.
        for (int i = 0; i < 30 && model.getWave() == 1; i++)
            BattleLogicManager.inst().CheckInput(FindMatch(model, 1), model);
        Assert.Equal(2, model.getWave());
        Assert.False(model.isBattleFinish());
        // Only the second wave's monster remains, still alive.
        Assert.Single(model.enemies);
        Assert.True(model.enemies[0].Hp > 0);
    }

    [Fact]
    public void AMoveStampedWithAnotherWaveIsNotPlayed() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var move = FindMatch(model, 1);
        // The same swap, but stamped with a wave one past the model's.
        var stale = new BattleMoveMatchInputEvent(move.OperationItemIndexX, move.OperationItemIndexY, move.ExchangeItemIndexX, move.ExchangeItemIndexY, 0, model.waveAmount + 1);
        BattleLogicManager.inst().CheckInput(stale, model);
        // The stale move leaves the input count at 0; the genuine one raises it to 1.
        Assert.Equal(0, model.roundTimesInput);
        BattleLogicManager.inst().CheckInput(move, model);
        Assert.Equal(1, model.roundTimesInput);
    }

    // A watcher on the monster drains the monster's power once when it dies, however often it
    // is hit after.
    [Fact]
    public void AWatcherDrainsItsHostsPowerOnlyOnce() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var monster = model.enemies[0];
        // Sets the monster's power to 100, so the drain can be read off it.
        monster.setPower(100);
        // The watcher is built from a titan difficulty config given positionally; the test checks
        // only the power it drains.
        var watcher = monster.AddObserver(new Hot_Project.HotConfTitanDifficulties(1, 1, 0, 0, 0, "", 5, 0, new int[0], 0, 1, "", "", 1f, 30, 0, 0, 0), 0);
        // Power falls from 100 to 70 on this hit.
        watcher.CommonHurt(10, out _, out _);
        Assert.Equal(70, monster.getPower());
        // A second hit leaves power at 70.
        watcher.CommonHurt(10, out _, out _);
        Assert.Equal(70, monster.getPower());
    }

    // An alliance skill's hit on a monster whose talent resists it is reported as failed, and the
    // monster takes no damage.
    [Fact]
    public void AnAllianceSkillHitResistedByATalentDealsNoDamage() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000));
        var monster = model.enemies[0];
        // Talent 1002 always resists impacts of buff group 1.
        ConfSkill.Add(new ConfSkill { sn = 1002, impactFriend = new[] { 9502 }, impactEnemy = new int[0], targetEnemy = new int[0], targetFriend = new int[0] });
        // data1 = 1 is the buff group that the talent resists, at rate 100.
        ConfImpact.Add(new ConfImpact { sn = 9502, data1 = 1, talentRate = new[] { 100 }, rate = new[] { 0 }, num = new[] { 0 } });
        // Talent skill 1002 at level 1 on the monster.
        monster.setTalentsSkillId(1002);
        monster.setTalentsSkillLv(1);
        ConfSkill.Add(new ConfSkill { sn = 9501, impactEnemy = new[] { 9503 }, targetEnemy = new[] { 1 }, impactFriend = new int[0], targetFriend = new int[0] });
        // buffGroup2 = 1 puts this hurt impact in the group that the talent resists.
        ConfImpact.Add(new ConfImpact { sn = 9503, type = 1, buffGroup2 = 1, rate = new[] { 0 }, num = new[] { 50 }, successRate = 100, bulletID = new int[0] });
        var skill = new AllianceBattleSkill(model, ConfSkill.Get(9501), null, 1);
        // The model's enemies are the skill's targets.
        skill.setTarget(null, model.enemies, model.getAllHeros(), false);
        skill.doEffect(null);
        // One enemy entry, marked as failed.
        Assert.False(Assert.Single(skill.doEffectParam.battleAllianceSkillEffectEnemys).success);
        // Still the 1000 hp given to Info.
        Assert.Equal(1000, monster.Hp);
    }

    // A mine war battle shown on the battle screen against one matched hero: the enemy side's
    // skill point is taken from the enemy stage after it is moved to its place.
    [Fact]
    public void MineWarEnemySkillPointFollowsTheMovedStage() {
        // This test draws the battle screen, so the host is initialized here as the window tests
        // do.
        ConfigUtil.Folder = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
        HotHost.Call("InitMessageManager");
        // Size, skills and model name are set here for the screen, on top of the fields PutRows
        // sets.
        ConfHero.Add(new ConfHero { sn = HeroConf, hp = 100000, atk = 1, defence = 100, relation = 1, manaPool = 100, manaStack = 1, star = 1, size = 100, atkSkill = 9401, specialSkill = 9401, model = "hero", titleLv = new int[0], heroTaskid = new int[0] });
        ConfSkill.Add(new ConfSkill { sn = 9401, name = "skill", impactEnemy = new[] { 9402 }, targetEnemy = new[] { 1 }, impactFriend = new int[0], targetFriend = new int[0] });
        ConfImpact.Add(new ConfImpact { sn = 9402, type = 1, rate = new[] { 100 }, num = new[] { 0 }, successRate = 100, bulletID = new int[0], hitEffect = new[] { 0 }, cutTime = new int[0] });
        ConfTroops.Add(new ConfTroops { sn = 9301, relation = 1 });
        // Map sn 1 is the one that MINEWAR_BATTLE_MAP names below.
        ConfBattleMap.Add(new ConfBattleMap { sn = 1, squareColor = "#FFFFFF", skyColor = "#FFFFFF" });
        for (int gem = 1; gem <= 5; gem++)
            ConfRelation.Add(new ConfRelation { sn = gem, relationData = new float[5] });
        // Constants are stored as strings, paired sn to value.
        foreach (var (sn, value) in new[] { ("REALM_LOW_HEALTH_TRIGGER", "30"), ("IMPACT_HURT_LIST", "1,26,27,28,29,30"), ("Match_Tip_Showup_Time", "3000"),
            ("MINEWAR_BATTLE_TIME", "180"), ("MINEWAR_BUFF_ROUND_NUM", "10"), ("MINEWAR_BATTLE_COUNT_DOWN", "10"), ("MINEWAR_BUFF_VALUE", "0.1"), ("MINEWAR_BATTLE_MAP", "1") })
            ConfConstants.Add(new ConfConstants { sn = sn, value = value });
        // The rival the mine match found, as the main client's mine model holds it.
        MineBattleModel.Instance.mMineMatchInfo = new msg.DMineMatchInfo { name = "rival" };
        try {
            var team = new HotMsg.DBattleTeam();
            team.battleHero.Add(new HotMsg.DBattleHero { id = 1, sn = HeroConf, level = 1, rank = 1, skillLevel = 1, position = 1, soldierSn = 9301, soldierLevel = 1 });
            // The battle's ident comes from BattleServerModel's GetGuid.
            var battle = new HotMsg.SCMineBattle { result = true, ident = Hot_Project.HotSingleton<Hot_Project.BattleServerModel>.Instance.GetGuid(), seed = 7, battleToken = "mine", teamId = 1, battleTeam = team };
            // One matched enemy hero, id 501, using the same hero conf and troop.
            battle.enermyHeros.Add(new HotMsg.DMatchHero { hero = new HotMsg.DHero { id = 501, confId = HeroConf, level = 1, rank = 1, skillLevel = 1 }, position = 1, troopSn = 9301, troopLevel = 1 });
            // The mine battle reply is dispatched under 6010.
            Utils.MsgHandler.Dispatch(6010, battle);
            // The screen gets Data 0 and battleType 7 through a hash map.
            ScreenManager.ShowScreen((int)ScreenID.Battle, ToolFuncs.HashMap("Data", 0, "battleType", 7));
            var info = Hot_Project.HotSingleton<Hot_Project.BattleManager>.Instance.battleInfo;
            // The host's frames until the enemy side is built.
            for (int f = 0; f < 100 && info.getAllEnemies().Count == 0; f++) {
                UnityEngine.HostLoop.RunFrame(0.05f);
                // Timers run after each host frame, with Update before LateUpdate.
                RunTimer.Instance.Update();
                RunTimer.Instance.LateUpdate();
            }
            var stage = info.enemyStage.transform.position;
            // The skill point sits at the stage's x, 0.3 below its y, at z 10.
            Assert.Equal(new UnityEngine.Vector3(stage.x, stage.y - 0.3f, 10), info.enemySkillPoint);
        } finally {
            // Hides the battle screen, passing true.
            ScreenManager.HideScreen((int)ScreenID.Battle, true);
            MineBattleModel.Instance.mMineMatchInfo = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // Skill impacts run on the battle's units. The dragon gem enhance is cast by the hero, or
    // handed to it with a stolen buff, after three of its gems are made on the board.
    [Fact]
    public void APowerImpactWithoutATargetChangesNothing() {
        var impact = new ConfImpact { sn = 9511, type = 425, rate = new[] { 20 }, num = new[] { 10 }, hitEffect = new[] { 0 } };
        // With no unit and −1 indices, there is no target, and the result is null.
        Assert.Null(Impact425.getInstance().LogicFun(-1, -1, false, null, impact, 1));
    }

    [Fact]
    public void BloodSuckingGivesACasterWithACutMaxHpTheDrainedAmount() {
        PutRows(heroHp: 1000, heroAtk: 1, monsterAtk: 1, monsterHp: 1000);
        var model = Start(Info(1000));
        var hero = model.getAllHeros()[0];
        var monster = model.enemies[0];
        // The hero's real max hp, read before the max is cut.
        int realMaxHp = hero.getRealMaxHp();
        // The caster's max is cut 500 below its real max, and it drains 200 off the monster's 1000.
        hero.setCurMaxHp(realMaxHp - 500);
        // Type 527 drains num 200, with data1 10.
        var impact = ConfImpact.Add(new ConfImpact { sn = 9512, type = 527, num = new[] { 200 }, data1 = 10, hitEffect = new[] { 0 } });
        Assert.NotNull(Impact527_BloodSuckingAndRecover.getInstance().Execute(hero, monster, model, impact, 1));
        // The max was cut to real − 500 and gains the 200 drained, ending at real − 300.
        Assert.Equal(realMaxHp - 300, hero.getCurMaxHp());
        // The monster's max falls from 1000 to 1000 − 200 = 800.
        Assert.Equal(800, monster.getCurMaxHp());
    }

    // Three of the hero's gems, made by the gem impact, none of them enhanced yet.
    BattleLogicModel StartWithThreeGems() {
        PutRows(heroHp: 1000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000));
        var gem = ConfImpact.Add(new ConfImpact { sn = 9320, type = 200, rate = new[] { 0 }, num = new[] { 0 } });
        var hero = model.getAllHeros()[0];
        for (int i = 0; i < 3; i++)
            Assert.NotNull(new Impact200CreateDragonSlayerGem().LogicFun(0, false, hero, gem, 1, hero, model));
        return model;
    }

    /// <summary>
    /// The enhance buff with data2 = 1, which the tests below read as the two-gem form.
    /// </summary>
    static ConfImpact TwoGemBuff() =>
        ConfImpact.Add(new ConfImpact { sn = 9328, type = (int)ImpactType.Impact328_EnhanceDragonSlayerBuff, data2 = 1, rate = new[] { 0 }, num = new[] { 0 }, successRate = 100, talentRate = new int[0], bulletID = new int[0] });

    /// <summary>
    /// Lists, in cellArr order, the unit ids of cells whose enhance owner is the given unit.
    /// </summary>
    static List<int> EnhancedBy(BattleLogicModel model, AbstractBattleUnit unit) =>
        model.getGridsModel().cellArr.FindAll(c => c.getMiData().getEhanceDragonHuman() == unit).ConvertAll(c => c.unitId);

    [Fact]
    public void TheTwoGemEnhanceMarksOnlyTheTwoGemsItShows() {
        var model = StartWithThreeGems();
        var hero = model.getAllHeros()[0];
        // The hero holds the two-gem buff before casting.
        hero.addBuff(new BattleBuff(TwoGemBuff(), 1));
        var cast = new ConfImpact { sn = 9327, type = (int)ImpactType.Impact327_EnhanceDragonSlayer, data2 = 1 };
        var shown = Assert.IsType<Impact327TwoAnimParam>(Impact327_EnhanceDragonSlayer.getInstance().Execute(hero, hero, cast, model));
        Assert.Equal(2, shown.matchItemUnidList.Count);
        // The ids shown match the marked cells, in the same order.
        Assert.Equal(shown.matchItemUnidList, EnhancedBy(model, hero));
    }

    [Fact]
    public void AStolenTwoGemBuffMarksTwoGemsAndClearsThemAll() {
        var model = StartWithThreeGems();
        var hero = model.getAllHeros()[0];
        var transfer = Impact328_EnhanceDragonSlayerBuffTransfer.getInstance();
        // Hands the buff to the hero, with the monster as the other unit; the buff marks two gems.
        Assert.IsType<Impact328TransferAnimParam>(transfer.ExecuteAddEnhanceDragonSlayerBuff(hero, model.enemies[0], model, new BattleBuff(TwoGemBuff(), 1)));
        Assert.Equal(2, EnhancedBy(model, hero).Count);
        // Clears using the buff read back from the hero.
        transfer.ExecuteClearEnhanceDragonSlayerBuff(hero, model, hero.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0));
        Assert.Empty(EnhancedBy(model, hero));
    }

    [Fact]
    public void HeroStatsGrowWithLevelRankAndTitles() {
        var conf = new ConfHero { hp = 1000, hpUpLv = 20, hpUpgrade = 100, atk = 300, atkUpLv = 5, atkUpgrade = 30, defence = 50, defUpLv = 2, defUpgrade = 10, titleLv = new[] { 1, 2 } };
        // Each sum is base + upLv × 10 + upgrade × 2 + upLv × 3. For hp, 1000 + 20 × 10 + 100 × 2
        // + 20 × 3 = 1460.
        Assert.Equal(1000 + 200 + 200 + 60, BattleLogicUtils.getBaseHp(conf, 3, 11, 0, 0));
        Assert.Equal(300 + 50 + 60 + 15, BattleLogicUtils.getBaseAtk(conf, 3, 11, 0, 0));
        Assert.Equal(50 + 20 + 20 + 6, BattleLogicUtils.getBaseDef(conf, 3, 11, 0, 0));
    }

    [Fact]
    public void CommonHitDamageFollowsTheAtkToDefRatio() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        var monster = model.enemies[0];
        // Attack 100 against defence 100. The result falls in a range because the hit is rolled
        // with model.rand.
        int even = BattleLogicUtils.countCommonHurt(model, hero, monster, 100, 100, 1f, 1, 0, 1, 1f, 0f, 0f, model.rand, BattleRandomType.IS_HIT_GRID);
        int strong = BattleLogicUtils.countCommonHurt(model, hero, monster, 400, 100, 1f, 1, 0, 1, 1f, 0f, 0f, model.rand, BattleRandomType.IS_HIT_GRID);
        Assert.InRange(even, 26, 32);
        // Four times the attack gives more than twice the damage.
        Assert.True(strong > 2 * even);
    }

    [Fact]
    public void AnAttackRateBuffScalesCommonHitsAndFloorsAtOne() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        // With no buffs, the given 50 comes back unchanged.
        Assert.Equal(50, BattleLogicUtils.getCommonAtk(hero, 50.0));
        // A type-60 buff at rate 20 gives 50 × 1.2 = 60.
        hero.addBuff(new BattleBuff(ConfImpact.Add(new ConfImpact { sn = 9301, type = 60, rate = new[] { 20 }, num = new[] { 0 } }), 1));
        Assert.Equal(60, BattleLogicUtils.getCommonAtk(hero, 50.0));
        // With −200 added, the rate goes below zero, and the result is held at 1.
        hero.addBuff(new BattleBuff(ConfImpact.Add(new ConfImpact { sn = 9302, type = 60, rate = new[] { -200 }, num = new[] { 0 } }), 1));
        Assert.Equal(1, BattleLogicUtils.getCommonAtk(hero, 50.0));
    }

    [Fact]
    public void ClearingBuffsByImpactSnRemovesEveryCopy() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        var conf = ConfImpact.Add(new ConfImpact { sn = 9303, type = 60, rate = new[] { 20 }, num = new[] { 0 } });
        hero.addBuff(new BattleBuff(conf, 1));
        // Two copies of one conf are on the hero.
        hero.addBuff(new BattleBuff(conf, 1));
        hero.clearBuffWithImpactSn(9303);
        // Both copies are gone, so the attack is back to 50.
        Assert.Equal(50, BattleLogicUtils.getCommonAtk(hero, 50.0));
    }

    [Fact]
    public void ReboundChanceIsCappedAtData2() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        // 60 a level at level 2 passes the cap of 100, so every roll rebounds.
        hero.addBuff(new BattleBuff(ConfImpact.Add(new ConfImpact { sn = 9304, type = 157, data1 = 60, data2 = 100, rate = new[] { 10, 30 }, num = new[] { 0, 0 } }), 2));
        for (int i = 0; i < 20; i++)
            Assert.Equal(30, BattleLogicUtils.isBeboundNew(model, hero));
    }

    [Fact]
    public void AManaFastCapBelowStoredPowerClampsPowerToTheCap() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        // Power is set to 80 before the buff is added.
        hero.Power = 80;
        // A MANA_FAST buff with data1 50 lowers the stored 80 to 50.
        hero.addBuff(new BattleBuff(ConfImpact.Add(new ConfImpact { sn = 9306, type = (int)ImpactType.MANA_FAST, data1 = 50, rate = new[] { 0 }, num = new[] { 0 } }), 1));
        Assert.Equal(50, hero.Power);
    }

    [Fact]
    public void AMinionClearSpellWithNoLivingOpponentEndsWithoutPicks() {
        PutRows(heroHp: 100000, heroAtk: 1, monsterAtk: 1);
        var model = Start(Info(1000000));
        var hero = model.getAllHeros()[0];
        // The only opponent is dead.
        model.enemies[0].Hp = 0;
        // The spell buff counts down from leftCountNum 2.
        var spell = new BattleBuff(ConfImpact.Add(new ConfImpact { sn = 9305, type = 296, data2 = (int)SpellBuffConditionEnum.ClearMinionWithId, rate = new[] { 0 }, num = new[] { 0 } }), 1) { leftCountNum = 2 };
        Assert.IsType<Impact296AnimParam>(Impact296_SpellBuff.getInstance().CheckSpellBuffTrigger(hero, spell, model));
    }

    [Fact]
    public void DamageReceivedIsFlatPlusPercent() {
        var impact = new ConfImpact { num = new[] { 10, 0 }, rate = new[] { 20, 50 } };
        // At level 1: 10 + 20% of 500 = 110. At level 2: 0 + 50% of 500 = 250.
        Assert.Equal(110, BattleLogicUtils.getDamageRecive(500, impact, 1));
        Assert.Equal(250, BattleLogicUtils.getDamageRecive(500, impact, 2));
    }
}
