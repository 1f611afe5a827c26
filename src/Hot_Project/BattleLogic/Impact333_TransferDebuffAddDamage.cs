/*
 * Runs the debuff-bounce impact named by data1 through Impact167, then deals extra damage to the
 * units it reports. Each reported unit without a fire-shield buff takes data2 times its count as
 * special-skill damage, while a running total of counts is kept within data3. The bounce animation
 * and each hit's animation are bundled into Impact333AnimParam, which plays them in order.
 */
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// 333 减益互转，若无减益则附加数值输出
    /// </summary>
    public class Impact333_TransferDebuffAddDamage : ImpactFuncInterface
    {
        private static Impact333_TransferDebuffAddDamage instance;
        /// <summary>
        /// impact333 减益互转，若无减益则附加数值输出
        /// </summary>
        /// <param name="elementReflectBuff">反射前目标的buff</param>
        /// <param name="elementPCount">弹射次数</param>
        /// <param name="isProtect">反射前是否有隔挡保护</param>
        /// <param name="target">反射前弹射目标</param>
        /// <param name="confImpact">反射buff</param>
        /// <param name="isLast">是否完结</param>
        /// <param name="model"></param>
        public object Execute(int elementReflectBuff, int elementPCount, bool isProtect,
            AbstractBattleUnit target, ConfImpact confImpact, bool isLast, BattleLogicModel model)
        {
            // data1 is the id of the Impact167 config. An unknown id returns null before anything
            // happens.
            ConfImpact confImpact167=ConfImpact.Get(confImpact.data1);
            if(confImpact167==null)
                return null;
            object animParam167=Impact167.getInstance().Execute(elementReflectBuff,elementPCount,isProtect,target,confImpact167,isLast,model,out List<Impact333Item> hurtList);
            // When no units are reported, null is returned and the Impact167 animation param is
            // dropped.
            if(hurtList==null || hurtList.Count==0)
                return null;
            Impact333AnimParam animParam = new Impact333AnimParam()
            {
                AnimParam167 = (Impact167AnimParam)animParam167,
                hurtDataAnimParamList = new List<Impact333AnimParamItem>()
            };
            int totalCount=0;
            for (int i = 0; i < hurtList.Count; i++)
            {
                AbstractBattleUnit enemy=hurtList[i].Target;
                // Units with an Impact487 fire-shield buff are skipped, and their count is not
                // added to the total.
                BattleBuff battleBuff = enemy.getBuffWithType((int)ImpactType.Impact487_FireShield, 0);
                if (battleBuff == null)
                {
                    int count=hurtList[i].Count;//找到对应目标 多少个减益
                    totalCount+=count;
                    // The cap includes the current unit. With data3 5 and counts 2, 2, 3, the
                    // first two units are hit (total 4). The third brings the total to 7 and
                    // breaks, which also ends the loop for every later unit.
                    if(totalCount>confImpact.data3)//如果减益totalcount次数超过了就不再执行
                        break;
                    // Example: data2 100 and a count of 3 give 300 damage.
                    HurtParam hurtParam=new HurtParam()
                    {
                        isSpecialSkill = true,
                        damage=confImpact.data2*count
                    };
                    enemy.Hurt(hurtParam);//增加效果 取消真伤，因为能否真伤取决于首次伤害能否伤害
                    Impact333AnimParamItem hurtDataAnimParam = new Impact333AnimParamItem();
                    // The shown and real damage are read from hurtParam after Hurt has filled them
                    // in, and the unit's current hurt animation param is captured at this point.
                    hurtDataAnimParam.hurtDataAnimParam = new HurtDataAnimParam() { damage = hurtParam.playAnimDamage, playDamage = hurtParam.realDamage, confImpact = confImpact, BattleUnitHurtAnimParam = enemy.MBattleUnitHurtAnimParam };
                    hurtDataAnimParam.t = BattleUnitSnapshot.Allocate(enemy);
                    hurtDataAnimParam.ConfImpact = confImpact;
                    animParam.hurtDataAnimParamList.Add(hurtDataAnimParam);
                }
            }
            return animParam;
        }
        public static Impact333_TransferDebuffAddDamage getInstance()
        {
            if (instance == null)
            {
                instance = new Impact333_TransferDebuffAddDamage();
            }
            return instance;
        }
    }

}
