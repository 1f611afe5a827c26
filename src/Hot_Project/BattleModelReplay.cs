/*
 * Builds the enemy side of a battle replay from the recorded `BattleInitInfo`, choosing a setup
 * routine by battle type. The PvE, world boss and alliance titan routines build monsters from
 * `ConfMonster`, and the PvP, tournament, alliance and mine routines build heroes from the
 * recorded hero data. Every routine clears the enemy map and stage, loads a `HotConfArray` layout,
 * lifts the stage above the match background and registers each `EnemyItem` with a shared
 * `CallBackContext` bound to `enemyRefreshFinish`. Most routines create each enemy in its own
 * `BattleTask` job and then queue a final job that links neighbours, publishes `enemies` and sorts
 * positions. The world boss and alliance titan routines do all of this synchronously.
 */
using System.Collections.Generic;
using System.Linq;
using Hot_Project.BattleLogic;
using Hot_Project.Script.Hot_Project.Game.Common.Util;
using HotMsg;
using msg;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Hot_Project
{
    /// <summary>
    /// Replay version of `BattleModel`: it rebuilds enemies from the init info captured when the
    /// battle was set up, with no fresh server data.
    /// </summary>
    public class BattleModelReplay : BattleModel
    {
        /// <summary>
        /// Refreshed on every `refreshEnemy` call and read by all the routines below, including
        /// their scheduled closures. Those closures see whatever value the field holds when they
        /// run, not when they were queued.
        /// </summary>
        private BattleInitInfo _initInfo;

        /// <summary>
        /// Takes the battle type from `ScreenBattle.battleInitInfo` and picks the matching setup
        /// routine. Tournament and balance battles share one routine, and unknown types fall back
        /// to the PvE routine.
        /// </summary>
        public override void refreshEnemy()
        {
            _initInfo = ScreenBattle.battleInitInfo;
            switch (_initInfo.battleType)
            {
                //pve 
                case BattleType.STAGE_LEVEL:
                    RefreshPve();
                    break;
                case BattleType.PVP:
                    RefreshPVP();
                    break;
                //世界锦标赛
                case BattleType.TOURNAMENT_BATTLE:
                    RefreshTouramentt();
                    break;
                //海克斯镜界
                case BattleType.BALANCE_BATTLE:
                    RefreshTouramentt();
                    break;
                //联盟战 泰坦
                case BattleType.ALLIANCE_TITAN:
                    RefreshAllianceTitan();
                    break;
                //联盟战 个人战
                case BattleType.ALLIANCE_BATTLE:
                    RefreshAllianceBattle();
                    break;
                //矿战
                case BattleType.MINE_BATTLE:
                    RefreshMineWar();
                    break;
                case BattleType.WORLDBOSS_BATTLE:
                    RefreshWorldBoss();
                    break;
                default:
                    RefreshPve();
                    break;
            }
        }

        /// <summary>
        /// Spawns the monsters of the current PvE wave. `waveAmount` is 1-based and must lie
        /// between 1 and `waveAmountTotal`, because it indexes `pveRounds` and sets the divisor of
        /// the drop split.
        /// </summary>
        private void RefreshPve()
        {
            clearEnemy();
            // This wave gets the remaining drops divided by the waves left, counting this one,
            // rounded up. For example, with 10 drops over 3 waves: wave 1 takes ceil(10/3)=4 and
            // leaves 6, wave 2 takes ceil(6/2)=3 and leaves 3, and wave 3 takes the last 3.
            int da = Mathf.CeilToInt((float) dropAmount / (waveAmountTotal - waveAmount + 1));
            dropAmount -= da;
            int daM = Mathf.CeilToInt((float) dropMaterialAmount / (waveAmountTotal - waveAmount + 1));
            dropMaterialAmount -= daM;

            // Copies the round's monster list so later steps iterate a list local to this refresh.
            List<BattleInitMonster> roundMonsters = new List<BattleInitMonster>();
            BattleInitRound round = _initInfo.enemyStartInfo.pveRounds[waveAmount - 1];
            for (int i = 0; i < round.monsters.Count; i++)
            {
                roundMonsters.Add(round.monsters[i]);
            }

            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            // The context holds the finish callback and the count of enemy items expected. That
            // count is added before any item is built, and each item's `Init` receives this
            // context.
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            // The round names its layout row. The row supplies map height, per-slot fields `pos1`,
            // `pos2`, and so on, plus the row, ring size and attack pool data used below.
            HotConfArray array = HotConfArray.Get(round.array);
            enemyMap.UpdateMapHeight(array.totalHigh);
            var matchBg = battleScene.matchBg.rectTransform;
            // Places the enemy stage half the background's height above the background's anchored
            // y, plus the layout's offset. For example, y=100, height=400 and posAdjust=20 give
            // 320.
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            // The enemy skill origin sits 0.3 world units below the stage, with z fixed at 10.
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            context.addAmount(roundMonsters.Count);
            for (int i = 0; i < roundMonsters.Count; i++)
            {
                // A `for` loop variable is shared by every closure made in the loop, so the index
                // is copied so that each scheduled job uses its own slot.
                int cur = i;
                BattleInitMonster initMonster = roundMonsters[i];
                HotLog.Info("[Replay][RefreshEnemy] cur:" + cur);
                HotSingleton<BattleTask>.Instance.Schedule(() =>
                {
                    ConfMonster monster = ConfMonster.Get(initMonster.sn);
                    BattleEnemy e = new BattleEnemy(initMonster.UnitId, monster.model, monster.relation, monster.hp,
                        monster.atk, monster.defence, monster.manaPool);
                    // The slot field is looked up by name with a 1-based suffix, so monster 0
                    // reads `pos1`.
                    int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + (cur + 1));
                    GameObject _e =
                        Object.Instantiate(ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                    EnemyItem unit = new EnemyItem(_e);
                    unit.rectTransform.localScale = new Vector3(1, 1, 1);
                    // The layout row is inverted against 4, so a `posRow` of 1 becomes 3.
                    // `roundRemain` from the recording is passed where the hero routines pass the
                    // layout's first-attack value.
                    e.init(unit, pos.ToList(), 4 - array.posRow[cur], initMonster.roundRemain, array.atkPool, monster);
                    e.boss = monster.boss != 0;
                    // Config sizes are percentages, so 120 becomes a scale of 1.2. The ring size
                    // works the same way.
                    e.npcScale = monster.size / 100f;
                    e.npcCircleScale = array.ringSize[cur] / 100f;
                    es.Add(e);
                    enemyMap.addEnemy(e);
                    e.commonSkillId = monster.atkSkill;
                    e.RealSkillId = monster.specialSkill;
                    // `GetPosition` is set to the 1-based slot that was used to read `pos` above.
                    e.GetPosition = (cur + 1);
                    unit.Init(context);
                });
            }

            // Queued after the per-monster jobs, it reads `es`, which those jobs fill. Drops and
            // materials are handed out one at a time to random monsters. The integer
            // `Random.Range` excludes the upper bound, so `k` always falls within `es`.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                for (int i = 0; i < da; i++)
                {
                    int k = Random.Range(0, es.Count);
                    es[k].boxAmount += 1;
                }

                for (int i = 0; i < daM; i++)
                {
                    int k = Random.Range(0, es.Count);
                    es[k].MaterialAmount += 1;
                }

                // Neighbour links are built before `enemies` is replaced and positions are
                // re-sorted, and UI roots are created only after sorting.
                initNear(es, array);
                enemies = es;
                ReSortEnemyPos();
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].enemyItem.InitUIRoot();
                }

                UpdateEnemyFamily();
                UpdateEnemyRealm();
                // Only the endless play types fire the S2 start skill here.
                if (battleType == (int) BattlePlayType.ENDLESS ||
                    battleType == (int) BattlePlayType.GLASSENDLESS)
                {
                    UseS2StartSkill();
                }
            });
        }

        /// <summary>
        /// Same wave setup as the PvE routine, but run synchronously, with each monster's recorded
        /// hp applied so the boss resumes with the health it had.
        /// </summary>
        private void RefreshWorldBoss()
        {
            clearEnemy();
            int da = Mathf.CeilToInt((float) dropAmount / (waveAmountTotal - waveAmount + 1));
            dropAmount -= da;
            int daM = Mathf.CeilToInt((float) dropMaterialAmount / (waveAmountTotal - waveAmount + 1));
            dropMaterialAmount -= daM;

            List<BattleInitMonster> roundMonsters = new List<BattleInitMonster>();
            BattleInitRound round = _initInfo.enemyStartInfo.pveRounds[waveAmount - 1];
            for (int i = 0; i < round.monsters.Count; i++)
            {
                roundMonsters.Add(round.monsters[i]);
            }

            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            HotConfArray array = HotConfArray.Get(round.array);
            enemyMap.UpdateMapHeight(array.totalHigh);
            context.addAmount(roundMonsters.Count);
            for (int i = 0; i < roundMonsters.Count; i++)
            {
                HotLog.Info("[Replay][RefreshEnemy] i:" + i);
                BattleInitMonster initMonster = roundMonsters[i];

                ConfMonster monster = ConfMonster.Get(initMonster.sn);
                BattleEnemy e = new BattleEnemy(initMonster.UnitId, monster.model, monster.relation, monster.hp,
                    monster.atk, monster.defence, monster.manaPool);
                int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + (i + 1));
                GameObject _e = Object.Instantiate(ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                EnemyItem unit = new EnemyItem(_e);
                unit.rectTransform.localScale = new Vector3(1, 1, 1);
                e.init(unit, pos.ToList(), 4 - array.posRow[i], initMonster.roundRemain, array.atkPool, monster);
                // Overrides the config hp set in the constructor with the recorded current hp.
                e.SetCurHp(initMonster.hp);
                e.boss = monster.boss != 0;
                e.npcScale = monster.size / 100f;
                e.npcCircleScale = array.ringSize[i] / 100f;
                es.Add(e);
                enemyMap.addEnemy(e);
                e.commonSkillId = monster.atkSkill;
                e.RealSkillId = monster.specialSkill;
                e.GetPosition = (i + 1);
                unit.Init(context);
            }

            // The drop split uses the same ceil(remaining / waves left) share as the PvE routine.
            for (int i = 0; i < da; i++)
            {
                int k = Random.Range(0, es.Count);
                es[k].boxAmount += 1;
            }

            for (int i = 0; i < daM; i++)
            {
                int k = Random.Range(0, es.Count);
                es[k].MaterialAmount += 1;
            }

            // The stage is placed only after the enemies are built, which works here because
            // nothing above reads the stage position.
            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            initNear(es, array);
            enemies = es;
            ReSortEnemyPos();
            UpdateEnemyFamily();
            UpdateEnemyRealm();
            // Unlike PvE, world boss battles also trigger the S2 start skill.
            if (battleType == (int) BattlePlayType.ENDLESS ||
                battleType == (int) BattlePlayType.GLASSENDLESS || battleType == BattleLogic.BattleType.WORLDBOSS_BATTLE)
            {
                UseS2StartSkill();
            }
        }

        /// <summary>
        /// Rebuilds the opposing player's heroes for a PvP replay. It uses the fixed layout row 201
        /// and one enemy item per recorded hero.
        /// </summary>
        private void RefreshPVP()
        {
            clearEnemy();
            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            HotConfArray array = HotConfArray.Get(201);
            enemyMap.UpdateMapHeight(array.totalHigh);
            List<HeroData> enemyHeroList = new List<HeroData>();
            List<int> enemyIds = new List<int>();
            // Each recorded hero adds one to the context count and is turned into `HeroData`. The
            // message-side hero is converted to the main `msg.DHero` type, then troop and
            // equipment fields are added. `enemyIds` stays index-aligned with `enemyHeroList`.
            for (int i = 0; i < _initInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
            {
                context.addAmount(1);
                var initMonster = _initInfo.enemyStartInfo.pvpMonsterHeros[i];
                HeroData hero = new HeroData();
                hero.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(initMonster.matchHero.hero),
                    initMonster.matchHero.troopSn, initMonster.matchHero.troopLevel,
                    initMonster.matchHero.troopGrade, initMonster.matchHero.equipmentSn,
                    initMonster.matchHero.equipmentLevel, initMonster.matchHero.equipmentRank);
                enemyIds.Add(initMonster.UnitId);
                enemyHeroList.Add(hero);
            }

            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            for (int i = 0; i < enemyHeroList.Count; i++)
            {
                HeroData enemyHero = enemyHeroList[i];
                if (enemyHero != null)
                {
                    int index = i;
                    HotSingleton<BattleTask>.Instance.Schedule(() =>
                    {
                        ConfHero confHero = enemyHero.ConfHero;
                        // Base hp, attack and defence come from the hero config scaled by rank,
                        // level, break count and break level. No recorded current hp is applied
                        // here.
                        int hp = BattleLogicUtils.getBaseHp(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int atk = BattleLogicUtils.getBaseAtk(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int def = BattleLogicUtils.getBaseDef(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        BattleEnemy e = new BattleEnemy(enemyIds[index], confHero.model, confHero.relation,
                            hp, atk, def, confHero.manaPool);
                        
                        // The slot comes from the recorded hero, not from list order. It is
                        // 1-based: it names the `pos` field directly and is lowered by 1 to index
                        // `posRow` and `atkFrist`.
                        int position = _initInfo.enemyStartInfo.pvpMonsterHeros[index].GetPosition();
                        int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + position);
                        GameObject _e = Object.Instantiate(
                            ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                        EnemyItem unit = new EnemyItem(_e);
                        unit.rectTransform.localScale = new Vector3(1, 1, 1);
                        BattleSHero sHero = new BattleSHero();
                        // The battle hero copy is stamped with the same slot, so its data agrees
                        // with the enemy's `GetPosition`.
                        sHero.Init(enemyHero);
                        sHero.Dhero.position = position;
                        e.init(unit, pos.ToList(), 4 - array.posRow[position - 1], array.atkFrist[position - 1],
                            array.atkPool, confHero, sHero);
                        e.boss = false;
                        e.npcScale = confHero.size / 100f;
                        // The ring size is read by list index, while row and first-attack are read
                        // by slot.
                        e.npcCircleScale = array.ringSize[index] / 100f;
                        es.Add(e);
                        enemyMap.addEnemy(e);
                        e.commonSkillId = confHero.atkSkill;
                        e.RealSkillId = confHero.specialSkill;
                        e.GetPosition = position;
                        unit.Init(context);
                    });
                }
            }

            // Queued after the per-hero jobs, this job finishes the setup once `es` has been
            // filled. PvP adds no S2 skill here.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                initNear(es, array);
                enemies = es;
                ReSortEnemyPos();
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].enemyItem.InitUIRoot();
                }
                UpdateEnemyFamily();
                UpdateEnemyRealm();
            });
        }


        /// <summary>
        /// Same hero-based setup as `RefreshPVP`, used for tournament and balance battles, with an
        /// S2 skill added at the end.
        /// </summary>
        private void RefreshTouramentt()
        {
            clearEnemy();
            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            HotConfArray array = HotConfArray.Get(201);
            enemyMap.UpdateMapHeight(array.totalHigh);
            List<HeroData> enemyHeroList = new List<HeroData>();
            List<int> enemyIds = new List<int>();
            for (int i = 0; i < _initInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
            {
                context.addAmount(1);
                var initMonster = _initInfo.enemyStartInfo.pvpMonsterHeros[i];
                HeroData hero = new HeroData();
                hero.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(initMonster.matchHero.hero),
                    initMonster.matchHero.troopSn, initMonster.matchHero.troopLevel,
                    initMonster.matchHero.troopGrade, initMonster.matchHero.equipmentSn,
                    initMonster.matchHero.equipmentLevel, initMonster.matchHero.equipmentRank);
                enemyIds.Add(initMonster.UnitId);
                enemyHeroList.Add(hero);
            }

            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            for (int i = 0; i < enemyHeroList.Count; i++)
            {
                HeroData enemyHero = enemyHeroList[i];
                if (enemyHero != null)
                {
                    int index = i;
                    HotSingleton<BattleTask>.Instance.Schedule(() =>
                    {
                        ConfHero confHero = enemyHero.ConfHero;
                        int hp = BattleLogicUtils.getBaseHp(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int atk = BattleLogicUtils.getBaseAtk(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int def = BattleLogicUtils.getBaseDef(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        BattleEnemy e = new BattleEnemy(enemyIds[index], confHero.model, confHero.relation,
                            hp, atk, def, confHero.manaPool);
                        int position = _initInfo.enemyStartInfo.pvpMonsterHeros[index].GetPosition();
                        int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + position);
                        GameObject _e = Object.Instantiate(
                            ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                        EnemyItem unit = new EnemyItem(_e);
                        unit.rectTransform.localScale = new Vector3(1, 1, 1);
                        BattleSHero sHero = new BattleSHero();
                        // Reads the hero again from the list by the captured index. That is the
                        // same object as `enemyHero` for this iteration.
                        sHero.Init(enemyHeroList[index]); 
                        sHero.Dhero.position = position;
                        e.init(unit, pos.ToList(), 4 - array.posRow[position - 1], array.atkFrist[position - 1],
                            array.atkPool, confHero, sHero);
                        e.boss = false;
                        e.npcScale = confHero.size / 100f;
                        e.npcCircleScale = array.ringSize[index] / 100f;
                        es.Add(e);
                        enemyMap.addEnemy(e);
                        e.commonSkillId = confHero.atkSkill;
                        e.RealSkillId = confHero.specialSkill;
                        e.GetPosition = position;
                        unit.Init(context);
                    });
                }
            }

            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                initNear(es, array);
                enemies = es;
                ReSortEnemyPos();
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].enemyItem.InitUIRoot();
                }
                UpdateEnemyFamily();
                UpdateEnemyRealm();
                // After the enemies are in place, the recorded S2 skill id is set up. Every other
                // numeric argument is 0 and the flag is true.
                InitS2Skill(_initInfo.s2SkillId, 0, 0, 0, 0 , 0,true);
            });
        }

        /// <summary>
        /// Spawns the single alliance titan boss. Its layout comes through a chain of configs: the
        /// boss sn gives an alliance boss entry, that gives level data, and the level data's end
        /// array names the `HotConfArray` row.
        /// </summary>
        private void RefreshAllianceTitan()
        {
            // Same ceil(remaining / waves left) drop share as PvE.
            int da = Mathf.CeilToInt((float) dropAmount / (waveAmountTotal - waveAmount + 1));
            dropAmount -= da;
            int daM = Mathf.CeilToInt((float) dropMaterialAmount / (waveAmountTotal - waveAmount + 1));
            dropMaterialAmount -= daM;

            BattleInitMonster initMonster = _initInfo.enemyStartInfo.alliacneBossInfo;
            // The boss entry is found by `getSn()`, while the monster stats further down use the
            // `sn` field.
            ConfAllianceBoss Allianceboss = ConfAllianceBoss.Get(initMonster.getSn());
            int roundId = Allianceboss.LevelDataId;
            ConfLevelData roundLv = ConfLevelData.Get(roundId);
            HotConfArray array = HotConfArray.Get(roundLv.endArray);

            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            enemyMap.UpdateMapHeight(array.totalHigh);
            // Exactly one enemy item is expected, matching the single boss built below.
            context.addAmount(1);
           
            ConfMonster monster = ConfMonster.Get(initMonster.sn);
            BattleEnemy e = new BattleEnemy(initMonster.UnitId, monster.model, monster.relation, monster.hp,
                monster.atk,  monster.defence, monster.manaPool);
            int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + 1);
            GameObject el = Object.Instantiate(
                ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
            EnemyItem unit = new EnemyItem(el);
            // Applies the recorded boss hp before `init`.
            e.SetCurHp(initMonster.hp);
            unit.rectTransform.localScale = new Vector3(1, 1, 1);
            // The boss always takes slot 1, so it uses field `pos1` and index 0 of `posRow` and
            // `ringSize`.
            e.init(unit, pos.ToList(), 4 - array.posRow[0], initMonster.roundRemain, array.atkPool,  monster);
            e.boss = monster.boss != 0;
            e.npcScale = monster.size / 100f;
            e.npcCircleScale = array.ringSize[0] / 100f;
            es.Add(e);
            enemyMap.addEnemy(e);
            e.commonSkillId = monster.atkSkill;
            e.RealSkillId = monster.specialSkill;
            e.GetPosition = (1);
            unit.Init(context);
            // With one enemy in `es`, `k` is always 0, so the boss receives every drop and
            // material of this wave.
            for (int i = 0; i < da; i++)
            {
                int k = Random.Range(0, es.Count);
                es[k].boxAmount += 1;
            }

            for (int i = 0; i < daM; i++)
            {
                int k = Random.Range(0, es.Count);
                es[k].MaterialAmount += 1;
            }

            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            
            initNear(es, array);
            enemies = es;
            ReSortEnemyPos();
            UpdateEnemyFamily();
            UpdateEnemyRealm();
          
        }

        /// <summary>
        /// Rebuilds an alliance war opponent team, where each hero carries its remaining hp from
        /// earlier fights. Heroes with no hp left are placed and then killed at once.
        /// </summary>
        private void RefreshAllianceBattle()
        {
            // The context is filled with the expected count in the first loop and bound to the
            // finish callback only afterwards.
            CallBackContext context = new CallBackContext();
            List<HeroData> enemyHeroList = new List<HeroData>();
            List<int> enemyIds = new List<int>();
            for (int i = 0; i < _initInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
            {
                context.addAmount(1);
                var initMonster = _initInfo.enemyStartInfo.pvpMonsterHeros[i];
                HeroData hero = new HeroData();
                // The alliance variant of hero init also takes the recorded hp, which later
                // appears as `CurHp`.
                hero.InitAllianceWarData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(initMonster.matchHero.hero),
                    initMonster.matchHero.troopSn, initMonster.matchHero.troopLevel,
                    initMonster.matchHero.troopGrade, initMonster.matchHero.hp,
                    initMonster.matchHero.equipmentSn,
                    initMonster.matchHero.equipmentLevel, initMonster.matchHero.equipmentRank);
                enemyIds.Add(initMonster.UnitId);
                enemyHeroList.Add(hero);
            }

            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            context.Init(enemyRefreshFinish, this);
            HotConfArray array = HotConfArray.Get(201);
            enemyMap.UpdateMapHeight(array.totalHigh);
            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            for (int i = 0; i < enemyHeroList.Count; i++)
            {
                HeroData enemyHero = enemyHeroList[i];
                if (enemyHero != null)
                {
                    int index = i;
                    HotSingleton<BattleTask>.Instance.Schedule(() =>
                    {
                        ConfHero confHero = enemyHero.ConfHero;
                        // `hp` is the carried-over current health, while `baseHp` is the computed
                        // full health. Both are passed to the constructor's eight-argument form.
                        int hp = enemyHero.CurHp;
                        int baseHp = BattleLogicUtils.getBaseHp(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int atk = BattleLogicUtils.getBaseAtk(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int def = BattleLogicUtils.getBaseDef(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        BattleEnemy e = new BattleEnemy(enemyIds[index],  confHero.model, confHero.relation,
                            baseHp, atk, def, confHero.manaPool, hp);

                        // Slots here follow list order (index + 1), not a recorded position, for
                        // the `pos` field, `posRow`, `atkFrist` and the stamped hero position.
                        int [] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + (index + 1));
                        GameObject _e = Object.Instantiate(
                            ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                        EnemyItem unit = new EnemyItem(_e);
                        unit.rectTransform.localScale = new Vector3(1, 1, 1);
                        BattleSHero sHero = new BattleSHero();
                        sHero.Init(enemyHeroList[index]);
                        sHero.Dhero.position = index + 1;
                        e.init(unit, pos.ToList(), 4 - array.posRow[index],
                            array.atkFrist[index],
                            array.atkPool, confHero, sHero);
                        e.boss = false;
                        e.npcScale = confHero.size / 100f;
                        e.npcCircleScale = array.ringSize[index] / 100f;
                        es.Add(e);
                        enemyMap.addEnemy(e);
                        e.commonSkillId = confHero.atkSkill;
                        e.RealSkillId = confHero.specialSkill;
                        e.GetPosition = (index + 1);
                        // A hero at 0 hp or less is flagged to the item at init and then removed
                        // through `KillQuickly`, so it still counts toward the context but does
                        // not fight.
                        unit.Init(context, hp <= 0);
                        if (hp <= 0)
                        {
                            e.KillQuickly();
                        }
                    });
                }
            }

            // Queued after the per-hero jobs, this job links neighbours, publishes the list, sorts
            // it and builds UI roots once every enemy exists.
            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                initNear(es, array);
                enemies = es;
                ReSortEnemyPos();
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].enemyItem.InitUIRoot();
                }
                UpdateEnemyFamily();
                UpdateEnemyRealm();
            });
        }

        /// <summary>
        /// Same hero-based setup as `RefreshPVP`, used for mine battles. At the end it sets up the
        /// mine battle's S2 skill instead of none.
        /// </summary>
        private void RefreshMineWar()
        {
            clearEnemy();
            enemyMap.clearMap();
            UnityUtil.ClearChildren(enemyStage);
            List<BattleEnemy> es = new List<BattleEnemy>();
            CallBackContext context = new CallBackContext();
            context.Init(enemyRefreshFinish, this);
            HotConfArray array = HotConfArray.Get(201);
            enemyMap.UpdateMapHeight(array.totalHigh);
            List<HeroData> enemyHeroList = new List<HeroData>();
            List<int> enemyIds = new List<int>();
            for (int i = 0; i < _initInfo.enemyStartInfo.pvpMonsterHeros.Count; i++)
            {
                context.addAmount(1);
                var initMonster = _initInfo.enemyStartInfo.pvpMonsterHeros[i];
                HeroData hero = new HeroData();
                hero.InitData(HotMsg.MsgUtil.ConvertToMain<msg.DHero>(initMonster.matchHero.hero),
                    initMonster.matchHero.troopSn, initMonster.matchHero.troopLevel,
                    initMonster.matchHero.troopGrade, initMonster.matchHero.equipmentSn,
                    initMonster.matchHero.equipmentLevel, initMonster.matchHero.equipmentRank);
                enemyIds.Add(initMonster.UnitId);
                enemyHeroList.Add(hero);
            }

            var matchBg = battleScene.matchBg.rectTransform;
            var posY = matchBg.anchoredPosition.y + matchBg.sizeDelta.y / 2 + array.posAdjust;
            enemyStage.anchoredPosition3D = new Vector3(enemyStage.anchoredPosition.x, posY, 0);
            var p = enemyStage.transform.position;
            enemySkillPoint = new Vector3(p.x, p.y - 0.3f, 10);
            for (int i = 0; i < enemyHeroList.Count; i++)
            {
                HeroData enemyHero = enemyHeroList[i];
                if (enemyHero != null)
                {
                    int index = i;
                    HotSingleton<BattleTask>.Instance.Schedule(() =>
                    {
                        ConfHero confHero = enemyHero.ConfHero;
                        int hp = BattleLogicUtils.getBaseHp(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int atk = BattleLogicUtils.getBaseAtk(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        int def = BattleLogicUtils.getBaseDef(confHero, enemyHero.Dhero.rank, enemyHero.HeroLevel,
                            enemyHero.Dhero.breakCount, enemyHero.Dhero.breakHeroLevel);
                        BattleEnemy e = new BattleEnemy(enemyIds[index], confHero.model, confHero.relation, 
                            hp, atk, def, confHero.manaPool);
                        // As in PvP, the slot comes from the recorded hero and is 1-based for the
                        // `pos` name and 0-based after subtracting 1 for the layout arrays.
                        int position = _initInfo.enemyStartInfo.pvpMonsterHeros[index].GetPosition();
                        int[] pos = HotConfigUtil.GetFieldValue<int[]>(array, "pos" + position);
                        GameObject _e = Object.Instantiate(
                            ReplaceAssetManager.LoadPrefab(ResourcePath.GetUIPrefabPath("Battle/EnemyItem")));
                        EnemyItem unit = new EnemyItem(_e);
                        unit.rectTransform.localScale = Vector3.one;
                        BattleSHero sHero = new BattleSHero();
                        sHero.Init(enemyHeroList[index]);
                        sHero.Dhero.position = position;
                        e.init(unit, pos.ToList(), 4 - array.posRow[position - 1], array.atkFrist[position - 1],
                            array.atkPool, confHero, sHero);
                        e.boss = false;
                        e.npcScale = confHero.size / 100f;
                        // The ring size is looked up by list index, unlike the slot-based row and
                        // first-attack values.
                        e.npcCircleScale = array.ringSize[index] / 100f;
                        es.Add(e);
                        enemyMap.addEnemy(e);
                        e.commonSkillId = confHero.atkSkill;
                        e.RealSkillId = confHero.specialSkill;
                        e.GetPosition = (position);
                        unit.Init(context);
                    });
                }
            }

            HotSingleton<BattleTask>.Instance.Schedule(() =>
            {
                initNear(es, array);
                enemies = es;
                ReSortEnemyPos();
                for (int i = 0; i < enemies.Count; i++)
                {
                    enemies[i].enemyItem.InitUIRoot();
                }
                UpdateEnemyFamily();
                UpdateEnemyRealm();
                // Uses `MineBattleSkillId` from the init info as the S2 skill, with the same zero
                // arguments and true flag as the tournament routine.
                InitS2Skill(_initInfo.MineBattleSkillId, 0 ,0 ,0 ,0 ,0 ,true);
            });
        }
    }
}
