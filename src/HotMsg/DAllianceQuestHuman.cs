/*
 * Nested protobuf record used as one entry of SCAllianceQuestRanking's humanRankings list. id,
 * name, level and score are plain properties written on every Encode. icon, leagueName, leagueId,
 * ranking, medal and avatarInfo each pair a backing value with a has-flag, exposed through a
 * Specified property and a Reset method. Encode emits these optional fields only when the value is
 * nonzero or non-empty. Decode dispatches on the raw tag and sets optional fields through their
 * setters, so their flags turn on.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class DAllianceQuestHuman : MessageBase
	{
		/// <summary>
		/// Each has__pbn__ flag records whether that field's setter has run. Only the Specified
		/// getters read it; Encode ignores it and tests the value instead.
		/// </summary>
		private bool has__pbn__icon;
		private int __pbn__icon;
		private bool has__pbn__leagueName;
		private string __pbn__leagueName;
		private bool has__pbn__leagueId;
		private long __pbn__leagueId;
		private bool has__pbn__ranking;
		private int __pbn__ranking;
		private bool has__pbn__medal;
		private int __pbn__medal;
		private bool has__pbn__avatarInfo;
		private long __pbn__avatarInfo;
		public long id
		{
			get;
			set;
		}
		public string name
		{
			get;
			set;
		}
		public int level
		{
			get;
			set;
		}
		public int icon
		{
			get
			{
				return this.__pbn__icon;
			}
			set
			{
				this.has__pbn__icon = true;
				this.__pbn__icon = value;
			}
		}
		public bool iconSpecified
		{
			get
			{
				return this.has__pbn__icon;
			}
		}
		/// <summary>
		/// Clears only the flag. The stored value stays, the getter still returns it, and Encode
		/// still writes it if it is nonzero.
		/// </summary>
		public void Reseticon()
		{
			this.has__pbn__icon = false;
		}
		public string leagueName
		{
			get
			{
				// A null backing string reads as empty. Encode tests this same value to decide
				// whether to send field 5.
				return this.__pbn__leagueName ?? "";
			}
			set
			{
				this.has__pbn__leagueName = true;
				this.__pbn__leagueName = value;
			}
		}
		public bool leagueNameSpecified
		{
			get
			{
				return this.has__pbn__leagueName;
			}
		}
		public void ResetleagueName()
		{
			this.has__pbn__leagueName = false;
		}
		public long leagueId
		{
			get
			{
				return this.__pbn__leagueId;
			}
			set
			{
				this.has__pbn__leagueId = true;
				this.__pbn__leagueId = value;
			}
		}
		public bool leagueIdSpecified
		{
			get
			{
				return this.has__pbn__leagueId;
			}
		}
		public void ResetleagueId()
		{
			this.has__pbn__leagueId = false;
		}
		public int score
		{
			get;
			set;
		}
		public int ranking
		{
			get
			{
				return this.__pbn__ranking;
			}
			set
			{
				this.has__pbn__ranking = true;
				this.__pbn__ranking = value;
			}
		}
		public bool rankingSpecified
		{
			get
			{
				return this.has__pbn__ranking;
			}
		}
		public void Resetranking()
		{
			this.has__pbn__ranking = false;
		}
		public int medal
		{
			get
			{
				return this.__pbn__medal;
			}
			set
			{
				this.has__pbn__medal = true;
				this.__pbn__medal = value;
			}
		}
		public bool medalSpecified
		{
			get
			{
				return this.has__pbn__medal;
			}
		}
		public void Resetmedal()
		{
			this.has__pbn__medal = false;
		}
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
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt64(this.id);
			// Tag 18 is field 2 with wire type 2 (length-delimited), since 2 << 3 | 2 = 18. A null
			// name is sent as an empty string.
			writer.WriteTag(18u);
			writer.WriteString(this.name ?? "");
			writer.WriteTag(24u);
			writer.WriteInt32(this.level);
			// Optional fields are dropped when zero. A value explicitly set to 0 is therefore not
			// sent, and the receiver sees it as unspecified.
			if (this.icon != 0)
			{
				writer.WriteTag(32u);
				writer.WriteInt32(this.icon);
			}
			if (this.leagueName != "")
			{
				writer.WriteTag(42u);
				writer.WriteString(this.leagueName ?? "");
			}
			if (this.leagueId != 0L)
			{
				writer.WriteTag(48u);
				writer.WriteInt64(this.leagueId);
			}
			writer.WriteTag(56u);
			writer.WriteInt32(this.score);
			if (this.ranking != 0)
			{
				writer.WriteTag(64u);
				writer.WriteInt32(this.ranking);
			}
			if (this.medal != 0)
			{
				writer.WriteTag(72u);
				writer.WriteInt32(this.medal);
			}
			if (this.avatarInfo != 0L)
			{
				writer.WriteTag(80u);
				writer.WriteInt64(this.avatarInfo);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// Only the four always-encoded fields are reset. Optional fields and their flags keep
			// earlier values if this instance is decoded again and those fields are absent.
			this.id = 0L;
			this.name = "";
			this.level = 0;
			this.score = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// Tags are split into ranges before exact matches: up to 56 (then up to 32), up to
				// 64, and above. For example, tag 72 fails both <= tests and reaches the medal
				// branch.
				if (tag <= 56u)
				{
					if (tag <= 32u)
					{
						if (tag == 8u)
						{
							this.id = reader.ReadInt64();
							continue;
						}
						if (tag == 18u)
						{
							this.name = reader.ReadString();
							continue;
						}
						if (tag == 24u)
						{
							this.level = reader.ReadInt32();
							continue;
						}
						if (tag == 32u)
						{
							this.icon = reader.ReadInt32();
							continue;
						}
					}
					else
					{
						if (tag == 42u)
						{
							this.leagueName = reader.ReadString();
							continue;
						}
						if (tag == 48u)
						{
							this.leagueId = reader.ReadInt64();
							continue;
						}
						if (tag == 56u)
						{
							this.score = reader.ReadInt32();
							continue;
						}
					}
				}
				else if (tag <= 64u)
				{
					if (tag == 64u)
					{
						this.ranking = reader.ReadInt32();
						continue;
					}
				}
				else
				{
					if (tag == 72u)
					{
						this.medal = reader.ReadInt32();
						continue;
					}
					if (tag == 80u)
					{
						this.avatarInfo = reader.ReadInt64();
						continue;
					}
				}
				// Every tag that no branch matched ends here, including a known field number sent
				// with an unexpected wire type (e.g. tag 9).
				reader.SkipLastField();
			}
		}
	}
}
