/*
 * Defines protobuf wire messages for activity stage battles, team layouts, team saving and
 * rewards. Each one subclasses MessageBase with a fixed MessageID and hand-written Encode and
 * Decode methods over Google.Protobuf coded streams. Encode writes fields in ascending
 * field-number order: some always, the rest only when they are non-zero, non-empty, true or
 * non-null. Nested messages and list elements are written by calling their own Encode inside a
 * WriteMessage callback. Decode reads tags until ReadTag returns 0, switches on the full tag value
 * and skips unknown tags. Optional scalars track presence with a has-flag or a -1/0/1 int, but
 * Encode looks only at values, never at these flags.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Collections.Generic;

namespace HotMsg
{
	#region SCStageLevelActivityBattle
	
	/// <summary>
	/// Response to an activity stage battle. Fields 1 to 12 carry the result, error code, token,
	/// team id, nested battle info, both seeds, the battle team, two flags, the enemy skill rate
	/// and ident. SCMonthBattle carries the same data but numbers its fields differently from 4
	/// onward, so tag values cannot be copied between the two classes.
	/// </summary>
	public class SCStageLevelActivityBattle : MessageBase
	{
		/// <summary>
		/// errorcode=0为成功，其数字定义参看error_code.proto
		/// </summary>
		private bool has__pbn__errorCode;
        /// <summary>
        /// Backing value for errorCode. Its has-flag is set by the setter, including the setter
        /// calls made by Decode, and is cleared only by ReseterrorCode.
        /// </summary>
        private Int32 __pbn__errorCode;

        /// <summary>
        /// 战斗token
        /// </summary>
		private bool has__pbn__battleToken;
        /// <summary>
        /// May be null. The battleToken getter maps null to "", so callers and Encode never see
        /// null.
        /// </summary>
        private System.String __pbn__battleToken;
		
		private bool has__pbn__teamId;
        private Int32 __pbn__teamId;

        /// <summary>
        /// 客户端随机数种子
        /// </summary>
        private bool has__pbn__seed;
        private Int32 __pbn__seed;
		
		private bool has__pbn__serverSeed;
        private Int32 __pbn__serverSeed;

        /// <summary>
        /// 敌方技能发动几率
        /// </summary>
		private bool has__pbn__enemySkillRate;
        private Double __pbn__enemySkillRate;

        /// <summary>
        /// pvp/抢夺用的ident， pve不管
        /// </summary>
		private bool has__pbn__ident;
        private Int32 __pbn__ident;
		
		
		/// <summary>
		/// MessageID is fixed per class. The classes in this file use 2607 to 2614; DTeam and
		/// DTeamItem declare no override and are used here only nested inside other messages.
		/// </summary>
		public override int MessageID => 2607;
		
		/// <summary>
		/// True表示request处理成功，战斗会立刻开始；否则为验证数据失败，战斗不会开始。
		/// </summary>
		
		public System.Boolean result { get; set; }

		public Int32 errorCode
		{
			get => __pbn__errorCode;
            set
            {
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
            }
		}
		
		/// <summary>
		/// Reports only whether the setter has run since construction or the last reset. Assigning
		/// 0 still marks the field as specified, yet Encode omits a 0, so a copy decoded from that
		/// output reports it unspecified.
		/// </summary>
		public bool errorCodeSpecified => has__pbn__errorCode;
		public void ReseterrorCode() => has__pbn__errorCode = false;
		
		public System.String battleToken
		{
			get => __pbn__battleToken ?? "";
            set
            {
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
            }
		}
		
		public bool battleTokenSpecified => has__pbn__battleToken;
		public void ResetbattleToken() => has__pbn__battleToken = false;
		
		public Int32 teamId
		{
			get => __pbn__teamId;
            set
            {
				has__pbn__teamId = true;
				__pbn__teamId = value;
            }
		}
		
		public bool teamIdSpecified => has__pbn__teamId;
		public void ResetteamId() => has__pbn__teamId = false;
		
		/// <summary>
		/// 以下几个字段开打时执政才有
		/// </summary>
		
		public HotMsg.DStageLevelActivityBattle info { get; set; }

		public Int32 seed
		{
			get => __pbn__seed;
            set
            {
				has__pbn__seed = true;
				__pbn__seed = value;
            }
		}
		
		public bool seedSpecified => has__pbn__seed;
		public void Resetseed() => has__pbn__seed = false;
		
		public Int32 serverSeed
		{
			get => __pbn__serverSeed;
            set
            {
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
            }
		}
		
		public bool serverSeedSpecified => has__pbn__serverSeed;
		public void ResetserverSeed() => has__pbn__serverSeed = false;
		
		public HotMsg.DBattleTeam battleTeam { get; set; }

		/// <summary>
		/// Tri-state store: -1 means never set, 0 means false and 1 means true. The getter reads
		/// both -1 and 0 as false, so only battleLogPushSpecified can tell an unset flag from an
		/// explicit false.
		/// </summary>
		private Int32 __pbn__battleLogPush = -1;
		public System.Boolean battleLogPush
		{

			get => __pbn__battleLogPush == 1;
            set => __pbn__battleLogPush = value ? 1 : 0;
		}
		
		public bool battleLogPushSpecified => this.__pbn__battleLogPush != -1;
		public void ResetbattleLogPush() => __pbn__battleLogPush = -1;
		
		/// <summary>
		/// Uses the same -1 unset, 0 false, 1 true storage as __pbn__battleLogPush.
		/// </summary>
		private Int32 __pbn__hasFamily = -1;
		public System.Boolean hasFamily
		{

			get => __pbn__hasFamily == 1;
            set => __pbn__hasFamily = value ? 1 : 0;
		}
		
		public bool hasFamilySpecified => this.__pbn__hasFamily != -1;
		public void ResethasFamily() => __pbn__hasFamily = -1;
		
		/// <summary>
		/// 限时魔塔新增字段
		/// </summary>
		
		public Double enemySkillRate
		{
			get => __pbn__enemySkillRate;
            set
            {
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
            }
		}
		
		public bool enemySkillRateSpecified => has__pbn__enemySkillRate;
		public void ResetenemySkillRate() => has__pbn__enemySkillRate = false;
		
		public Int32 ident
		{
			get => __pbn__ident;
            set
            {
				has__pbn__ident = true;
				__pbn__ident = value;
            }
		}
		
		public bool identSpecified => has__pbn__ident;
		public void Resetident() => has__pbn__ident = false;

		/// <summary>
		/// Each field is written as a tag followed by its value. The tag is (field &lt;&lt; 3) |
		/// wireType; for example, field 3 LengthDelimited gives (3 &lt;&lt; 3) | 2 = 26, which is
		/// the case Decode matches. A field holding its default (0, "", false or null) produces no
		/// bytes, except result.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// field: result
			{
				// result is written even when false, which costs two bytes: tag 8, then 0.
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.result);
            }
			
			// field: errorCode
			if (this.errorCode != 0)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.errorCode);
            }
			
			// field: battleToken
			if (this.battleToken != "")
			{
				// The getter already turns null into "", so this test skips both a null token and
				// an empty one.
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited); // type=string
				writer.WriteString(this.battleToken ?? "");
            }

			if (this.teamId != 0)
			{
				writer.WriteTag(4, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.teamId);
            }

			if (this.info != null)
			{
				writer.WriteTag(5, WireFormat.WireType.LengthDelimited); // type=HotMsg.DStageLevelActivityBattle
				// The child's Encode runs inside the callback, so its output becomes the body of
				// field 5. The inner test repeats the outer null check.
				writer.WriteMessage(msrw =>
				{
					if (this.info != null) { this.info.Encode(msrw); }
				});
			}
			if (this.seed != 0)
			{
				writer.WriteTag(6, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.seed);
            }

			if (this.serverSeed != 0)
			{
				writer.WriteTag(7, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.serverSeed);
            }
			if (this.battleTeam != null)
			{
				writer.WriteTag(8, WireFormat.WireType.LengthDelimited); // type=HotMsg.DBattleTeam
				writer.WriteMessage(msrw =>
				{
					if (this.battleTeam != null) { this.battleTeam.Encode(msrw); }
				});
			}
			// field: battleLogPush
			if (this.battleLogPush)
			{
				// Only true is sent. On the wire, an explicit false looks the same as a flag that
				// was never set.
				writer.WriteTag(9, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.battleLogPush);
			}

			// field: hasFamily
			if (this.hasFamily)
			{
				writer.WriteTag(10, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.hasFamily);
			}

			// field: enemySkillRate
			if (this.enemySkillRate != 0D)
			{
				// A double uses the Fixed64 wire type, giving tag (11 << 3) | 1 = 89. The != 0D
				// test treats -0.0 as zero, so -0.0 is dropped, while NaN compares unequal to zero
				// and is written.
				writer.WriteTag(11, WireFormat.WireType.Fixed64); // type=double
				writer.WriteDouble(this.enemySkillRate);
            }
			
			// field: ident
			if (this.ident != 0)
			{
				writer.WriteTag(12, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.ident);
            }
        }
		
		/// <summary>
		/// Only result is reset before reading. Every other field keeps whatever an earlier Decode
		/// or setter left if the new input omits it, so decoding into a reused instance can carry
		/// old values forward. Each field that is read is assigned through its property setter,
		/// which also sets its has-flag.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                // Cases match the whole tag, not only the field number. A known field that arrives
                // with a different wire type falls to default and is skipped; for example,
                // errorCode as Fixed64 would be tag 17.
                switch (pbitem)
                {
					case 8: // result bool
						result = reader.ReadBool();
						break;
						
					case 16: // errorCode int32
						errorCode = reader.ReadInt32();
						break;
						
					case 26: // battleToken string
						battleToken = reader.ReadString();
						break;
						
					case 32: // teamId int32
						teamId = reader.ReadInt32();
						break;
						
					// Each occurrence of field 5 builds a fresh instance and replaces info, so if
					// field 5 repeats, only the last one is kept; nothing is merged. The same
					// applies to battleTeam below.
					case 42: // info n
						reader.ReadMessage(msgr =>
						{
							info = new DStageLevelActivityBattle();
							info.Decode(msgr);
						});
						break;
						
					case 48: // seed int32
						seed = reader.ReadInt32();
						break;
						
					case 56: // serverSeed int32
						serverSeed = reader.ReadInt32();
						break;
						
					case 66: // battleTeam n
						reader.ReadMessage(msgr =>
						{
							battleTeam = new DBattleTeam();
							battleTeam.Decode(msgr);
						});
						break;
						
					case 72: // battleLogPush bool
						battleLogPush = reader.ReadBool();
						break;

					case 80: // hasFamily bool
						hasFamily = reader.ReadBool();
						break;

					// 89 is field 11 with wire type 1 (Fixed64), the same tag Encode writes for
					// enemySkillRate.
					case 89: // enemySkillRate double
						enemySkillRate = reader.ReadDouble();
						break;
						
					case 96: // ident int32
						ident = reader.ReadInt32();
						break;
					default:
						{
							// Unrecognised tags are skipped, so extra fields from a newer sender
							// do not stop decoding.
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region SCActivityBarrierUpdate
	
	/// <summary>
	/// Push message holding a list of barrier infos as repeated field 1.
	/// </summary>
	public class SCActivityBarrierUpdate : MessageBase
	{

		public override int MessageID => 2608;
		
		/// <summary>
		/// Starts as an empty list so Encode and Decode can use it directly. Both dereference it,
		/// so it must not be set to null.
		/// </summary>
		public List < HotMsg.DActivityBarrierInfo > barrierInfos { get; set; } = new List < HotMsg.DActivityBarrierInfo > ();

		/// <summary>
		/// Writes one field-1 entry per element, in list order; an empty list writes nothing. For a
		/// null element, the callback writes no child content.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
	        // field: barrierInfos
			for (int i = 0; i < this.barrierInfos.Count; i++)
			{
				writer.WriteTag(1, WireFormat.WireType.LengthDelimited); // type=HotMsg.DActivityBarrierInfo
				var itor = this.barrierInfos[i];
				writer.WriteMessage(msrw =>
				{
					if (itor != null) { itor.Encode(msrw); }
				});
			}
        }
		
		public override void Decode(CodedInputStream reader)
		{
			// Clearing first means decoding into a reused instance replaces the old entries
			// instead of appending to them.
			this.barrierInfos.Clear();
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					// Tag 10 is field 1 LengthDelimited. Each entry decodes into a new element,
					// which is appended, so list order follows wire order.
					case 10: // barrierInfos n
						{
							DActivityBarrierInfo pbitem_barrierInfos = null;
							reader.ReadMessage(msgr =>
							{
								pbitem_barrierInfos = new DActivityBarrierInfo();
								pbitem_barrierInfos.Decode(msgr);
							});
							this.barrierInfos.Add(pbitem_barrierInfos);
							break;
						}
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region DTeam
	
	/// <summary>
	/// Team layout made of a team type, an optional name, an ordered list of DTeamItem entries and
	/// a list of int ids.
	/// </summary>
	public class DTeam : MessageBase
	{
		private bool has__pbn__teamName;
        private System.String __pbn__teamName;

        /// <summary>
        /// 队伍类型，用来区分用普通关卡阵容，还是pvp用的
        /// </summary>
		
		public Int32 teamType { get; set; }
		
		public System.String teamName
		{
			get => __pbn__teamName ?? "";
            set
            {
				has__pbn__teamName = true;
				__pbn__teamName = value;
            }
		}
		
		public bool teamNameSpecified => has__pbn__teamName;
		public void ResetteamName() => has__pbn__teamName = false;

		/// <summary>
		/// Both lists start empty, and Decode clears and refills them rather than replacing them,
		/// so any other reference to the same list sees the decoded contents.
		/// </summary>
		public List < int > itemSns { get; set; } = new List < int > ();

		public List < HotMsg.DTeamItem > items { get; set; } = new List < HotMsg.DTeamItem > ();

		/// <summary>
		/// Field order is teamType (1, always written, even as 0), items (2, one entry each),
		/// itemSns (3) and teamName (4, only if non-empty).
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// field: teamType
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.teamType);
            }
			
			// field: items
			for (int i = 0; i < this.items.Count; i++)
			{
				writer.WriteTag(2, WireFormat.WireType.LengthDelimited); // type=HotMsg.DTeamItem
				var itor = this.items[i];
				writer.WriteMessage(msrw =>
				{
					if (itor != null) { itor.Encode(msrw); }
				});
			}
	        // field: itemSns
			{
				// itemSns is written packed: a single field-3 LengthDelimited entry whose callback
				// writes every id back to back. The tag is written even when the list is empty.
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited); // type=int
				writer.WriteRepeated(listw =>
				{
					for (int i = 0; i < this.itemSns.Count; i++)
                    {
						int itor = this.itemSns[i];
						listw.WriteInt32(itor);
					}
				});
			}
			
			// field: teamName
			if (this.teamName != "")
			{
				writer.WriteTag(4, WireFormat.WireType.LengthDelimited); // type=string
				writer.WriteString(this.teamName ?? "");
            }
        }
		
		/// <summary>
		/// teamType and both lists are reset before reading, but teamName is not. A reused instance
		/// therefore keeps its old name when the input has no field 4.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.teamType = 0;
			this.items.Clear();
			this.itemSns.Clear();
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // teamType int32
						teamType = reader.ReadInt32();
						break;
						
					case 18: // items n
						{
							DTeamItem pbitem_items = null;
							reader.ReadMessage(msgr =>
							{
								pbitem_items = new DTeamItem();
								pbitem_items.Decode(msgr);
							});
							this.items.Add(pbitem_items);
							break;
						}
					// itemSns is accepted in both protobuf forms. Tag 24 is field 3 as a single
					// Varint (unpacked); tag 26 is field 3 LengthDelimited (packed), which is what
					// Encode writes. Both forms add to the same list, so mixed input is
					// concatenated in arrival order.
					case 24: // itemSns int32
						reader.ReadRepeatedUnPacked(24u, listr => {
							int list_item = listr.ReadInt32();
							this.itemSns.Add(list_item);
						});
						break;

					case 26: // itemSns int32
						reader.ReadRepeated(listr => {
							int list_item = listr.ReadInt32();
							this.itemSns.Add(list_item);
						});
						break;
						
					case 34: // teamName string
						teamName = reader.ReadString();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region DTeamItem
	
	/// <summary>
	/// One slot of a team: positionId, heroId and troopId, plus an optional equipmentId.
	/// </summary>
	public class DTeamItem : MessageBase
	{
		private bool has__pbn__equipmentId;
        private Int32 __pbn__equipmentId;
		
		
		
		
		public Int32 positionId { get; set; }
		
		/// <summary>
		/// 英雄Id
		/// </summary>
		
		public Int32 heroId { get; set; }
		
		
		public Int32 troopId { get; set; }
		
		/// <summary>
		/// 神器Id
		/// </summary>
		
		public Int32 equipmentId
		{
			get => __pbn__equipmentId;
            set
            {
				has__pbn__equipmentId = true;
				__pbn__equipmentId = value;
            }
		}
		
		public bool equipmentIdSpecified => has__pbn__equipmentId;
		public void ResetequipmentId() => has__pbn__equipmentId = false;

		/// <summary>
		/// positionId, heroId and troopId are always written, even as 0. equipmentId is written
		/// only when it is non-zero.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// field: positionId
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.positionId);
            }
			
			// field: heroId
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.heroId);
            }
			
			// field: troopId
			{
				writer.WriteTag(3, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.troopId);
            }
			
			// field: equipmentId
			if (this.equipmentId != 0)
			{
				writer.WriteTag(4, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.equipmentId);
            }
        }
		
		/// <summary>
		/// Resets the three always-written fields before reading. If field 4 is absent, equipmentId
		/// and its has-flag stay as they were.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.positionId = 0;
			this.heroId = 0;
			this.troopId = 0;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // positionId int32
						positionId = reader.ReadInt32();
						break;
						
					case 16: // heroId int32
						heroId = reader.ReadInt32();
						break;
						
					case 24: // troopId int32
						troopId = reader.ReadInt32();
						break;
						
					case 32: // equipmentId int32
						equipmentId = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region SCTeamUpdate
	
	/// <summary>
	/// Push message with a list of teams (field 1) and two int lists, buyTeams (field 2) and
	/// mineTeams (field 3).
	/// </summary>
	public class SCTeamUpdate : MessageBase
	{
		
		public override int MessageID => 2609;

		public List < int > buyTeams { get; set; } = new List < int > ();

		public List < int > mineTeams { get; set; } = new List < int > ();
		
		public List < HotMsg.DTeam > teams { get; set; } = new List < HotMsg.DTeam > ();

		/// <summary>
		/// Writes the teams first, then each int list packed into a single LengthDelimited entry.
		/// Each int-list entry is written even when its list is empty.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
	        // field: teams
			for (int i = 0; i < this.teams.Count; i++)
			{
				writer.WriteTag(1, WireFormat.WireType.LengthDelimited); // type=HotMsg.DTeam
				var itor = this.teams[i];
				writer.WriteMessage(msrw =>
				{
					if (itor != null) { itor.Encode(msrw); }
				});
			}
			// field: buyTeams
			{
				writer.WriteTag(2, WireFormat.WireType.LengthDelimited); // type=int
				writer.WriteRepeated(listw =>
				{
					for (int i = 0; i < this.buyTeams.Count; i++)
                    {
						int itor = this.buyTeams[i];
						listw.WriteInt32(itor);
					}
				});
			}
	        // field: mineTeams
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited); // type=int
				writer.WriteRepeated(listw =>
				{
					for (int i = 0; i < this.mineTeams.Count; i++)
                    {
						int itor = this.mineTeams[i];
						listw.WriteInt32(itor);
					}
				});
			}
        }
		
		/// <summary>
		/// All three lists are cleared first, so a decoded message fully replaces any earlier
		/// contents.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.teams.Clear();
			this.buyTeams.Clear();
			this.mineTeams.Clear();
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 10: // teams n
						{
							DTeam pbitem_teams = null;
							reader.ReadMessage(msgr =>
							{
								pbitem_teams = new DTeam();
								pbitem_teams.Decode(msgr);
							});
							this.teams.Add(pbitem_teams);
							break;
						}
					// Tag 16 is field 2 as an unpacked Varint and tag 18 is its packed form; tags
					// 24 and 26 are the same pair for field 3. Values from either form are
					// appended in the order they arrive.
					case 16: // buyTeams int32
						reader.ReadRepeatedUnPacked(16u, listr => {
							int list_item = listr.ReadInt32();
							this.buyTeams.Add(list_item);
						});
						break;

					case 18: // buyTeams int32
						reader.ReadRepeated(listr => {
							int list_item = listr.ReadInt32();
							this.buyTeams.Add(list_item);
						});
						break;
						
					case 24: // mineTeams int32
						reader.ReadRepeatedUnPacked(24u, listr => {
							int list_item = listr.ReadInt32();
							this.mineTeams.Add(list_item);
						});
						break;

					case 26: // mineTeams int32
						reader.ReadRepeated(listr => {
							int list_item = listr.ReadInt32();
							this.mineTeams.Add(list_item);
						});
						break;

					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region CSSaveTeam
	
	/// <summary>
	/// Request that saves a list of teams and can optionally set defendTeam.
	/// </summary>
	public class CSSaveTeam : MessageBase
	{
		private bool has__pbn__defendTeam;
        private Int32 __pbn__defendTeam;
		
		
		public override int MessageID => 2610;
		
		/// <summary>
		/// 防守阵容
		/// </summary>
		public Int32 defendTeam
		{
			get => __pbn__defendTeam;
            set
            {
				has__pbn__defendTeam = true;
				__pbn__defendTeam = value;
            }
		}
		
		public bool defendTeamSpecified => has__pbn__defendTeam;
		public void ResetdefendTeam() => has__pbn__defendTeam = false;
		
		public List < HotMsg.DTeam > teams { get; set; } = new List < HotMsg.DTeam > ();

		/// <summary>
		/// Writes each team as field 1, then defendTeam as field 2 only when it is non-zero. A
		/// defendTeam of 0 is never sent.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
	        // field: teams
			for (int i = 0; i < this.teams.Count; i++)
			{
				writer.WriteTag(1, WireFormat.WireType.LengthDelimited); // type=HotMsg.DTeam
				var itor = this.teams[i];
				writer.WriteMessage(msrw =>
				{
					if (itor != null) { itor.Encode(msrw); }
				});
			}
			
			// field: defendTeam
			if (this.defendTeam != 0)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.defendTeam);
            }
        }
		
		/// <summary>
		/// teams is cleared but defendTeam is not reset. Decoding input without field 2 into a
		/// reused instance keeps the previous value.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.teams.Clear();
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 10: // teams n
						{
							DTeam pbitem_teams = null;
							reader.ReadMessage(msgr =>
							{
								pbitem_teams = new DTeam();
								pbitem_teams.Decode(msgr);
							});
							this.teams.Add(pbitem_teams);
							break;
						}
					case 16: // defendTeam int32
						defendTeam = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region SCSaveTeam
	
	/// <summary>
	/// Reply with result, which is always written, and errorCode, which is written only when
	/// non-zero.
	/// </summary>
	public class SCSaveTeam : MessageBase
	{
		private bool has__pbn__errorCode;
        private Int32 __pbn__errorCode;
		
		public override int MessageID => 2611;
		
		/// <summary>
		/// True表示request处理成功；否则表示失败，且没有对应操作发生，可读 df/data/error_code.proto 来获取错误码对应错误原因
		/// </summary>
		
		public System.Boolean result { get; set; }

		public Int32 errorCode
		{
			get => __pbn__errorCode;
            set
            {
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
            }
		}
		
		public bool errorCodeSpecified => has__pbn__errorCode;
		public void ReseterrorCode() => has__pbn__errorCode = false;

		public override void Encode(CodedOutputStream writer)
		{
			// field: result
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.result);
            }
			
			// field: errorCode
			if (this.errorCode != 0)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.errorCode);
            }
        }
		
		/// <summary>
		/// result is reset to false, so a reply missing field 1 decodes as false. errorCode is not
		/// reset.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // result bool
						result = reader.ReadBool();
						break;
						
					case 16: // errorCode int32
						errorCode = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region CSMonthBattle
	
	/// <summary>
	/// Request carrying activitySN, levelSN and an optional ident.
	/// </summary>
	public class CSMonthBattle : MessageBase
	{
		private bool has__pbn__ident;
        private Int32 __pbn__ident;
		
		
		public override int MessageID => 2612;
		
		
		public Int32 activitySN { get; set; }

		public Int32 levelSN { get; set; }

		/// <summary>
		/// 防作弊token， 由服务器在BattleRequest的BossLevelRequest返回
		/// </summary>
		public Int32 ident
		{
			get => __pbn__ident;
            set
            {
				has__pbn__ident = true;
				__pbn__ident = value;
            }
		}
		
		public bool identSpecified => has__pbn__ident;
		public void Resetident() => has__pbn__ident = false;

		/// <summary>
		/// activitySN and levelSN are always written, even as 0. ident is written only when it is
		/// non-zero.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// field: activitySN
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.activitySN);
            }
			
			// field: levelSN
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.levelSN);
            }
			
			// field: ident
			if (this.ident != 0)
			{
				writer.WriteTag(3, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.ident);
            }
        }
		
		/// <summary>
		/// Resets the two always-written fields. If field 3 is absent, ident keeps its earlier
		/// value.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.activitySN = 0;
			this.levelSN = 0;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // activitySN int32
						activitySN = reader.ReadInt32();
						break;
						
					case 16: // levelSN int32
						levelSN = reader.ReadInt32();
						break;
						
					case 24: // ident int32
						ident = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region SCMonthBattle
	
	/// <summary>
	/// Holds the same kinds of fields as SCStageLevelActivityBattle but with its own numbering.
	/// There is no field 4; teamId is 8, battleTeam is 9, battleLogPush and hasFamily are 10 and
	/// 11, enemySkillRate is 12 and ident is 13.
	/// </summary>
	public class SCMonthBattle : MessageBase
	{
		private bool has__pbn__errorCode;
        private Int32 __pbn__errorCode;
		
		private bool has__pbn__battleToken;
        private System.String __pbn__battleToken;
		
		/// <summary>
		/// 客户端随机数种子
		/// </summary>
		private bool has__pbn__seed;
        private Int32 __pbn__seed;
		
		private bool has__pbn__serverSeed;
        private Int32 __pbn__serverSeed;
		
		private bool has__pbn__teamId;
        private Int32 __pbn__teamId;

		
		private bool has__pbn__enemySkillRate;
        private Double __pbn__enemySkillRate;

        /// <summary>
        /// pvp/抢夺用的ident， pve不管
        /// </summary>
		private bool has__pbn__ident;
        private Int32 __pbn__ident;
		
		
		public override int MessageID => 2613;
		
		/// <summary>
		/// True表示request处理成功，战斗会立刻开始；否则为验证数据失败，战斗不会开始。
		/// </summary>
		
		public System.Boolean result { get; set; }

		public Int32 errorCode
		{
			get => __pbn__errorCode;
            set
            {
				has__pbn__errorCode = true;
				__pbn__errorCode = value;
            }
		}
		
		public bool errorCodeSpecified => has__pbn__errorCode;
		public void ReseterrorCode() => has__pbn__errorCode = false;
		
		public System.String battleToken
		{
			get => __pbn__battleToken ?? "";
            set
            {
				has__pbn__battleToken = true;
				__pbn__battleToken = value;
            }
		}
		
		public bool battleTokenSpecified => has__pbn__battleToken;
		public void ResetbattleToken() => has__pbn__battleToken = false;
		
		public HotMsg.DStageLevelActivityBattle info { get; set; }

		public Int32 seed
		{
			get => __pbn__seed;
            set
            {
				has__pbn__seed = true;
				__pbn__seed = value;
            }
		}
		
		public bool seedSpecified => has__pbn__seed;
		public void Resetseed() => has__pbn__seed = false;
		
		public Int32 serverSeed
		{
			get => __pbn__serverSeed;
            set
            {
				has__pbn__serverSeed = true;
				__pbn__serverSeed = value;
            }
		}
		
		public bool serverSeedSpecified => has__pbn__serverSeed;
		public void ResetserverSeed() => has__pbn__serverSeed = false;
		
		/// <summary>
		/// 以下几个字段开打时执政才有
		/// </summary>
		
		public Int32 teamId
		{
			get => __pbn__teamId;
            set
            {
				has__pbn__teamId = true;
				__pbn__teamId = value;
            }
		}
		
		public bool teamIdSpecified => has__pbn__teamId;
		public void ResetteamId() => has__pbn__teamId = false;
		
		public HotMsg.DBattleTeam battleTeam { get; set; }

		/// <summary>
		/// Uses the same -1 unset, 0 false, 1 true storage as the stage battle response.
		/// </summary>
		private Int32 __pbn__battleLogPush = -1;
		public System.Boolean battleLogPush
		{

			get => __pbn__battleLogPush == 1;
            set => __pbn__battleLogPush = value ? 1 : 0;
		}
		
		public bool battleLogPushSpecified => this.__pbn__battleLogPush != -1;
		public void ResetbattleLogPush() => __pbn__battleLogPush = -1;
		
		private Int32 __pbn__hasFamily = -1;
		public System.Boolean hasFamily
		{

			get => __pbn__hasFamily == 1;
            set => __pbn__hasFamily = value ? 1 : 0;
		}
		
		public bool hasFamilySpecified => this.__pbn__hasFamily != -1;
		public void ResethasFamily() => __pbn__hasFamily = -1;
		
		public Double enemySkillRate
		{
			get => __pbn__enemySkillRate;
            set
            {
				has__pbn__enemySkillRate = true;
				__pbn__enemySkillRate = value;
            }
		}
		
		public bool enemySkillRateSpecified => has__pbn__enemySkillRate;
		public void ResetenemySkillRate() => has__pbn__enemySkillRate = false;
		
		public Int32 ident
		{
			get => __pbn__ident;
            set
            {
				has__pbn__ident = true;
				__pbn__ident = value;
            }
		}
		
		public bool identSpecified => has__pbn__ident;
		public void Resetident() => has__pbn__ident = false;

		/// <summary>
		/// Skips default values the same way as SCStageLevelActivityBattle.Encode, but uses this
		/// class's field numbers; field 4 is never written.
		/// </summary>
		public override void Encode(CodedOutputStream writer)
		{
			// field: result
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.result);
            }
			
			// field: errorCode
			if (this.errorCode != 0)
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.errorCode);
            }
			
			// field: battleToken
			if (this.battleToken != "")
			{
				writer.WriteTag(3, WireFormat.WireType.LengthDelimited); // type=string
				writer.WriteString(this.battleToken ?? "");
            }
			
			// field: info
			if (this.info != null)
			{
				writer.WriteTag(5, WireFormat.WireType.LengthDelimited); // type=HotMsg.DStageLevelActivityBattle
				writer.WriteMessage(msrw =>
				{
					if (this.info != null) { this.info.Encode(msrw); }
				});
			}
			// field: seed
			if (this.seed != 0)
			{
				writer.WriteTag(6, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.seed);
            }
			
			// field: serverSeed
			if (this.serverSeed != 0)
			{
				writer.WriteTag(7, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.serverSeed);
            }
			
			// field: teamId
			if (this.teamId != 0)
			{
				// teamId is field 8 here, tag (8 << 3) | 0 = 64. The stage battle response uses
				// field 4 for it.
				writer.WriteTag(8, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.teamId);
            }
			
			// field: battleTeam
			if (this.battleTeam != null)
			{
				writer.WriteTag(9, WireFormat.WireType.LengthDelimited); // type=HotMsg.DBattleTeam
				writer.WriteMessage(msrw =>
				{
					if (this.battleTeam != null) { this.battleTeam.Encode(msrw); }
				});
			}
			// field: battleLogPush
			if (this.battleLogPush)
			{
				writer.WriteTag(10, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.battleLogPush);
			}

			// field: hasFamily
			if (this.hasFamily)
			{
				writer.WriteTag(11, WireFormat.WireType.Varint); // type=bool
				writer.WriteBool(this.hasFamily);
			}

			// field: enemySkillRate
			if (this.enemySkillRate != 0D)
			{
				// Field 12 with Fixed64 gives tag (12 << 3) | 1 = 97, the case Decode reads.
				writer.WriteTag(12, WireFormat.WireType.Fixed64); // type=double
				writer.WriteDouble(this.enemySkillRate);
            }
			
			// field: ident
			if (this.ident != 0)
			{
				writer.WriteTag(13, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.ident);
            }
        }
		
		/// <summary>
		/// Works like the stage battle Decode: only result is reset first, and tags are matched
		/// against this class's own numbering.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.result = false;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // result bool
						result = reader.ReadBool();
						break;
						
					case 16: // errorCode int32
						errorCode = reader.ReadInt32();
						break;
						
					case 26: // battleToken string
						battleToken = reader.ReadString();
						break;
						
					case 42: // info n
						reader.ReadMessage(msgr =>
						{
							info = new DStageLevelActivityBattle();
							info.Decode(msgr);
						});
						break;
						
					case 48: // seed int32
						seed = reader.ReadInt32();
						break;
						
					case 56: // serverSeed int32
						serverSeed = reader.ReadInt32();
						break;
						
					case 64: // teamId int32
						teamId = reader.ReadInt32();
						break;
						
					// 74 is field 9 LengthDelimited, (9 << 3) | 2. A fresh DBattleTeam replaces
					// any earlier one.
					case 74: // battleTeam n
						reader.ReadMessage(msgr =>
						{
							battleTeam = new DBattleTeam();
							battleTeam.Decode(msgr);
						});
						break;
						
					case 80: // battleLogPush bool
						battleLogPush = reader.ReadBool();
						break;

					case 88: // hasFamily bool
						hasFamily = reader.ReadBool();
						break;

					case 97: // enemySkillRate double
						enemySkillRate = reader.ReadDouble();
						break;
						
					case 104: // ident int32
						ident = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion

	#region CSAllPassReward
	
	/// <summary>
	/// Request naming an activitySN and a difficultType, both always written, even as 0.
	/// </summary>
	public class CSAllPassReward : MessageBase
	{
		
		public override int MessageID => 2614;
		
		
		public Int32 activitySN { get; set; }

		public Int32 difficultType { get; set; }

		public override void Encode(CodedOutputStream writer)
		{
			// field: activitySN
			{
				writer.WriteTag(1, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.activitySN);
            }
			
			// field: difficultType
			{
				writer.WriteTag(2, WireFormat.WireType.Varint); // type=int
				writer.WriteInt32(this.difficultType);
            }
        }
		
		/// <summary>
		/// Both fields are reset to 0 first, so a missing field decodes as 0 rather than keeping an
		/// earlier value.
		/// </summary>
		public override void Decode(CodedInputStream reader)
		{
			this.activitySN = 0;
			this.difficultType = 0;
			UInt32 pbitem;
			while ((pbitem = reader.ReadTag()) != 0)
            {
                switch (pbitem)
                {
					case 8: // activitySN int32
						activitySN = reader.ReadInt32();
						break;
						
					case 16: // difficultType int32
						difficultType = reader.ReadInt32();
						break;
					default:
						{
							reader.SkipLastField();
							break;
						}
                }
			}
        }
	}

	#endregion
}
