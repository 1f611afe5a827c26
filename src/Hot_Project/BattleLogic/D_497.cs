/*
 * Adds each buff listed in the impact's num array to a target. When the target's relation type
 * equals data1, the resulting buff is marked as protected from clearing. Add results and buff-icon
 * refreshes are collected in one AnimParam4SameTimeShow, which Impact497AnimParam starts on the
 * battle scene.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class Impact497_AddBuffByTargetColor
    {
        private static Impact497_AddBuffByTargetColor instance;
        
		//497技能效果实现：给目标添加BUFF，目标关系类型等于data1时，添加的buff不可被清除。
		public object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, BattleLogicModel model, ConfImpact confImpact)
		{
            if (mine == null || mine.Hp <= 0 || mine.isDead())
                return null;

			if (target == null || target.Hp <= 0 || target.isDead())
				return null;

            if (model == null || confImpact == null)
                return null;

			int relationType = confImpact.data1;//目标关系类型
            int[] buffIds = confImpact.num;//给目标添加的buffId

			//同时表现所有技能动作
            var animParam = new Impact497AnimParam();
            animParam.SameTimeShow = new AnimParam4SameTimeShow();

			for(int i = 0; i< buffIds.Length; ++i)
			{
				int buffid = buffIds[i];
				ConfImpact buff = ConfImpact.Get(buffid);
                // Ids whose config is missing, or whose buffGroup is not a buff type, are skipped
                // without any animation.
                if (buff != null && BattleLogicUtils.isBuffType(buff.buffGroup))
                {
					//添加buff
					object retParam = ImpactAddBuff.getInstance().Execute(-1, -1, false, target, buff, mine.getSkillLevel(), mine, model);

                    if (retParam != null)
                    {
						//添加buff的表现
                        animParam.SameTimeShow.Add(retParam);
                    }

				   // The lookup by sn runs even when the add produced no anim param, so a buff
				   // with this id that was already on the target gets protected as well.
				   BattleBuff b = target.getBuffWithSn(buffid);
					//目标关系符合且buff已添加，则设置为不可清除
					if (target.getRelation() == relationType && b != null)
					{
                        b.IsProtectFromClear = true;

                        AnimParam4Buffs animParam4Buffs = new AnimParam4Buffs();
						// Queues a buff-icon refresh for the target so the changed buff state is
						// shown.
						animParam4Buffs.Allocate(target, true, false);
						animParam.SameTimeShow.Add(animParam4Buffs);
					}
                }
            }
            return animParam;
        }
        public static Impact497_AddBuffByTargetColor getInstance()
        {
            if (instance == null)
            {
                instance = new Impact497_AddBuffByTargetColor();
            }

            return instance;
        }
    }
    public class Impact497AnimParam : BaseBattleImpactAnimParam
    {
        public AnimParam4SameTimeShow SameTimeShow;

        public override IEnumerator ExecuteAnim()
        {
            if (SameTimeShow != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
        }
    }
}
