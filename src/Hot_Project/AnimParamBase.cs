/*
 * Base for animation steps: subclasses return a coroutine from ExecuteAnim, and callers in these
 * files start it on the battle scene. One shared helper flashes a unit white for an impact's first
 * cut time, or 0 when cutTime is empty. The other plays an impact's first hit effect, delayed by
 * delayEffect2 milliseconds when that is positive, and then flashes the unit and hands action to
 * EventHelper.
 */
using System;
using System.Collections;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public abstract class AnimParamBase
    {
        public abstract System.Collections.IEnumerator ExecuteAnim();
        
        public void ShowWhiteColor(ConfImpact confImpact, BattleHuman t)
        {
            float cutTime = 0f;
            if (confImpact.cutTime.Length > 0)
            {
                cutTime = confImpact.cutTime[0];
            }
            if (t != null)
                t.GetUI().ShowWhiteColor(cutTime);
        }

        public void PlayBuffEffectWithDelay(BattleHuman onWho, ConfImpact confImpact, BattleHuman fromWho = null, Action timeCallBack = null, Action action = null)
        {
            // An impact with no hit effects produces nothing here: no effect, no white flash, and
            // action is not handed on.
            if (confImpact.hitEffect.Length != 0)
            {
                if (confImpact.delayEffect2 > 0)
                {
                    UnityUtil.SetTimeOut(confImpact.delayEffect2 / 1000f, delegate
                    {
                        MatchEffectManager.showSKillEffectNew(onWho, confImpact.hitEffect[0], confImpact.delayEffect2, fromWho, timeCallBack);
                        this.ShowWhiteColor(confImpact, onWho);
                        EventHelper.Instance.Do(action);
                    });
                }
                else
                {
                    MatchEffectManager.showSKillEffectNew(onWho, confImpact.hitEffect[0], confImpact.delayEffect2, fromWho, timeCallBack);
                    this.ShowWhiteColor(confImpact, onWho);
                    EventHelper.Instance.Do(action);
                }
            }
        }
    }
}
