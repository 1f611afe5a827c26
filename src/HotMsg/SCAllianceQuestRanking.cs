/*
 * Message 2679 carrying a result flag, an optional error code, activitySN and type (also found in
 * CSAllianceQuestRanking, ID 2678), an optional myrank, a join flag and two repeated nested lists.
 * Each DAllianceQuestLeague is written as field 7 and each DAllianceQuestHuman as field 8, one
 * length-delimited entry per list element. Decode clears both lists and then appends entries back
 * in wire order.
 */
using Google.Protobuf;
using System.Collections.Generic;
namespace HotMsg
{
	public class SCAllianceQuestRanking : MessageBase
	{
		private bool has__pbn__errorCode;
		private int __pbn__errorCode;
		/// <summary>
		/// Tri-state backing for join: -1 means unset, 0 false and 1 true. This lets joinSpecified
		/// tell an explicit false apart from no value.
		/// </summary>
		private int __pbn__join = -1;
		private bool has__pbn__myrank;
		private int __pbn__myrank;
		public override int MessageID
		{
			get
			{
				return 2679;
			}
		}
		public bool result
		{
			get;
			set;
		}
		public int errorCode
		{
			get
			{
				return this.__pbn__errorCode;
			}
			set
			{
				this.has__pbn__errorCode = true;
				this.__pbn__errorCode = value;
			}
		}
		public bool errorCodeSpecified
		{
			get
			{
				return this.has__pbn__errorCode;
			}
		}
		public void ReseterrorCode()
		{
			this.has__pbn__errorCode = false;
		}
		public int activitySN
		{
			get;
			set;
		}
		public int type
		{
			get;
			set;
		}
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
		public bool join
		{
			get
			{
				return this.__pbn__join == 1;
			}
			set
			{
				this.__pbn__join = (value ? 1 : 0);
			}
		}
		public bool joinSpecified
		{
			get
			{
				return this.__pbn__join != -1;
			}
		}
		public void Resetjoin()
		{
			this.__pbn__join = -1;
		}
		public List<DAllianceQuestLeague> allianceRankings
		{
			get;
			set;
		} = new List<DAllianceQuestLeague>();
		public List<DAllianceQuestHuman> humanRankings
		{
			get;
			set;
		} = new List<DAllianceQuestHuman>();
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteBool(this.result);
			// errorCode and myrank are sent only when nonzero, and join only when true, whatever
			// their Specified flags say.
			if (this.errorCode != 0)
			{
				writer.WriteTag(16u);
				writer.WriteInt32(this.errorCode);
			}
			writer.WriteTag(24u);
			writer.WriteInt32(this.activitySN);
			writer.WriteTag(32u);
			writer.WriteInt32(this.type);
			if (this.myrank != 0)
			{
				writer.WriteTag(40u);
				writer.WriteInt32(this.myrank);
			}
			if (this.join)
			{
				writer.WriteTag(48u);
				writer.WriteBool(this.join);
			}
			// Tag 58 is field 7, length-delimited. Each element is read into a loop-local so its
			// callback captures that element. A null entry still gets its tag, and the callback
			// adds no fields for it.
			for (int i = 0; i < this.allianceRankings.Count; i++)
			{
				writer.WriteTag(58u);
				DAllianceQuestLeague itor = this.allianceRankings[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
			for (int j = 0; j < this.humanRankings.Count; j++)
			{
				writer.WriteTag(66u);
				DAllianceQuestHuman itor = this.humanRankings[j];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
					}
				});
			}
		}
		/// <summary>
		/// Clearing the lists makes a reused instance hold only the entries of the message just
		/// read. errorCode, myrank and join are not reset and keep earlier values when absent.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			this.activitySN = 0;
			this.type = 0;
			this.allianceRankings.Clear();
			this.humanRankings.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				switch (tag)
				{
				case 8u:
					this.result = reader.ReadBool();
					break;
				case 16u:
					this.errorCode = reader.ReadInt32();
					break;
				case 24u:
					this.activitySN = reader.ReadInt32();
					break;
				case 32u:
					this.type = reader.ReadInt32();
					break;
				case 40u:
					this.myrank = reader.ReadInt32();
					break;
				case 48u:
					this.join = reader.ReadBool();
					break;
				case 58u:
				{
					// self is assigned inside the ReadMessage callback, which decodes the bounded
					// sub-message. It is added to the list after ReadMessage returns.
					DAllianceQuestLeague self = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						self = new DAllianceQuestLeague();
						self.Decode(msgr);
					});
					this.allianceRankings.Add(self);
					break;
				}
				case 66u:
				{
					DAllianceQuestHuman humanRanking = null;
					reader.ReadMessage(delegate(CodedInputStream msgr)
					{
						humanRanking = new DAllianceQuestHuman();
						humanRanking.Decode(msgr);
					});
					this.humanRankings.Add(humanRanking);
					break;
				}
				default:
					reader.SkipLastField();
					break;
				}
			}
		}
	}
}
