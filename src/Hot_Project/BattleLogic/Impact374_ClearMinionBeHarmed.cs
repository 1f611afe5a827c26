/*
 * Makes a unit take one hit for every enemy that carries the 374 resist buff, using that buff's
 * data1 as the damage, and reports the unit's HP afterwards. Execute applies the hits in enemy
 * order and records one HurtDataAnimParam per hit. Impact374AnimParam replays them on the unit's
 * BattleHuman in the same order. When no enemy has the buff, nothing is hurt, the list stays empty
 * and t stays unset, so playback stops at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 清除场上随从后,血量变化
    /// </summary>
    public class Impact374_ClearMinionBeHarmed : ImpactFuncInterface
    {
        private static Impact374_ClearMinionBeHarmed instance;

        /// <summary>
        /// hpValue starts as the current HP so the caller gets a value even when no enemy matches,
        /// and it is refreshed after every hit.
        /// </summary>
        public object Execute(AbstractBattleUnit godFather, out int hpValue)
        {
            hpValue = godFather.Hp;
            
            List<AbstractBattleUnit> units = godFather.getEnemies();
            Impact374AnimParam animParam = new Impact374AnimParam()
            {
                AnimParamList = new List<HurtDataAnimParam>()
            };
            for (int i = 0; i < units.Count; i++)
            {
                BattleBuff buff = units[i].GetResistBuff(374);
                if (buff != null)
                {
                    ConfImpact confImpact = buff.conf;
                    HurtParam par = new HurtParam()
                    {
                        damage = confImpact.data1,
                        realDamage = 0,
                        playAnimDamage = 0,
                        isSpecialSkill = true
                    };
                    // Two enemies whose buffs have data1 300 and 500 give two separate hits
                    // through Hurt, 300 then 500.
                    godFather.Hurt(par);
                    hpValue = godFather.Hp;
                    HurtDataAnimParam hurtAnimParam = new HurtDataAnimParam()
                    {
                        damage = par.playAnimDamage,
                        playDamage = par.realDamage,
                        confImpact = confImpact,
                        BattleUnitHurtAnimParam = godFather.MBattleUnitHurtAnimParam
                    };
                    animParam.AnimParamList.Add(hurtAnimParam);
                   
                    // The snapshot and ConfImpact are overwritten on each match. Playback
                    // therefore uses the last matching buff's configuration and the state after
                    // the final hit.
                    animParam.t = BattleUnitSnapshot.Allocate(godFather);
                    animParam.ConfImpact = confImpact;
                }
            }
            
            return animParam;
        }

        public static Impact374_ClearMinionBeHarmed getInstance()
        {
            if (instance == null)
            {
                instance = new Impact374_ClearMinionBeHarmed();
            }

            return instance;
        }
    }

    public class Impact374AnimParam : BaseBattleImpactAnimParam
    {
        public List<HurtDataAnimParam> AnimParamList;
        public ConfImpact ConfImpact;

        public override IEnumerator ExecuteAnim()
        {
            if (t == null)
                yield break;

            var target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);

            // Every entry is shown with ConfImpact, the last matching buff's configuration, not
            // with the entry's own confImpact.
            for (int i = 0; i < AnimParamList.Count; i++)
            {
                HurtDataAnimParam hurtDataAnimParam = AnimParamList[i];
                if (hurtDataAnimParam != null && hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam,ConfImpact));
                    
                    target?.GetUI().skillHurt(ConfImpact,ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime,
                        hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null,ConfImpact.buffIcon);
                    
                    target?.GetUI().RefreshHp(0);
                   
                    target?.HurtMovie(null, null, null, null);
                }
            }
        }
    }
}
