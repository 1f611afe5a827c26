/*
 * Nested record used as one entry of SCAllianceQuestRanking's allianceRankings list. id, name,
 * leader, banner, bannerBackgroud and score are written on every Encode as fields 1 to 6. ranking,
 * field 7, is optional with a has-flag and is written only when nonzero. Decode clears the six
 * plain fields before entering the tag loop.
 */
using Google.Protobuf;
namespace HotMsg
{
	public class DAllianceQuestLeague : MessageBase
	{
		/// <summary>
		/// Set by the ranking setter and cleared by Resetranking; only rankingSpecified reads it.
		/// </summary>
		private bool has__pbn__ranking;
		private int __pbn__ranking;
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
		public string leader
		{
			get;
			set;
		}
		public int banner
		{
			get;
			set;
		}
		public int bannerBackgroud
		{
			get;
			set;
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
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8u);
			writer.WriteInt64(this.id);
			writer.WriteTag(18u);
			writer.WriteString(this.name ?? "");
			// Tag 26 is field 3, length-delimited. A null leader is sent as an empty string.
			writer.WriteTag(26u);
			writer.WriteString(this.leader ?? "");
			writer.WriteTag(32u);
			writer.WriteInt32(this.banner);
			writer.WriteTag(40u);
			writer.WriteInt32(this.bannerBackgroud);
			writer.WriteTag(48u);
			writer.WriteInt32(this.score);
			if (this.ranking != 0)
			{
				writer.WriteTag(56u);
				writer.WriteInt32(this.ranking);
			}
		}
		public override void Decode(CodedInputStream reader)
		{
			// ranking is not reset here, so a reused instance keeps its previous ranking and flag
			// when field 7 is absent.
			this.id = 0L;
			this.name = "";
			this.leader = "";
			this.banner = 0;
			this.bannerBackgroud = 0;
			this.score = 0;
			uint tag;
			while ((tag = reader.ReadTag()) != 0u)
			{
				// Tags up to 26 cover fields 1 to 3 and larger tags cover fields 4 to 7. Anything
				// unmatched falls through to SkipLastField.
				if (tag <= 26u)
				{
					if (tag != 8u)
					{
						if (tag == 18u)
						{
							this.name = reader.ReadString();
							continue;
						}
						if (tag == 26u)
						{
							this.leader = reader.ReadString();
							continue;
						}
					}
					else
					{
						this.id = reader.ReadInt64();
						continue;
					}
				}
				else
				{
					if (tag == 32u)
					{
						this.banner = reader.ReadInt32();
						continue;
					}
					if (tag == 40u)
					{
						this.bannerBackgroud = reader.ReadInt32();
						continue;
					}
					if (tag == 48u)
					{
						this.score = reader.ReadInt32();
						continue;
					}
					if (tag == 56u)
					{
						this.ranking = reader.ReadInt32();
						continue;
					}
				}
				reader.SkipLastField();
			}
		}
	}
}
