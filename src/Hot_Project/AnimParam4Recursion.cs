using System.Collections.Generic;

namespace Hot_Project
{
    /// <summary>
    /// Groups child steps so they all start together; every item passed to Add is kept as given,
    /// so any step type can be grouped.
    /// </summary>
    public class AnimParam4Recursion : AnimParamBase, IAddAnimParam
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
            if (showOnSame != null)
            {
                for (int i = 0; i < showOnSame.Count; i++)
                {
                    AnimParamBase param = showOnSame[i];
                    if (param != null)
                    {
                        // Children are started, not awaited, so this coroutine ends after one
                        // frame while they keep running.
                        BattleManager.Instance.battleInfo.battleScene.StartCoroutine(param.ExecuteAnim());
                    }
                }
            }
            yield return null;
        }

        public void Add(AnimParamBase data)
        {
            showOnSame.Add(data);
        }

        public void Clear()
        {
            showOnSame.Clear();
        }
    }
}
