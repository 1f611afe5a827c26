/*
 * Runs a group of animation steps in the order they were added, starting each as its own coroutine
 * on the battle scene so they overlap, with DelayTime milliseconds between successive starts; the
 * group is emptied after one run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Hot_Project
{
	public class AnimParam4DelayTimeShow : AnimParamBase, IAddAnimParam
	{
		public AnimParam4DelayTimeShow(int delayTime)
		{
			this.DelayTime = delayTime;
		}

		public IAddAnimParam Parent
		{
			get
			{
				return this.parent;
			}
			set
			{
				this.parent = value;
			}
		}

		public override IEnumerator ExecuteAnim()
		{
			this.waitForDelayTime = new WaitForSeconds((float)this.DelayTime / 1000f);
			for (int i = 0; i < this.showOnSame.Count; i++)
			{
				AnimParamBase animParamBase = this.showOnSame[i];
				if (animParamBase != null)
				{
					// The step at index 0 starts at once; e.g. DelayTime 200 with three steps
					// starts them at 0, 0.2 and 0.4 seconds.
					if (this.DelayTime > 0 && i != 0)
					{
						yield return this.waitForDelayTime;
					}
					HotSingleton<BattleManager>.Instance.battleInfo.battleScene.StartCoroutine(animParamBase.ExecuteAnim());
				}
			}
			this.showOnSame.Clear();
			yield return null;
			yield break;
		}

		public void Add(AnimParamBase data)
		{
			if (data != null)
			{
				this.showOnSame.Add(data);
			}
		}

		public void Add(object data)
		{
			AnimParamBase animParamBase = data as AnimParamBase;
			if (animParamBase != null)
			{
				this.showOnSame.Add(animParamBase);
			}
		}

		public void Clear()
		{
			this.showOnSame.Clear();
		}

		private IAddAnimParam parent;

		public int DelayTime;

		private List<AnimParamBase> showOnSame = new List<AnimParamBase>();

		private WaitForSeconds waitForDelayTime;
	}
}
