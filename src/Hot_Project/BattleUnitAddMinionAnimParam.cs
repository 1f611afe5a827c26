/*
 * Updates one unit's minion list on the view side. New minions are built from their snapshots,
 * inserted at the front and given their spawn effect; then each minion whose id is in the removal
 * list is taken out, has its demon debuffs cleared and plays a fast death. A null add or remove
 * list is logged and skipped. If the owner unit is gone, nothing happens, not even the shared
 * effects that otherwise start last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class BattleUnitAddMinionAnimParam : AnimParamBase
    {
        public BattleUnitPos t;
        public List<MinionInfoAnimParam> MinionInfoAnimParamList;
		public List<int> RemoveMinionIds;
		public AnimParam4SameTimeShow sameTimeShow = new AnimParam4SameTimeShow();
		public class MinionInfoAnimParam
		{
			public int MinionId;
			public int MinionSn;
			public bool IsMinion;
			public BattleUnitPos Father;
			public BattleUnitPos GodFather;
			public int Inherit;
			public BattleMinionSpecialType MinionSpecialType;
			public BattleMinionSnapshot minionSnapshot;
			public BattleSkillDoEffectAnimParam skillEffect;
		}

		public override IEnumerator ExecuteAnim ()
		{
			BattleHuman battleHuman = HotSingleton<BattleManager>.Instance.GetBattleHuman (t);
			if (battleHuman == null) {
				yield break;
			}
			if (MinionInfoAnimParamList == null) {
				HotLog.Error ("animParam.MinionInfoAnimParamList 为空");
			} else {
				for (int i = 0; i < MinionInfoAnimParamList.Count; i++) {
					MinionInfoAnimParam minion = MinionInfoAnimParamList [i];
					BattleHuman Father = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (minion.Father);
					BattleHuman GodFather = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman (minion.GodFather);
					BattleMinionData battleMinionData = new BattleMinionData (minion.MinionId, minion.IsMinion, Father, GodFather, minion.MinionSn, minion.Inherit);
					battleMinionData.SetMinionSpecialType (minion.MinionSpecialType);
					battleMinionData.SyncWithLogicMinionData (minion.minionSnapshot);
					// Front insertion puts the newest minion first, so adding A and then B leaves
					// B ahead of A.
					battleHuman.MinionList.Insert (0, battleMinionData);
					battleMinionData.AddMinionMovie (minion.skillEffect);
				}
			}

			if (RemoveMinionIds == null) {
				HotLog.Error ("animParam.RemoveMinionIds 为空");
			} else {
				BattleMinionData minion2;
				for (int i = 0; i < RemoveMinionIds.Count; i++) {
					int minionId2 = RemoveMinionIds [i];

					for (int p = 0; p < battleHuman.MinionList.Count; p++) {
						minion2 = battleHuman.MinionList [p];

						if (minion2.id == minionId2) {
							// Only the first minion with a matching id is removed, and the break
							// stops the inner loop before the shifted list could be walked any
							// further.
							battleHuman.MinionList.Remove (minion2);

							minion2.ClearDemonDebuff ();
							minion2.PlayDeadMovieQuickly ();

							break;
						}
					}
					
				}
			}

			HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine (sameTimeShow.ExecuteAnim ());
		}
    }
}
