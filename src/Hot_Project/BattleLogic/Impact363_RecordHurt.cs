/*
 * Releases damage a buff has stored in attackedNum onto its carrier in one hit, and gives the
 * buff's source power if that hit kills. Execute reads and zeroes the stored amount before dealing
 * it. Impact363AnimParam shows the hurt on the carrier, then the source's power gain. It also
 * plays a hit effect whose callback flashes the source white.
 */
namespace Hot_Project.BattleLogic
{
    public class Impact363_RecordHurt : ImpactFuncInterface
    {
        private static Impact363_RecordHurt instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, BattleBuff buff)
        {
            if (target == null || buff == null)
            {
                return null;
            }

            // Zero or negative means nothing is stored: no damage and no animation record.
            int hurt = buff.attackedNum;
            if (hurt <= 0)
            {
                return null;
            }

            ConfImpact confImpact = buff.getConf();

            Impact363AnimParam impactAnimParam = new Impact363AnimParam();
            impactAnimParam.ConfImpact = confImpact;
            // Reset before the damage is dealt, so the stored total is released only once.
            buff.attackedNum = 0;

            HurtParam hurtParam = new HurtParam();
            hurtParam.damage = hurt;
            hurtParam.realDamage = 0;
            hurtParam.playAnimDamage = 0;
            hurtParam.isSpecialSkill = true;
            target.Hurt(hurtParam);

            impactAnimParam.hurtDataAnim = new HurtDataAnimParam()
            {
                damage = hurtParam.playAnimDamage,
                playDamage = hurtParam.realDamage,
                confImpact = confImpact,
                BattleUnitHurtAnimParam = target.MBattleUnitHurtAnimParam
            };

            int power = confImpact.data2;
            // Example: 500 stored against a carrier at 400 HP; if Hurt applies it in full, Hp
            // drops to 0 or below, and with data2 = 20 the source gains 20 power. data2 of 0
            // disables the reward, and startHuman must be non-null on this path.
            if (target.Hp <= 0 && power > 0)
            {
                AbstractBattleUnit owner = buff.startHuman;
                owner.AddPower(power);

                impactAnimParam.addPowerDataAnimParam = new AddPowerDataAnimParam()
                {
                    power = power,
                    confImpact = confImpact,
                    target = BattleUnitSnapshot.Allocate(owner),
                    BattleUnitAddPowerAnimParam = owner.MBattleUnitAddPowerAnimParam
                };
            }

            impactAnimParam.t = BattleUnitSnapshot.Allocate(target);
            return impactAnimParam;
        }

        public static Impact363_RecordHurt getInstance()
        {
            if (instance == null)
            {
                instance = new Impact363_RecordHurt();
            }
            return instance;
        }
    }

    public class Impact363AnimParam : BaseBattleImpactAnimParam
    {
        public ConfImpact ConfImpact;
        public HurtDataAnimParam hurtDataAnim;
        public AddPowerDataAnimParam addPowerDataAnimParam;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            BattleHuman target = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
            {
                yield break;
            }
            target.SyncWithLogic(t);

            if (hurtDataAnim != null && hurtDataAnim.BattleUnitHurtAnimParam != null)
            {
                UIView battleScene = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                battleScene.StartCoroutine(BattleHuman.BattleUnitHurtAnim(hurtDataAnim.BattleUnitHurtAnimParam, ConfImpact));
                target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, hurtDataAnim.damage, hurtDataAnim.playDamage, null, null, ConfImpact.buffIcon, "");
                target.GetUI().RefreshHp();
                target.HurtMovie(null);
            }

            // A missing on-screen source skips only the sync and the power flash. The add-power
            // animation and the hit effect still play.
            if (addPowerDataAnimParam != null && addPowerDataAnimParam.target != null)
            {
                BattleHuman addpowerTarget = HotSingleton<BattleManager>.Instance.GetBattleHuman(addPowerDataAnimParam.target);
                if (addpowerTarget != null)
                {
                    addpowerTarget.SyncWithLogic(addPowerDataAnimParam.target);
                }

                int value = addPowerDataAnimParam.power;

                if (addPowerDataAnimParam.BattleUnitAddPowerAnimParam != null)
                {
                    UIView battleScene2 = HotSingleton<BattleManager>.Instance.battleInfo.battleScene;
                    battleScene2.StartCoroutine(addPowerDataAnimParam.BattleUnitAddPowerAnimParam.ExecuteAnim());
                }

                if (value > 0)
                {
                    addpowerTarget?.addPowerMovie();
                }

                ConfImpact confImpact = addPowerDataAnimParam.confImpact;

                // The hit effect plays on the carrier (target), while its callback flashes the
                // source. cutTime falls back to 0 when the config lists none.
                MatchEffectManager.showSKillEffect(target, confImpact.hitEffect[0], confImpact.delayEffect2, null, () =>
                {
                    float cutTime = 0;
                    if (confImpact.cutTime.Length > 0)
                    {
                        cutTime = confImpact.cutTime[0];
                    }
                    addpowerTarget?.GetUI().ShowWhiteColor(cutTime);
                });

            }
        }
    }
}
