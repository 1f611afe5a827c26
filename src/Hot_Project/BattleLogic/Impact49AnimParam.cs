/*
 * Plays a summon impact's animation. It first syncs the unit's view with its logic state. If
 * summoning was blocked, it shows the protected text; otherwise it schedules each minion's add
 * animation, waits until a later scheduled task has run, and refreshes the minion list. Finally it
 * shows the configured hit effect after delayEffect2 milliseconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project.BattleLogic
{
    public class Impact49AnimParam : BaseBattleImpactAnimParam
    {
        public bool CantSummonMinion; //是否是不能召唤小怪类型
        public ConfImpact ConfImpact;
        //小怪相关
        public List<BattleUnitAddMinionAnimParam> MinionAnimParamList;
        public AnimParam4SameTimeShow RefreshMinionListAnimParam; //此处是召唤全部结束之后，再一键刷新
        public override IEnumerator ExecuteAnim()
        {
            var target = BattleManager.Instance.battleInfo.GetBattleHuman(t);
            if (target == null)
                yield break;

            target.SyncWithLogic(t);

            //不能召唤小怪
            if (CantSummonMinion)
            {
				// Blocked summons end here, so no minion animations, list refresh or hit effect
				// play.
				target.GetUI().showHurtText(LanguageManager.Instance.GetLanguageText("battle_text_protect"), DamageUI.missSkin, false, null);
                
				yield break;

            }
            if (MinionAnimParamList != null)
            {
                for (int i = 0; i < MinionAnimParamList.Count; i++)
                {
                    // Declared inside the loop body, so each scheduled delegate captures its own
                    // entry.
                    var minionAnimParam = MinionAnimParamList[i];
                    if (minionAnimParam == null)
                        continue;

                    BattleTask.Instance.Schedule(delegate
                    {
                        BattleManager.Instance.battleInfo.battleScene.StartCoroutine(minionAnimParam.ExecuteAnim());
                    });
                }
            }

            //容错一下，Task有可能放到DoTween那里会执行不了
            bool hasAddAllMinion = false;
            // The flag is set only when BattleTask runs this delegate. The loop below yields one
            // frame at a time until then, so the refresh cannot start earlier.
            BattleTask.Instance.Schedule(delegate
            {
                hasAddAllMinion = true;
            });

            while (!hasAddAllMinion)
                yield return null;

            //刷新小怪列表，放到执行有小怪列表之后执行 --------------
            if (RefreshMinionListAnimParam != null)
            {
                BattleManager.Instance.battleInfo.battleScene.StartCoroutine(RefreshMinionListAnimParam.ExecuteAnim());
            }
            //end 刷新小怪列表先放到执行有小怪列表之后执行 --------------
            
            EventHelper.Instance.Do(target.CheckMinionGroup);
            // Requires ConfImpact to be set; an empty hitEffect array skips both the wait and the
            // effect.
            if (this.ConfImpact.hitEffect.Length != 0)
            {
                if (this.ConfImpact.delayEffect2 > 0)
                {
                    // Converts milliseconds to seconds: delayEffect2 of 500 waits 0.5 seconds. The
                    // same value is also passed to showSKillEffectNew.
                    yield return new WaitForSeconds((float)this.ConfImpact.delayEffect2/1000f);
                }
                MatchEffectManager.showSKillEffectNew( target, this.ConfImpact.hitEffect[0], this.ConfImpact.delayEffect2, null, null );
                ShowWhiteColor(this.ConfImpact, target);
            }
        }
    }
}
