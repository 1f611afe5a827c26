/*
 * Shows damage on the displayed unit for target, using the impact's multi-hit display when
 * confImpact is set and a plain damage number otherwise. The unit is synced from target only after
 * the numbers start; its hp bar is then redrawn, and isDead kills the unit last. callBack and
 * effctCallBack reach the display only in the impact branch.
 */
using System;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4ShowHurt : AnimParamBase
    {
        public BattleUnit4Attribute target;

        public ConfImpact confImpact;

        public int damage;

        public int realDamage;

        public string damageIcon = string.Empty;

        public Action callBack;

        public Action effctCallBack;

        public bool isDead = false;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            var battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman((BattleUnitPos)target);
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
                battleHuman.SyncWithLogic(target);
                battleHuman.GetUI().RefreshHp();
                if (this.isDead)
                {
                    battleHuman.kill(null);
                }
            }
            yield break;
        }
    }
}
