/*
 * Describes one wave of a skill's bullet effect between two skill points. doFly looks up the
 * bullet config by the wave index in the impact's bulletID list and dispatches on its type to a
 * MatchEffectManager display routine, handing it the arrival callback given at construction.
 */
using System;

namespace Hot_Project
{
	public class BattleSkillBulletWave
	{
		public BattleSkillBulletWave(SkillPoint mine, SkillPoint t, ConfSkill confSkill, ConfImpact _bulletImpact, Action arriveCallBack = null, int waveNum = 0)
		{
			this.mine = mine;
			this.t = t;
			this.confSkill = confSkill;
			this.arriveCallBack = arriveCallBack;
			this._waveNum = waveNum;
			this.bulletImpact = _bulletImpact;
		}

		public void doFly()
		{
			this.fly(this.arriveCallBack);
		}

		private void fly(Action callBack = null)
		{
			ConfImpact conf = this.bulletImpact;
			// _waveNum indexes bulletID, so it must be below the list length; the default 0 picks
			// the first bullet.
			HotConfBullet hotConfBullet = HotConfBullet.Get(conf.bulletID[this._waveNum]);
			if (hotConfBullet.type == 1)
			{
				MatchEffectManager.ShowSKillBullet1(this.mine, this.t, hotConfBullet, callBack);
				return;
			}
			if (hotConfBullet.type == 2)
			{
				// Type 2 also receives the impact's delayTime plus delayEffect as one combined
				// delay.
				MatchEffectManager.showSKillBullet2(this.mine, this.t, hotConfBullet, callBack, conf.delayTime + conf.delayEffect);
				return;
			}
			if (hotConfBullet.type == 3)
			{
				// Types 3 and 4 ignore the given points and use the hero or enemy skill point
				// picked by the target's runtime type; type 3 passes false for the hero side and
				// true for the enemy, type 4 true for both.
				if (this.t is BattleHeroData)
				{
					MatchEffectManager.showSKillBullet3(HotSingleton<BattleManager>.Instance.battleInfo.getHeroSkillPoint(), hotConfBullet, callBack, false);
					return;
				}
				if (this.t is BattleEnemy)
				{
					MatchEffectManager.showSKillBullet3(HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint, hotConfBullet, callBack, true);
					return;
				}
			}
			else if (hotConfBullet.type == 4)
			{
				if (this.t is BattleHeroData)
				{
					MatchEffectManager.showSKillBullet3(HotSingleton<BattleManager>.Instance.battleInfo.getHeroSkillPoint(), hotConfBullet, callBack, true);
					return;
				}
				if (this.t is BattleEnemy)
				{
					MatchEffectManager.showSKillBullet3(HotSingleton<BattleManager>.Instance.battleInfo.enemySkillPoint, hotConfBullet, callBack, true);
					return;
				}
			}
			else
			{
				if (hotConfBullet.type == 5)
				{
					MatchEffectManager.showSKillBullet5(this.mine, this.t, hotConfBullet, callBack);
					return;
				}
				if (hotConfBullet.type == 6)
				{
					MatchEffectManager.showSKillBullet6(this.mine, this.t, hotConfBullet, callBack);
					return;
				}
				if (hotConfBullet.type == 7)
				{
					MatchEffectManager.showSKillBullet7(this.mine, this.t, hotConfBullet, callBack);
					return;
				}
				// Any other type shows no effect and passes the callback to
				// EventHelper.Instance.Do.
				EventHelper.Instance.Do(callBack);
			}
		}

		private SkillPoint mine;

		private SkillPoint t;

		private ConfSkill confSkill;

		private Action arriveCallBack;

		private int _waveNum;

		private ConfImpact bulletImpact;
	}
}
