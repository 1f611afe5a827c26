/*
 * Turns grid cells into dragon-crystal gems for a caster's faction and later makes those gems cast
 * skills. GenerateGEM needs a type 200 or 201 resist buff on the caster and a successful rate roll
 * before it calls LogicFun, which rewrites one random eligible cell of the caster's side.
 * tryCastGemSkill walks every cell holding gems of one faction and has each fire a skill from its
 * owning unit at a random living opponent. It then runs power-gem damage, the enhance skill and
 * the additional skill for the units that were hit. One lazily created instance also holds the
 * cached gem skill id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    //生成龙晶
    public class Impact200CreateDragonSlayerGem : ImpactFuncInterface
    {
        /// <summary>
        /// Filled on the first tryInitGemSkillId call from the comma-separated
        /// DRAGONSLAYER_GEM_SKILL constant and reused after that. chooseSkill reads index 3 for
        /// most impact types, so the list needs at least four entries.
        /// </summary>
        private int[] listGemSkills;

        /// <summary>
        /// A mana pool of 650, 800, 1000 or 1200 selects the very fast, fast, average or slow rate
        /// table, and any other pool falls back to the average table. The table is indexed by
        /// heroCount - 1, so heroCount must be between 1 and the table length. For example, mana
        /// 800 with 3 units reads DRAGONSLAYER_GEM_SKILL_FAST_RATE[2].
        /// </summary>
        private int GetGemRate(int MaxMana,int heroCount)
        {
            switch (MaxMana)
            {
                case 650:
                    return GameConstants.DRAGONSLAYER_GEM_SKILL_VFAST_RATE[heroCount-1];
                case 800:
                    return GameConstants.DRAGONSLAYER_GEM_SKILL_FAST_RATE[heroCount - 1];
                case 1000:
                    return GameConstants.DRAGONSLAYER_GEM_SKILL_AVG_RATE[heroCount - 1];
                case 1200:
                    return GameConstants.DRAGONSLAYER_GEM_SKILL_SLOW_RATE[heroCount-1];
                default:
                    return GameConstants.DRAGONSLAYER_GEM_SKILL_AVG_RATE[heroCount-1];
            }
        }

        /// <summary>
        /// Returns an Impact200AnimParam for the converted cell, or null when no cell qualifies. t,
        /// level, elementPCount, isProtect and args are not read here.
        /// </summary>
        public object LogicFun(int elementPCount, bool isProtect,AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine,
            BattleLogicModel model, params object[] args)
        {
            //造出自己的龙晶   
            var type = GetFilterType(mine);
            // The list stays null until the first match, so the null check further down is what
            // detects the no-candidate case.
            List<BattleGridItem> avaliableStones = null;
            for (var i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                var cell = model.getGridsModel().cellArr[i];
                // getMiData() is called here without a null check, so every cell in cellArr is
                // expected to carry match-item data at this point.
                if (cell.type == mine.getRelation() && //队伍相同
                    cell.getMiData().getGemType() != type && //不能是龙晶
                    cell.level == 1 &&//实心机关
                    !cell.IsDreamCell() && //不是狮心兽
                    !cell.isResonanceGem() &&//能产生龙晶
                    !cell.isSpecialGem()//不能是神话宝石
                )
                {
                    if (avaliableStones == null)
                    {
                        avaliableStones = new List<BattleGridItem>();
                    }
                    avaliableStones.Add(cell);
                }
            }
            if (avaliableStones != null)
            {
                // The roll goes through the battle's random source with the impact sn and type as
                // context, giving an index into the candidates; with 5 candidates it is 0 to 4.
                var randomResult = model.rand.nextInt(model, avaliableStones.Count,
                    BattleRandomType.RANDOM_CHOOSE_ONE_CELL, "dragonGem", confImpact.sn, confImpact.type);
                var chooseStone = avaliableStones[randomResult];
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("choose cell x:{0}, y :{1}",
                        chooseStone.orderX, chooseStone.orderY);
                }

                AnimParam4Buffs OldDragonHumanClearAnimParam = null;
                //替换干掉上一个龙晶人的impact327
                if (chooseStone.getMiData() != null)
                {
                    var oldDragonHuman = chooseStone.getMiData().getEhanceDragonHuman();
                    if (oldDragonHuman != null)
                    {
                        // The unit enhanced by the gem being overwritten loses its Impact328 buff.
                        // With data2 0 the buff is cleared at once. With data2 1, each replacement
                        // zeroes one counter, attackedNum first and then attackNum, and the buff
                        // is cleared only when both are zero. For example, attackedNum 2 and
                        // attackNum 1: the first replacement zeroes attackedNum and keeps the
                        // buff, and the next one zeroes attackNum and clears it.
                        var buff = oldDragonHuman.getBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff, 0);
                        if (buff != null)
                        {
                            if (buff.conf.data2 == 0)
                            {
                                oldDragonHuman.clearBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff);
                                OldDragonHumanClearAnimParam = new AnimParam4Buffs();
                                // The buff animation parameter is allocated after the clear, so it
                                // is built from the unit in its post-removal state.
                                OldDragonHumanClearAnimParam.Allocate(oldDragonHuman);
                            }
                            else if (buff.conf.data2 == 1)
                            {
                                //首先判断被攻击的次数是否为0
                                if (buff.attackedNum != 0)
                                {
                                    buff.attackedNum = 0;
                                }
                                else if(buff.attackNum!=0)
                                {
                                    buff.attackNum = 0;
                                }

                                //如果为0就去clear，不为0就等其他的触发
                                if (buff.attackedNum == 0 && buff.attackNum == 0)
                                {
                                    oldDragonHuman.clearBuffWithType((int)ImpactType.Impact328_EnhanceDragonSlayerBuff);
                                    OldDragonHumanClearAnimParam = new AnimParam4Buffs();
                                    OldDragonHumanClearAnimParam.Allocate(oldDragonHuman);
                                }
                            }
                        }
                    }
                }
                //替换宝石类型
                var miData = new MatchItemData();
                // A new MatchItemData replaces the old one. castGemSkill later reads its father as
                // the skill owner, and chooseSkill switches on this impact's type.
                miData.setGemType(type);
                miData.setFather(mine);
                miData.setConfImpact(confImpact);
                chooseStone.setMiData(miData);

                // The animation parameter records the cell's grid position and unit id, a snapshot
                // of the creator, and the gem type narrowed to a byte.
                Impact200AnimParam param = new Impact200AnimParam();
                param.mConfImpact = confImpact;
                param.PosX = chooseStone.orderX;
                param.PosY = chooseStone.orderY;
                param.unitId = chooseStone.unitId;
                param.Father = BattleUnitSnapshot.Allocate(mine);
                param.Type = (byte)type;
                if (OldDragonHumanClearAnimParam != null)
                {
                    param.ClearBuffAnimParam = OldDragonHumanClearAnimParam;
                }

                return param;
            }

            return null;
        }

        private DragonSlayerGemType GetFilterType(AbstractBattleUnit mine)
        {
            // Monster creators make Enemy gems and all other units make Friend gems; LogicFun also
            // uses this type to skip cells that already hold such a gem.
            return mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
        }

        /// <summary>
        /// The passed confImpact is replaced by the configuration of the first type 200 or 201
        /// resist buff found on the caster. Without such a buff nothing happens and null is
        /// returned.
        /// </summary>
        public object GenerateGEM(int elementReflectBuff,int elementPCount, bool isProtect, AbstractBattleUnit caster, AbstractBattleUnit target, ConfImpact confImpact, int level, ConfSkill confSkill,
            BattleLogicModel model)
        {
            //存在打断效果
            BattleBuff resistBuff = null;
            List<BattleBuff> battleBuffs = caster.getResistBuffs();
            for (int index = 0; index < battleBuffs.Count; index++)
            {
                var battleBuff = battleBuffs[index];
                if (battleBuff.getConf().type == (int)ImpactType.CreateDragonSlayerGem_200 || battleBuff.getConf().type == (int)ImpactType.CreateDragonSlayerGem_201)
                {
                    resistBuff = battleBuff;
                    break;
                }
            }
            if (resistBuff == null)
            {
                return null;
            }
            else
            {
                confImpact = resistBuff.getConf();
            }
            //生成rate为本体的直接幸运 + buff的直接幸运
            var rate = 0;
            // For type 200 the base rate comes from the caster's mana pool and team size, but only
            // when confSkill is the caster's own real skill; any other skill returns null. Type
            // 201 uses the fixed value DRAGONSLAYER_GEM_MONSTER[0].
            if (confImpact.type == (int)ImpactType.CreateDragonSlayerGem_200)
            {
                if (confSkill.sn == caster.getRealSkillId())
                {
                    rate = GetGenerateGemRate(caster, model);
                }
                else {
                    //是被命中的宿主龙宝的技能
                    //不用观看
                    return null;
                }
            }
            else
            {
                rate = GameConstants.DRAGONSLAYER_GEM_MONSTER[0];
            }
            if (Loggers.battleLogger.isDebugEnabled())
            {
                Loggers.battleLogger.debug("#Battle# without 224 rate : {0}",rate);
            }
            // An Inc_Gem_Rate_224 buff adds its data1 flatly; for example, a base of 30 plus data1
            // 10 gives 40.
            var skill_224 = caster.getBuffWithType((int)ImpactType.Inc_Gem_Rate_224, 0);
            if (skill_224 != null)
            {
                rate = rate + skill_224.getConf().data1;
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("#Battle# with 224 rate : {0}", rate);
                }
            }
            // The final rate goes to BattleLogicUtils.isSuccess with the battle random source. A
            // failed roll returns null before resistance is checked.
            if (!BattleLogicUtils.isSuccess(model, rate,model.rand, BattleRandomType.IS_SUCCESS_GEN_GEM, caster.getConfId(), caster.isMonster(), caster.getPosition(),
                rate))
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("generate gem failed  ,rate = {0}", rate);
                }
                return null;
            }
            else
            {
                if (!IsResisted(elementPCount, isProtect,elementReflectBuff))
                {
                    // LogicFun returns null when no cell is eligible. In that case the effect
                    // parameter built below is dropped and the method returns null.
                    var animParam = LogicFun(elementPCount, isProtect, target, confImpact, level, caster, model) as Impact200AnimParam;

                    var showEffectAnimParam = new AnimParam4ShowSkillEffect();
                    showEffectAnimParam.start = BattleUnitSnapshot.Allocate(caster);
                    // The effect starts and ends on the caster and uses the first hitEffect entry,
                    // so the buff's configuration needs at least one hit effect.
                    showEffectAnimParam.effectId = confImpact.hitEffect[0];
                    showEffectAnimParam.delayTime = confImpact.delayEffect2;
                    showEffectAnimParam.target = BattleUnitSnapshot.Allocate(caster);

                    if (animParam != null)
                    {
                        var param = new Impact200GenerateGemAnimParam();
                        param.AnimParam = animParam;
                        param.skillEffect = showEffectAnimParam;
                        return param;
                    }
                }
                else
                {
                    if (Loggers.battleLogger.isDebugEnabled())
                    {
                        Loggers.battleLogger.debug("Resisted");
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A monster is rated by its hero config's mana pool when it has one, otherwise by its
        /// monster config's, with the count of model.getEnemies(). A hero uses its config's mana
        /// pool with the count of all heroes. A hero without a config, or a unit of neither class,
        /// gets a base rate of 0, which only a 224 buff can raise.
        /// </summary>
        private int GetGenerateGemRate(AbstractBattleUnit caster, BattleLogicModel model)
        {
            if (caster is BattleMonster)
            {
                var monster = caster as BattleMonster;
                var enemyCount = model.getEnemies().Count;
                if (monster.getConfHero() != null)
                {
                    return GetGemRate(monster.getConfHero().manaPool, enemyCount);
                }
                else
                {
                    return GetGemRate(monster.getConfMonster().manaPool, enemyCount);                    
                }
            }
            else if (caster is BattleHero)
            {
                var hero = caster as BattleHero;
                var heroCount = model.getAllHeros().Count;
                if (hero.getConf() != null)
                {
                    return GetGemRate(hero.getConf().manaPool,heroCount);
                }
            }
            return 0;
            
        }

        /// <summary>
        /// Every cell whose gem type equals type calls castGemSkill. All matching cells go to
        /// castSkillUnitPos for the power-gem damage. Only cells whose skill found a target go to
        /// refreshGemPos, with those targets added to usersOfGemSkill in the same order.
        /// </summary>
        public object tryCastGemSkill(DragonSlayerGemType type, BattleLogicModel model)
        {
            var all = new Impact200TryCastGemSkillAnimParam();
            all.CastGemSkillAnimParamList = new List<Impact200TryCastGemSkillAnimParam.CastGemSkillAnimParam>();
            List<BattleGridItem> castSkillUnitPos = new List<BattleGridItem>();
            List<BattleGridItem> refreshGemPos = new List<BattleGridItem>();
            List<AbstractBattleUnit> usersOfGemSkill = new List<AbstractBattleUnit>();
            for (var i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                var cell = model.getGridsModel().cellArr[i];
                if (cell.getMiData().getGemType() == type)
                {
                    AbstractBattleUnit target;
                    var param = castGemSkill(cell, model, out target);
                    castSkillUnitPos.Add(cell);
                    if (target != null)
                    {
                        refreshGemPos.Add(cell);
                        usersOfGemSkill.Add(target);
                    }
                    var singleParam = param as Impact200TryCastGemSkillAnimParam.CastGemSkillAnimParam;
                    if (singleParam != null)
                    {
                        all.CastGemSkillAnimParamList.Add(singleParam);
                    }
                }


            }
            // Power-gem damage receives every matching cell, including cells whose skill found no
            // target.
            var addPowerRes = Impact256_AddPowerGem_Damage.getInstance().Execute(model, castSkillUnitPos, type);

            //enhanceskill必须在additionalskill之前被激活

            //原腔增益技能
            var enhanceResult = Impact327_EnhanceDragonSlayer.getInstance().TriggerEnhanceSkill(model, usersOfGemSkill, refreshGemPos);

            var addiResult = TriggerAdditionalSkill(type, model, usersOfGemSkill);
            // The three results are collected into one same-time show so they play together.
            all.sameTimeShow.Add(addPowerRes);
            all.sameTimeShow.Add(enhanceResult);
            all.sameTimeShow.Add(addiResult);
            return all;
        }

        /// <summary>
        /// 触发逆转龙界
        /// </summary>
        /// <param name="type"></param>
        /// <param name="model"></param>
        /// <param name="targets"></param>
        /// <returns></returns>
        public object TriggerAdditionalSkill(DragonSlayerGemType type, BattleLogicModel model,
            List<AbstractBattleUnit> targets)
        {
            // With no units hit by gem skills there is nothing to follow up.
            if (targets == null || targets.Count == 0) return null;
            List<AbstractBattleUnit> casters = null;
            // Only Friend and Enemy choose a side; any other type, including None, leaves casters
            // null and returns null.
            if (type == DragonSlayerGemType.Friend)
            {
                casters = model.getAliveHerosHuman();
            }
            else if (type == DragonSlayerGemType.Enemy)
            {
                casters = model.getAliveEnemiesHuman();
            }

            if (casters == null || casters.Count == 0) return null;
            //打开的技能同时演出
            var sameTimeParam = new AnimParam4SameTimeShow();
            // Only the first living unit on that side with an Impact335 buff casts. It creates the
            // skill in the buff's data1 once per hit unit at the buff's level, then the loop
            // stops.
            for (int index = 0; index < casters.Count; index++)
            {
                var caster = casters[index];
                //赛珊瑚 逆转沉寂的阴影
                var buff = caster.getBuffWithType((int)ImpactType.Impact335_DragonSlayerSkillBuff, 0);
                if (buff != null)
                {
                    for (int j = 0; j < targets.Count; j++)
                    {
                        var target = targets[j];
                        var additionSkill = new BattleSkill(model,
                            ConfSkill.Get(buff.conf.data1), caster, buff.level, false, 0, 0);
                        // The hero and enemy lists are passed in swapped order for monster
                        // casters, with the flag set to true, so each caster's opposing side is
                        // supplied in the same argument slot.
                        if (caster.isMonster())
                        {
                            additionSkill.SetTarget(caster, model.getAllHeros(),model.getEnemies(), true);
                        }
                        else
                        {
                            additionSkill.SetTarget(caster, model.getEnemies(),model.getAllHeros(),false);
                        }
                        additionSkill.DoEffect(target);
                        sameTimeParam.Add(additionSkill.doEffectParam);                        
                    }
                    break;
                }
            }
            return sameTimeParam;
        }

        /// <summary>
        /// 切换点
        /// </summary>
        /// <param name="model"></param>
        public void tryCastGemSkill(BattleLogicModel model)
        {
            // With None, only cells whose gem type is None are cast, and the additional skill step
            // returns null.
            tryCastGemSkill(DragonSlayerGemType.None, model);
        }

        /// <summary>
        /// 能造成几个技能就造成几个
        /// </summary>
        /// <param name="matchItem"></param>
        /// <param name="model"></param>
        private object castGemSkill(BattleGridItem matchItem, BattleLogicModel model, out AbstractBattleUnit target)
        {
            // A cell without an owning unit casts nothing and leaves target null, so
            // tryCastGemSkill does not count it as a hit.
            var father = matchItem.getMiData().getFather();
            target = null;
            if (father == null)
            {
                return null;
            }

            // The correction comes from the owner's friends and may be null. The skill id depends
            // on the owner's star and the gem's impact type, and the target is a random living
            // opponent.
            DamageCorrection correction = GetDamageCorrection(model, father);
            var skillIds = tryInitGemSkillId();
            var skillId = chooseSkill(father, skillIds, matchItem.getMiData().getConfImpact().type);
            // father.isMonster() is passed as isEnemy, so gems owned by monsters target living
            // heroes and all others target living enemies.
            var realTarget = randomTarget(model, father.isMonster(), matchItem, skillId);

            if (realTarget != null)
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("cast gem skill {0}, from {1}, target {2}", skillId, father, realTarget);
                }
                var skillConf = ConfSkill.Get(skillId);
                // The skill runs as a level 1 BattleItemSkill owned by the grid cell, not by the
                // father. The correction is applied when the effect is done.
                var skill = new BattleItemSkill(model, skillConf, 1);
                skill.setMine(matchItem);
                skill.setTarget(realTarget, model.getEnemies(), model.getAllHeros());
                skill.doEffect(correction);

                target = realTarget;
                return new Impact200TryCastGemSkillAnimParam.CastGemSkillAnimParam
                {
                    PosX = matchItem.orderX,
                    PosY = matchItem.orderY,
                    unitId = matchItem.unitId,
                    ConfSkill = skillConf,
                    Target = BattleUnitSnapshot.Allocate(realTarget),
                    SkillDoEffectAnimParam = skill.doEffectParam,
                };
            }

            return null;
        }

        /// <summary>
        /// Living friends of father are scanned in order. The last Impact260 buff on the first
        /// friend that has any supplies the level-scaled rate and num. Null means no correction.
        /// </summary>
        private DamageCorrection GetDamageCorrection(BattleLogicModel model, AbstractBattleUnit father)
        {
            var aliveFriend = model.GetAliveFriend(father);
            for (int i = 0; i < aliveFriend.Count; i++)
            {
                var allBuffWithType = aliveFriend[i].GetAllBuffWithType(ImpactType.Impact260_GemDamageCorrection);
                if (allBuffWithType != null && allBuffWithType.Count > 0)
                {
                    var lastBuff = allBuffWithType[allBuffWithType.Count - 1];
                    return new DamageCorrection()
                    {
                        rate = lastBuff.GetRateByLevel(),
                        num = lastBuff.GetNumByLevel()
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// For impact types 200, 228, 308 and 317 the index is the hero config's star minus 3,
        /// floored at 0, using the god father's config for minions. Star 5 picks index 2, star 3 or
        /// lower picks 0, and a missing config also gives 0. Any other type uses index 3.
        /// </summary>
        private int chooseSkill(AbstractBattleUnit father, int[] _gemSkillIds, int impactType)
        {
            var index = 0;
            switch (impactType)
            {
                case (int)ImpactType.CreateDragonSlayerGem_200:
                case (int)ImpactType.Generate_N_Gem_228:
                case (int)ImpactType.Impact308_GreateDragonGemsByRuneRelation:
                case (int)ImpactType.Impact317_DotWithAdditionalEffect:
                    {
                        ConfHero conf;

                        if (father.minion)
                        {
                            conf = ConfHero.Get(father.getGodFather().getConfId());
                        }
                        else
                        {
                            conf = ConfHero.Get(father.getConfId());
                        }

                        if (conf != null)
                        {
                            index = Math.Max(conf.star - 3, 0);
                        }
                        else
                        {
                            index = 0;
                        }
                        break;
                    }
                default://foe
                    {
                        index = 3;
                        break;
                    }
            }

            return _gemSkillIds[index];
        }

        /// <summary>
        /// The constant is parsed only once, and later calls return the same array. int.Parse
        /// throws if any comma-separated entry is not an integer.
        /// </summary>
        private int[] tryInitGemSkillId()
        {
            if (listGemSkills == null)
            {
                var confInfo = ConfConstants.Get("DRAGONSLAYER_GEM_SKILL");
                var ls = confInfo.value.Split(',').ToList().ConvertAll(int.Parse);
                listGemSkills = ls.ToArray();
            }
            return listGemSkills;
        }

        /// <summary>
        /// Returns null when model is null or the opposing side has no living units. Otherwise the
        /// roll is seeded with the cell position, side and skill id.
        /// </summary>
        private AbstractBattleUnit randomTarget(BattleLogicModel model, bool isEnemy, BattleGridItem item, int skillId)
        {
            if (model != null)
            {
                //随机找一个人放技能
                List<AbstractBattleUnit> candidates = isEnemy ? model.getAliveHerosHuman() : model.getAliveEnemiesHuman();
                if (candidates.Count != 0)
                {
                    var randomResult = model.rand.nextInt(model, candidates.Count, BattleRandomType.RANDOM_GEM_SKILL_TARGET, item.orderX, item.orderY, isEnemy, skillId);
                    return candidates[randomResult];
                }
            }
            return null;
        }

        private static Impact200CreateDragonSlayerGem instance;

        /// <summary>
        /// The instance is created lazily on the first call, without locking, and shared after
        /// that.
        /// </summary>
        public static Impact200CreateDragonSlayerGem getInstance()
        {
            if (instance == null)
            {
                instance = new Impact200CreateDragonSlayerGem();
            }
            return instance;
        }
    }
}
