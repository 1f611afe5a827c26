/*
 * A nested record with no MessageID holds one battle-log entry: fourteen scalar fields as fields 1
 * to 14, plus a repeated DBonus list as field 15. Encode writes the fields in field order. Every
 * scalar except avatarInfo is written unconditionally, and the list gets one nested message per
 * element. Decode resets the fields, then routes each tag through range checks and skips any tag
 * it does not recognise.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
	public class DMineBattleLog : MessageBase
	{
		public int id
		{
			get;
			set;
		}

		public int type
		{
			get;
			set;
		}

		public bool isAttacker
		{
			get;
			set;
		}

		public bool isWin
		{
			get;
			set;
		}

		public long targetId
		{
			get;
			set;
		}

		public string targetName
		{
			get;
			set;
		}

		public int imageId
		{
			get;
			set;
		}

		public int targetMedal
		{
			get;
			set;
		}

		/// <summary>
		/// avatarInfo pairs its value with a has-flag. The setter raises the flag, and
		/// ResetavatarInfo only lowers it, so the stored value stays. avatarInfoSpecified reports
		/// the flag.
		/// </summary>
		public long avatarInfo
		{
			get
			{
				return this.__pbn__avatarInfo;
			}
			set
			{
				this.has__pbn__avatarInfo = true;
				this.__pbn__avatarInfo = value;
			}
		}

		public bool avatarInfoSpecified
		{
			get
			{
				return this.has__pbn__avatarInfo;
			}
		}

		public void ResetavatarInfo()
		{
			this.has__pbn__avatarInfo = false;
		}

		private bool has__pbn__avatarInfo;

		private long __pbn__avatarInfo;

		public long createTime
		{
			get;
			set;
		}

		public int revengeAmount
		{
			get;
			set;
		}

		public bool isRobot
		{
			get;
			set;
		}

		public int attackTeamId
		{
			get;
			set;
		}

		public int mineSn
		{
			get;
			set;
		}

		/// <summary>
		/// The list starts empty. Decode clears it in place and appends to it, and does not replace
		/// it.
		/// </summary>
		public List<DBonus> bonus { get; set; } = new List<DBonus>();

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.id);
			writer.WriteTag(16);
			writer.WriteInt32(this.type);
			writer.WriteTag(24);
			writer.WriteBool(this.isAttacker);
			writer.WriteTag(32);
			writer.WriteBool(this.isWin);
			writer.WriteTag(40);
			writer.WriteInt64(this.targetId);
			// Tag 50 is field 6 with the length-delimited wire type (6 << 3 | 2 = 50). A null
			// targetName is written as an empty string.
			writer.WriteTag(50);
			writer.WriteString(this.targetName ?? "");
			writer.WriteTag(56);
			writer.WriteInt32(this.imageId);
			writer.WriteTag(64);
			writer.WriteInt32(this.targetMedal);
			// Field 9 is written only when the value is non-zero. The has-flag is not consulted,
			// so an explicitly set 0 is left out, just like an unset value.
			if (this.avatarInfo != 0L)
			{
				writer.WriteTag(72);
				writer.WriteInt64(this.avatarInfo);
			}
			writer.WriteTag(80);
			writer.WriteInt64(this.createTime);
			writer.WriteTag(88);
			writer.WriteInt32(this.revengeAmount);
			writer.WriteTag(96);
			writer.WriteBool(this.isRobot);
			writer.WriteTag(104);
			writer.WriteInt32(this.attackTeamId);
			writer.WriteTag(112);
			writer.WriteInt32(this.mineSn);
			for (int i = 0; i < this.bonus.Count; i++)
			{
				// Tag 122 is field 15, length-delimited (15 << 3 | 2 = 122). Each element gets its
				// own tag and nested message, in list order. For a null element the delegate
				// writes nothing.
				writer.WriteTag(122);
				DBonus itor = this.bonus[i];
				writer.WriteMessage(delegate(CodedOutputStream msrw)
				{
					if (itor != null)
					{
						itor.Encode(msrw);
						return;
					}
				});
			}
		}

		public override void Decode(CodedInputStream reader)
		{
			// Every field except avatarInfo is reset before reading, so absent fields read as
			// defaults. avatarInfo and its flag keep whatever they held before this call unless
			// tag 72 appears.
			this.id = 0;
			this.type = 0;
			this.isAttacker = false;
			this.isWin = false;
			this.targetId = 0L;
			this.targetName = "";
			this.imageId = 0;
			this.targetMedal = 0;
			this.createTime = 0L;
			this.revengeAmount = 0;
			this.isRobot = false;
			this.attackTeamId = 0;
			this.mineSn = 0;
			this.bonus.Clear();
			uint tag;
			while ((tag = reader.ReadTag()) != 0U)
			{
				// Tags are split at 72 and 104 to narrow the comparisons. A tag that matches
				// nothing in its range falls through to SkipLastField at the bottom. For example,
				// 48 (field 6 with the varint type) misses the switch and the 72 check, so it is
				// skipped.
				if (tag <= 72U)
				{
					switch (tag)
					{
					case 8U:
						this.id = reader.ReadInt32();
						continue;
					case 16U:
						this.type = reader.ReadInt32();
						continue;
					case 24U:
						this.isAttacker = reader.ReadBool();
						continue;
					case 32U:
						this.isWin = reader.ReadBool();
						continue;
					case 40U:
						this.targetId = reader.ReadInt64();
						continue;
					case 50U:
						this.targetName = reader.ReadString();
						continue;
					case 56U:
						this.imageId = reader.ReadInt32();
						continue;
					case 64U:
						this.targetMedal = reader.ReadInt32();
						continue;
					}
					if (tag == 72U)
					{
						// The value is assigned through the property setter, so a decoded field 9
						// also sets avatarInfoSpecified.
						this.avatarInfo = reader.ReadInt64();
						continue;
					}
				}
				else
				{
					if (tag <= 104U)
					{
						if (tag == 80U)
						{
							this.createTime = reader.ReadInt64();
							continue;
						}
						if (tag == 88U)
						{
							this.revengeAmount = reader.ReadInt32();
							continue;
						}
						if (tag == 96U)
						{
							this.isRobot = reader.ReadBool();
							continue;
						}
						if (tag == 104U)
						{
							this.attackTeamId = reader.ReadInt32();
							continue;
						}
					}
					else
					{
						if (tag == 112U)
						{
							this.mineSn = reader.ReadInt32();
							continue;
						}
						if (tag == 122U)
						{
							// A fresh DBonus is built inside the nested read and then appended, so
							// each field-15 entry adds one bonus in the order it arrives.
							DBonus o = null;
							reader.ReadMessage(delegate(CodedInputStream msgr)
							{
								o = new DBonus();
								o.Decode(msgr);
							});
							this.bonus.Add(o);
							continue;
						}
					}
				}
				// This is reached only when no branch above matched and called continue.
				reader.SkipLastField();
			}
		}
	}
}
