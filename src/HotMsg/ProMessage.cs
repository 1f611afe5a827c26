/*
 * Defines wire messages that serialize themselves with Google.Protobuf's CodedOutputStream and
 * CodedInputStream, each deriving from MessageBase, with the top-level ones also reporting a
 * MessageID. Encode writes each field as a precomputed tag, (field number << 3) | wire type,
 * followed by its value, in ascending field order. Decode first resets the fields it owns, then
 * reads tags until ReadTag returns 0, dispatching on each tag and skipping any it does not know.
 * Nested messages such as DWarLog and DLeagueWarInfo are written and read through WriteMessage and
 * ReadMessage callbacks that hand the inner stream to the child's own Encode or Decode. Optional
 * scalars track presence either with a has__pbn__ flag beside the value or with an int holding -1
 * (unset), 0 (false) or 1 (true).
 */
namespace HotMsg
{
	using System.Collections.Generic;
	using System.Net.Sockets;
	using Google.Protobuf;
	
	/// <summary>
	/// Carries one int64 id as field 1 and three repeated numeric fields: leftTime (field 2,
	/// int64), type (field 3, int32) and buildId (field 4, int32).
	/// </summary>
	public class SCSmelterBuildingTimer : MessageBase
	{
		public override int MessageID { get {return 5081;} }


		public long id
		{
			get;
			set;
		}

		/// <summary>
		/// The list starts non-null so Encode can read Count and Decode can call Clear without
		/// checks; assigning null through the setter makes both methods throw.
		/// </summary>
		public List<long> leftTime 
		{ 
			get; 
			set; 
		} = new List<long>();

		public List<int> type 
		{ 
			get; 
			set; 
		} = new List<int>();

		public List<int> buildId 
		{ 
			get; 
			set; 
		} = new List<int>();

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			// Tag 8 is field 1 with wire type 0 (varint), and id is written even when it is 0.
			writer.WriteTag(8);
			writer.WriteInt64(this.id);

			//list message
			writer.WriteTag(18);
			// Tag 18 is field 2 with wire type 2, the packed form. It is written before this call
			// even when leftTime is empty, and the callback then writes each value in list order.
			writer.WriteRepeated((listw) =>
			{
				for(int i = 0; i < this.leftTime.Count; ++i)
				{
					{
						{ var itor = this.leftTime[i];
							listw.WriteInt64(itor);
						}
					}
				}
			});
			
			//list message
			writer.WriteTag(26);
			// Tag 26 is field 3 packed, with each entry written as int32.
			writer.WriteRepeated((listw) =>
			{
				for(int i = 0; i < this.type.Count; ++i)
				{
					{
						{ var itor = this.type[i];
							listw.WriteInt32(itor);
						}
					}
				}
			});
			
			//list message
			writer.WriteTag(34);
			// Tag 34 is field 4 packed, following the same pattern as the two lists above.
			writer.WriteRepeated((listw) =>
			{
				for(int i = 0; i < this.buildId.Count; ++i)
				{
					{
						{ var itor = this.buildId[i];
							listw.WriteInt32(itor);
						}
					}
				}
			});
			
		}
		
		public override void Decode(CodedInputStream reader)
		{
			// Everything is reset before reading so that a reused instance does not mix old values
			// with new ones. The lists are cleared rather than replaced, so references held
			// elsewhere still point at the same list objects.
			this.id = 0;
			this.leftTime.Clear();
			this.type.Clear();
			this.buildId.Clear();
			
			uint tag;
			// Google.Protobuf's ReadTag returns 0 at the end of the input, and that is the only
			// way this loop ends.
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.id = reader.ReadInt64();
						break;
					}
				// Tag 16 is field 2 as a plain varint, which is the unpacked encoding. Tag 18
				// below is the packed one. Both append to leftTime, so a sender may use either
				// form.
				case 16:
					{
						reader.ReadRepeatedUnPacked(16, (listr) =>
						{
							var list_res = listr.ReadInt64();
							this.leftTime.Add(list_res);
						});
						break;
					}
				// This is the packed form, which is what Encode produces.
				case 18:
					{
						reader.ReadRepeated((listr) =>
						{
							var list_res = listr.ReadInt64();
							this.leftTime.Add(list_res);
						});
						break;
					}
				// The type field accepts 24 (unpacked) and 26 (packed), mirroring the leftTime
				// pair.
				case 24:
					{
						reader.ReadRepeatedUnPacked(24, (listr) =>
						{
							var list_res = listr.ReadInt32();
							this.type.Add(list_res);
						});
						break;
					}
				case 26:
					{
						reader.ReadRepeated((listr) =>
						{
							var list_res = listr.ReadInt32();
							this.type.Add(list_res);
						});
						break;
					}
				// The buildId field accepts 32 (unpacked) and 34 (packed).
				case 32:
					{
						reader.ReadRepeatedUnPacked(32, (listr) =>
						{
							var list_res = listr.ReadInt32();
							this.buildId.Add(list_res);
						});
						break;
					}
				case 34:
					{
						reader.ReadRepeated((listr) =>
						{
							var list_res = listr.ReadInt32();
							this.buildId.Add(list_res);
						});
						break;
					}

				// SkipLastField consumes the value of an unrecognised tag, so extra fields from a
				// sender are ignored instead of derailing the loop.
				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Sends formulaSnId as field 1 and an optional extraNum as field 2.
	/// </summary>
	public class CSBuyExtraAlkashards : MessageBase
	{
		public override int MessageID { get {return 5082;} }


		public int formulaSnId
		{
			get;
			set;
		}

		/// <summary>
		/// The has flag is set by every assignment to extraNum and cleared only by ResetextraNum.
		/// Reset leaves the stored int in place, so the getter still returns the last value
		/// afterward.
		/// </summary>
		private bool has__pbn__extraNum;
		private int __pbn__extraNum;
		public int extraNum 
		{ 
			get
			{
				return this.__pbn__extraNum;
			}
			set
			{
				this.has__pbn__extraNum = true;
				this.__pbn__extraNum = value;
			}
		}
		
		/// <summary>
		/// Reports whether extraNum was assigned, including an assignment made by Decode, even when
		/// the assigned value is 0.
		/// </summary>
		public bool extraNumSpecified 
		{ 
			get
			{
				return this.has__pbn__extraNum;
			}
		}
		
		public void ResetextraNum()
		{
			this.has__pbn__extraNum = false;
		}

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.formulaSnId);

			// Presence on the wire follows the value, not extraNumSpecified. For example, extraNum
			// = 0 is left out, and a value kept after ResetextraNum is still written.
			if (this.extraNum != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.extraNum);
			}

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// Only formulaSnId is reset here. extraNum and its flag keep whatever they held until
			// a tag 16 arrives.
			this.formulaSnId = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.formulaSnId = reader.ReadInt32();
						break;
					}
				case 16:
					{
						// Going through the setter marks extraNumSpecified true for any decoded
						// value.
						this.extraNum = reader.ReadInt32();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Carries formulaSnId as field 1 and a bool result as field 2. Both are always written.
	/// </summary>
	public class SCBuyExtraAlkashards : MessageBase
	{
		public override int MessageID { get {return 5083;} }


		public int formulaSnId
		{
			get;
			set;
		}

		public bool result
		{
			get;
			set;
		}

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt32(this.formulaSnId);

			// Tag 16 is field 2 as a varint, the wire type protobuf uses for bool.
			writer.WriteTag(16);
			writer.WriteBool(this.result);

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// Both fields go back to their defaults, so a field missing from the stream reads as 0
			// or false.
			this.formulaSnId = 0;
			this.result = false;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.formulaSnId = reader.ReadInt32();
						break;
					}
				case 16:
					{
						this.result = reader.ReadBool();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// The first four fields (joinWar, warChestAmount, warChestComplete, warStatus) are plain
	/// properties that are always encoded. Every later scalar has presence tracking and is encoded
	/// only when it is non-zero, true or non-empty.
	/// </summary>
	public class SCLeagueWarInit : MessageBase
	{
		public override int MessageID { get {return 5201;} }


		public bool joinWar
		{
			get;
			set;
		}

		public int warChestAmount
		{
			get;
			set;
		}

		public bool warChestComplete
		{
			get;
			set;
		}

		public int warStatus
		{
			get;
			set;
		}

		/// <summary>
		/// Field 6 holds nested DLeagueWarInfo entries, and each one is written under its own tag.
		/// </summary>
		public List<DLeagueWarInfo> warInfos 
		{ 
			get; 
			set; 
		} = new List<DLeagueWarInfo>();

		/// <summary>
		/// Backing store for spectator: -1 means never set, 0 means false and 1 means true. It
		/// starts at -1 so spectatorSpecified is false on a new instance.
		/// </summary>
		private int __pbn__spectator = -1;

		public List<DWarLog> logs 
		{ 
			get; 
			set; 
		} = new List<DWarLog>();

		public List<int> heroRecord 
		{ 
			get; 
			set; 
		} = new List<int>();

		private bool has__pbn__nextTime;
		private long __pbn__nextTime;
		public long nextTime 
		{ 
			get
			{
				return this.__pbn__nextTime;
			}
			set
			{
				this.has__pbn__nextTime = true;
				this.__pbn__nextTime = value;
			}
		}
		
		public bool nextTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__nextTime;
			}
		}
		
		public void ResetnextTime()
		{
			this.has__pbn__nextTime = false;
		}
		
		/// <summary>
		/// The getter is true only for 1. Setting false stores 0, so spectator = false leaves
		/// spectatorSpecified true, and only Resetspectator brings it back to -1.
		/// </summary>
		public bool spectator 
		{ 
			get
			{
				return this.__pbn__spectator == 1;
			}
			set
			{
				this.__pbn__spectator = value?1:0 ;
			}
		}
		
		public bool spectatorSpecified 
		{ 
			get
			{
				return this.__pbn__spectator != -1;
			}
		}
		
		public void Resetspectator()
		{
			this.__pbn__spectator = -1;
		}

		private bool has__pbn__energy;
		private int __pbn__energy;
		public int energy 
		{ 
			get
			{
				return this.__pbn__energy;
			}
			set
			{
				this.has__pbn__energy = true;
				this.__pbn__energy = value;
			}
		}
		
		public bool energySpecified 
		{ 
			get
			{
				return this.has__pbn__energy;
			}
		}
		
		public void Resetenergy()
		{
			this.has__pbn__energy = false;
		}

		private bool has__pbn__nextCoverTime;
		private long __pbn__nextCoverTime;
		public long nextCoverTime 
		{ 
			get
			{
				return this.__pbn__nextCoverTime;
			}
			set
			{
				this.has__pbn__nextCoverTime = true;
				this.__pbn__nextCoverTime = value;
			}
		}
		
		public bool nextCoverTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__nextCoverTime;
			}
		}
		
		public void ResetnextCoverTime()
		{
			this.has__pbn__nextCoverTime = false;
		}

		private bool has__pbn__joinPoint;
		private int __pbn__joinPoint;
		public int joinPoint 
		{ 
			get
			{
				return this.__pbn__joinPoint;
			}
			set
			{
				this.has__pbn__joinPoint = true;
				this.__pbn__joinPoint = value;
			}
		}
		
		public bool joinPointSpecified 
		{ 
			get
			{
				return this.has__pbn__joinPoint;
			}
		}
		
		public void ResetjoinPoint()
		{
			this.has__pbn__joinPoint = false;
		}

		private bool has__pbn__skillId;
		private int __pbn__skillId;
		public int skillId 
		{ 
			get
			{
				return this.__pbn__skillId;
			}
			set
			{
				this.has__pbn__skillId = true;
				this.__pbn__skillId = value;
			}
		}
		
		public bool skillIdSpecified 
		{ 
			get
			{
				return this.has__pbn__skillId;
			}
		}
		
		public void ResetskillId()
		{
			this.has__pbn__skillId = false;
		}

		private bool has__pbn__winStatus;
		private int __pbn__winStatus;
		public int winStatus 
		{ 
			get
			{
				return this.__pbn__winStatus;
			}
			set
			{
				this.has__pbn__winStatus = true;
				this.__pbn__winStatus = value;
			}
		}
		
		public bool winStatusSpecified 
		{ 
			get
			{
				return this.has__pbn__winStatus;
			}
		}
		
		public void ResetwinStatus()
		{
			this.has__pbn__winStatus = false;
		}

		/// <summary>
		/// The getter turns a null backing value into "". So after battleUID = null the property
		/// reads "" while battleUIDSpecified is true.
		/// </summary>
		private bool has__pbn__battleUID;
		private string __pbn__battleUID;
		public string battleUID 
		{ 
			get
			{
				return this.__pbn__battleUID ?? "";
			}
			set
			{
				this.has__pbn__battleUID = true;
				this.__pbn__battleUID = value;
			}
		}
		
		public bool battleUIDSpecified 
		{ 
			get
			{
				return this.has__pbn__battleUID;
			}
		}
		
		public void ResetbattleUID()
		{
			this.has__pbn__battleUID = false;
		}

		private bool has__pbn__chestTime;
		private long __pbn__chestTime;
		public long chestTime 
		{ 
			get
			{
				return this.__pbn__chestTime;
			}
			set
			{
				this.has__pbn__chestTime = true;
				this.__pbn__chestTime = value;
			}
		}
		
		public bool chestTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__chestTime;
			}
		}
		
		public void ResetchestTime()
		{
			this.has__pbn__chestTime = false;
		}

#region Property
#endregion
		
#region Methods

		/// <summary>
		/// Fields are written in ascending field-number order. Fields 1 to 4 are unconditional, and
		/// the optional ones are checked by value, not by their Specified flags.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteBool(this.joinWar);

			writer.WriteTag(16);
			writer.WriteInt32(this.warChestAmount);

			writer.WriteTag(24);
			writer.WriteBool(this.warChestComplete);

			writer.WriteTag(32);
			writer.WriteInt32(this.warStatus);

			if (this.nextTime != 0)
			{
				writer.WriteTag(40);
				writer.WriteInt64(this.nextTime);
			}

			{
				//list message
				for(int i = 0; i < this.warInfos.Count; ++i)
				{
					// Repeated messages are not packed. Each element gets its own tag 50 (field 6,
					// wire type 2), and for a null element the tag is still written while the
					// callback encodes nothing into it.
					writer.WriteTag(50);
					var itor = this.warInfos[i];
					writer.WriteMessage((msrw) =>
					{
						if(itor != null )
						{
							itor.Encode(msrw);
						}
					});
				}
			}

			// Only true is written, so an explicit false and an unset spectator look the same on
			// the wire.
			if (this.spectator)
			{
				writer.WriteTag(56);
				writer.WriteBool(this.spectator);
			}

			if (this.energy != 0)
			{
				writer.WriteTag(64);
				writer.WriteInt32(this.energy);
			}

			if (this.nextCoverTime != 0)
			{
				writer.WriteTag(72);
				writer.WriteInt64(this.nextCoverTime);
			}

			{
				//list message
				for(int i = 0; i < this.logs.Count; ++i)
				{
					// Field 10 uses the same per-element pattern as warInfos, with tag 82.
					writer.WriteTag(82);
					var itor = this.logs[i];
					writer.WriteMessage((msrw) =>
					{
						if(itor != null )
						{
							itor.Encode(msrw);
						}
					});
				}
			}

			if (this.joinPoint != 0)
			{
				writer.WriteTag(88);
				writer.WriteInt32(this.joinPoint);
			}

			if (this.skillId != 0)
			{
				writer.WriteTag(96);
				writer.WriteInt32(this.skillId);
			}

			//list message
			writer.WriteTag(106);
			// heroRecord is field 13 packed (tag 106), and its tag is written even for an empty
			// list.
			writer.WriteRepeated((listw) =>
			{
				for(int i = 0; i < this.heroRecord.Count; ++i)
				{
					{
						{ var itor = this.heroRecord[i];
							listw.WriteInt32(itor);
						}
					}
				}
			});
			
			if (this.winStatus != 0)
			{
				writer.WriteTag(112);
				writer.WriteInt32(this.winStatus);
			}

			// Comparing against "" also covers null, because the getter maps null to "".
			if (this.battleUID != "")
			{
				writer.WriteTag(122);
				writer.WriteString(this.battleUID ?? "");
			}

			if (this.chestTime != 0)
			{
				// Tag 128 is field 16 as a varint (16 << 3 | 0). Because it exceeds 127, it takes
				// two bytes on the wire: 0x80 0x01.
				writer.WriteTag(128);
				writer.WriteInt64(this.chestTime);
			}

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// Only fields 1 to 4 and the three lists are reset. The optional scalars keep their
			// previous values and flags unless their tags appear.
			this.joinWar = false;
			this.warChestAmount = 0;
			this.warChestComplete = false;
			this.warStatus = 0;
			this.warInfos.Clear();
			this.logs.Clear();
			this.heroRecord.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.joinWar = reader.ReadBool();
						break;
					}
				case 16:
					{
						this.warChestAmount = reader.ReadInt32();
						break;
					}
				case 24:
					{
						this.warChestComplete = reader.ReadBool();
						break;
					}
				case 32:
					{
						this.warStatus = reader.ReadInt32();
						break;
					}
				case 40:
					{
						this.nextTime = reader.ReadInt64();
						break;
					}
				case 50:
					{
						// The item starts null and is created inside the callback. It is added to
						// warInfos after ReadMessage returns.
						DLeagueWarInfo warInfos_item = null;
						reader.ReadMessage((msgr) =>
						{
							warInfos_item = new DLeagueWarInfo();
							warInfos_item.Decode(msgr);
						});
						this.warInfos.Add(warInfos_item);
						break;
					}
				case 56:
					{
						this.spectator = reader.ReadBool();
						break;
					}
				case 64:
					{
						this.energy = reader.ReadInt32();
						break;
					}
				case 72:
					{
						this.nextCoverTime = reader.ReadInt64();
						break;
					}
				case 82:
					{
						DWarLog logs_item = null;
						reader.ReadMessage((msgr) =>
						{
							logs_item = new DWarLog();
							logs_item.Decode(msgr);
						});
						this.logs.Add(logs_item);
						break;
					}
				case 88:
					{
						this.joinPoint = reader.ReadInt32();
						break;
					}
				case 96:
					{
						this.skillId = reader.ReadInt32();
						break;
					}
				// heroRecord accepts 104 (unpacked) and 106 (packed).
				case 104:
					{
						reader.ReadRepeatedUnPacked(104, (listr) =>
						{
							var list_res = listr.ReadInt32();
							this.heroRecord.Add(list_res);
						});
						break;
					}
				case 106:
					{
						reader.ReadRepeated((listr) =>
						{
							var list_res = listr.ReadInt32();
							this.heroRecord.Add(list_res);
						});
						break;
					}
				case 112:
					{
						this.winStatus = reader.ReadInt32();
						break;
					}
				case 122:
					{
						this.battleUID = reader.ReadString();
						break;
					}
				// ReadTag returns the full value 128 after reading both varint bytes, so this case
				// matches chestTime directly.
				case 128:
					{
						this.chestTime = reader.ReadInt64();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Has no MessageID override. It holds an embedded DMatchHero as field 1 and hp as field 3 (tag
	/// 24), and field 2 is not used by this class.
	/// </summary>
	public class DWarGridHero : MessageBase
	{


		public DMatchHero hero
		{
			get;
			set;
		}

		public int hp
		{
			get;
			set;
		}

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(10);
			// The hero reference is copied to a local that the callback captures, and the callback
			// encodes nothing when it is null.
			DMatchHero hero_tmp = this.hero;
			writer.WriteMessage((msrw) =>
			{
				if(hero_tmp != null )
				{
					hero_tmp.Encode(msrw);
				}
			});

			// Tag 24 is field 3 as a varint, and hp is always written.
			writer.WriteTag(24);
			writer.WriteInt32(this.hp);

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// hero is reset to null, so an input without field 1 leaves it null.
			this.hero = null;
			this.hp = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 10:
					{
						// A new DMatchHero is created for each occurrence of tag 10, so if the
						// field appears twice, the later one replaces the earlier.
						reader.ReadMessage((msgr) =>
						{
							this.hero = new DMatchHero();
							this.hero.Decode(msgr);
						});
						break;
					}
				case 24:
					{
						this.hp = reader.ReadInt32();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Holds attackerId and defenderId as int64 fields 1 and 2, a float point as field 3, and an
	/// optional createTime as field 4. In this document it travels only inside SCLeagueWarInit and
	/// SCAddWarLog.
	/// </summary>
	public class DWarLog : MessageBase
	{


		public long attackerId
		{
			get;
			set;
		}

		public long defenderId
		{
			get;
			set;
		}

		public float point
		{
			get;
			set;
		}

		private bool has__pbn__createTime;
		private long __pbn__createTime;
		public long createTime 
		{ 
			get
			{
				return this.__pbn__createTime;
			}
			set
			{
				this.has__pbn__createTime = true;
				this.__pbn__createTime = value;
			}
		}
		
		public bool createTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__createTime;
			}
		}
		
		public void ResetcreateTime()
		{
			this.has__pbn__createTime = false;
		}

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			writer.WriteTag(8);
			writer.WriteInt64(this.attackerId);

			writer.WriteTag(16);
			writer.WriteInt64(this.defenderId);

			// Tag 29 is 3 << 3 | 5: field 3 with wire type 5, the fixed 32-bit encoding that
			// protobuf uses for float.
			writer.WriteTag(29);
			writer.WriteFloat(this.point);

			// createTime is written only when non-zero, no matter what createTimeSpecified says.
			if (this.createTime != 0)
			{
				writer.WriteTag(32);
				writer.WriteInt64(this.createTime);
			}

		}
		
		public override void Decode(CodedInputStream reader)
		{
			this.attackerId = 0;
			this.defenderId = 0;
			// createTime is not reset, so a reused instance keeps its earlier value unless tag 32
			// is read.
			this.point = 0;
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.attackerId = reader.ReadInt64();
						break;
					}
				case 16:
					{
						this.defenderId = reader.ReadInt64();
						break;
					}
				case 29:
					{
						this.point = reader.ReadFloat();
						break;
					}
				case 32:
					{
						this.createTime = reader.ReadInt64();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Every scalar here is optional: the bools use -1/0/1 ints and the numbers and string use has
	/// flags. From joinPoint onward the field numbers differ from SCLeagueWarInit (for example,
	/// joinPoint is 10 here and 11 there), so cases cannot be copied between the two classes.
	/// </summary>
	public class SCLeagueWarUpdate : MessageBase
	{
		public override int MessageID { get {return 5202;} }


		/// <summary>
		/// These -1 initial values make joinWarSpecified and warChestCompleteSpecified false until
		/// the bool setters run.
		/// </summary>
		private int __pbn__joinWar = -1;

		private int __pbn__warChestComplete = -1;

		private bool has__pbn__warChestAmount;
		private int __pbn__warChestAmount;
		public int warChestAmount 
		{ 
			get
			{
				return this.__pbn__warChestAmount;
			}
			set
			{
				this.has__pbn__warChestAmount = true;
				this.__pbn__warChestAmount = value;
			}
		}
		
		public bool warChestAmountSpecified 
		{ 
			get
			{
				return this.has__pbn__warChestAmount;
			}
		}
		
		public void ResetwarChestAmount()
		{
			this.has__pbn__warChestAmount = false;
		}

		private bool has__pbn__warStatus;
		private int __pbn__warStatus;
		public int warStatus 
		{ 
			get
			{
				return this.__pbn__warStatus;
			}
			set
			{
				this.has__pbn__warStatus = true;
				this.__pbn__warStatus = value;
			}
		}
		
		public bool warStatusSpecified 
		{ 
			get
			{
				return this.has__pbn__warStatus;
			}
		}
		
		public void ResetwarStatus()
		{
			this.has__pbn__warStatus = false;
		}

		private bool has__pbn__nextTime;
		private long __pbn__nextTime;
		public long nextTime 
		{ 
			get
			{
				return this.__pbn__nextTime;
			}
			set
			{
				this.has__pbn__nextTime = true;
				this.__pbn__nextTime = value;
			}
		}
		
		public bool nextTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__nextTime;
			}
		}
		
		public void ResetnextTime()
		{
			this.has__pbn__nextTime = false;
		}

		/// <summary>
		/// Field 6 is repeated DLeagueWarInfo, encoded one tag per element as in SCLeagueWarInit.
		/// </summary>
		public List<DLeagueWarInfo> warInfos 
		{ 
			get; 
			set; 
		} = new List<DLeagueWarInfo>();

		private int __pbn__spectator = -1;

		private bool has__pbn__energy;
		private int __pbn__energy;
		public int energy 
		{ 
			get
			{
				return this.__pbn__energy;
			}
			set
			{
				this.has__pbn__energy = true;
				this.__pbn__energy = value;
			}
		}
		
		public bool energySpecified 
		{ 
			get
			{
				return this.has__pbn__energy;
			}
		}
		
		public void Resetenergy()
		{
			this.has__pbn__energy = false;
		}

		private bool has__pbn__nextCoverTime;
		private long __pbn__nextCoverTime;
		public long nextCoverTime 
		{ 
			get
			{
				return this.__pbn__nextCoverTime;
			}
			set
			{
				this.has__pbn__nextCoverTime = true;
				this.__pbn__nextCoverTime = value;
			}
		}
		
		public bool nextCoverTimeSpecified 
		{ 
			get
			{
				return this.has__pbn__nextCoverTime;
			}
		}
		
		public void ResetnextCoverTime()
		{
			this.has__pbn__nextCoverTime = false;
		}

		private bool has__pbn__joinPoint;
		private int __pbn__joinPoint;
		public int joinPoint 
		{ 
			get
			{
				return this.__pbn__joinPoint;
			}
			set
			{
				this.has__pbn__joinPoint = true;
				this.__pbn__joinPoint = value;
			}
		}
		
		public bool joinPointSpecified 
		{ 
			get
			{
				return this.has__pbn__joinPoint;
			}
		}
		
		public void ResetjoinPoint()
		{
			this.has__pbn__joinPoint = false;
		}

		private bool has__pbn__skillId;
		private int __pbn__skillId;
		public int skillId 
		{ 
			get
			{
				return this.__pbn__skillId;
			}
			set
			{
				this.has__pbn__skillId = true;
				this.__pbn__skillId = value;
			}
		}
		
		public bool skillIdSpecified 
		{ 
			get
			{
				return this.has__pbn__skillId;
			}
		}
		
		public void ResetskillId()
		{
			this.has__pbn__skillId = false;
		}

		private bool has__pbn__winStatus;
		private int __pbn__winStatus;
		public int winStatus 
		{ 
			get
			{
				return this.__pbn__winStatus;
			}
			set
			{
				this.has__pbn__winStatus = true;
				this.__pbn__winStatus = value;
			}
		}
		
		public bool winStatusSpecified 
		{ 
			get
			{
				return this.has__pbn__winStatus;
			}
		}
		
		public void ResetwinStatus()
		{
			this.has__pbn__winStatus = false;
		}

		public List<int> heroRecord 
		{ 
			get; 
			set; 
		} = new List<int>();

		/// <summary>
		/// These three ints back heroRecordChange, warInfoChange and clearLogs with the same -1/0/1
		/// scheme as spectator.
		/// </summary>
		private int __pbn__heroRecordChange = -1;

		private int __pbn__warInfoChange = -1;

		private int __pbn__clearLogs = -1;

		private bool has__pbn__battleUID;
		private string __pbn__battleUID;
		public string battleUID 
		{ 
			get
			{
				return this.__pbn__battleUID ?? "";
			}
			set
			{
				this.has__pbn__battleUID = true;
				this.__pbn__battleUID = value;
			}
		}
		
		public bool battleUIDSpecified 
		{ 
			get
			{
				return this.has__pbn__battleUID;
			}
		}
		
		public void ResetbattleUID()
		{
			this.has__pbn__battleUID = false;
		}
		
		/// <summary>
		/// Setting false stores 0, which counts as specified. ResetjoinWar is the only way back to
		/// -1.
		/// </summary>
		public bool joinWar 
		{ 
			get
			{
				return this.__pbn__joinWar == 1;
			}
			set
			{
				this.__pbn__joinWar = value?1:0 ;
			}
		}
		
		public bool joinWarSpecified 
		{ 
			get
			{
				return this.__pbn__joinWar != -1;
			}
		}
		
		public void ResetjoinWar()
		{
			this.__pbn__joinWar = -1;
		}
		
		public bool warChestComplete 
		{ 
			get
			{
				return this.__pbn__warChestComplete == 1;
			}
			set
			{
				this.__pbn__warChestComplete = value?1:0 ;
			}
		}
		
		public bool warChestCompleteSpecified 
		{ 
			get
			{
				return this.__pbn__warChestComplete != -1;
			}
		}
		
		public void ResetwarChestComplete()
		{
			this.__pbn__warChestComplete = -1;
		}
		
		public bool spectator 
		{ 
			get
			{
				return this.__pbn__spectator == 1;
			}
			set
			{
				this.__pbn__spectator = value?1:0 ;
			}
		}
		
		public bool spectatorSpecified 
		{ 
			get
			{
				return this.__pbn__spectator != -1;
			}
		}
		
		public void Resetspectator()
		{
			this.__pbn__spectator = -1;
		}
		
		public bool heroRecordChange 
		{ 
			get
			{
				return this.__pbn__heroRecordChange == 1;
			}
			set
			{
				this.__pbn__heroRecordChange = value?1:0 ;
			}
		}
		
		public bool heroRecordChangeSpecified 
		{ 
			get
			{
				return this.__pbn__heroRecordChange != -1;
			}
		}
		
		public void ResetheroRecordChange()
		{
			this.__pbn__heroRecordChange = -1;
		}
		
		public bool warInfoChange 
		{ 
			get
			{
				return this.__pbn__warInfoChange == 1;
			}
			set
			{
				this.__pbn__warInfoChange = value?1:0 ;
			}
		}
		
		public bool warInfoChangeSpecified 
		{ 
			get
			{
				return this.__pbn__warInfoChange != -1;
			}
		}
		
		public void ResetwarInfoChange()
		{
			this.__pbn__warInfoChange = -1;
		}
		
		public bool clearLogs 
		{ 
			get
			{
				return this.__pbn__clearLogs == 1;
			}
			set
			{
				this.__pbn__clearLogs = value?1:0 ;
			}
		}
		
		public bool clearLogsSpecified 
		{ 
			get
			{
				return this.__pbn__clearLogs != -1;
			}
		}
		
		public void ResetclearLogs()
		{
			this.__pbn__clearLogs = -1;
		}

#region Property
#endregion
		
#region Methods

		/// <summary>
		/// Each scalar is written only when non-zero, true or non-empty, so a field set to false or
		/// 0 cannot be told apart from one never set.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			if (this.joinWar)
			{
				writer.WriteTag(8);
				writer.WriteBool(this.joinWar);
			}

			if (this.warChestAmount != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(this.warChestAmount);
			}

			if (this.warChestComplete)
			{
				writer.WriteTag(24);
				writer.WriteBool(this.warChestComplete);
			}

			if (this.warStatus != 0)
			{
				writer.WriteTag(32);
				writer.WriteInt32(this.warStatus);
			}

			if (this.nextTime != 0)
			{
				writer.WriteTag(40);
				writer.WriteInt64(this.nextTime);
			}

			{
				//list message
				for(int i = 0; i < this.warInfos.Count; ++i)
				{
					writer.WriteTag(50);
					var itor = this.warInfos[i];
					writer.WriteMessage((msrw) =>
					{
						if(itor != null )
						{
							itor.Encode(msrw);
						}
					});
				}
			}

			if (this.spectator)
			{
				writer.WriteTag(56);
				writer.WriteBool(this.spectator);
			}

			if (this.energy != 0)
			{
				writer.WriteTag(64);
				writer.WriteInt32(this.energy);
			}

			if (this.nextCoverTime != 0)
			{
				writer.WriteTag(72);
				writer.WriteInt64(this.nextCoverTime);
			}

			// joinPoint is field 10 here (tag 80), whereas SCLeagueWarInit uses 88 for it.
			if (this.joinPoint != 0)
			{
				writer.WriteTag(80);
				writer.WriteInt32(this.joinPoint);
			}

			if (this.skillId != 0)
			{
				writer.WriteTag(88);
				writer.WriteInt32(this.skillId);
			}

			//list message
			writer.WriteTag(98);
			// heroRecord is field 12 packed (tag 98), and the tag is emitted even when the list is
			// empty.
			writer.WriteRepeated((listw) =>
			{
				for(int i = 0; i < this.heroRecord.Count; ++i)
				{
					{
						{ var itor = this.heroRecord[i];
							listw.WriteInt32(itor);
						}
					}
				}
			});
			
			if (this.winStatus != 0)
			{
				writer.WriteTag(104);
				writer.WriteInt32(this.winStatus);
			}

			if (this.heroRecordChange)
			{
				writer.WriteTag(112);
				writer.WriteBool(this.heroRecordChange);
			}

			if (this.warInfoChange)
			{
				writer.WriteTag(120);
				writer.WriteBool(this.warInfoChange);
			}

			// Tag 128 here is field 16, carrying clearLogs as a bool, while the same tag carries
			// chestTime in SCLeagueWarInit.
			if (this.clearLogs)
			{
				writer.WriteTag(128);
				writer.WriteBool(this.clearLogs);
			}

			if (this.battleUID != "")
			{
				// Tag 138 is 17 << 3 | 2: field 17, length-delimited.
				writer.WriteTag(138);
				writer.WriteString(this.battleUID ?? "");
			}

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// Only the lists are cleared, while scalars and their Specified flags are left as they
			// were. On a freshly constructed instance, the Specified flags therefore show which
			// fields this update carried.
			this.warInfos.Clear();
			this.heroRecord.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					{
						this.joinWar = reader.ReadBool();
						break;
					}
				case 16:
					{
						this.warChestAmount = reader.ReadInt32();
						break;
					}
				case 24:
					{
						this.warChestComplete = reader.ReadBool();
						break;
					}
				case 32:
					{
						this.warStatus = reader.ReadInt32();
						break;
					}
				case 40:
					{
						this.nextTime = reader.ReadInt64();
						break;
					}
				case 50:
					{
						DLeagueWarInfo warInfos_item = null;
						reader.ReadMessage((msgr) =>
						{
							warInfos_item = new DLeagueWarInfo();
							warInfos_item.Decode(msgr);
						});
						this.warInfos.Add(warInfos_item);
						break;
					}
				case 56:
					{
						this.spectator = reader.ReadBool();
						break;
					}
				case 64:
					{
						this.energy = reader.ReadInt32();
						break;
					}
				case 72:
					{
						this.nextCoverTime = reader.ReadInt64();
						break;
					}
				case 80:
					{
						this.joinPoint = reader.ReadInt32();
						break;
					}
				case 88:
					{
						this.skillId = reader.ReadInt32();
						break;
					}
				// heroRecord accepts 96 (unpacked) and 98 (packed).
				case 96:
					{
						reader.ReadRepeatedUnPacked(96, (listr) =>
						{
							var list_res = listr.ReadInt32();
							this.heroRecord.Add(list_res);
						});
						break;
					}
				case 98:
					{
						reader.ReadRepeated((listr) =>
						{
							var list_res = listr.ReadInt32();
							this.heroRecord.Add(list_res);
						});
						break;
					}
				case 104:
					{
						this.winStatus = reader.ReadInt32();
						break;
					}
				case 112:
					{
						this.heroRecordChange = reader.ReadBool();
						break;
					}
				case 120:
					{
						this.warInfoChange = reader.ReadBool();
						break;
					}
				// The two-byte tag 128 maps to clearLogs in this class.
				case 128:
					{
						this.clearLogs = reader.ReadBool();
						break;
					}
				case 138:
					{
						this.battleUID = reader.ReadString();
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

	/// <summary>
	/// Carries only a repeated DWarLog as field 1.
	/// </summary>
	public class SCAddWarLog : MessageBase
	{
		public override int MessageID { get {return 5203;} }


		public List<DWarLog> addLogs 
		{ 
			get; 
			set; 
		} = new List<DWarLog>();

#region Property
#endregion
		
#region Methods

		public override void Encode(CodedOutputStream writer)
		{
			{
				//list message
				for(int i = 0; i < this.addLogs.Count; ++i)
				{
					// Unlike the packed lists, nothing at all is written when addLogs is empty,
					// because the tag sits inside the loop.
					writer.WriteTag(10);
					var itor = this.addLogs[i];
					writer.WriteMessage((msrw) =>
					{
						if(itor != null )
						{
							itor.Encode(msrw);
						}
					});
				}
			}

		}
		
		public override void Decode(CodedInputStream reader)
		{
			// The list is cleared, not replaced, so decoded entries land in the same list object.
			this.addLogs.Clear();
			
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 10:
					{
						// The item starts null and is assigned inside the callback, and whatever
						// it holds once ReadMessage returns is appended.
						DWarLog addLogs_item = null;
						reader.ReadMessage((msgr) =>
						{
							addLogs_item = new DWarLog();
							addLogs_item.Decode(msgr);
						});
						this.addLogs.Add(addLogs_item);
						break;
					}

				default:
					reader.SkipLastField();
					break;
				}
			}
		}

#endregion

	}

}
