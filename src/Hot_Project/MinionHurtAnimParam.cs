/*
 * Refreshes the HP bars of minions listed as only hurt, syncing each one from its snapshot, then
 * plays the sameTimeShow group and waits for it to finish.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Hot_Project.BattleLogic;
using UnityEngine;

namespace Hot_Project
{
    public class MinionHurtAnimParam:AnimParam4Recursion
    {
        public List<BattleUnitDeadAnimParam> deadList = new List<BattleUnitDeadAnimParam>();
        public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();

        public List<BattleUnitSnapshot> onlyHurtMinonList = new List<BattleUnitSnapshot>();
        public bool IsRecoverMinion = false;
        public override IEnumerator ExecuteAnim()
        {

           if (onlyHurtMinonList != null)
           {
               // Null snapshots and minions not found by id are skipped, and the HP bar is redrawn
               // only when the minion has a UI.
               for (int i = 0; i < onlyHurtMinonList.Count; i++)
               {
                   var snapshot = onlyHurtMinonList[i];
                   if (snapshot != null)
                   {
                       var minion = HotSingleton<BattleManager>.Instance.battleInfo.GetMinion(snapshot.id);
                       if (minion != null)
                       {
                           minion.SyncWithLogic(snapshot);
                           if (minion.GetUI() != null)
                               minion.GetUI().RefreshHp(0);
                       }
                   }
               }
           }

           yield return sameTimeShow.ExecuteAnim();

           
        }
    }
}
