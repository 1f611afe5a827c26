/*
 * Drives a last-stand state in three steps. EnterMartyrState runs once the unit's HP has dropped
 * to zero or below: it wipes the unit's buffs, sets max HP to data1 and heals that much, empties
 * its power, re-adds the 507 buff and marks it with leftCountNum 1. ExecuteMartyrState, valid
 * while leftCountNum is not 0, casts skill data3 and then takes data2 real damage. ExitMartyrState
 * restores the configured max HP, clears the state buff and resets the HP bar color. Each step
 * collects its displays in an Impact507AnimParam.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact507_MartyrBuff : ImpactFuncInterface
    {
        private static Impact507_MartyrBuff instance;

        /// <summary>
        /// 进入濒死状态逻辑
        /// </summary>
        public object EnterMartyrState(AbstractBattleUnit target, BattleLogicModel model, BattleBuff battleBuff)
        {
            // Only a unit whose HP is already at or below zero can enter; its dead flag is not
            // checked.
            if (target == null || target.Hp > 0)
                return null;

            if (model == null)
                return null;

            if (battleBuff == null)
                return null;

            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
                return null;

            if (confImpact.type != (int)ImpactType.Impact507_MartyrBuff)
                return null;

            // leftCountNum 1 marks a unit that is already in the state, so a second entry is
            // refused.
            if (battleBuff.leftCountNum == 1)
                return null;

            Impact507AnimParam animParam = new Impact507AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();

            // Runs before the re-add below, so the fresh 507 buff is not wiped along with the
            // rest.
            target.clearAllBuffNoResist();

            //显示buff图标
            AnimParam4Buffs animParam4Buffs1 = new AnimParam4Buffs();
            animParam4Buffs1.Allocate(target, true, false);
            animParam.SameTimeShow.Add(animParam4Buffs1);

            //设置目标血条
            int data1 = confImpact.data1;
            // Max HP is set before the heal. With data1 500, the unit ends with a 500 max HP bar
            // and receives a 500 recover.
            target.setCurMaxHp(data1);
            AnimParam4RefreshMaxHp animParam4RefreshMaxHp = new AnimParam4RefreshMaxHp();
            animParam4RefreshMaxHp.target = BattleUnitSnapshot.Allocate(target);
            animParam.SameTimeShow.Add(animParam4RefreshMaxHp);

            object ret = ImpactRecover.getInstance().Execute(target, data1, confImpact, false, true);
            if (ret != null)
                animParam.SameTimeShow.Add(ret);

            //清空全部能量
            int powerChange = target.getMaxPower() * -1;
            // Passes negative max power as the change, so the unit's power drops by its full
            // maximum.
            object ret1 = ImpactSetPower.getInstance().Execute(target, powerChange, model);
            if (ret1 != null)
                animParam.SameTimeShow.Add(ret1);

            //自身状态剩余回合设置成9999
            object ret2 = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, confImpact, battleBuff.level, battleBuff.startHuman, model);
            
            // The re-added buff is fetched by sn. If it is missing, entry ends with an error log
            // and null, and the displays queued so far are dropped. The buff clear and the max HP,
            // HP and power changes made above stay in place.
            BattleBuff battleBuff1 = target.getBuffWithSn(confImpact.sn);
            if (battleBuff1 == null)
            {
                LogUtil.LogError("【Impact507】出现了意料之外的问题");
                return null;
            }
            // Setting this to 1 lets ExecuteMartyrState and ExitMartyrState proceed and blocks any
            // further EnterMartyrState.
            battleBuff1.leftCountNum = 1;
            battleBuff1.setRound(9999);

			AnimParam4SetHpUIColor hp_color = new AnimParam4SetHpUIColor();
			hp_color.target = BattleUnitPos.Allocate(target);
            hp_color.isReset = false;
			hp_color.colorR = 1;
			hp_color.colorG = 0;
			hp_color.colorB = 1;
			hp_color.colorA = 1;
			animParam.SameTimeShow.Add(hp_color);


            // ret2 is queued after the HP color change, even though the buff was added earlier.
            if (ret2 != null)
            {
                animParam.SameTimeShow.Add(ret2);
            }

            //显示buff图标
            AnimParam4Buffs animParam4Buffs2 = new AnimParam4Buffs();
            animParam4Buffs2.Allocate(target, true, false);
            animParam.SameTimeShow.Add(animParam4Buffs2);
            //设置目标血条
            animParam4RefreshMaxHp = new AnimParam4RefreshMaxHp();
            animParam4RefreshMaxHp.target = BattleUnitSnapshot.Allocate(target);
            animParam.SameTimeShow.Add(animParam4RefreshMaxHp);

            return animParam;
        }

        /// <summary>
        /// 执行濒死状态逻辑
        /// </summary>
        public object ExecuteMartyrState(AbstractBattleUnit target, BattleLogicModel model, BattleBuff battleBuff)
        {
            // Unlike entry, this step needs the unit alive with HP above zero.
            if (target == null || target.isDead() || target.Hp <= 0)
                return null;

            if (battleBuff == null || battleBuff.leftCountNum == 0)
                return null;

            ConfImpact confImpact = battleBuff.getConf();
            if (confImpact == null)
                return null;

            if (confImpact.type != (int)ImpactType.Impact507_MartyrBuff)
                return null;

            Impact507AnimParam animParam = new Impact507AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();

            //放技能动作
            ConfSkill confSkill = ConfSkill.Get(confImpact.data3);
            if (confSkill == null)
                return null;
            // The skill runs at the buff's level and before the self-damage, so it is cast even if
            // that damage then drops the unit.
            BattleSkill battleSkill = new BattleSkill(model, confSkill, target, battleBuff.getLevel(),false);
            if (target.isMonster())
            {
                battleSkill.SetTarget<BattleHero, BattleMonster>(target, model.getAllHeros(), model.getEnemies(), target.isMonster());
            }
            else
            {
                battleSkill.SetTarget<BattleMonster, BattleHero>(target, model.getEnemies(), model.getAllHeros(), target.isMonster());
            }
            battleSkill.DoEffect(null);
            if (battleSkill.doEffectParam != null)
            {
                animParam.SameTimeShow.Add(battleSkill.doEffectParam);
            }

            //受到固定伤害
            int fixedDamage = confImpact.data2;
            // Deals data2 real damage, with the impact's buffIcon3 as the display icon.
            object ret = ImpactRealHurt.getInstance().Execute(target, confImpact, fixedDamage, true, HurtSource.HurtSkill, confImpact.buffIcon3);

            if (ret != null)
                animParam.SameTimeShow.Add(ret);

            return animParam;
        }

        /// <summary>
        /// 退出濒死状态
        /// </summary>
        public object ExitMartyrState(AbstractBattleUnit target, BattleLogicModel model, BattleBuff battleBuff)
        {
            if (target == null)
                return null; 

            if (model == null)
                return null;

            // Exit proceeds for any leftCountNum other than 0 and does not check the unit's HP or
            // dead flag.
            if (battleBuff == null || battleBuff.leftCountNum == 0)
                return null;

            Impact507AnimParam animParam = new Impact507AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();

            //设置目标血条
            target.setCurMaxHp(target.getConfMaxHp());
            // Max HP is restored to the value from getConfMaxHp before this bar refresh is
            // snapshotted.
            AnimParam4RefreshMaxHp animParam4RefreshMaxHp = new AnimParam4RefreshMaxHp();
            animParam4RefreshMaxHp.target = BattleUnitSnapshot.Allocate(target);
            animParam.SameTimeShow.Add(animParam4RefreshMaxHp);

            //设置buff免疫回0
            target.clearMartyrStateBuff();
            //显示buff图标
            AnimParam4Buffs animParam4Buffs1 = new AnimParam4Buffs();
            animParam4Buffs1.Allocate(target, true, false);
            animParam.SameTimeShow.Add(animParam4Buffs1);

            //设置生命条颜色，退出时变回绿色
			AnimParam4SetHpUIColor hp_color = new AnimParam4SetHpUIColor();
			hp_color.target = BattleUnitPos.Allocate(target);
            hp_color.isReset = true;
			hp_color.colorR = 0;
			hp_color.colorG = 1;
			hp_color.colorB = 0;
			hp_color.colorA = 1;
			animParam.SameTimeShow.Add(hp_color);



            //设置目标血条
            animParam4RefreshMaxHp = new AnimParam4RefreshMaxHp();
            // A second max HP snapshot, taken after the state buff is cleared.
            animParam4RefreshMaxHp.target = BattleUnitSnapshot.Allocate(target);
            animParam.SameTimeShow.Add(animParam4RefreshMaxHp);
            return animParam;
        }

        public static Impact507_MartyrBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact507_MartyrBuff();
            }

            return instance;
        }
    }

    public class Impact507AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
