/*
 * Resolves an equipment talent of type TALENTS_Companion_72, in which mine may cast its equipment
 * talent skill. When mine carries this talent and logging is on, Execute writes detail logs with
 * code 22 and code 23 around the whole attempt, even when the elementPCount or isProtect gate
 * blocks it. Past the gate, a roll on the first talentRate entry decides whether a level-1
 * BattleSkill is built from the equipment talent skill id, aimed by mine's side, and applied with
 * no specific target. Only then is an Impact72EpmAnimParam returned. It shows the equipment talent
 * effect on mine and then plays the skill's own animation.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    //铁壁铜墙装备
    public class Impact72Epm : ImpactFuncInterface
    {
        private static Impact72Epm instance;
        public object Execute(int elementPCount, bool isProtect, AbstractBattleUnit t, ConfImpact confImpact, int level, AbstractBattleUnit mine, BattleLogicModel model)
        {
            Impact72EpmAnimParam anim = null;
            ConfImpact equipmentImpact = mine.getEquipmentSkillTalentImpact();
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Companion_72 && model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(22, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, mine.getEquipmentSkillTalentId()
                }));
            }
            // The gate is negated so that the closing code-23 log below still runs when the effect
            // is blocked.
            if (!(elementPCount > -1 || isProtect))
            {
                bool num = false;
                if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Companion_72)
                {
                    int skillId = mine.getEquipmentSkillTalentId();

                    // An empty talentRate leaves num false, so the skill is skipped and anim stays
                    // null.
                    if (equipmentImpact.talentRate.Length != 0)
                    {
                        // Equipment talents always use the first rate entry, without a level
                        // index.
                        num = BattleLogicUtils.isSuccess(model, equipmentImpact.talentRate[0]
                            , model.rand, BattleRandomType.EQUIPMENT_HIT, mine.getConfId(), mine.getPosition(), mine.isMonster(), skillId);
                    }

                    if (num == true)
                    {
                        // The equipment skill is always built at level 1.
                        BattleSkill battleSkill1 = new BattleSkill(model, ConfSkill.Get(skillId), mine, 1, false);
                        if (mine.isMonster())
                        {
                            battleSkill1.SetTarget(mine, model.getAllHeros(), model.getEnemies(), mine.isMonster());
                        }
                        else
                        {
                            battleSkill1.SetTarget(mine, model.getEnemies(), model.getAllHeros(), mine.isMonster());
                        }
                        battleSkill1.DoEffect(null);

                        // The snapshot is taken after DoEffect, so the view shows mine in its
                        // post-skill state.
                        anim = new Impact72EpmAnimParam
                        {
                            BattleSkillDoEffectAnimParam = battleSkill1.doEffectParam,
                            Mine = BattleUnitSnapshot.Allocate(mine)
                        };
                    }
                }
            }
            if (equipmentImpact != null && equipmentImpact.type == (int)ImpactType.TALENTS_Companion_72 && model.pushLog)
            {
                model.detailLogs.Add(new BattleServerDetailLog(23, new int[]
                {
                    mine.getConfId(), mine.getPosition(), mine.isMonster() ? 1 : 2, mine.getEquipmentSkillTalentId()
                }));
            }
            return anim;
        }

        public static Impact72Epm getInstance()
        {
            if (instance == null)
            {
                instance = new Impact72Epm();
            }
            return instance;
        }
    }

    public class Impact72EpmAnimParam : BaseBattleImpactAnimParam
    {
        public BattleUnitSnapshot Mine;
        /// <summary>
        /// This field may be null. The coroutine then shows only the equipment talent effect.
        /// </summary>
        public BattleSkillDoEffectAnimParam BattleSkillDoEffectAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (battleHuman == null)
            {
                yield break;
            }
            battleHuman.SyncWithLogic(Mine);
            // The equipment talent effect is shown before the skill animation starts.
            MatchEffectManager.showSKillEffectNew2(battleHuman, battleHuman.GetEquipmentSkillTalentEffect());
            if (this.BattleSkillDoEffectAnimParam != null)
            {
                yield return this.BattleSkillDoEffectAnimParam.ExecuteAnim();
            }
        }
    }
}
