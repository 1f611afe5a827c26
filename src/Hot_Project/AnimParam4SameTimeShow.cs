/*
 * Groups child steps so they start together. ExecuteAnim starts each held step as its own
 * coroutine on the battle scene without waiting, empties the list and yields one frame. Add
 * ignores nulls, and the object overload also ignores anything that is not an AnimParamBase;
 * Parent is stored but not read within this class.
 */
using System.Collections.Generic;

namespace Hot_Project
{
    public class AnimParam4SameTimeShow : AnimParamBase, IAddAnimParam
    {
        private List<AnimParamBase> showOnSame = new List<AnimParamBase>();

        private IAddAnimParam parent;

        public IAddAnimParam Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public override System.Collections.IEnumerator ExecuteAnim()
        {
            for (int i = 0; i < showOnSame.Count; i++)
            {
                AnimParamBase param = showOnSame[i];
                if (param != null)
                {
                    BattleManager.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                }
            }
            showOnSame.Clear();
            yield return null;
        }

        public void Add(AnimParamBase data)
        {
            if (data != null)
            {
                showOnSame.Add(data);
            }
        }

        public void Add(object data)
        {
            var animParamBase = data as AnimParamBase;
            if (animParamBase != null)
            {
                showOnSame.Add(animParamBase);
            }
        }

        public void Clear()
        {
            showOnSame.Clear();
        }
    }
}
