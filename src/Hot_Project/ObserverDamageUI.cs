/*
 * Singleton gate: ShowPowerOff starts an observer-destroy animation only when none is playing, and
 * that animation's completion callback clears the flag. Calls made meanwhile are dropped, not
 * queued.
 */
using UnityEngine;

namespace Hot_Project
{
    public class ObserverDamageUI : HotSingleton<ObserverDamageUI>
    {
        private bool isLPlayeing
        {
            get;
            set;
        }
        public void ShowPowerOff(BattleEnemy battleEnemy)
        {
            if (!isLPlayeing)
            {
                battleEnemy.enemyItem.ShowObserverDestroyUI(AnimationComplete);
            }
            isLPlayeing = true;
        }

        //动画播完就应该吧这值设置回 false 表示动画播放结束可呼叫下一个
        public void AnimationComplete()
        {
            isLPlayeing = false;
        }
    }
}
