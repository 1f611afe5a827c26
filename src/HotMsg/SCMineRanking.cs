/*
 * Message 6022 carries an optional int myrank (field 1), a repeated DRankingInfo list (field 2)
 * and an optional long nextRefreshTime (field 3). The two scalars keep has-flags, but Encode
 * decides by value: each is written only when it is non-zero. The list gets one nested message per
 * element, between the two scalars. Decode clears the list and accepts the fields in any order.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class SCMineRanking : MessageBase
	{
		public override int MessageID
		{
			get
			{
				return 6022;
			}
		}

		/// <summary>
		/// The setter raises the has-flag. Resetmyrank only lowers it, so the getter keeps
		/// returning the old value.
		/// </summary>
		public int myrank
		{
			get
			{
				return this.__pbn__myrank;
			}
			set
			{
				this.has__pbn__myrank = true;
				this.__pbn__myrank = value;
			}
		}

		public bool myrankSpecified
		{
			get
			{
				return this.has__pbn__myrank;
			}
		}

		public void Resetmyrank()
		{
			this.has__pbn__myrank = false;
		}

		private bool has__pbn__myrank;

		private int __pbn__myrank;

		/// <summary>
		/// The list starts empty. Decode clears it in place and appends each decoded entry.
		/// </summary>
		public List<DRankingInfo> rankings
		{
			get;
			set;
		} = new List<DRankingInfo>();

		public long nextRefreshTime
		{
			get
			{
				return this.__pbn__nextRefreshTime;
			}
			set
			{
				this.has__pbn__nextRefreshTime = true;
				this.__pbn__nextRefreshTime = value;
			}
		}

		public bool nextRefreshTimeSpecified
		{
			get
			{
				return this.has__pbn__nextRefreshTime;
			}
		}

		public void ResetnextRefreshTime()
		{
			this.has__pbn__nextRefreshTime = false;
		}

		private bool has__pbn__nextRefreshTime;

		private long __pbn__nextRefreshTime;

		public override void Encode(CodedOutputStream writer)
		{
			// A myrank of 0 is not written even if it was explicitly set, so a receiver cannot
			// tell it from an absent rank.
			if (this.myrank != 0)
			{
				writer.WriteTag(8);
				writer.WriteInt32(this.myrank);
			}
			for (int i = 0; i < this.rankings.Count; i++)
			{
				// Tag 18 is field 2, length-delimited (2 << 3 | 2 = 18). A null element leaves the
				// delegate writing nothing.
				writer.WriteTag(18);
				DRankingInfo itor = this.rankings[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
						return;
					}
				});
			}
			if (this.nextRefreshTime != 0L)
			{
				writer.WriteTag(24);
				writer.WriteInt64(this.nextRefreshTime);
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// The list is cleared, but myrank and nextRefreshTime are not. They keep earlier
			// values and flags unless they are present in this input.
			this.rankings.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				if (tag != 8U)
				{
					if (tag != 18U)
					{
						if (tag != 24U)
						{
							reader.SkipLastField();
						}
						else
						{
							this.nextRefreshTime = reader.ReadInt64();
						}
					}
					else
					{
						// A new DRankingInfo is built for each field-2 entry and appended in
						// arrival order.
						DRankingInfo o = null;
						reader.ReadMessage(delegate(CodedInputStream msgr)
						{
							o = new DRankingInfo();
							o.Decode(msgr);
						});
						this.rankings.Add(o);
					}
				}
				else
				{
					// The value is assigned through the setter, so reading field 1 also sets
					// myrankSpecified, even when the decoded value is 0.
					this.myrank = reader.ReadInt32();
				}
			}
		}
	}
}
