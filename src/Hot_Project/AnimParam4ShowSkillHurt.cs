/*
 * Shows damage on an observer instead of a battle unit, using the impact's multi-hit display when
 * confImpact is set and a plain damage number otherwise. The observer is synced from target only
 * when isDead is set, right before it is killed, and no hp bar is redrawn.
 */
using System;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4ShowSkillHurt : AnimParamBase
    {
        public BattleObserverSnapshot target;

        public ConfImpact confImpact;

        public int damage;

        public int realDamage;

        public string damageIcon = string.Empty;

        public Action callBack;

        public Action effctCallBack;

        public bool isDead = false;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetObserver(target);
            if (battleHuman != null)
            {
                if (confImpact != null)
                {
                    battleHuman.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime, this.damage, this.realDamage, this.callBack, this.effctCallBack, this.damageIcon);
                }
                else
                {
                    battleHuman.GetUI().showDamageUI(this.realDamage, this.damage);
                }
                if (this.isDead)
                {
                    battleHuman.SyncWithLogicObserverData(target);
                    battleHuman.kill(null);
                }
            }
            yield break;
        }
    }
}
