/*
 * Revives a dead unit once through resist buff 395. The unit comes back with data1% of its max HP
 * and gains data2% of its max power, and isSuccess reports whether the revival happened. The
 * buff's attackedNum works as a used flag. The unit must also pass BattleLogicUtils.isCanRevive.
 * Impact395AnimParam syncs the view, refreshes buffs and HP, shows the ghost state and the hit
 * effect, then plays the power gain.
 */
using System.Collections;

namespace Hot_Project.BattleLogic
{
    public class Impact395_RebirthResist : ImpactFuncInterface
    {
        private static Impact395_RebirthResist instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, out bool isSuccess)
        {
            // isSuccess stays false on every early return.
            isSuccess = false;
            // Only dead units qualify.
            if (target.Hp > 0)
            {
                return null;
            }
            BattleBuff buff = target.GetResistBuff(395);
            if (buff == null)
            {
                return null;
            }
            // Any non-zero count means the revival is already used. It is set to 1 below, before
            // the state changes, so a later death cannot revive again.
            if (buff.attackedNum > 0)
            {
                return null;
            }
            ConfImpact confImpact = buff.getConf();
            if (confImpact == null)
            {
                return null;
            }
            //不能复活的水晶没用
            if (!BattleLogicUtils.isCanRevive(target))
            {
                return null;
            }
            Impact395AnimParam anim = new Impact395AnimParam() { ConfImpact = confImpact };
            buff.attackedNum = 1;
            // Death handling runs first. The unit is then healed and has both dead flags cleared,
            // so it ends alive.
            target.BattleUnitDead(false);
            if (model.pushLog)
            {
                // The log entry records config id, position and whether the unit is a demon or a
                // hero.
                model.detailLogs.Add(new BattleServerDetailLog((int)BattleDetailLogType.HeroReviveBuff
                                                , new int[] { target.getConfId()
                                    , target.getPosition()
                                    , target.isMonster() ? (int)UnitType.Demon : (int)UnitType.Hero }));
            }
            // Example: max HP 8000 and data1 = 30 give 2400, healed without a movie.
            int recover = (int)(target.getMaxHp() * confImpact.data1 / 100.0f);
            target.recoverNoMovie(recover);
            target.setDead(false);
            target.SetDeadLogic(false);
            target.deadGhost();
            isSuccess = true;
            // Example: max power 1000 and data2 = 50 give 500. AddPower is called even when the
            // result is 0.
            int power = (int)(target.getMaxPower() * confImpact.data2 / 100.0f);
            target.AddPower(power);
            anim.addPowerDataAnimParam = new AddPowerDataAnimParam()
            {
                power = power,
                confImpact = confImpact,
                target = BattleUnitSnapshot.Allocate(target),
                BattleUnitAddPowerAnimParam = target.MBattleUnitAddPowerAnimParam
            };
            // The snapshot is taken after revival, so the view syncs to the living state.
            anim.t = BattleUnitSnapshot.Allocate(target);
            return anim;
        }

        public static Impact395_RebirthResist getInstance()
        {
            if (instance == null)
            {
                instance = new Impact395_RebirthResist();
            }
            return instance;
        }
    }

    public class Impact395AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public AddPowerDataAnimParam addPowerDataAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);
            target.refreshBuffUI();
            target.GetUI().RefreshHp(0);
            target.DeadGhost();
            // delayEffect2 is in milliseconds. Both branches show the same effect, and the delay
            // only adds a wait first.
            if (this.ConfImpact.delayEffect2 > 0)
            {
                yield return new UnityEngine.WaitForSeconds((float)(this.ConfImpact.delayEffect2 / 1000.0f));
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
            }
            else
            {
                MatchEffectManager.showSKillEffectNew(target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2);
            }
            if (this.addPowerDataAnimParam != null && this.addPowerDataAnimParam.target != null)
            {
                BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(this.addPowerDataAnimParam.target);
                battleHuman?.SyncWithLogic(this.addPowerDataAnimParam.target);
                int power = this.addPowerDataAnimParam.power;
                if (this.addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(this.addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
                }
                // The power movie needs a positive gain and a view object. Because of the
                // null-conditional sync above, a missing view does not stop the detached add-power
                // animation.
                if (power > 0 && battleHuman != null)
                {
                    battleHuman.addPowerMovie();
                }
            }
        }
    }
}
