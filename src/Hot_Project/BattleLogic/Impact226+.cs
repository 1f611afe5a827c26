/*
 * Two impacts built on other impact handlers. Impact226_Trigger_Gem_Damage asks
 * Impact200CreateDragonSlayerGem to try the gem skill for the caster's side and wraps the result
 * with a delay. Impact227_Infect_Debuff copies each active damage-over-time buff on a target to
 * each of the target's other friends through ImpactAddBuff, with a resist check per buff.
 * Impact227AnimParam replays the added buffs and the resist texts, and plays a buff effect from
 * the caster to every friend.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact226_Trigger_Gem_Damage : ImpactFuncInterface
    {
        private static Impact226_Trigger_Gem_Damage instance;

        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model)
        {
            if (mine.isLogicDead())
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            // The caster's side picks the gem type: monsters get Enemy and heroes get Friend.
            DragonSlayerGemType type = mine.isMonster() ? DragonSlayerGemType.Enemy : DragonSlayerGemType.Friend;
            Impact200TryCastGemSkillAnimParam impact200TryCastGemSkillAnimParam =
                Impact200CreateDragonSlayerGem.getInstance().tryCastGemSkill(type, model) as Impact200TryCastGemSkillAnimParam;
            // When no gem skill is cast there is no animation, and null passes through to the
            // caller.
            if (impact200TryCastGemSkillAnimParam == null)
            {
                return null;
            }

            // data1 becomes the delay value attached to the gem skill animation.
            return new Impact226AnimParam
            {
                delayTime = confImpact.data1,
                AnimParam = impact200TryCastGemSkillAnimParam
            };
        }

        public static Impact226_Trigger_Gem_Damage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact226_Trigger_Gem_Damage();
            }

            return instance;
        }
    }

    public class Impact227_Infect_Debuff : ImpactFuncInterface
    {
        private static Impact227_Infect_Debuff instance;

        /// <summary>
        /// Returns null when either unit is dead, the config is missing or the target has no active
        /// damage-over-time buff. Otherwise it returns an animation parameter, even when the target
        /// has no other friends.
        /// </summary>
        public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfImpact confImpact,
            int level, BattleLogicModel model, AbstractBattleUnit selectedTarget4Hurt, List<AbstractBattleUnit> oldSelectTargetList)
        {
            if (mine.isLogicDead())
            {
                return null;
            }

            if (target.isLogicDead())
            {
                return null;
            }

            if (confImpact == null)
            {
                return null;
            }

            Impact227AnimParam impact227AnimParam = new Impact227AnimParam
            {
                mConfImpact = confImpact,
                HumanList = new List<BattleUnitSnapshot>(),
                HumanList2 = new List<BattleUnitSnapshot>()
            };
            List<BattleBuff> list = null;
            List<BattleBuff> buffs = target.getBuffs();
            for (int i = 0; i < buffs.Count; i++)
            {
                BattleBuff battleBuff = buffs[i];
                // Only buffs that are dots and not expired are copied, and the list is gathered
                // before any friend is changed.
                if (battleBuff.isDot() && !battleBuff.isExpired())
                {
                    if (list == null)
                    {
                        list = new List<BattleBuff>();
                    }

                    list.Add(battleBuff);
                }
            }

            if (list == null)
            {
                return null;
            }

            List<AbstractBattleUnit> friends = target.getFriends();
            for (int j = 0; j < friends.Count; j++)
            {
                AbstractBattleUnit abstractBattleUnit = friends[j];
                // The target is skipped in its own friend list, so it never receives copies of its
                // own buffs.
                if (abstractBattleUnit == target)
                {
                    continue;
                }

                for (int k = 0; k < list.Count; k++)
                {
                    BattleBuff battleBuff = list[k];
                    // Short-circuit: the Impact452 roll is made only when isResistDebuff has not
                    // already reported a resist, so the random source is used only in that case.
                    bool isResist = BattleLogicUtils.isResistDebuff(abstractBattleUnit, battleBuff) ||
                                    Impact452_ResistDebuffWithPossibility.getInstance()
                                        .Execute(abstractBattleUnit, model, battleBuff.getConf());
                    // The copy keeps the original buff's config and level but names mine as its
                    // source. The resist result is passed in, and the returned parameter is kept
                    // only when it is not null.
                    AddBuffImpactAnimParam addBuffImpactAnimParam =
                        ImpactAddBuff.getInstance().Execute(-1, -1, isResist, abstractBattleUnit,
                            battleBuff.getConf(), battleBuff.getLevel(), mine, model, 0, 0,
                            selectedTarget4Hurt, oldSelectTargetList) as AddBuffImpactAnimParam;
                    if (addBuffImpactAnimParam != null)
                    {
                        if (impact227AnimParam.AddBuffImpactAnimParamList == null)
                        {
                            impact227AnimParam.AddBuffImpactAnimParamList = new List<AddBuffImpactAnimParam>();
                        }

                        impact227AnimParam.AddBuffImpactAnimParamList.Add(addBuffImpactAnimParam);
                    }

                    // A resist snapshot is added per resisted buff, so a friend that resists two
                    // dots appears twice and gets two resist texts.
                    if (isResist)
                    {
                        impact227AnimParam.HumanList.Add(BattleUnitSnapshot.Allocate(abstractBattleUnit));
                    }
                }

                // Every friend other than the target is listed here once, whether it resisted or
                // not.
                impact227AnimParam.HumanList2.Add(BattleUnitSnapshot.Allocate(abstractBattleUnit));
            }

            impact227AnimParam.Mine = BattleUnitSnapshot.Allocate(mine);
            return impact227AnimParam;
        }

        public static Impact227_Infect_Debuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact227_Infect_Debuff();
            }

            return instance;
        }
    }

    public class Impact227AnimParam : BaseBattleImpactAnimParam
    {
        public List<AddBuffImpactAnimParam> AddBuffImpactAnimParamList;

        public List<BattleUnitSnapshot> HumanList;

        public List<BattleUnitSnapshot> HumanList2;

        public BattleUnitSnapshot Mine;

        public ConfImpact mConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            // Nothing is shown unless the caster still has a view unit.
            BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(Mine);
            if (battleHuman == null)
            {
                yield break;
            }

            battleHuman.SyncWithLogic(Mine);
            if (AddBuffImpactAnimParamList != null)
            {
                // Add-buff animations start as separate coroutines and are not awaited.
                for (int i = 0; i < AddBuffImpactAnimParamList.Count; i++)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene
                        .StartCoroutine(AddBuffImpactAnimParamList[i].ExecuteAnim());
                }
            }

            if (HumanList != null)
            {
                for (int j = 0; j < HumanList.Count; j++)
                {
                    BattleUnitSnapshot battleUnitSnapshot = HumanList[j];
                    BattleHuman battleHuman2 =
                        HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(battleUnitSnapshot);
                    if (battleHuman2 != null)
                    {
                        battleHuman2.SyncWithLogic(battleUnitSnapshot);
                        battleHuman2.GetUI().showHurtText(
                            LanguageManager.Instance.GetLanguageText("skill_name_resist"), DamageUI.missSkin);
                    }
                }
            }

            if (HumanList2 != null)
            {
                for (int k = 0; k < HumanList2.Count; k++)
                {
                    BattleUnitSnapshot battleUnitSnapshot2 = HumanList2[k];
                    BattleHuman battleHuman3 = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(battleUnitSnapshot2);
                    if (battleHuman3 != null)
                    {
                        battleHuman3.SyncWithLogic(battleUnitSnapshot2);
                        // Each friend gets the config's buff effect, with mine's view unit as the
                        // source.
                        PlayBuffEffectWithDelay(battleHuman3, mConfImpact, battleHuman);
                    }
                }
            }

            yield return null;
        }
    }
}
