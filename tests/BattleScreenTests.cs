using System;
using System.Collections.Generic;
using Google.Protobuf;
using Hot_Project;
using HotMsg;
using SuperScrollView;
using UnityEngine;
using Utils;
using Xunit;
using static ShownWindows;

// Battles on the battle screen after the host's start: the server's battle message through the
// handler, the screen shown, two taps on the board per move, and the host's frames.
[Collection("Start")]
public class BattleScreenTests {
    const int LevelId = 9001, HeroConf = 9111, RivalConf = 9112, MonsterSn = 9211, TroopSn = 9311, SkillSn = 9411, ImpactSn = 9412;

    readonly List<(int id, byte[] body)> sent = new List<(int, byte[])>();

    public BattleScreenTests() {
        ConfigUtil.Folder = System.IO.Path.Combine(AppContext.BaseDirectory, "Config");
        HotHost.Call("Init");
        ConfLevelInfo.Add(new ConfLevelInfo { sn = LevelId, battlefield = 1, battleData = LevelId, chapter = 1, name = "level" });
        ConfChapterList.Add(new ConfChapterList { sn = 1, chapterNumber = "chapter" });
        ConfLevelData.Add(new ConfLevelData { sn = LevelId, battleNum = 2, enemyListEnd = new int[0] });
        ConfBattleMap.Add(new ConfBattleMap { sn = 1, squareColor = "#FFFFFF", skyColor = "#FFFFFF" });
        ConfHero.Add(new ConfHero { sn = HeroConf, hp = 100000, atk = 100000, defence = 100, relation = 1, manaPool = 100, manaStack = 1, star = 1, size = 100, atkSkill = SkillSn, specialSkill = SkillSn, model = "hero", titleLv = new int[0], heroTaskid = new int[0] });
        // A raid rival: weak, and casting its skill when its power is full.
        ConfHero.Add(new ConfHero { sn = RivalConf, hp = 20000, atk = 1, defence = 100, relation = 2, manaPool = 100, manaStack = 1, star = 1, size = 100, atkSkill = SkillSn, specialSkill = SkillSn, model = "hero", titleLv = new int[0], heroTaskid = new int[0] });
        ConfMonster.Add(new ConfMonster { sn = MonsterSn, hp = 100, atk = 1, defence = 100, relation = 2, manaPool = 100, skillLv = 1, star = 1, atkSkill = SkillSn, model = "monster" });
        ConfTroops.Add(new ConfTroops { sn = TroopSn, relation = 1 });
        // The common attack, also the heroes' skill: one hurt impact on one enemy.
        ConfSkill.Add(new ConfSkill { sn = SkillSn, name = "skill", impactEnemy = new[] { ImpactSn }, targetEnemy = new[] { 1 }, impactFriend = new int[0], targetFriend = new int[0] });
        ConfImpact.Add(new ConfImpact { sn = ImpactSn, type = 1, rate = new[] { 100 }, num = new[] { 0 }, successRate = 100, bulletID = new int[0], hitEffect = new[] { 0 }, cutTime = new int[0] });
        for (int gem = 1; gem <= 5; gem++)
            ConfRelation.Add(new ConfRelation { sn = gem, relationData = new float[5] });
        foreach (var (sn, value) in new[] { ("REALM_LOW_HEALTH_TRIGGER", "30"), ("IMPACT_HURT_LIST", "1,26,27,28,29,30"), ("Match_Tip_Showup_Time", "3000"),
            ("INIT_PVP_BATTLE_TIME", "180"), ("INIT_PVP_BUFF_ROUND_NUM", "10"), ("INIT_PVP_BATTLE_COUNT_DOWN", "10"), ("INIT_PVP_BUFF_VALUE", "0.1"),
            ("DROP_ITEM_TIME_NORMAL", "0.1"), ("DROP_ITEM_TIME_3_STAR", "0.1"), ("DROP_ITEM_TIME_4_STAR", "0.1"), ("DROP_ITEM_TIME_5_STAR", "0.1") })
            ConfConstants.Add(new ConfConstants { sn = sn, value = value });
        ConfRaidRank.Add(new ConfRaidRank { sn = 1, battlefield = 1 });
        PlayerModel.Instance.MedalLevel = 1;
        Net.Sender = (id, body, wait) => sent.Add((id, body));
    }

    static DBattleTeam Team() {
        var team = new DBattleTeam();
        team.battleHero.Add(new DBattleHero { id = 1, sn = HeroConf, level = 1, rank = 1, skillLevel = 1, position = 1, soldierSn = TroopSn, soldierLevel = 1 });
        return team;
    }

    // The server's stage battle of two waves of two monsters, and the battle screen shown on it.
    static UIView ShowStageBattle() {
        var info = new DStageLevelBattle { levelId = LevelId };
        for (int wave = 1; wave <= 2; wave++) {
            var round = new DBattleRoundInfo { wave = wave, arraySn = 101 };
            round.monsters.Add(new DBattleMonster { sn = MonsterSn, roundRemain = 1 });
            round.monsters.Add(new DBattleMonster { sn = MonsterSn, roundRemain = 1 });
            info.roundInfo.Add(round);
        }
        // The ident of the request the team window sends.
        int ident = HotSingleton<Hot_Project.BattleServerModel>.Instance.GetGuid();
        MsgHandler.Dispatch(1612, new SCStageLevelBattle { result = true, ident = ident, seed = 7, battleToken = "stage", teamId = 1, info = info, battleTeam = Team() });
        return ScreenManager.ShowScreen((int)ScreenID.Battle, ToolFuncs.HashMap("Data", LevelId, "battleType", 1));
    }

    // Runs the host's frames (the engine's loop, then the client's per-frame timer), moving
    // whenever the board takes a move unless told not to tap, until done or the frames run out.
    static void Play(Func<bool> done, bool tap = true) {
        for (int f = 0; f < 3000; f++) {
            HostLoop.RunFrame(0.05f);
            RunTimer.Instance.Update();
            RunTimer.Instance.LateUpdate();
            if (done()) return;
            if (tap && ScreenManager.IsOpen(ScreenID.Battle) && !Match3Manager.isLocked && !HotSingleton<SysModel>.Instance.isMoving) Move();
        }
    }

    // Taps a cell, then a neighbour whose swap lines up three of one type.
    static void Move() {
        var sys = HotSingleton<SysModel>.Instance;
        int TypeAt(int x, int y) { var c = sys.getItem(x, y); return c == null ? -1 : c._Type; }
        bool Lines(int x, int y, int type, int ax, int ay, int bx, int by) {
            int At(int i, int j) { return i == ax && j == ay ? TypeAt(bx, by) : i == bx && j == by ? TypeAt(ax, ay) : TypeAt(i, j); }
            int Run(int dx, int dy) { int n = 0; for (int i = x + dx, j = y + dy; At(i, j) == type; i += dx, j += dy) n++; return n; }
            return Run(1, 0) + Run(-1, 0) >= 2 || Run(0, 1) + Run(0, -1) >= 2;
        }
        for (int x = 0; x < sys.XLEN; x++)
            for (int y = 0; y < sys.YLEN; y++)
                foreach (var (dx, dy) in new[] { (1, 0), (0, 1) }) {
                    MatchItem a = sys.getItem(x, y), b = sys.getItem(x + dx, y + dy);
                    if (a == null || b == null || a._Type == b._Type) continue;
                    if (!Lines(x + dx, y + dy, a._Type, x, y, x + dx, y + dy) && !Lines(x, y, b._Type, x, y, x + dx, y + dy)) continue;
                    sys.checkOperate(a);
                    sys.checkOperate(b);
                    return;
                }
    }

    // Two waves of two monsters each against a strong hero: monster turns, the second wave, the
    // win sent to the server, and the result window on the server's answer, whose Next leaves for the map.
    [Fact]
    public void StageBattlePlaysBothWavesAndSendsTheWin() {
        HotHost.Call("InitMessageManager");
        // The scene's SDK object, which the result window looks up by name.
        var sdk = new GameObject("SDKManager");
        sdk.AddComponent<AdManager>();
        try {
            ShowStageBattle();
            Play(() => sent.Exists(s => s.id == 1620));

            Assert.Equal(2, HotSingleton<Hot_Project.BattleManager>.Instance.battleInfo.waveAmount);
            var result = new CSBattleResult();
            result.Decode(new CodedInputStream(sent.FindLast(s => s.id == 1620).body));
            Assert.True(result.result.isWin);
            Assert.Equal("stage", result.result.token);
            MsgHandler.Dispatch(1621, new SCBattleResult { result = true, win = true, battleType = 1, targetId = LevelId });
            Click(1116, "GameButton_Next");
            Assert.Equal(ScreenID.WorldMap, ScreenManager.CurrentScreen);
        } finally {
            UnityEngine.Object.Destroy(sdk);
            ScreenManager.HideScreen((int)ScreenID.Battle, true);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // A stage battle the server turns down (no battle info with it) sets nothing up.
    [Fact]
    public void StageBattleTheServerTurnsDownSetsNothingUp() {
        HotHost.Call("InitMessageManager");
        try {
            var before = HotSingleton<Hot_Project.BattleServerModel>.Instance.GetBattleResult();
            MsgHandler.Dispatch(1612, new SCStageLevelBattle { result = false, errorCode = 1 });
            Assert.Same(before, HotSingleton<Hot_Project.BattleServerModel>.Instance.GetBattleResult());
        } finally {
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // A raid battle against a matched player's two heroes, who cast their skill, plays to its end
    // and sends the win.
    [Fact]
    public void PvpRaidBattlePlaysToItsEndAndSendsTheWin() {
        HotHost.Call("InitMessageManager");
        try {
            var opponent = new DMatchInfo { id = 77, name = "rival" };
            for (int position = 1; position <= 2; position++)
                opponent.heros.Add(new DMatchHero { hero = new DHero { id = 500 + position, confId = RivalConf, level = 1, rank = 1, skillLevel = 1 }, position = position, troopSn = TroopSn, troopLevel = 1 });
            MsgHandler.Dispatch(1605, new SCPvpMatchResult { result = true, opponentInfo = opponent });
            var battle = new SCPvpBattle { result = true, ident = HotSingleton<Hot_Project.BattleServerModel>.Instance.GetGuid(), seed = 7, battleToken = "raid", teamId = 1, battleTeam = Team() };
            battle.enermyHeros.AddRange(opponent.heros);
            MsgHandler.Dispatch(1602, battle);
            ScreenManager.ShowScreen((int)ScreenID.Battle, ToolFuncs.HashMap("Data", 0, "battleType", 2));
            Play(() => sent.Exists(s => s.id == 1620));

            var result = new CSBattleResult();
            result.Decode(new CodedInputStream(Assert.Single(sent, s => s.id == 1620).body));
            Assert.True(result.result.isWin);
            Assert.Equal("raid", result.result.token);
        } finally {
            ScreenManager.HideScreen((int)ScreenID.Battle, true);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // The raid battle, where the rivals' skill also heals the caster (impact 150) and its impact
    // has no hit effect, still plays to its end and sends the win.
    [Fact]
    public void RaidBattleWithAHealOfNoHitEffectSendsTheWin() {
        HotHost.Call("InitMessageManager");
        var skill = ConfSkill.Get(SkillSn);
        try {
            ConfImpact.Add(new ConfImpact { sn = ImpactSn + 1, type = 150, rate = new[] { 100 }, num = new[] { 0 }, successRate = 100, bulletID = new int[0], hitEffect = new int[0], cutTime = new int[0] });
            skill.impactFriend = new[] { ImpactSn + 1 };
            skill.targetFriend = new[] { 4 };
            var opponent = new DMatchInfo { id = 77, name = "rival" };
            for (int position = 1; position <= 2; position++)
                opponent.heros.Add(new DMatchHero { hero = new DHero { id = 500 + position, confId = RivalConf, level = 1, rank = 1, skillLevel = 1 }, position = position, troopSn = TroopSn, troopLevel = 1 });
            MsgHandler.Dispatch(1605, new SCPvpMatchResult { result = true, opponentInfo = opponent });
            var battle = new SCPvpBattle { result = true, ident = HotSingleton<Hot_Project.BattleServerModel>.Instance.GetGuid(), seed = 7, battleToken = "raid", teamId = 1, battleTeam = Team() };
            battle.enermyHeros.AddRange(opponent.heros);
            MsgHandler.Dispatch(1602, battle);
            ScreenManager.ShowScreen((int)ScreenID.Battle, ToolFuncs.HashMap("Data", 0, "battleType", 2));
            Play(() => sent.Exists(s => s.id == 1620));

            var result = new CSBattleResult();
            result.Decode(new CodedInputStream(Assert.Single(sent, s => s.id == 1620).body));
            Assert.True(result.result.isWin);
        } finally {
            skill.impactFriend = skill.targetFriend = new int[0];
            ScreenManager.HideScreen((int)ScreenID.Battle, true);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // With the auto button pressed and no tap, the board makes its own moves and wins the battle.
    [Fact]
    public void AutoBattleWinsAStageBattleWithoutATap() {
        HotHost.Call("InitMessageManager");
        try {
            var screen = ShowStageBattle();
            screen.ViewRoot.transform.Find("TopUI/autoBtn").GetComponent<GameButton>().Click();
            Play(() => sent.Exists(s => s.id == 1620), tap: false);

            var result = new CSBattleResult();
            result.Decode(new CodedInputStream(Assert.Single(sent, s => s.id == 1620).body));
            Assert.True(result.result.isWin);
        } finally {
            ScreenManager.HideScreen((int)ScreenID.Battle, true);
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }

    // An infinite tower floor fought twice from the tower window (5201) and its team window (1236):
    // each fight hides the battle screen, which disposes itself, and shows it anew; each win
    // reaches the result window (1116), whose Next leaves the battle for the quest screen.
    [Fact]
    public void InfiniteTowerFloorFoughtTwiceLeavesTheBattleAfterEachResult() {
        HotHost.Call("InitMessageManager");
        var sdk = new GameObject("SDKManager");
        sdk.AddComponent<AdManager>();
        try {
            ConfActiveInfo.Add(new ConfActiveInfo { sn = LevelId, activeType = 90000, stage = 1, battleData = LevelId, teamId = 402, energy = 1, battlefield = 1 });
            HotSingleton<Hot_Project.QuestMapModel>.Instance.ClearData();
            MsgHandler.Dispatch(6215, new SCGetInfiniteTowerInfoInit { energe = 5 });
            ConfHero.Get(HeroConf).maxTitle = 1;
            var hero = new HeroData();
            hero.InitData(new msg.DHero { id = 7001, confId = HeroConf, level = 1, rank = 1 });
            HeroModel.Instance.Add(7001, hero);
            TroopModel.Instance.Add(8001, new TroopData { ID = 8001, ConfTroops = ConfTroops.Get(TroopSn) });
            EditTeamNewModel.Instance.SetTeamHeroInfo(402, 1, 7001, 0);
            EditTeamNewModel.Instance.SetTeamTroopInfo(402, 1, 8001);
            ConfHuman.Add(new ConfHuman { sn = PlayerModel.Instance.Level, teamCost = 50 });
            PlayerModel.Instance.MaxHeroBagNum = 100;
            var info = new DStageLevelActivityBattle { levelId = LevelId };
            for (int wave = 1; wave <= 2; wave++) {
                var round = new DBattleRoundInfo { wave = wave, arraySn = 101 };
                round.monsters.Add(new DBattleMonster { sn = MonsterSn, roundRemain = 1 });
                info.roundInfo.Add(round);
            }

            WindowManager.ShowWindow(5201);
            for (int fight = 1; fight <= 2; fight++) {
                var floor = Root(5201).transform.Find("Rect_Level").GetComponent<LoopListView2>().GetShownItemByIndex(0).GetComponent<MonoSkin>();
                floor.GetComponentInMonoSkin<GameButton>("GameButton_Item").Click();
                Click(1236, "GameButton_Fight");
                var start = new CSInfiniteTowerBattleStart();
                start.Decode(new CodedInputStream(sent.FindLast(s => s.id == 6223).body));
                sent.Clear();
                MsgHandler.Dispatch(6224, new SCInfiniteTowerBattleStart { result = true, ident = start.ident, seed = 7, battleToken = "tower", teamId = 402, info = info, battleTeam = Team() });
                Play(() => sent.Exists(s => s.id == 1620));
                MsgHandler.Dispatch(1621, new SCBattleResult { result = true, win = true, battleType = 15, targetId = LevelId });
                Click(1116, "GameButton_QuestNext");

                Assert.Equal(ScreenID.QuestMap, ScreenManager.CurrentScreen);
                Assert.True(WindowManager.IsOpen(5201));
            }
        } finally {
            UnityEngine.Object.Destroy(sdk);
            HeroModel.Instance.Remove(7001);
            TroopModel.Instance.Remove(8001);
            WindowManager.HideAllWindow();
            Net.Sender = null;
            HotHost.Call("ReleaseAll");
        }
    }
}
