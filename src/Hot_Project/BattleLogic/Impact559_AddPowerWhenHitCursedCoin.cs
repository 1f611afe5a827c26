using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    /// <summary>
    /// Turns cursed coin hits into power in two phases.
    /// </summary>
    public class Impact559_AddPowerWhenHitCursedCoin:ImpactFuncInterface{
        private static Impact559_AddPowerWhenHitCursedCoin instance;

        /// <summary>
        /// Execute runs later. Once its round check passes, it records the round and, when only one
        /// target was registered, keeps only the larger stored value. It then converts each
        /// remaining value into power and zeroes it.
        /// </summary>
        public object Execute(AbstractBattleUnit mine,BattleLogicModel model)
        {
            if (mine == null || mine.Hp <= 0 || mine.isDead())
            {
                return null;
            }
            if (model == null)
            {
                return null;
            }

            BattleBuff buff=mine.getBuffWithType((int)ImpactType.Impact559_AddPowerWhenHitCursedCoin,0,false);
            if (buff == null)
            {
                return null;
            }
            // Nothing stored by Calculate means nothing to convert.
            if (buff.attackedNum <= 0 && buff.attackNum <= 0)
            {
                return null;
            }
            if (!buff.canTakeEffectThisRound(model))
            {
                return null;
            }
            ConfImpact confImpact=buff.getConf();
            if (confImpact == null)
            {
                return null;
            }
            Impact559AnimParam animParam=new Impact559AnimParam(){
                SameTimeShow = new AnimParam4SameTimeShow()
            };
            // passedRound is recorded before any power is set, and this happens even if both
            // values end up granting nothing.
            buff.passedRound = model.roundTimes;
            // For example, attackNum 10 and attackedNum 20 clear attackNum, leaving only the 20 to
            // convert.
            if (buff.getPassedRoundByTargetDicCount() == 1)
            {
                // if only has one target, hit it will take attack num, hit by it will take attacked num only
                if (buff.attackNum > buff.attackedNum)
                {
                    buff.attackedNum=0;
                }
                else
                {
                    buff.attackNum=0;
                }
            }
            if (buff.attackNum > 0)
            {
                // For example, max power 100 with attackNum 15 gives 15 power.
                int attackHpValue=(int)(mine.getMaxPower()*buff.attackNum/100f);
                object attackAddParam=ImpactSetPower.getInstance().Execute(mine,attackHpValue,model,confImpact);
                buff.attackNum=0; // clear it to zero in case to be hurted by multi-target this time
                if (attackAddParam != null)
                {
                    animParam.SameTimeShow.Add(attackAddParam);
                }
            }
            if (buff.attackedNum > 0)
            {
                // Same conversion as above, for example max power 200 with attackedNum 20 gives
                // 40.
                int attackedValue=(int)(mine.getMaxPower()*buff.attackedNum/100f);
                object attackedAddParam=ImpactSetPower.getInstance().Execute(mine,attackedValue,model,confImpact);
                buff.attackedNum=0; // clear it
                if (attackedAddParam != null)
                {
                    animParam.SameTimeShow.Add(attackedAddParam);
                }
            }
            return animParam;
        }

        /// <summary>
        /// Called by Impact558 right after the coin's hurt. It returns early unless the attacker is
        /// alive and holds an Impact559 buff and the target still holds the coin buff. It then
        /// stores a percentage on the attacker's buff: attackedNum when the target died from the
        /// hit, or attackNum when the target survived.
        /// </summary>
        public void Calculate(AbstractBattleUnit target,AbstractBattleUnit mine,BattleLogicModel model)
        {
            if (mine == null  || mine.Hp <= 0 || mine.isDead())
            {
                return;
            }
            if (target == null)
            {
                return;
            }
            if (model == null)
            {
                return;
            }
            BattleBuff buff558=target.getBuffWithType((int)ImpactType.Impact558_CursedCoinBuff,0,false);
            if (buff558 == null)
            {
                return;
            }
            BattleBuff buff=mine.getBuffWithType((int)ImpactType.Impact559_AddPowerWhenHitCursedCoin,0,false);
            if (buff == null)
            {
                return;
            }

            // Checked after the coin's hurt has been applied, so a killing hit takes the
            // attackedNum path.
            if (target.isDead() || target.Hp <= 0)
            {
                // target dead
                int face=buff558.leftCountNum;
                // Stays 1 for a face outside 1 to 3.
                int addRate=1;
                if (face == 1)
                {
                    // Truncated to a whole number. For example, data1 = 250 gives 2, while data1 =
                    // 80 gives 0.
                    addRate=(int)(buff558.getConf().data1/100f);
                }
                else if (face == 2)
                {
                    addRate=(int)(buff558.getConf().data2/100f);
                }
                else if (face == 3)
                {
                    addRate=(int)(buff558.getConf().data3/100f);
                }
                // For example, buff data2 = 10 with addRate 2 gives 20. attackedNum is only ever
                // raised here, never lowered.
                int addPowerRate=buff.getConf().data2*addRate;
                if (buff.attackedNum < addPowerRate)
                {
                    buff.attackedNum=addPowerRate;
                }
                // Registers the target on the buff with the stored number. Execute reads
                // getPassedRoundByTargetDicCount for its single-target rule.
                buff.setPassedRoundByTarget(target,buff.attackedNum);
            }
            else
            {
                // target alive, only last value works
                buff.attackNum=buff.getConf().data1;
                // Registers the surviving target the same way, with the attackNum value.
                buff.setPassedRoundByTarget(target,buff.attackNum);
            }
        }
        public static Impact559_AddPowerWhenHitCursedCoin getInstance()
        {
            if (instance == null)
            {
                instance = new Impact559_AddPowerWhenHitCursedCoin();
            }
            return instance;
        }
    }
    public class Impact559AnimParam:BaseBattleImpactAnimParam{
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
