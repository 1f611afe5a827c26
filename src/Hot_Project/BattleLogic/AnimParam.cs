/*
 * Data for animation playback: a passive-skill snapshot with its own id and collected effects, and
 * a holder that plays two optional impact animations one after the other.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project.BattleLogic
{
    public class PassiveSkillSnapshot
    {
        public int Id;
        public List<NormalSkillEffect> normalSkillEffects = new List<NormalSkillEffect>(); 
        public Impact107AnimParam Impact107AnimParam;

        public PassiveSkillSnapshot()
        {
            Id=IDGenerator.GenerateID();
        }

        /// <summary>
        /// Shares the source's effect list, so Reset on either object clears both. A null source
        /// leaves Id at 0 with a fresh list.
        /// </summary>
        public PassiveSkillSnapshot(PassiveSkillSnapshot snapshot)
        {
            if (snapshot == null)
                return;
            Id = snapshot.Id;
            Impact107AnimParam = snapshot.Impact107AnimParam;
            normalSkillEffects = snapshot.normalSkillEffects;
        }

        /// <summary>
        /// Keeps Id, so the snapshot keeps its identity across resets.
        /// </summary>
        public void Reset()
        {
            this.Impact107AnimParam = null;
            normalSkillEffects.Clear();
        }
    }

    public class AddPowerAnimParam
    {
        public Impact44AnimParam Impact44AnimParam;
        public Impact105AnimParam Impact105AnimParam;

        /// <summary>
        /// Yields the 44 enumerator before the 105 one and skips whichever is null.
        /// </summary>
        public IEnumerator ExecuteAnim()
        {
            if (Impact44AnimParam != null)
                yield return Impact44AnimParam.ExecuteAnim();
            if (Impact105AnimParam != null)
                yield return Impact105AnimParam.ExecuteAnim();
        }
    }
}
