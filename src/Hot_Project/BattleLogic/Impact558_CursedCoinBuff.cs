/*
 * Runs a cursed coin buff with three faces. Init rolls a face from 1 to 3 using weights data4 to
 * data6, shifted by the Impact560 bonus of the buff's creator, and stores it in leftCountNum.
 * Execute runs when the buffed target takes damage. The face selects a hurt percentage (data1 to
 * data3) and a matching icon, and the target takes that share of the damage as real hurt.
 * Impact559.Calculate then records a power reward for the attacker. Finally the coin buff is
 * cleared and the buff display refreshed. Calculate must run before the clear, because it reads
 * this buff from the target.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic{
    public class Impact558_CursedCoinBuff:ImpactFuncInterface{
        private static Impact558_CursedCoinBuff instance;

        /// <summary>
        /// Returns null when either unit is dead, the model is null, damage is not positive, the
        /// target has no coin buff or config, or the face is outside 1 to 3.
        /// </summary>
        public object Execute(AbstractBattleUnit target,AbstractBattleUnit mine,BattleLogicModel model,int damage)
        {
            if (target == null || target.Hp <= 0 || target.isDead())
            {
                return null;
            }
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }
            if (damage <= 0)
            {
                return null;
            }

            BattleBuff buff=target.getBuffWithType((int)ImpactType.Impact558_CursedCoinBuff,0,false);
            if (buff == null)
            {
                return null; // its buff is cleared, no need to execute
            }
            ConfImpact confImpact=buff.getConf();
            if (confImpact == null)
            {
                return null;
            }
            int leftCount=buff.leftCountNum;
            if (leftCount <= 0)
            {
                return null;
            }
            int hurtRate=0;
            string buffIconName="";
            if (leftCount == 1)
            {
                hurtRate=confImpact.data1;
                buffIconName=confImpact.buffIcon;
            }
            else if (leftCount == 2)
            {
                hurtRate=confImpact.data2;
                buffIconName=confImpact.buffIcon2;
            }
            else if (leftCount == 3)
            {
                hurtRate=confImpact.data3;
                buffIconName=confImpact.buffIcon3;
            }
            else
            {
                return null;
            }
            // For example, 1000 damage with a 30 percent face gives 300. A result of 0 returns
            // null and leaves the buff on the target.
            int hurt=(int)(damage*hurtRate/100f);
            if (hurt <= 0)
            {
                return null;
            }
            Impact558AnimParam animParam=new Impact558AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            object hurtParam=ImpactRealHurt.getInstance().Execute(target,confImpact,hurt,true,HurtSource.HurtSkill,buffIconName);
            if (hurtParam != null)
            {
                animParam.SameTimeShow.Add(hurtParam);
            }

            // trigger 559
            Impact559_AddPowerWhenHitCursedCoin.getInstance().Calculate(target,mine,model);

            // clear buff
            target.clearBuffWithImpactSnSafety(confImpact.sn);
            AnimParam4Buffs animParam4Buffs=new AnimParam4Buffs();
            animParam4Buffs.Allocate(target,true,false);
            animParam.SameTimeShow.Add(animParam4Buffs);
            return animParam;
        }

        /// <summary>
        /// Only acts on a buff of type Impact558 with a living owner. If no face is chosen,
        /// leftCountNum is left as it was.
        /// </summary>
        public void Init(AbstractBattleUnit mine,BattleBuff battleBuff,BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return;
            }
            if (battleBuff == null)
            {
                return;
            }
            if (battleBuff.getType() != (int)ImpactType.Impact558_CursedCoinBuff)
            {
                return;
            }
            if (model == null)
            {
                return;
            }
            ConfImpact confImpact=battleBuff.getConf();
            if (confImpact == null)
            {
                return;
            }
            // see if talent can help
            int reduceCoeffcient=Impact560_ImproveCursedCoinRate.getInstance().Calculate(battleBuff.startHuman,model);

            // choose one of three
            int allRate=(confImpact.data4-reduceCoeffcient*2)+(confImpact.data5+reduceCoeffcient)+(confImpact.data6+reduceCoeffcient);
            int ran=model.rand.nextInt(model,allRate,BattleRandomType.RANDOMIZE);
            int face=0;
            // Cumulative bounds with <=. With 40/35/25, a roll up to 40 gives face 1, up to 75
            // face 2, and up to 100 face 3.
            if (ran <= (confImpact.data4-reduceCoeffcient*2))
            {
                face=1;
            }
            else if (ran <= (confImpact.data5+reduceCoeffcient+(confImpact.data4-reduceCoeffcient*2)))
            {
                face=2;
            }
            else if (ran <= (confImpact.data6+reduceCoeffcient+(confImpact.data5+reduceCoeffcient)+(confImpact.data4-reduceCoeffcient*2)))
            {
                face=3;
            }
            else
            {
                return;
            }
            battleBuff.leftCountNum=face;
        }
        public static Impact558_CursedCoinBuff getInstance()
        {
            if (instance == null)
            {
                instance = new Impact558_CursedCoinBuff();
            }
            return instance;
        }
    }
    public class Impact558AnimParam:BaseBattleImpactAnimParam{
        public AnimParam4SameTimeShow SameTimeShow;
        public override IEnumerator ExecuteAnim ()
        {
            if (SameTimeShow != null)
            {
                HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(SameTimeShow.ExecuteAnim());
            }
            yield break;
            
        }
    }
}
