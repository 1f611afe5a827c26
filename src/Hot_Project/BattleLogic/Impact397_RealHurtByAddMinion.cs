/*
 * Handles a unit carrying buff 397 whose applier is still known. The unit takes true damage data1
 * through ImpactRealHurt, and the applier then casts skill data2 on it at the buff's level.
 * isSuccess becomes true once the applier check passes, even when skill data2 does not exist. Both
 * results share one group that Impact397AnimParam awaits.
 */
using System.Collections;
using System.Collections.Generic;
namespace Hot_Project.BattleLogic
{
    public class Impact397_RealHurtByAddMinion : ImpactFuncInterface
    {
        private static Impact397_RealHurtByAddMinion instance;

        public object Execute(AbstractBattleUnit target, BattleLogicModel model, out bool isSuccess)
        {
            isSuccess = false;
            if (target == null || target.Hp <= 0)
            {
                return null;
            }
            BattleBuff buff = target.getBuffWithType((int)ImpactType.Impact397_RealHurtByAddMinion, 0);
            if (buff == null)
            {
                return null;
            }
            // Without the applying unit nobody can cast the skill, so nothing happens and
            // isSuccess stays false.
            AbstractBattleUnit addBuffPlayer = buff.startHuman;
            if (addBuffPlayer == null)
            {
                return null;
            }
            ConfImpact confImpact = buff.getConf();

            Impact397AnimParam anim = new Impact397AnimParam();
            object impatc374Param = ImpactRealHurt.getInstance().Execute(target, confImpact, confImpact.data1, true, HurtSource.HurtSkill, "");
            if (impatc374Param != null)
            {
                anim.sameTimeShow.Add(impatc374Param);
            }
            ConfSkill confSkill = ConfSkill.Get(confImpact.data2);
            // When the skill config is missing, the skill is skipped but the true damage still
            // applies.
            if (confSkill != null)
            {
                // The applier casts the skill, and SetTarget chooses opposing sides from the
                // applier's own side.
                BattleSkill skill = new BattleSkill(model, confSkill, addBuffPlayer, buff.level, false);
                if (addBuffPlayer.isMonster())
                {
                    skill.SetTarget<BattleHero, BattleMonster>(addBuffPlayer, model.getAllHeros(), model.getEnemies(), addBuffPlayer.isMonster());
                }
                else
                {
                    skill.SetTarget<BattleMonster, BattleHero>(addBuffPlayer, model.getEnemies(), model.getAllHeros(), addBuffPlayer.isMonster());
                }
                skill.DoEffect(target);
                anim.sameTimeShow.Add(skill.doEffectParam);
            }
            isSuccess = true;
            return anim;
        }

        public static Impact397_RealHurtByAddMinion getInstance()
        {
            if (instance == null)
            {
                instance = new Impact397_RealHurtByAddMinion();
            }
            return instance;
        }
    }

    public class Impact397AnimParam : AnimParamBase
    {
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public override IEnumerator ExecuteAnim()
        {
            yield return sameTimeShow.ExecuteAnim();
        }
    }
}
