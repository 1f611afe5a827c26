/*
 * Gives a target a copy of one demon minion picked at random from the caster's list. If the target
 * resists demon minions, only a resist animation is recorded. Otherwise a new minion is built from
 * the original's config and carries over its two impact configs, its max HP with HP filled to that
 * max, and its attack. The copy is attached to the target and the target's minion list is
 * refreshed. The returned Impact514AnimParam holds a snapshot of the target and a same-time group
 * of buff, add-minion, list-refresh and minion-HP animations. ExecuteAnim plays that group after
 * syncing the target's view.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
	public class Impact514_CopyOneDemonMinionToEnemy : ImpactFuncInterface
	{
		private static Impact514_CopyOneDemonMinionToEnemy instance;

		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model)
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

			Impact514AnimParam animParam = new Impact514AnimParam
			{
				Target = BattleUnitSnapshot.Allocate(target),
				SameTimeShow = new AnimParam4SameTimeShow(),
			};

			// A resisting target gets no minion, but the call still returns a non-null param so
			// the resist can be shown.
			if (BattleLogicUtils.isResistDemonMinion(target))
			{
                AnimParam4Resist animParam4Resist = new AnimParam4Resist
                {
                    target = BattleUnitPos.Allocate(target),
                };
                animParam.SameTimeShow.Add(animParam4Resist);

                return animParam;
			}

			#region 目标获得一个随机的小怪
			List<BattleMinion> demonMinionList = mine.GetDemonMinionList();
			if (demonMinionList == null || demonMinionList.Count <= 0)
			{
				return null;
			}

			// 随机挑选小怪
			int index = model.rand.nextInt(model, demonMinionList.Count, BattleRandomType.RANDOMIZE);
			// The list count bounds the random draw, and the result indexes the list directly.
			BattleMinion orignalDemonMinion = demonMinionList[index];
			// The copy receives the same ConfImpact207 and ConfImpact293 values as the original.
			// Other state is copied explicitly below.
			BattleMinion copyedDemonMinion = new BattleMinion(orignalDemonMinion.config, mine, target, model, 0, null)
			{
				ConfImpact207 = orignalDemonMinion.ConfImpact207,
				ConfImpact293 = orignalDemonMinion.ConfImpact293,
			};

			// 复制原小怪的最大血量并回满
			copyedDemonMinion.setMaxHp(orignalDemonMinion.getMaxHp());
			// HP is set after setMaxHp, so the copy starts full at the original's maximum whatever
			// the original's current HP is.
			copyedDemonMinion.Hp = copyedDemonMinion.getMaxHp();

			copyedDemonMinion.Atk = orignalDemonMinion.Atk;

			// 添加小怪到目标身上
			target.AddMinion(copyedDemonMinion, null, false, false);
			target.RefreshMinionList();
			#endregion

			// 刷新动画
			animParam.t = BattleUnitSnapshot.Allocate(target);
			AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
			animParam4Buffs.Allocate(target, true, false);
			animParam.SameTimeShow.Add(animParam4Buffs);
			// These two params are read after AddMinion and RefreshMinionList have run, so those
			// calls must stay before this point.
			animParam.SameTimeShow.Add(target.AddMinionAnimParam);
			animParam.SameTimeShow.Add(target.RefreshMinionListAnimParam);
			AnimParam4MinionRefreshHp animParam4MinionRefreshHp = new AnimParam4MinionRefreshHp
			{
				target = BattleMinionSnapshot.Allocate(copyedDemonMinion),
			};
			animParam.SameTimeShow.Add(animParam4MinionRefreshHp);

			return animParam;
		}

        public static Impact514_CopyOneDemonMinionToEnemy getInstance()
        {
            if (instance == null)
            {
                instance = new Impact514_CopyOneDemonMinionToEnemy();
            }
            return instance;
        }
    }

	/// <summary>
	/// 动画参数定义
	/// </summary>
	public class Impact514AnimParam: BaseBattleImpactAnimParam
	{
		public BattleUnitSnapshot Target;

        public AnimParam4SameTimeShow SameTimeShow;

		public override IEnumerator ExecuteAnim()
		{
            // Syncs the view to the Target snapshot before the grouped animations start.
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(this.Target);
            if (battleHuman != null)
            {
                battleHuman.SyncWithLogic(this.Target);
            }
			if (SameTimeShow != null)
			{
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
			}
			yield break;
		}
	}
}
