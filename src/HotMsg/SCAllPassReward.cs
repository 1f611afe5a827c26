/*
 * Each class in this namespace converts one game message, or one part nested inside a message, to
 * and from the protobuf wire format by hand, using Google.Protobuf's CodedOutputStream and
 * CodedInputStream. Classes that override MessageID are top-level messages. The D-prefixed classes
 * here have no MessageID and travel only inside other messages, written through WriteMessage and
 * ReadMessage callbacks that call their Encode and Decode. Encode writes fields in ascending
 * field-number order: plain properties every time, and optional ones only when nonzero or
 * non-empty. Decode reads tags until ReadTag returns 0, switches on the full tag (field number
 * shifted left three bits, plus the wire type) and skips any tag it does not list.
 */
namespace HotMsg
{
   /// <summary>
   /// Message 2615 carries a result flag, an optional error code, an activity number, a difficulty
   /// number and an optional nested DDropInfo sent as field 5.
   /// </summary>
   public class SCAllPassReward : MessageBase
  {
    /// <summary>
    /// Each message class here returns its own constant, and the constants run from 2615 to 2627 in
    /// class order.
    /// </summary>
    public override int MessageID 
    {
      get
      {
        return 2615;
      }
    }
    
    public bool result { get; set; }
    /// <summary>
    /// The setter raises this flag, and errorCodeSpecified reports it. Encode does not read the
    /// flag; it tests the value instead, so an errorCode explicitly set to 0 counts as specified
    /// but is still not written.
    /// </summary>
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    public int errorCode
    {
      get { return __pbn__errorCode; }
      set
      {
        has__pbn__errorCode = true;
        __pbn__errorCode = value;
      }
    }
    public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
    /// <summary>
    /// This clears only the flag. The stored number stays, the getter still returns it, and Encode
    /// still writes it if it is nonzero.
    /// </summary>
    public void ReseterrorCode() { has__pbn__errorCode = false; }

    private bool has__pbn__activitySN;
    private int __pbn__activitySN;
    public int activitySN
    {
      get { return __pbn__activitySN; }
      set
      {
        has__pbn__activitySN = true;
        __pbn__activitySN = value;
      }
    }
    public bool activitySNSpecified { get { return has__pbn__activitySN; } }
    public void ResetactivitySN() { has__pbn__activitySN = false; }

    private bool has__pbn__difficultType;
    private int __pbn__difficultType;
    public int difficultType
    {
      get { return __pbn__difficultType; }
      set
      {
        has__pbn__difficultType = true;
        __pbn__difficultType = value;
      }
    }
    public bool difficultTypeSpecified { get { return has__pbn__difficultType; } }
    public void ResetdifficultType() { has__pbn__difficultType = false; }

    /// <summary>
    /// A null dropInfo is left out of the encoded output entirely.
    /// </summary>
    public DDropInfo dropInfo { get; set; }
        
		/// <summary>
		/// The result field is written even when it is false, while the optional ints are written
		/// only when nonzero, so a fresh instance encodes to field 1 alone.
		/// </summary>
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					// Tag 8 is (1 << 3) | 0, meaning field 1 with the varint wire type.
					writer.WriteTag(8);
					writer.WriteBool(this.result);
            
      if (this.errorCode != 0)
      {
      
					writer.WriteTag(16);
					writer.WriteInt32(this.errorCode);
            
      }
      if (this.activitySN != 0)
      {
      
					writer.WriteTag(24);
					writer.WriteInt32(this.activitySN);
            
      }
      if (this.difficultType != 0)
      {
      
					writer.WriteTag(32);
					writer.WriteInt32(this.difficultType);
            
      }
      if (this.dropInfo != null)
      {
      
					// Tag 42 is (5 << 3) | 2, meaning field 5 as a length-delimited value; the
					// callback writes DDropInfo's own fields as the body.
					writer.WriteTag(42);
                    writer.WriteMessage((msrw) => 
                    {
                      if (this.dropInfo != null)
					  {
					    this.dropInfo.Encode(msrw);
					  }
					  
                    });
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// Only result is reset here. If an instance is reused, errorCode, activitySN,
			// difficultType and dropInfo keep their earlier values when the new input lacks those
			// fields.
			this.result = false;
			
			uint tag;
			// Fields may arrive in any order. If a scalar tag appears twice, the later value
			// overwrites the earlier one.
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      // The cases match the whole tag, wire type included. A field 1 sent with any
                      // wire type other than varint falls to the default branch and is skipped.
                      case 8:
                    {
						this.result = reader.ReadBool();
						break;
                    }
                      case 16:
                    {
						this.errorCode = reader.ReadInt32();
						break;
                    }
                      case 24:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 32:
                    {
						this.difficultType = reader.ReadInt32();
						break;
                    }
                      case 42:
                    {
						reader.ReadMessage((msgr) => 
						{
							// Each occurrence of field 5 replaces dropInfo with a new object built
							// only from that occurrence, instead of merging into the existing one.
							this.dropInfo  = new global::HotMsg.DDropInfo();
							this.dropInfo.Decode(msgr);
						});
						break;
                    }
                    
					default:
						// Unknown tags are skipped rather than rejected, so fields this class does
						// not define do not stop the rest of the input from being decoded.
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2616 has two plain ints, which are written even when they are 0.
   /// </summary>
   public class CSMonthRanking : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2616;
      }
    }
    
    public int activitySN { get; set; }
    public int difficultType { get; set; }    
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
					writer.WriteTag(16);
					writer.WriteInt32(this.difficultType);

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// Both fields are reset first, so a reused instance does not keep earlier values when
			// the input omits them.
			this.activitySN = 0;
			this.difficultType = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						this.difficultType = reader.ReadInt32();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2617 has the same two plain ints as 2616, an optional myrank (field 3) and a repeated
   /// DHumanMonthRankingInfo list (field 4).
   /// </summary>
   public class SCMonthRanking : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2617;
      }
    }
    
    public int activitySN { get; set; }
    public int difficultType { get; set; }    private bool has__pbn__myrank;
    private int __pbn__myrank;
    public int myrank
    {
      get { return __pbn__myrank; }
      set
      {
        has__pbn__myrank = true;
        __pbn__myrank = value;
      }
    }
    public bool myrankSpecified { get { return has__pbn__myrank; } }
    public void Resetmyrank() { has__pbn__myrank = false; }

    /// <summary>
    /// The list starts out empty rather than null, so Encode's loop and Decode's Clear work on a
    /// new instance without a null check.
    /// </summary>
    public global::System.Collections.Generic.List<DHumanMonthRankingInfo> rankings { get; set; } = new global::System.Collections.Generic.List<DHumanMonthRankingInfo>();
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
					writer.WriteTag(16);
					writer.WriteInt32(this.difficultType);
            
      if (this.myrank != 0)
      {
      
					writer.WriteTag(24);
					writer.WriteInt32(this.myrank);
            
      }
      // Each element gets its own tag 34, which is (4 << 3) | 2. An empty list therefore writes
      // nothing for field 4.
      for (int i = 0; i < this.rankings.Count; i++)
      {
      
					writer.WriteTag(34);
            // The element is copied into a local inside the loop body so that the callback encodes
            // this iteration's element. A null element still gets its tag, but the callback writes
            // no fields for it.
            var itor = this.rankings[i];
                    writer.WriteMessage((msrw) => 
                    {
                      if (itor != null)
					  {
					    itor.Encode(msrw);
					  }
					  
                    });
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			this.activitySN = 0;
			this.difficultType = 0;
			
			// The list is cleared so that decoded elements replace earlier content instead of
			// being appended to it. Note that myrank is not reset.
			this.rankings.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						this.difficultType = reader.ReadInt32();
						break;
                    }
                      case 24:
                    {
						this.myrank = reader.ReadInt32();
						break;
                    }
                      case 34:
                    {
						// tmpval is assigned inside the callback and added only after ReadMessage
						// returns, so rankings keeps the elements in the order they appear on the
						// wire.
						DHumanMonthRankingInfo tmpval = null;
						reader.ReadMessage((msgr) => 
						{
							tmpval = new global::HotMsg.DHumanMonthRankingInfo();
							tmpval.Decode(msgr);
						});
						this.rankings.Add(tmpval); 
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// This type has no MessageID and is read and written only as an element of
   /// SCMonthRanking.rankings. Its id, name, level and score are always written; icon, leagueName,
   /// leagueId, ranking, medal and avatarInfo are omitted when zero or empty.
   /// </summary>
   public class DHumanMonthRankingInfo : MessageBase
  {
        
    public long id { get; set; }
    public string name { get; set; }
    public int level { get; set; }
    private bool has__pbn__icon;
    private int __pbn__icon;
    public int icon
    {
      get { return __pbn__icon; }
      set
      {
        has__pbn__icon = true;
        __pbn__icon = value;
      }
    }
    public bool iconSpecified { get { return has__pbn__icon; } }
    public void Reseticon() { has__pbn__icon = false; }

    private bool has__pbn__leagueName;
    private string __pbn__leagueName;
    public string leagueName
    {
      // The getter turns null into "", so leagueName never returns null. Because of this, Encode's
      // != "" test drops both an unset name and an empty one.
      get { return __pbn__leagueName ?? ""; }
      set
      {
        has__pbn__leagueName = true;
        __pbn__leagueName = value;
      }
    }
    public bool leagueNameSpecified { get { return has__pbn__leagueName; } }
    public void ResetleagueName() { has__pbn__leagueName = false; }

    private bool has__pbn__leagueId;
    private long __pbn__leagueId;
    public long leagueId
    {
      get { return __pbn__leagueId; }
      set
      {
        has__pbn__leagueId = true;
        __pbn__leagueId = value;
      }
    }
    public bool leagueIdSpecified { get { return has__pbn__leagueId; } }
    public void ResetleagueId() { has__pbn__leagueId = false; }

    public int score { get; set; }
    private bool has__pbn__ranking;
    private int __pbn__ranking;
    public int ranking
    {
      get { return __pbn__ranking; }
      set
      {
        has__pbn__ranking = true;
        __pbn__ranking = value;
      }
    }
    public bool rankingSpecified { get { return has__pbn__ranking; } }
    public void Resetranking() { has__pbn__ranking = false; }

    private bool has__pbn__medal;
    private int __pbn__medal;
    public int medal
    {
      get { return __pbn__medal; }
      set
      {
        has__pbn__medal = true;
        __pbn__medal = value;
      }
    }
    public bool medalSpecified { get { return has__pbn__medal; } }
    public void Resetmedal() { has__pbn__medal = false; }

    private bool has__pbn__avatarInfo;
    private long __pbn__avatarInfo;
    public long avatarInfo
    {
      get { return __pbn__avatarInfo; }
      set
      {
        has__pbn__avatarInfo = true;
        __pbn__avatarInfo = value;
      }
    }
    public bool avatarInfoSpecified { get { return has__pbn__avatarInfo; } }
    public void ResetavatarInfo() { has__pbn__avatarInfo = false; }

        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt64(this.id);
            
					writer.WriteTag(18);
					// A null name is written as an empty string. Tag 18 is (2 << 3) | 2, meaning
					// field 2 as a length-delimited value.
					writer.WriteString(this.name ?? "");
            
					writer.WriteTag(24);
					writer.WriteInt32(this.level);
            
      if (this.icon != 0)
      {
      
					writer.WriteTag(32);
					writer.WriteInt32(this.icon);
            
      }
      if (this.leagueName != "")
      {
      
					writer.WriteTag(42);
					writer.WriteString(this.leagueName ?? "");
            
      }
      if (this.leagueId != 0L)
      {
      
					writer.WriteTag(48);
					writer.WriteInt64(this.leagueId);
            
      }
      
					// Tag 80 is (10 << 3) | 0, so score is field 10. Field numbers 7 to 9 are not
					// defined here, and Decode's default branch skips them if they arrive.
					writer.WriteTag(80);
					writer.WriteInt32(this.score);
            
      if (this.ranking != 0)
      {
      
					writer.WriteTag(88);
					writer.WriteInt32(this.ranking);
            
      }
      if (this.medal != 0)
      {
      
					writer.WriteTag(96);
					writer.WriteInt32(this.medal);
            
      }
      if (this.avatarInfo != 0L)
      {
      
					// Tag 88 is field 11 (ranking), tag 96 is field 12 (medal), and tag 104 is (13
					// << 3) | 0, meaning field 13, read back as an int64 varint.
					writer.WriteTag(104);
					writer.WriteInt64(this.avatarInfo);
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// Only the four plain fields are reset. On a reused instance, the optional fields keep
			// their old values and their Specified flags when the input omits them.
			this.id = 0L;
			this.name = "";
			this.level = 0;
			this.score = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.id = reader.ReadInt64();
						break;
                    }
                      case 18:
                    {
						this.name = reader.ReadString();
						break;
                    }
                      case 24:
                    {
						this.level = reader.ReadInt32();
						break;
                    }
                      case 32:
                    {
						this.icon = reader.ReadInt32();
						break;
                    }
                      case 42:
                    {
						// The setter marks leagueName as specified even if the string read is
						// empty.
						this.leagueName = reader.ReadString();
						break;
                    }
                      case 48:
                    {
						this.leagueId = reader.ReadInt64();
						break;
                    }
                      case 80:
                    {
						this.score = reader.ReadInt32();
						break;
                    }
                      case 88:
                    {
						this.ranking = reader.ReadInt32();
						break;
                    }
                      case 96:
                    {
						this.medal = reader.ReadInt32();
						break;
                    }
                      case 104:
                    {
						this.avatarInfo = reader.ReadInt64();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2618 has no fields. Encode writes nothing, so the message body is empty.
   /// </summary>
   public class CSClearAllActivityNewStatus : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2618;
      }
    }
    
    		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			
			// The only case is default, so this loop skips every field it finds and leaves the
			// instance unchanged.
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2619 uses the same layout as the first two fields of SCAllPassReward: result as field
   /// 1, written every time, and errorCode as field 2, written only when nonzero.
   /// </summary>
   public class SCClearAllActivityNewStatus : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2619;
      }
    }
    
    public bool result { get; set; }
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    public int errorCode
    {
      get { return __pbn__errorCode; }
      set
      {
        has__pbn__errorCode = true;
        __pbn__errorCode = value;
      }
    }
    public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
    public void ReseterrorCode() { has__pbn__errorCode = false; }    
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteBool(this.result);
            
      if (this.errorCode != 0)
      {
      
					writer.WriteTag(16);
					writer.WriteInt32(this.errorCode);
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// errorCode is not reset, so it keeps its earlier value when the input omits it.
			this.result = false;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.result = reader.ReadBool();
						break;
                    }
                      case 16:
                    {
						this.errorCode = reader.ReadInt32();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2620 has a single activitySN, which is written even when it is 0.
   /// </summary>
   public class CSMyMonthRanking : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2620;
      }
    }
    
    public int activitySN { get; set; }
    		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			this.activitySN = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2621 has only optional fields. Encode skips each field whose value is 0, so an
   /// instance where all four are 0 encodes to an empty body.
   /// </summary>
   public class SCMyMonthRanking : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2621;
      }
    }
    
    private bool has__pbn__activitySN;
    private int __pbn__activitySN;
    public int activitySN
    {
      get { return __pbn__activitySN; }
      set
      {
        has__pbn__activitySN = true;
        __pbn__activitySN = value;
      }
    }
    public bool activitySNSpecified { get { return has__pbn__activitySN; } }
    public void ResetactivitySN() { has__pbn__activitySN = false; }

    private bool has__pbn__easyRank;
    private int __pbn__easyRank;
    public int easyRank
    {
      get { return __pbn__easyRank; }
      set
      {
        has__pbn__easyRank = true;
        __pbn__easyRank = value;
      }
    }
    public bool easyRankSpecified { get { return has__pbn__easyRank; } }
    public void ReseteasyRank() { has__pbn__easyRank = false; }

    private bool has__pbn__hardRank;
    private int __pbn__hardRank;
    public int hardRank
    {
      get { return __pbn__hardRank; }
      set
      {
        has__pbn__hardRank = true;
        __pbn__hardRank = value;
      }
    }
    public bool hardRankSpecified { get { return has__pbn__hardRank; } }
    public void ResethardRank() { has__pbn__hardRank = false; }

    private bool has__pbn__legendRank;
    private int __pbn__legendRank;
    public int legendRank
    {
      get { return __pbn__legendRank; }
      set
      {
        has__pbn__legendRank = true;
        __pbn__legendRank = value;
      }
    }
    public bool legendRankSpecified { get { return has__pbn__legendRank; } }
    public void ResetlegendRank() { has__pbn__legendRank = false; }    
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
      if (this.activitySN != 0)
      {
      
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
      }
      if (this.easyRank != 0)
      {
      
					writer.WriteTag(16);
					writer.WriteInt32(this.easyRank);
            
      }
      if (this.hardRank != 0)
      {
      
					writer.WriteTag(24);
					writer.WriteInt32(this.hardRank);
            
      }
      if (this.legendRank != 0)
      {
      
					writer.WriteTag(32);
					writer.WriteInt32(this.legendRank);
            
      }
    

		}
		
		/// <summary>
		/// Nothing is reset before the loop. Any field missing from the input keeps whatever value
		/// the instance already held.
		/// </summary>
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						this.easyRank = reader.ReadInt32();
						break;
                    }
                      case 24:
                    {
						this.hardRank = reader.ReadInt32();
						break;
                    }
                      case 32:
                    {
						this.legendRank = reader.ReadInt32();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2622 has an optional activitySN (field 1) and a repeated DRewardInfo list (field 2,
   /// tag 18 = (2 &lt;&lt; 3) | 2), with one tag written per element.
   /// </summary>
   public class SCMonthReward : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2622;
      }
    }
    
    private bool has__pbn__activitySN;
    private int __pbn__activitySN;
    public int activitySN
    {
      get { return __pbn__activitySN; }
      set
      {
        has__pbn__activitySN = true;
        __pbn__activitySN = value;
      }
    }
    public bool activitySNSpecified { get { return has__pbn__activitySN; } }
    public void ResetactivitySN() { has__pbn__activitySN = false; }

    public global::System.Collections.Generic.List<DRewardInfo> rewards { get; set; } = new global::System.Collections.Generic.List<DRewardInfo>();
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
      if (this.activitySN != 0)
      {
      
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
      }
      for (int i = 0; i < this.rewards.Count; i++)
      {
      
					writer.WriteTag(18);
            var itor = this.rewards[i];
                    writer.WriteMessage((msrw) => 
                    {
                      if (itor != null)
					  {
					    itor.Encode(msrw);
					  }
					  
                    });
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			
			// The rewards list is cleared before decoding, but activitySN is not reset.
			this.rewards.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 18:
                    {
						DRewardInfo tmpval = null;
						reader.ReadMessage((msgr) => 
						{
							tmpval = new global::HotMsg.DRewardInfo();
							tmpval.Decode(msgr);
						});
						this.rewards.Add(tmpval); 
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// This type has no MessageID and is read and written only as an element of
   /// SCMonthReward.rewards. Its three plain ints are always written, and dropInfo (field 4, tag
   /// 34) is written only when it is not null.
   /// </summary>
   public class DRewardInfo : MessageBase
  {
        
    public int difficulty { get; set; }
    public int score { get; set; }
    public int rank { get; set; }
    public DDropInfo dropInfo { get; set; }
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.difficulty);
            
					writer.WriteTag(16);
					writer.WriteInt32(this.score);
            
					writer.WriteTag(24);
					writer.WriteInt32(this.rank);
            
      if (this.dropInfo != null)
      {
      
					writer.WriteTag(34);
                    writer.WriteMessage((msrw) => 
                    {
                      if (this.dropInfo != null)
					  {
					    this.dropInfo.Encode(msrw);
					  }
					  
                    });
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// dropInfo is not reset here, so on a reused instance it survives when the input has
			// no field 4.
			this.difficulty = 0;
			this.score = 0;
			this.rank = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.difficulty = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						this.score = reader.ReadInt32();
						break;
                    }
                      case 24:
                    {
						this.rank = reader.ReadInt32();
						break;
                    }
                      case 34:
                    {
						reader.ReadMessage((msgr) => 
						{
							this.dropInfo  = new global::HotMsg.DDropInfo();
							this.dropInfo.Decode(msgr);
						});
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2623 has no fields; like 2618, its Encode writes nothing and its Decode skips
   /// everything.
   /// </summary>
   public class CSObtainMonthReward : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2623;
      }
    }
    
    		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2624 has result (field 1), an optional errorCode (field 2) and an optional DDropInfo
   /// as field 3, with tag 26 = (3 &lt;&lt; 3) | 2.
   /// </summary>
   public class SCObtainMonthReward : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2624;
      }
    }
    
    public bool result { get; set; }
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    public int errorCode
    {
      get { return __pbn__errorCode; }
      set
      {
        has__pbn__errorCode = true;
        __pbn__errorCode = value;
      }
    }
    public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
    public void ReseterrorCode() { has__pbn__errorCode = false; }

    public DDropInfo dropInfo { get; set; }
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteBool(this.result);
            
      if (this.errorCode != 0)
      {
      
					writer.WriteTag(16);
					writer.WriteInt32(this.errorCode);
            
      }
      if (this.dropInfo != null)
      {
      
					writer.WriteTag(26);
                    writer.WriteMessage((msrw) => 
                    {
                      if (this.dropInfo != null)
					  {
					    this.dropInfo.Encode(msrw);
					  }
					  
                    });
            
      }
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			this.result = false;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.result = reader.ReadBool();
						break;
                    }
                      case 16:
                    {
						this.errorCode = reader.ReadInt32();
						break;
                    }
                      case 26:
                    {
						reader.ReadMessage((msgr) => 
						{
							this.dropInfo  = new global::HotMsg.DDropInfo();
							this.dropInfo.Decode(msgr);
						});
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2625 has an optional activitySN and a repeated int list, heroRecord, as field 2.
   /// </summary>
   public class SCHeroRecordUpdate : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2625;
      }
    }
    
    private bool has__pbn__activitySN;
    private int __pbn__activitySN;
    public int activitySN
    {
      get { return __pbn__activitySN; }
      set
      {
        has__pbn__activitySN = true;
        __pbn__activitySN = value;
      }
    }
    public bool activitySNSpecified { get { return has__pbn__activitySN; } }
    public void ResetactivitySN() { has__pbn__activitySN = false; }

    public global::System.Collections.Generic.List<int> heroRecord { get; set; } = new global::System.Collections.Generic.List<int>();
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
      if (this.activitySN != 0)
      {
      
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
      }
      
					// Unlike the message lists, field 2 is written as a single packed entry: tag
					// 18 followed by all the ints inside one WriteRepeated call. The tag is
					// written even when heroRecord is empty.
					writer.WriteTag(18);
					writer.WriteRepeated((listw) => 
			{
      for (int i = 0; i < this.heroRecord.Count; i++)
      {
      
					listw.WriteInt32(this.heroRecord[i]);
            
      }
			});

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// heroRecord is cleared before decoding, but activitySN keeps its earlier value when
			// the input omits it.
			this.heroRecord.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						// Tag 16 is field 2 with the varint wire type, which is the unpacked form
						// with one int per tag. Both this case and the packed case append to the
						// same list, so a mix of the two forms is joined in wire order.
						reader.ReadRepeatedUnPacked(16, (listr) => {var subitor = listr.ReadInt32(); this.heroRecord.Add(subitor);});
						break;
                    }
                      case 18:
                    {
						// Tag 18 is the packed form, where one length-delimited entry holds any
						// number of ints.
						reader.ReadRepeated((listr) => {var subitor = listr.ReadInt32(); this.heroRecord.Add(subitor);});
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2626 has a single activitySN, which is written even when it is 0.
   /// </summary>
   public class CSBabelTowerMainInfo : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2626;
      }
    }
    
    public int activitySN { get; set; }    		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.activitySN);
            
		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			this.activitySN = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.activitySN = reader.ReadInt32();
						break;
                    }
                    
					default:
						reader.SkipLastField();
						break;
				}
			}
		}
	}
   /// <summary>
   /// Message 2627 has these fields: currFloor, score and ranking as fields 1 to 3; packed int
   /// lists currBuff (4) and openedBox (5); DStagePoint elements in floorScore (7); result (8); an
   /// optional errorCode (9); and a packed int list stageSns (10). Field 6 is not defined.
   /// </summary>
   public class SCBabelTowerMainInfo : MessageBase
  {
    public override int MessageID 
    {
      get
      {
        return 2627;
      }
    }
    
    public int currFloor { get; set; }
    public int score { get; set; }
    public int ranking { get; set; }
    public global::System.Collections.Generic.List<int> currBuff { get; set; } = new global::System.Collections.Generic.List<int>();
    public global::System.Collections.Generic.List<int> openedBox { get; set; } = new global::System.Collections.Generic.List<int>();
    public global::System.Collections.Generic.List<DStagePoint> floorScore { get; set; } = new global::System.Collections.Generic.List<DStagePoint>();
    public bool result { get; set; }
    private bool has__pbn__errorCode;
    private int __pbn__errorCode;
    public int errorCode
    {
      get { return __pbn__errorCode; }
      set
      {
        has__pbn__errorCode = true;
        __pbn__errorCode = value;
      }
    }
    public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
    public void ReseterrorCode() { has__pbn__errorCode = false; }

    public global::System.Collections.Generic.List<int> stageSns { get; set; } = new global::System.Collections.Generic.List<int>();
        
		public override void Encode(global::Google.Protobuf.CodedOutputStream writer)
		{
			
					writer.WriteTag(8);
					writer.WriteInt32(this.currFloor);
            
					writer.WriteTag(16);
					writer.WriteInt32(this.score);
            
					writer.WriteTag(24);
					writer.WriteInt32(this.ranking);
            
					// currBuff is written as one packed entry with tag 34 = (4 << 3) | 2, even
					// when the list is empty. openedBox is handled the same way with tag 42.
					writer.WriteTag(34);
					writer.WriteRepeated((listw) => 
			{
      for (int i = 0; i < this.currBuff.Count; i++)
      {
      
					listw.WriteInt32(this.currBuff[i]);
            
      }
			});
      
					writer.WriteTag(42);
					writer.WriteRepeated((listw) => 
			{
      for (int i = 0; i < this.openedBox.Count; i++)
      {
      
					listw.WriteInt32(this.openedBox[i]);
            
      }
			});
      // Each floorScore element gets its own tag 58, which is (7 << 3) | 2. An empty list writes
      // nothing for field 7.
      for (int i = 0; i < this.floorScore.Count; i++)
      {
      
					writer.WriteTag(58);
            var itor = this.floorScore[i];
                    writer.WriteMessage((msrw) => 
                    {
                      if (itor != null)
					  {
					    itor.Encode(msrw);
					  }
					  
                    });
            
      }
      
					// Tag 64 is field 8, and result is always written. errorCode follows as tag 72
					// (field 9), written only when nonzero.
					writer.WriteTag(64);
					writer.WriteBool(this.result);
            
      if (this.errorCode != 0)
      {
      
					writer.WriteTag(72);
					writer.WriteInt32(this.errorCode);
            
      }
      
					// Tag 82 is (10 << 3) | 2, meaning field 10 packed. It is written even when
					// stageSns is empty.
					writer.WriteTag(82);
					writer.WriteRepeated((listw) => 
			{
      for (int i = 0; i < this.stageSns.Count; i++)
      {
      
					listw.WriteInt32(this.stageSns[i]);
            
      }
			});
    

		}
		
		public override void Decode(global::Google.Protobuf.CodedInputStream reader)
		{
			// Every plain field is reset and every list is cleared, so errorCode is the only value
			// that can carry over from earlier use of the instance.
			this.currFloor = 0;
			this.score = 0;
			this.ranking = 0;
			this.currBuff.Clear();
			this.openedBox.Clear();
			this.floorScore.Clear();
			this.result = false;
			this.stageSns.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch(tag)
				{
                      case 8:
                    {
						this.currFloor = reader.ReadInt32();
						break;
                    }
                      case 16:
                    {
						this.score = reader.ReadInt32();
						break;
                    }
                      case 24:
                    {
						this.ranking = reader.ReadInt32();
						break;
                    }
                      case 32:
                    {
						// Tag 32 is field 4 unpacked and tag 34 is field 4 packed. Both append to
						// currBuff, and openedBox is read the same way with tags 40 and 42.
						reader.ReadRepeatedUnPacked(32, (listr) => {var subitor = listr.ReadInt32(); this.currBuff.Add(subitor);});
						break;
                    }
                      case 34:
                    {
						reader.ReadRepeated((listr) => {var subitor = listr.ReadInt32(); this.currBuff.Add(subitor);});
						break;
                    }
                      case 40:
                    {
						reader.ReadRepeatedUnPacked(40, (listr) => {var subitor = listr.ReadInt32(); this.openedBox.Add(subitor);});
						break;
                    }
                      case 42:
                    {
						reader.ReadRepeated((listr) => {var subitor = listr.ReadInt32(); this.openedBox.Add(subitor);});
						break;
                    }
                      case 58:
                    {
						DStagePoint tmpval = null;
						reader.ReadMessage((msgr) => 
						{
							tmpval = new global::HotMsg.DStagePoint();
							tmpval.Decode(msgr);
						});
						this.floorScore.Add(tmpval); 
						break;
                    }
                      case 64:
                    {
						this.result = reader.ReadBool();
						break;
                    }
                      case 72:
                    {
						this.errorCode = reader.ReadInt32();
						break;
                    }
                      case 80:
                    {
						// Tag 80 here is field 10 unpacked for stageSns. In DHumanMonthRankingInfo
						// the same number means score, because tags are interpreted separately for
						// each message.
						reader.ReadRepeatedUnPacked(80, (listr) => {var subitor = listr.ReadInt32(); this.stageSns.Add(subitor);});
						break;
                    }
                      case 82:
                    {
						reader.ReadRepeated((listr) => {var subitor = listr.ReadInt32(); this.stageSns.Add(subitor);});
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
