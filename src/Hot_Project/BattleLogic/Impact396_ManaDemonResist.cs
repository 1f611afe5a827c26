/*
 * Fires for a live unit with a ManaDemonResist buff when a single enemy carries demon minions of
 * both config ids data1 and data2. It then calls ImpactSetPower on that unit with data3 and wraps
 * the result in an Impact396AnimParam, whose playback just awaits that group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact396_ManaDemonResist : ImpactFuncInterface
    {
        private static Impact396_ManaDemonResist instance;

        public object Execute(AbstractBattleUnit mine, BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0)
            {
                return null;
            }
            // The buff is read from a dedicated property, not looked up by impact type.
            BattleBuff buff = mine.ManaDemonResist;
            if (buff == null)
            {
                return null;
            }
            ConfImpact confImpact = buff.getConf();

            List<int> conf = new List<int>();
            conf.Add(confImpact.data1);
            conf.Add(confImpact.data2);
            List<int> existMinions = new List<int>();
            bool isGetAll = false;
            List<AbstractBattleUnit> enemies = mine.getEnemies();
            for (int i = 0; i < enemies.Count; i++)
            {
                // The set is reset for each enemy, so both ids must be on the same enemy. A data1
                // demon on one enemy and a data2 demon on another does not trigger.
                existMinions.Clear();
                List<BattleMinion> monsterMinions = enemies[i].getMinionList();
                for (int j = 0; j < monsterMinions.Count; j++)
                {
                    BattleMinion minion = monsterMinions[j];
                    int minionId = minion.getConfId();
                    // Each id counts once, and only demon minions count. If data1 equals data2, at
                    // most one id is ever recorded, the count never reaches 2, and the impact does
                    // not fire.
                    if (minion.IsDemon && !existMinions.Contains(minionId) && conf.Contains(minionId))
                    {
                        existMinions.Add(minionId);
                        if (existMinions.Count == conf.Count)
                        {
                            isGetAll = true;
                            // The inner break stops scanning minions, and the check below stops
                            // scanning enemies.
                            break;
                        }
                    }
                }
                if (isGetAll)
                {
                    break;
                }
            }
            if (!isGetAll)
            {
                return null;
            }
            Impact396AnimParam anim = new Impact396AnimParam();
            int bonies = confImpact.data3;
            // data3 is passed to ImpactSetPower as the amount. Any animation it returns joins the
            // group.
            object impact555Param = ImpactSetPower.getInstance().Execute(mine, bonies, model, confImpact);
            if (impact555Param != null)
            {
                anim.sameTimeShow.Add(impact555Param);
            }
            return anim;
        }

        public static Impact396_ManaDemonResist getInstance()
        {
            if (instance == null)
            {
                instance = new Impact396_ManaDemonResist();
            }
            return instance;
        }
    }

    public class Impact396AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
