/*
 * Copies the full buff list of a logic unit into snapshots and pushes them to the matching
 * displayed unit. Each instance draws an increasing number at construction, and the displayed unit
 * keeps the highest number applied. A step whose number is not above the stored one is skipped
 * unless it was allocated with forced refresh. Allocate must run before ExecuteAnim, or the step
 * does nothing.
 */
using System.Collections.Generic;
using Hot_Project.BattleLogic;

namespace Hot_Project
{
    public class AnimParam4Buffs : AnimParamBase
    {
        /// <summary>
        /// A process-wide counter shared with AnimParam4BuffRefresh; GetIndex returns 0, 1, 2 and
        /// so on in call order until Reset sets it back to 0.
        /// </summary>
        public class IndexGenerator
        {
            private static int index = 0;

            public static int GetIndex()
            {
                return index++;
            }

            public static void Reset()
            {
                index = 0;
            }
        }

        public BattleUnitPos target;

        private List<BattleBuffSnapshot> buffSnapshots;

        private AbstractBattleUnit _battleUnit;

        public int index;

        public bool isForceRefresh;

        public bool isAddSyncBuff;

        public AnimParam4Buffs()
        {
            index = IndexGenerator.GetIndex();
        }

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            if (_battleUnit == null)
            {
                yield break;
            }
            var buffs = _battleUnit.getBuffs();
            // The buffs are read when the step runs, not when Allocate is called; a null list
            // gives zero iterations.
            int buffCount = buffs?.Count ?? 0;
            for (int i = 0; i < buffCount; i++)
            {
                if (buffSnapshots == null)
                {
                    buffSnapshots = new List<BattleBuffSnapshot>();
                }
                buffSnapshots.Add(BattleBuffSnapshot.Allocate(buffs[i]));
            }
            var battleHuman = HotSingleton<BattleManager>.Instance.battleInfo.GetBattleHuman(target);
            // Forced mode syncs whatever number is stored and then clears the flag. For example,
            // with stored 7 and own index 5, it still syncs and keeps 7, while the ordinary branch
            // would skip.
            if (isForceRefresh)
            {
                isForceRefresh = false;
                if (battleHuman != null)
                {
                    battleHuman.SyncBuffs(buffSnapshots, isAddSyncBuff);
                    battleHuman.refreshBuffUI();
                    if (battleHuman.index4BuffsRefresh < index)
                    {
                        battleHuman.index4BuffsRefresh = index;
                    }
                }
            }
            else if (battleHuman != null && battleHuman.index4BuffsRefresh < index)
            {
                battleHuman.index4BuffsRefresh = index;
                if (battleHuman != null)
                {
                    battleHuman.SyncBuffs(buffSnapshots, isAddSyncBuff);
                    battleHuman.refreshBuffUI();
                }
            }
            yield break;
        }

        public void Allocate(AbstractBattleUnit t, bool isforceRefresh = false, bool isaddSyncBuff = false)
        {
            _battleUnit = t;
            target = BattleUnitPos.Allocate(t);
            isForceRefresh = isforceRefresh;
            isAddSyncBuff = isaddSyncBuff;
        }
    }
}
