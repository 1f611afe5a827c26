/*
 * Gives power to units on one side that carry the spell buff (impact type 296), once for each
 * living unit on that side holding a type-498 resist buff. The first pass sorts the side's alive
 * humans into grantors (resist holders) and grantees (spell-buff carriers). The second pass pairs
 * every grantor with every grantee and applies ImpactSetPower, so two grantors and three grantees
 * produce six power changes. The results play together through Impact498AnimParam.
 */
using System;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact498_AddPowerForSpellBuffHolder : ImpactFuncInterface
    {
        private static Impact498_AddPowerForSpellBuffHolder instance;
        /// <summary>
        /// isEnemy selects the enemy list, otherwise the hero list; grantors and grantees both come
        /// from that same side.
        /// </summary>
        public object Execute(bool isEnemy, BattleLogicModel model)
        {
            List<AbstractBattleUnit> list;
            if (isEnemy)
                list = model.getAliveEnemiesHuman();
            else
                list = model.getAliveHerosHuman();

            if (list == null || list.Count <= 0)
                return null;
            List<AbstractBattleUnit> addPowerObjectList = new List<AbstractBattleUnit>();
            List<AbstractBattleUnit> spellBuffObjectList = new List<AbstractBattleUnit>();
            for (int i = 0; i < list.Count; ++i)
            {
                AbstractBattleUnit t = list[i];
                if (t == null || t.Hp <= 0 || t.isDead())
                    continue;

                // A unit can land in both lists, in which case it also grants power to itself.
                if (t.getBuffWithType((int)ImpactType.Impact296_SpellBuff) != null)
                {
                    spellBuffObjectList.Add(t);
                }

                //拥有498类型的免疫
                if (t.GetResistBuffWithType((int)ImpactType.Impact498_AddPowerForSpellBuffHolder) != null)
                {
                    addPowerObjectList.Add(t);
                }
            }

            // Nothing happens unless the side has at least one grantor and at least one grantee.
            if (addPowerObjectList.Count == 0 || spellBuffObjectList.Count == 0)
                return null;

            Impact498AnimParam animParam = new Impact498AnimParam();
            animParam.sameTimeShow = new AnimParam4SameTimeShow();
            for (int i = 0; i < addPowerObjectList.Count; ++i)
            {
                AbstractBattleUnit t = addPowerObjectList[i];
                if (t == null || t.Hp <= 0 || t.isDead())
                    continue;

                // Fetched again for each grantor, because each grantor's own config supplies the
                // percentage.
                var buff = t.GetResistBuffWithType((int)ImpactType.Impact498_AddPowerForSpellBuffHolder);
                if (buff != null)
                {
                    ConfImpact confImpact = buff.getConf();
                    if (confImpact != null)
                    {
                        for (int index = 0; index < spellBuffObjectList.Count; ++index)
                        {
                            AbstractBattleUnit spellBuffObject = spellBuffObjectList[index];
                            if (spellBuffObject == null || spellBuffObject.Hp <= 0 || spellBuffObject.isDead())
                                continue;

                            //计算充能值 : 对敌或者己方全体单位充能xx%怒气上限（data1）
                            int powerAdd = (int)((spellBuffObject.getMaxPower() * confImpact.data1) / 100f);

                            // Each grantor adds a truncated data1 percent of the receiving unit's
                            // max power. With max power 1000 and two grantors at data1 15, the
                            // unit gains 150 twice.
                            object ret = ImpactSetPower.getInstance().Execute(spellBuffObject, powerAdd, model, confImpact);
                            if (ret != null)
                                animParam.sameTimeShow.Add(ret);
                        }

                    }
                }
            }

            return animParam;
        }
        public static Impact498_AddPowerForSpellBuffHolder getInstance()
        {
            if (instance == null)
            {
                instance = new Impact498_AddPowerForSpellBuffHolder();
            }

            return instance;
        }
    }
    public class Impact498AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            // With no grouped animation, the coroutine ends immediately.
            if (sameTimeShow == null)
                yield break;

            BattleManager.Instance.battleInfo.battleScene.StartCoroutine(sameTimeShow.ExecuteAnim());
            yield break;
        }
    }
}
