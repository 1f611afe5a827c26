/*
 * Hits a target back with true damage proportional to the damage the unit just took, when the unit
 * carries the Impact515 buff. The percent comes from the buff config and depends on whether the
 * unit's relation equals data1. The hit is applied through ImpactRealHurt.
 * Impact268_ReflectAddHealth then runs for the unit, and the unit's RoundHitReflectNum is
 * increased. Impact515AnimParam shows a counter-attack text over the unit and starts the grouped
 * animations.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact515_BrightMemoryBuff : ImpactFuncInterface
	{
		private static Impact515_BrightMemoryBuff instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, int damage)
		{
			if (mine == null || mine.Hp <= 0 || mine.isDead())
			{
				return null;
			}
			if (target == null || target.Hp <= 0 || target.isDead())
			{
				return null;
			}
			if (model == null)
			{
				return null;
			}

			BattleBuff buff = mine.getBuffWithType((int)ImpactType.Impact515_BrightMemoryBuff, 0, false);
			if (buff == null)
			{
				return null;
			}

			ConfImpact conf = buff.getConf();
			if (conf == null)
			{
				return null;
			}

			// A matching relation uses data2, and any other relation uses data3.
			int percent = mine.getRelation() == conf.data1 ? conf.data2 : conf.data3;

            // The damage is capped at the target's current HP first. Example: damage 500, HP 300
            // and percent 40 give min(500,300)*40/100 = 120.
            int realValue = (int)(Math.Min(damage, target.Hp) * percent / 100.0f);
			object realHurtParam = ImpactRealHurt.getInstance().Execute(target, conf, realValue, true, HurtSource.HurtSkill);

			Impact515AnimParam animParam = new Impact515AnimParam
			{
				Target = BattleUnitPos.Allocate(mine),
				SameTimeShow = new AnimParam4SameTimeShow(),
			};
			if (realHurtParam != null)
			{
				animParam.SameTimeShow.Add(realHurtParam);
			}
            object param = Impact268_ReflectAddHealth.getInstance().Execute(mine, out int flashNum);
            // The counter goes up whether or not Impact268 returned a param.
            mine.RoundHitReflectNum++;
			if (param != null)
			{
				animParam.SameTimeShow.Add(param);
			}

			return animParam;
		}

        public static Impact515_BrightMemoryBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact515_BrightMemoryBuff();
            }
            return instance;
        }
    }

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact515AnimParam : BaseBattleImpactAnimParam
	{
		public BattleUnitPos Target;

		public AnimParam4SameTimeShow SameTimeShow;

		public override IEnumerator ExecuteAnim()
		{
			if (Target != null)
			{
				// Looks up the view unit by position and shows a localized counter-attack label
				// using the miss skin.
				BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman(Target);
				if (battleHuman != null)
				{
					battleHuman.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_counterAtk"), DamageUI.missSkin);
				}
			}
			if (SameTimeShow != null)
			{
				HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
			}
			yield break;
		}
	}
}
