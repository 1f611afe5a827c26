/*
 * Keeps a tree of animation containers and a cursor into it: AddAnimParam appends each non-null
 * step to the container at the cursor, SetChild moves the cursor into a newly added container and
 * BackParent moves it back up, so callers nest groups by pairing the two. The root is its own
 * parent.
 */
namespace Hot_Project
{
	public class AddAnimParamManager : HotSingleton<AddAnimParamManager>
	{
		public void SetRootQueue(IAddAnimParam data)
		{
			this.root = data;
			this.root.Parent = this.root;
			this.CurQueue = this.root;
		}

		public void AddAnimParam(AnimParamBase data, InFunPos inFunPos = InFunPos.Middle)
		{
			if (this.CurQueue == null)
			{
				this.CurQueue = this.root;
			}
			if (data != null)
			{
				this.CurQueue.Add(data);
			}
			switch (inFunPos)
			{
			case InFunPos.SetChild:
			{
				IAddAnimParam addAnimParam = data as IAddAnimParam;
				if (addAnimParam != null)
				{
					addAnimParam.Parent = this.CurQueue;
					this.CurQueue = addAnimParam;
					return;
				}
				break;
			}
			case InFunPos.BackParent:
				this.CurQueue = this.CurQueue.Parent;
				break;
			default:
				return;
			}
		}

		public void ClearOnBackRoot()
		{
			if (this.CurQueue == this.root)
			{
				this.root.Clear();
			}
		}

		public IAddAnimParam CurQueue
		{
			get
			{
				return this.curQueue;
			}
			private set
			{
				this.curQueue = value;
			}
		}

		private IAddAnimParam root = new AnimParam4QueueShow();

		private IAddAnimParam curQueue;
	}
}
