/*
 * Places resonance gems on the board and later fires them as skills. Execute picks one eligible
 * cell at random and turns it into a gem of the caster's type. The gem records the caster as
 * father and keeps the placing impact. tryCastResonanceGemSkill walks every cell holding one gem
 * type and, where the father still exists, casts the skill in that impact's data1 at a random
 * living unit of the other side. It collects one animation record per cast.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact372_GenerateResonanceGem : ImpactFuncInterface
    {
        private static Impact372_GenerateResonanceGem instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model, ConfImpact confImpact)
        {
            DragonSlayerGemType type = GetFilterType(mine);

            List<BattleGridItem> list = null;
            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem battleGridItem = model.getGridsModel().cellArr[i];
                // A cell qualifies only if it matches the caster's relation, is level 1 and does
                // not already hold this side's resonance type. Dream cells and dragon, special and
                // pumpkin gems are excluded.
                if (battleGridItem.type == mine.getRelation() && battleGridItem.getResonanceData().getGemType() != type
                    && battleGridItem.level == 1 && !battleGridItem.IsDreamCell()
                    && !battleGridItem.isDragonGem() && !battleGridItem.isSpecialGem() && !battleGridItem.isPumpkin())
                {
                    if (list == null)
                    {
                        list = new List<BattleGridItem>();
                    }
                    list.Add(battleGridItem);
                }
            }

            // list stays null until a cell qualifies, so no eligible cell means no gem and a null
            // result.
            if (list != null)
            {
                // Example: with four eligible cells, the random index selects one of
                // list[0]..list[3].
                int index = model.rand.nextInt(model, list.Count, BattleRandomType.RANDOM_CHOOSE_ONE_CELL, "resonanceGem", confImpact.sn, confImpact.type);
                BattleGridItem battleGridItem = list[index];
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("choose cell x:{0}, y :{1}", battleGridItem.orderX, battleGridItem.orderY);
                }

                MatchItemData gemItemData = new MatchItemData();
                gemItemData.setGemType(type);
                gemItemData.setFather(mine);
                gemItemData.setConfImpact(confImpact);

                // The cell now carries the side's gem type, so the type filter rejects it on later
                // calls for that side.
                battleGridItem.changeToResonanceData(gemItemData);

                return new Impact372AnimParam()
                {
                    mConfImpact = confImpact,
                    PosX = battleGridItem.orderX,
                    PosY = battleGridItem.orderY,
                    unitId = battleGridItem.unitId,
                    Father = BattleUnitSnapshot.Allocate(mine),
                    Type = (byte)type
                };
            }
            return null;
        }

        /// <summary>
        /// Heroes place Friend gems and monsters place Enemy gems.
        /// </summary>
        private DragonSlayerGemType GetFilterType(AbstractBattleUnit mine)
        {
            if (!mine.isMonster())
            {
                return DragonSlayerGemType.Friend;
            }
            else
            {
                return DragonSlayerGemType.Enemy;
            }
        }

        /// <summary>
        /// Always returns a record. When no gem fires, its list is empty.
        /// </summary>
        public object tryCastResonanceGemSkill(DragonSlayerGemType type, BattleLogicModel model)
        {
            Impact372TryCastGemSkillAnimParam animParam = new Impact372TryCastGemSkillAnimParam();
            animParam.CastGemSkillAnimParamList = new List<Impact372TryCastGemSkillAnimParam.CastGemSkillAnimParam>();

            for (int i = 0; i < model.getGridsModel().cellArr.Count; i++)
            {
                BattleGridItem matchItem = model.getGridsModel().cellArr[i];
                if (matchItem.getResonanceData().getGemType() == type)
                {
                    Impact372TryCastGemSkillAnimParam.CastGemSkillAnimParam castParam = castResonanceGemSkill(matchItem, model) as Impact372TryCastGemSkillAnimParam.CastGemSkillAnimParam;
                    if (castParam != null)
                    {
                        animParam.CastGemSkillAnimParamList.Add(castParam);
                    }
                }
            }

            return animParam;
        }

        private object castResonanceGemSkill(BattleGridItem matchItem, BattleLogicModel model)
        {
            // A gem whose father is null is skipped.
            AbstractBattleUnit startBattleUnit = matchItem.getResonanceData().getFather();
            if (startBattleUnit == null)
            {
                return null;
            }
            int skillId = matchItem.getResonanceData().getConfImpact().data1;
            // isMonster is passed as isEnemy, so a monster's gem aims at living heroes and a
            // hero's gem at living enemies.
            AbstractBattleUnit targetUnit = randomTarget(model, startBattleUnit.isMonster(), matchItem, skillId);
            if (targetUnit != null)
            {
                if (Loggers.battleLogger.isDebugEnabled())
                {
                    Loggers.battleLogger.debug("cast resonance gem skill {0}, from {1}, target {2}", skillId, startBattleUnit, targetUnit);
                }

                // The gem cell, not the father, is set as the skill's source through setMine, and
                // the skill level is fixed at 1.
                ConfSkill confSkill = ConfSkill.Get(skillId);
                BattleItemSkill itemBattleSkill = new BattleItemSkill(model, confSkill, 1);
                itemBattleSkill.setMine(matchItem);
                itemBattleSkill.setTarget(targetUnit, model.getEnemies(), model.getAllHeros());
                itemBattleSkill.doEffect(null, false);

                return new Impact372TryCastGemSkillAnimParam.CastGemSkillAnimParam()
                {
                    PosX = matchItem.orderX,
                    PosY = matchItem.orderY,
                    unitId = matchItem.unitId,
                    ConfSkill = confSkill,
                    Target = BattleUnitSnapshot.Allocate(targetUnit),
                    SkillDoEffectAnimParam = itemBattleSkill.doEffectParam
                };
            }
            return null;
        }

        private AbstractBattleUnit randomTarget(BattleLogicModel model, bool isEnemy, BattleGridItem item, int skillId)
        {
            if (model != null)
            {
                //要放出技能,规则:敌方随机选择一个英雄,英雄侧随机选择一个怪物
                List<AbstractBattleUnit> list = isEnemy ? model.getAliveHerosHuman() : model.getAliveEnemiesHuman();
                // An empty list returns null, so that gem does not cast.
                if (list.Count != 0)
                {
                    return list[model.rand.nextInt(model, list.Count, BattleRandomType.RANDOM_GEM_SKILL_TARGET, item.orderX, item.orderY, isEnemy, skillId)];
                }
            }
            return null;
        }
        
        public static Impact372_GenerateResonanceGem getInstance()
        {
            if (instance == null)
            {
                instance = new Impact372_GenerateResonanceGem();
            }
            return instance;
        }
    }
}
