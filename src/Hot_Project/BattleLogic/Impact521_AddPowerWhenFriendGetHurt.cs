/*
 * Counts triggers of an Impact521 buff on a living unit and fires when the count reaches data2.
 * Firing needs canTakeEffectThisRound and is recorded with setPassedRound. When it fires, the unit
 * gains data1 percent of its max power and its buff display is refreshed. If the unit has an
 * Impact522 resist buff, that buff's configured skill also runs. The animation pieces are
 * collected into one simultaneous show, which Impact521AnimParam starts as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using Hot_Project.BattleLogic;
using ProtoBuf;
using Hot_Project;

namespace Hot_Project.BattleLogic
{
    public class Impact521_AddPowerWhenFriendGetHurt : ImpactFuncInterface
    {
        private static Impact521_AddPowerWhenFriendGetHurt instance;

        /// <summary>
        /// Returns null when nothing can apply. Otherwise it returns an anim param even below the
        /// threshold, where the only change is the counter increment.
        /// </summary>
        public object Execute(AbstractBattleUnit target, BattleLogicModel model)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            BattleBuff b = target.getBuffWithType((int)ImpactType.Impact521_AddPowerWhenFriendGetHurt, 0, false);
            if (b == null)
            {
                return null;
            }
            if (!b.canTakeEffectThisRound(model))
            {
                return null;
            }
            ConfImpact cb = b.getConf();
            if (cb == null)
            {
                return null;
            }
            var animParam = new Impact521AnimParam() { SameTimeShow = new AnimParam4SameTimeShow() };
            ++b.leftCountNum;
            // With data2 3, the third counted call fires and resets the counter to 0. With data1
            // 25 and max power 200, the unit gains 50 power.
            if (b.leftCountNum >= cb.data2)
            {
                b.setPassedRound((int)model.roundTimes);
                b.leftCountNum = 0;
                int addPower = (int)(target.getMaxPower() * cb.data1 / 100f);
                var powerAni = ImpactSetPower.getInstance().Execute(target, addPower, model, cb);
                if (powerAni != null)
                {
                    animParam.SameTimeShow.Add(powerAni);
                }

                var anim4Buffs = new AnimParam4Buffs();
                anim4Buffs.Allocate(target, true);
                animParam.SameTimeShow.Add(anim4Buffs);
                var readyResultBuff = target.GetResistBuffWithType((int)ImpactType.Impact522_RecoverWhenTrigger521);
                if (readyResultBuff != null)
                {
                    // The Impact522 buff's data1 is used as a skill id; if no skill is configured,
                    // only the power and buff animations are shown.
                    ConfSkill confskill = ConfSkill.Get(readyResultBuff.getConf().data1);
                    if (confskill != null)
                    {
                        BattleSkill skill = new BattleSkill(model, confskill, target, readyResultBuff.getLevel(), false, 0, 0);
                        if (target.isMonster())
                        {
                            // The hero and enemy lists are passed in opposite order depending on
                            // the unit's side, so the skill's enemies are always the unit's
                            // opponents.
                            skill.SetTarget(target, model.getAllHeros(), model.getEnemies(), target.isMonster());
                        }
                        else
                        {
                            skill.SetTarget(target, model.getEnemies(), model.getAllHeros(), target.isMonster());
                        }

                        // The skill takes effect at once, and its animation data, if any, joins
                        // the simultaneous show.
                        skill.DoEffect(null);
                        if (skill.doEffectParam != null)
                        {
                            animParam.SameTimeShow.Add(skill.doEffectParam);
                        }
                    }
                }
            }

            return animParam;
        }

        public static Impact521_AddPowerWhenFriendGetHurt getInstance()
        {
            if (instance == null)
            {
                instance = new Impact521_AddPowerWhenFriendGetHurt();
            }
            return instance;
        }
    }

    public class Impact521AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim()
        {
            if (this.SameTimeShow != null)
            {
                ((UIView)HotSingleton<BattleManager>.Instance.battleInfo.battleScene).StartCoroutine(this.SameTimeShow.ExecuteAnim());
            }
            // Returns right away after starting the coroutine, so anything waiting on this
            // enumerator does not wait for the animation to finish.
            yield break;
        }
    }
}
