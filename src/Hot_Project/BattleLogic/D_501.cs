/*
 * Implements a damage-deferral buff in two steps. ExecuteDamageRecord runs as damage reaches the
 * unit: it stores data1 percent of the hit in the type-501 buff's attackNum and hands the rest
 * back through the ref parameter. ExecuteDamageSettle later pays out the stored total. If
 * attackNum exceeds data2, the unit takes attackNum as damage; otherwise it casts the skill named
 * by its type-502 resist buff. Impact501DamageRecordAnimParam shows the recorded share as a hit
 * number, and Impact501DamageSettleAnimParam plays the final hurt.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact501_DamageRecordAndFreeBuff : ImpactFuncInterface
    {
        private static Impact501_DamageRecordAndFreeBuff instance;

        /// <summary>
        /// 伤害记录情况
        /// </summary>
        public object ExecuteDamageRecord(AbstractBattleUnit mine, ref int damage)
        {
            // If the unit is dead, or lacks a type-501 buff or its config, the method returns the
            // incoming damage as a boxed int and leaves the ref value untouched. Otherwise it
            // returns an Impact501DamageRecordAnimParam.
            int recordDamage = 0;
            int leftDamage = damage;

            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return leftDamage;

            BattleBuff battleBuff = mine.getBuffWithType((int)ImpactType.Impact501_DamageRecordAndFreeBuff, 0);
            if (battleBuff == null)
                return leftDamage;

            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
                return leftDamage;

            // A truncated share: damage 1000 with data1 40 records 400, so the caller continues
            // with 600 and attackNum grows by 400.
            recordDamage = (int)((damage * confImpact.data1) / 100f);
            if (recordDamage >= 0)
            {
                leftDamage -= recordDamage;
            }

            damage = leftDamage;
            // attackNum accumulates across hits until ExecuteDamageSettle reads it.
            battleBuff.attackNum += recordDamage;
            Impact501DamageRecordAnimParam animParam = new Impact501DamageRecordAnimParam();
            animParam.RecordDamage = recordDamage;
            animParam.ConfImpact = battleBuff.getConf();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();
            animParam.Target = BattleUnitPos.Allocate(mine);
            AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
            animParam4Buffs.Allocate(mine, true, false);
            animParam.SameTimeShow.Add(animParam4Buffs);
            return animParam;
        }

		//执行自由结算
		public object ExecuteDamageSettle(AbstractBattleUnit mine, BattleBuff battleBuff, bool isSpecialSkill = true, HurtSource hurtSource = HurtSource.HurtSkill)
		{
            if (mine == null || mine.isDead() || mine.Hp <= 0)
                return null;

            if (battleBuff == null)
                return null;

            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
                return null;

            // At or under the threshold counts as not enough: attackNum 500 with data2 500 takes
            // this branch, while 501 would deal damage.
            if (battleBuff.attackNum <= confImpact.data2)
            {
                //小于等于阈值，伤害不足，则释放502号免疫配置的技能
                BattleBuff r_p = mine.GetResistBuffWithType((int)ImpactType.Impact502_TriggerSkillWhenNoSettleDamage);
                if (r_p != null)
                {
                    int skillId = r_p.getConf().data1;
                    ConfSkill confSkill = ConfSkill.Get(skillId);

                    if (confSkill != null)
                    {
                        // The skill is cast at level 1 with the unit as caster. The method returns
                        // null if the unit has no 502 resist buff, the skill config is missing, or
                        // the skill yields no anim param.
                        BattleSkill battleSkill = new BattleSkill(mine.getModel(), confSkill, mine, 1, false);

                        //设置目标，若是怪物则优先选择英雄
                        if (mine.isMonster())
                        {
                            // A monster caster passes the heroes first, and a hero caster passes
                            // the enemies first.
                            battleSkill.SetTarget<BattleHero, BattleMonster>(mine, mine.getModel().getAllHeros(), mine.getModel().getEnemies(), true);
                        }
                        else
                        {
                            battleSkill.SetTarget<BattleMonster, BattleHero>(mine, mine.getModel().getEnemies(), mine.getModel().getAllHeros(), false);
                        }
                        battleSkill.DoEffect(null);

                        if (battleSkill.doEffectParam != null)
                        {
                            return battleSkill.doEffectParam;
                        }
                    }
                }
                return null;
            }
            //走充足的伤害执行
            Impact501DamageSettleAnimParam animParam = new Impact501DamageSettleAnimParam();
            
            // The whole stored amount is dealt to the buff holder itself.
            int hurtDamage = battleBuff.attackNum;
            HurtParam hurtParam = new HurtParam
            {
                damage = hurtDamage,
                realDamage = 0,
                playAnimDamage = 0,
                isSpecialSkill = isSpecialSkill,
                hurtSource = hurtSource
            };
            // realDamage and playAnimDamage start at 0 and are read back from hurtParam after this
            // call.
            mine.Hurt(hurtParam);

            int realDamage = hurtParam.realDamage;
            hurtDamage = hurtParam.playAnimDamage;

            // damage carries the value read from playAnimDamage, and playDamage carries
            // realDamage; the settle animation passes them to skillHurt in that order.
            animParam.HurtDataAnimParam = new HurtDataAnimParam
            {
                damage = hurtDamage,
                playDamage = realDamage,
                BattleUnitHurtAnimParam = mine.MBattleUnitHurtAnimParam,
                hurtTarget = BattleUnitSnapshot.Allocate(mine),
                confImpact = confImpact,
            };
            return animParam;
        }

        public static Impact501_DamageRecordAndFreeBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact501_DamageRecordAndFreeBuff();
            }
            return instance;
        }
    }
    public class Impact501DamageRecordAnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public BattleUnitPos Target;
        public ConfImpact ConfImpact;
        /// <summary>
        /// The amount taken out of the hit, shown as a number on the unit.
        /// </summary>
        public int RecordDamage;

        public override IEnumerator ExecuteAnim()
        {
            BattleHuman target = BattleManager.Instance.battleInfo.GetBattleHuman(Target);
            if (target != null)
            {
                // The recorded share is passed as both damage numbers, along with the impact's hit
                // timing and buff icon.
                target.GetUI().skillHurt(ConfImpact, ConfImpact.hitNum, ConfImpact.hitTime, ConfImpact.delayTime, RecordDamage, RecordDamage, null, null, ConfImpact.buffIcon, DamageUI.missSkin);
                target.HurtMovie(null);
            }

            if (SameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }

            yield break;
        }
    }
	//结算表现
	public class Impact501DamageSettleAnimParam : AnimParamBase
	{
        public HurtDataAnimParam HurtDataAnimParam;

        public override IEnumerator ExecuteAnim()
        {
            if (this.HurtDataAnimParam == null)
            {
                yield break;
            }

            HurtDataAnimParam hurtDataAnimParam = this.HurtDataAnimParam;
            ConfImpact confImpact = hurtDataAnimParam.confImpact;

            BattleHuman battleHuman = BattleManager.Instance.battleInfo.GetBattleHuman(hurtDataAnimParam.hurtTarget);
            if (battleHuman != null)
            {
                battleHuman.SyncWithLogic(hurtDataAnimParam.hurtTarget);

                if (hurtDataAnimParam.BattleUnitHurtAnimParam != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(
                        BattleHuman.BattleUnitHurtAnim(hurtDataAnimParam.BattleUnitHurtAnimParam, confImpact)
                    );
                }
                battleHuman.GetUI().skillHurt(confImpact, confImpact.hitNum, confImpact.hitTime, confImpact.delayTime,
                    hurtDataAnimParam.damage, hurtDataAnimParam.playDamage, null, null, confImpact.buffIcon,
                    DamageUI.missSkin
                );
                battleHuman.GetUI().RefreshHp(0,false);
                battleHuman.HurtMovie(null);
            }

            // Cleared after playing, so running the same param again stops at the null check.
            this.HurtDataAnimParam = null;
            yield break;
        }
    }
}
