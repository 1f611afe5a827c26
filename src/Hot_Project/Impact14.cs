using System.Collections.Generic;
namespace Hot_Project
{
    namespace BattleLogic
    {
        public class Impact14 : ImpactFuncInterface
        {
            static Impact14 instance;
            /// <summary>
            /// isRecursion is assigned first so the out parameter is set on every return, including
            /// the early null.
            /// </summary>
            public object Execute(BattleLogicModel model, AbstractBattleUnit mine, AbstractBattleUnit target, out bool isRecursion)
            {
                isRecursion = true;
                if (mine.isLogicDead())
                {
                    return null;
                }

                // Each matching buff replaces animParam, so only the last one built is returned.
                Impact14AnimParam animParam = null;
                var buffs = mine.getBuffWithType(14);
                if (buffs != null)
                {
                    ConfImpact cif;
                    for (var i = 0; i < buffs.Count; ++i)
                    {
                        cif = buffs[i].getConf();
                        if (cif != null)
                        {
                            // data1 1 adds the buff config data2 to a living target, data1 2 casts
                            // skill data2 on it, and data1 3 counts triggers before casting skill
                            // data3.
                            if (cif.data1 == 1)
                            {
                                //给敌人加buff
                                if (target.isLogicDead())
                                {
                                    continue;
                                }
                                var conf = ConfImpact.Get(cif.data2);
                                if (conf == null)
                                {
                                    continue;
                                }
                                // The new buff keeps the source buff's level and start unit.
                                var buff = new BattleBuff(conf, buffs[i].level, buffs[i].startHuman, target);
                                target.addBuff(buff);
                                animParam = new Impact14AnimParam
                                {
                                    t = BattleUnitSnapshot.Allocate(target)
                                };
                                animParam.AddbuffAnimParam = target.MBattleUnitAddBuffAnimParam;
                            }
                            else if (cif.data1 == 2)
                            {
                                if (target.isLogicDead())
                                {
                                    continue;
                                }
                                var skillId = cif.data2;
                                var skill = new BattleSkill(model, ConfSkill.Get(skillId), mine, buffs[i].level, false);

                                // A monster caster targets the heroes with its own side as the
                                // enemies, and a hero caster the reverse; the last argument
                                // follows the same split.
                                if (mine.isMonster())
                                {
                                    skill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), true);
                                }
                                else
                                {
                                    skill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), false);
                                }

                                skill.DoEffect(target);

                                animParam = new Impact14AnimParam
                                {
                                    t = BattleUnitSnapshot.Allocate(target)
                                };
                                animParam.SkillDoEffectAnimParam = skill.doEffectParam;
                            }
                            else if (cif.data1 == 3)//累计触发
                            {

                                var buff = buffs[i];
                                // With data2 = 3, the first two triggers only count and refresh
                                // the buff display; the third resets the count to 0 and casts.
                                buff.leftCountNum += 1;
                                var triggerCount = cif.data2;
                                if (buff.leftCountNum >= triggerCount)
                                {
                                    // The count is reset before the skill lookup, so a missing
                                    // skill config still uses up the triggers.
                                    buff.leftCountNum = 0;
                                    var conf = ConfSkill.Get(cif.data3);
                                    if (conf == null)
                                    {
                                        continue;
                                    }

                                    var skill = new BattleSkill(model, conf, mine, buffs[i].level, false);

                                    if (mine.isMonster())
                                    {
                                        skill.SetTarget<BattleHero, BattleMonster>(mine, model.getAllHeros(), model.getEnemies(), true);
                                    }
                                    else
                                    {
                                        skill.SetTarget<BattleMonster, BattleHero>(mine, model.getEnemies(), model.getAllHeros(), false);
                                    }

                                    // No target is passed; the skill works from the sides given to
                                    // SetTarget.
                                    skill.DoEffect(null);


                                    // isRecursion is false only when a counted skill actually
                                    // fires.
                                    isRecursion = false;
                                    var sameTime1 = new AnimParam4Buffs();
                                    sameTime1.Allocate(mine, true, false);

                                    animParam = new Impact14AnimParam
                                    {
                                        t = BattleUnitSnapshot.Allocate(target)
                                    };

                                    if (animParam.SameTimeShowAnimParam == null)
                                    {
                                        animParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
                                    }
                                    animParam.SameTimeShowAnimParam.Add(sameTime1);
                                    // The hurt effect uses the buff's config at the caster's
                                    // position.
                                    var res = new AnimParam4HurtEffect
                                    {
                                        confImpact = cif,
                                        target = BattleUnitPos.Allocate(mine)
                                    };
                                    animParam.SameTimeShowAnimParam.Add(res);
                                    if (skill.doEffectParam != null)
                                    {
                                        animParam.SameTimeShowAnimParam.Add(skill.doEffectParam);
                                    }

                                }
                                else
                                {
                                    // A trigger below the threshold only refreshes the caster's
                                    // buff display.
                                    var sameTime1 = new AnimParam4Buffs();
                                    sameTime1.Allocate(mine, true, false);

                                    animParam = new Impact14AnimParam
                                    {
                                        t = BattleUnitSnapshot.Allocate(target)
                                    };
                                    if (animParam.SameTimeShowAnimParam == null)
                                    {
                                        animParam.SameTimeShowAnimParam = new AnimParam4SameTimeShow();
                                    }
                                    animParam.SameTimeShowAnimParam.Add(sameTime1);
                                }
                            }
                        }
                    }
                }

                return animParam;
            }

            public static Impact14 getInstance()
            {
                if (null == instance)
                {
                    instance = new Impact14();
                }
                return instance;
            }
        }
        public class Impact14AnimParam : BaseBattleImpactAnimParam
        {
            public BattleUnitAddBuffAnimParam AddbuffAnimParam;
            public BattleSkillDoEffectAnimParam SkillDoEffectAnimParam;
            public AnimParam4SameTimeShow SameTimeShowAnimParam;
            public override System.Collections.IEnumerator ExecuteAnim()
            {
                if (t == null)
                {
                    yield break;
                }
                var target = HotSingleton<BattleManager>.Instance.GetBattleHuman(t);
                if (target == null)
                {
                    yield break;
                }
                target.SyncWithLogic(t);
                if (AddbuffAnimParam != null)
                {
                    // The add-buff animation is awaited, so it finishes before the skill and
                    // shared shows start; those two run in parallel.
                    yield return AddbuffAnimParam.ExecuteAnim();
                }
                if (SkillDoEffectAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SkillDoEffectAnimParam.ExecuteAnim());
                }
                if (SameTimeShowAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShowAnimParam.ExecuteAnim());
                }
            }
        }
    }
}
