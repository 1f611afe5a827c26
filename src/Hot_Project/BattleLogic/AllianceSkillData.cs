/*
 * Tracks an alliance skill's energy bar and trigger state, and fires the skill. Setting
 * AllianceSkillId reads the trigger type from config and arms battle-start skills at once. For
 * bar-filled skills, AddAllianceSkillPower tops up the bar on each call and arms the skill when a
 * call finds it full. TriggerSkill then fires only when the trigger type matches and the skill is
 * armed: it clears the bar, applies the skill and stores its animation parameters before running
 * the callback.
 */
using System;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 联盟技能数据
    /// </summary>
    public class AllianceSkillData
    {
        /// <summary>
        /// 联盟技能最大能量
        /// </summary>
        public static int allianceSkillMaxPower = 100;

        /// <summary>
        /// 联盟技能编号
        /// </summary>
        private int allianceSkillId;
        /// <summary>
        /// If no config is found, triggerType keeps its previous value. This setter only ever arms
        /// a skill; it never disarms one.
        /// </summary>
        public int AllianceSkillId
        {
            get { return allianceSkillId; }
            set
            {
                allianceSkillId = value;
                var confSkill = ConfAllianceWarSkill.Get(allianceSkillId);
                if (confSkill != null)
                {
                    triggerType = (TriggerType)confSkill.triggertype;
                    if (triggerType == TriggerType.OnlyBattleStart)
                    {
                        isCanAllianceSkill = true;
                    }
                }
            }
        }
        /// <summary>
        /// 当前能量
        /// </summary>
        private int curAllianceSkillPower;
        /// <summary>
        /// Clamped to the range 0 to allianceSkillMaxPower: 130 becomes 100 and -5 becomes 0.
        /// </summary>
        public int CurAllianceSkillPower
        {
            get { return curAllianceSkillPower; }
            set
            {
                if (value >= allianceSkillMaxPower)
                {
                    curAllianceSkillPower = allianceSkillMaxPower;
                }
                else if (value < 0)
                {
                    curAllianceSkillPower = 0;
                }
                else
                {
                    curAllianceSkillPower = value;
                }
            }
        }
        private bool isCanAllianceSkill;
        public bool IsCanAllianceSkill
        {
            get
            {
                // Any trigger type other than the two known ones reads as not ready.
                if (triggerType == TriggerType.SkillFull || triggerType == TriggerType.OnlyBattleStart)
                    return isCanAllianceSkill;
                return false;
            }
            set
            {
                isCanAllianceSkill = value;
            }
        }
        /// <summary>
        /// 触发类型 0技能条充满触发 1战斗一开始触发
        /// </summary>
        public TriggerType triggerType = TriggerType.SkillFull;
        public enum TriggerType
        {
            SkillFull = 0,
            OnlyBattleStart = 1
        }

        //技能条增加
        public AddAllianceSkillPowerParam addAllianceSkillPowerParam;
        /// <summary>
        /// 技能条增加
        /// </summary>
        public void AddAllianceSkillPower(BattleLogicModel model)
        {
            // Replaced even when returning early, so callers for a battle-start skill get a fresh
            // parameter whose power is left at its default.
            addAllianceSkillPowerParam = new AddAllianceSkillPowerParam();
            if (triggerType != TriggerType.SkillFull)
                return;
            // Cleared on every call, so the skill is armed only when the bar is already full at
            // the start of a call. A bar that goes from 90 to 100 during a call is armed on the
            // next call.
            IsCanAllianceSkill = false;
            if (AllianceSkillId > 0)
            {
                if (IsMaxAllianceSkillPower())
                {
                    IsCanAllianceSkill = true;
                }
                else
                {
                    //增益
                    var enemynum = model.getAliveEnemyNum();
                    if (enemynum > 0)
                    {
                        // The recovery value, looked up by the number of living enemies, is how
                        // many calls fill the bar. With recovery 4 each call adds 25; with
                        // recovery 3 each call adds 33, and the fourth call reaches 100 after
                        // clamping.
                        var revoery = ConfAllianceWarEnergy.Get(enemynum).recovery;//3.1.2策划案调整公式  敌对方怪物个数-->类型个数
                        var add = (int)((1f / (float)revoery) * (float)allianceSkillMaxPower);
                        CurAllianceSkillPower += add;
                    }
                }
            }
            // Reports the bar value after this call's update.
            addAllianceSkillPowerParam.curAllianceSkillPower = CurAllianceSkillPower;
            return;
        }
        /// <summary>
        /// 清除联盟技能条
        /// </summary>
        public void ClearAllianceSkillPower()
        {
            CurAllianceSkillPower = 0;
        }
        /// <summary>
        /// 是否已触发
        /// </summary>
        public bool IsMaxAllianceSkillPower()
        {
            return CurAllianceSkillPower >= allianceSkillMaxPower;
        }

        //释放联盟技能
        public AllianceSkillAttackAnimParam allianceSkillAttackParam;

        /// <summary>
        /// 触发技能
        /// </summary>
        public void TriggerSkill(TriggerType triggerType, Action callBack, BattleLogicModel model)
        {
            // A call for a different trigger type does nothing and does not run the callback.
            if (this.triggerType != triggerType) {
                return;
            }
            if (!IsCanAllianceSkill) {
                return;
            }
            // Disarmed before the effect runs, so each arming fires at most once.
            IsCanAllianceSkill = false;
            allianceSkillAttackParam = new AllianceSkillAttackAnimParam();
            allianceSkillAttackParam.skillId = AllianceSkillId;
            // With no valid skill id the callback still runs, and the parameter carries only the
            // id.
            if (AllianceSkillId > 0)
            {
                HotLog.Info("#联盟战# 联盟技能释放:{0}", AllianceSkillId);
                ClearAllianceSkillPower();
                // Cast at level 1 with no caster unit.
                AllianceBattleSkill allianceSkill = new AllianceBattleSkill(model, ConfSkill.Get(AllianceSkillId), null, 1);
                // Heroes are passed as the targets and enemies as the friend list, with the enemy
                // flag set.
                allianceSkill.setTarget(null, model.getAllHeros(), model.getEnemies(), true);
                allianceSkill.doEffect(null);
                allianceSkillAttackParam.skillEffectParam = allianceSkill.doEffectParam;
                // Runs only after the effect parameters have been stored, so the callback can read
                // allianceSkillAttackParam.
                callBack();
            }
            else
            {
                callBack();
            }
        }
    }
}
