/*
 * Finds the first type-234 impact among a skill's enemy-side impact ids. When the hit killed the
 * enemy and any success roll passes, it spawns data1 dragon-slayer gems around the target through
 * Impact200CreateDragonSlayerGem and bundles their animations to play together. It returns null
 * when no such impact is configured, when the roll fails, when data1 is not positive, or when
 * there was no kill.
 */
using System;

namespace Hot_Project.BattleLogic
{
    public class Impact234_Generate_N_GemOnKillEnemy : ImpactFuncInterface
    {
        private static Impact234_Generate_N_GemOnKillEnemy instance;

        public Object Execute(AbstractBattleUnit mine, AbstractBattleUnit target, ConfSkill confSkill, Int32 level, Boolean isKilledEnemy, BattleLogicModel model)
        {
            ConfImpact confImpactGen4Enemy = null;
            //从技能配置,获得 对敌人造成impact技能的id
            for (int j = 0; j < confSkill.impactEnemy.Length; j++)
            {
                confImpactGen4Enemy = ConfImpact.Get(confSkill.impactEnemy[j]);
                if (confImpactGen4Enemy == null)
                {
                    HotLog.Error("impact表没有sn:{0}", confSkill.impactEnemy[j]);
                    continue;
                }

                //从技能对应的impact列表中,找到第一个234对应的impact配置
                if (confImpactGen4Enemy.type == (Int32)ImpactType.Impact_234_Generate_N_GemOnKillEnemy)
                {
                    break;
                }

                // This resets the variable after each entry that does not match. If the loop ends
                // without a break, the null check below then means nothing was found, not whatever
                // config was looked up last.
                confImpactGen4Enemy = null;
            }

            if (confImpactGen4Enemy == null)
            {
                //没找到,返回空
                return null;
            }
            //判断成功下
            Boolean isSuccess = true;

            //为了保障其他个行为随机数的不变动,把成功率小于100才产生随机数放到里面
            if (confImpactGen4Enemy.successRate < 100)
            {
                isSuccess = BattleLogicUtils.isSuccess(model, confImpactGen4Enemy.successRate, model.rand, BattleRandomType.ImpactRandomSuccess, confImpactGen4Enemy.sn);
            }

            if (!isSuccess)
            {
                return null;
            }
            if (confImpactGen4Enemy.data1 <= 0)
            {
                return null;
            }

            // The kill check comes after the roll, so a success rate below 100 takes a random draw
            // on every call, kill or not. Moving this check earlier would shift the draws that
            // later actions receive.
            if (!isKilledEnemy)
            {
                return null;
            }
            //生成n子
            AnimParam4SameTimeShow animParam4SameTimeShow = new AnimParam4SameTimeShow();
            // Each pass asks Impact200 for one gem, passing index -1 and false. Null results are
            // skipped, so the bundle can hold fewer than data1 animations and can be empty.
            for (int i = 0; i < confImpactGen4Enemy.data1; i++)
            {
                AnimParamBase animParam4Generate = Impact200CreateDragonSlayerGem.getInstance().LogicFun(-1, false,
                    target, confImpactGen4Enemy, level, mine, model) as AnimParamBase;
                if (animParam4Generate != null)
                {
                    animParam4SameTimeShow.Add(animParam4Generate);
                }
            }

            return animParam4SameTimeShow;
        }

        public static Impact234_Generate_N_GemOnKillEnemy getInstance()
        {
            if (instance == null)
            {
                instance = new Impact234_Generate_N_GemOnKillEnemy();
            }

            return instance;
        }
    }
}
