/*
 * Container that plays its steps strictly one after another: each dequeued step's coroutine is
 * yielded, so Unity waits for it to finish before the next starts. Playing drains the queue, and
 * AddAnimParamManager uses one as its root.
 */
using System.Collections;
using System.Collections.Generic;

namespace Hot_Project
{
	public class AnimParam4QueueShow : AnimParamBase, IAddAnimParam
	{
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
			while (this.showOnQueue.Count > 0)
			{
				AnimParamBase animParamBase = this.showOnQueue.Dequeue();
				if (animParamBase != null)
				{
					yield return animParamBase.ExecuteAnim();
				}
			}
			yield return null;
			yield break;
		}

		public void Add(AnimParamBase data)
		{
			this.showOnQueue.Enqueue(data);
		}

		public void Clear()
		{
			this.showOnQueue.Clear();
		}

		private IAddAnimParam parent;

		private Queue<AnimParamBase> showOnQueue = new Queue<AnimParamBase>();
	}
}
