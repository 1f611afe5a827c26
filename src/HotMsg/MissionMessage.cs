/*
 * Defines the mission and box-mission messages, each pairing a fixed MessageID with hand-written
 * protobuf wire encoding and decoding. Encode writes each field as a tag built from (field number
 * << 3) | wire type, followed by its value. Nested DMission, DBoxMission and DDropInfo objects are
 * handed to their own Encode and Decode through the writer's and reader's message calls. Decode
 * loops over tags until ReadTag returns 0 and dispatches on the full tag value, so fields may
 * arrive in any order and unrecognised tags are skipped. Lists are cleared, and selected scalars
 * reset, at the start of Decode so that decoding into a reused instance starts from defaults.
 */
using System.Collections.Generic;
using Google.Protobuf;
using HotMsg;

namespace HotMsg
{
    /// <summary>
    /// Carries a bool flag as field 1 and the full mission list as field 2, with one tagged entry
    /// per mission.
    /// </summary>
    public class SCMissionInit : MessageBase
    {
        /// <summary>
        /// Constant ID 1701 distinguishes this type from the other MessageBase subclasses in this
        /// file, which use 1702 through 1712.
        /// </summary>
        public override int MessageID {
		    get { return 1701; }
	    }

        public bool actived { get; set; }

		public List<DMission> missions { get; set; } = new List<DMission>();

        public override void Encode(CodedOutputStream writer)
        {
			// encode actived
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			// The tag above is (1 << 3) | Varint = 8, the value Decode matches; the bool is
			// written even when false, unlike the optional fields later in this file that are
			// skipped at zero.
			writer.WriteBool(actived);

			// encode missions
			for (int i = 0; i < missions.Count; i++)
			{
				// Each element gets its own tag, (2 << 3) | LengthDelimited = 18, so three
				// missions produce three separately tagged entries rather than one packed block.
				writer.WriteTag((2 << 3) | (int)WireFormat.WireType.LengthDelimited);
				// Copying the element into a local gives each lambda its own captured value
				// instead of sharing the loop variable i.
				DMission itor = missions[i];
				// A null element still gets its tag; the null-conditional call then writes no
				// nested fields for it.
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting before the loop means a field missing from the stream decodes as its
            // default rather than keeping the previous value.
            actived = false;
			missions.Clear();

            uint tag;
			// ReadTag returns 0 at the end of the input, which ends the loop; repeated fields
			// accumulate across iterations.
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // actived
				{
                    actived = reader.ReadBool();
				    break;
				}
                // 18 is field 2 with LengthDelimited wire type; each occurrence appends one
                // DMission, so three such entries yield missions.Count == 3 in stream order.
                case 18: // missions
                {
					DMission o = null;                    
                    // The lambda creates and fills a new DMission from the nested reader; o is
                    // declared outside it so the result can be added after the call returns.
                    reader.ReadMessage(msgr => { o = new DMission(); o.Decode(msgr); });
					missions.Add(o);
				    break;
				}
				default:
				  // Unknown tags, including a known field number sent with an unexpected wire
				  // type, are skipped rather than failing the decode.
				  reader.SkipLastField();
				  break;
			  }
			}
		}
    }

    /// <summary>
    /// Same as SCMissionInit without the flag, so the mission list moves to field 1.
    /// </summary>
    public class SCMissionActive : MessageBase
    {
        public override int MessageID {
		    get { return 1702; }
	    }

		public List<DMission> missions { get; set; } = new List<DMission>();

        public override void Encode(CodedOutputStream writer)
        {
			// encode missions
			for (int i = 0; i < missions.Count; i++)
			{
				// (1 << 3) | LengthDelimited = 10, matching case 10 in Decode.
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DMission itor = missions[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}
        }

        public override void Decode(CodedInputStream reader)
        {
			// Cleared first so decoding replaces the list instead of extending it.
			missions.Clear();

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 10: // missions
                {
					DMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DMission(); o.Decode(msgr); });
					missions.Add(o);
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
    /// Describes a delta: add and mod carry full DMission objects in fields 1 and 2, while del
    /// carries plain ints in field 3.
    /// </summary>
    public class SCMissionUpdate : MessageBase
    {
        public override int MessageID {
		    get { return 1703; }
	    }

		public List<DMission> add { get; set; } = new List<DMission>();

		public List<DMission> mod { get; set; } = new List<DMission>();

		public List<int> del { get; set; } = new List<int>();

        public override void Encode(CodedOutputStream writer)
        {
			// encode add
			for (int i = 0; i < add.Count; i++)
			{
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DMission itor = add[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode mod
			for (int i = 0; i < mod.Count; i++)
			{
				writer.WriteTag((2 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DMission itor = mod[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode del
            writer.WriteTag((3 << 3) | (int)WireFormat.WireType.LengthDelimited);
            // del is always written packed under a single tag 26 = (3 << 3) | LengthDelimited,
            // even when the list is empty; the lambda writes each int as an Int32 inside that
            // block.
            writer.WriteRepeated(listw => { for (int i = 0; i < del.Count; i++) { int itor = del[i]; listw.WriteInt32(itor); } });
        }

        public override void Decode(CodedInputStream reader)
        {
			// All three lists are cleared so that a delta decoded into a reused object contains
			// only this message's entries.
			add.Clear();
			mod.Clear();
			del.Clear();

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 10: // add
                {
					DMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DMission(); o.Decode(msgr); });
					add.Add(o);
				    break;
				}
                case 18: // mod
                {
					DMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DMission(); o.Decode(msgr); });
					mod.Add(o);
				    break;
				}
                // 24 is field 3 as a bare Varint, the unpacked form of del; it is accepted
                // alongside the packed form so either encoding decodes into the same list.
                case 24:
                {
					// unpacked repeated scalar
					reader.ReadRepeatedUnPacked((3 << 3) | (int)WireFormat.WireType.Varint, listr =>
					{
						int tmpdel = listr.ReadInt32();
						del.Add(tmpdel);
					});
				    break;
				}
                // 26 is the packed form that Encode produces; its ints are appended after any
                // already read, so mixed packed and unpacked runs concatenate in stream order.
                case 26: // del
                {
					reader.ReadRepeated(listr => 
					{
						int tmpdel = listr.ReadInt32();
						del.Add(tmpdel);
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
    /// Holds one mission number in field 1, written even when it is 0.
    /// </summary>
    public class CSMissionComplete : MessageBase
    {
        public override int MessageID {
		    get { return 1704; }
	    }

        public int missionSn { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode missionSn
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteInt32(missionSn);
        }

        public override void Decode(CodedInputStream reader)
        {
            missionSn = 0;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // missionSn
				{
                    missionSn = reader.ReadInt32();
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
    /// Reports a completion outcome: result is always sent, errorCode and missionSn only when
    /// nonzero, and dropInfo only when set.
    /// </summary>
    public class SCMissionComplete : MessageBase
    {
        public override int MessageID {
		    get { return 1705; }
	    }

        public bool result { get; set; }

        /// <summary>
        /// Presence flag set by the errorCode setter, including when Decode reads field 2.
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
        /// <summary>
        /// Reports whether errorCode was ever assigned, not whether it is nonzero; Encode ignores
        /// this flag and tests the value itself.
        /// </summary>
        public bool errorCodeSpecified
        {
            get { return has__pbn__errorCode; }
        }
        /// <summary>
        /// Clears only the flag: the getter still returns the last value, and Encode still sends it
        /// if it is nonzero.
        /// </summary>
        public void ReseterrorCode() { has__pbn__errorCode = false; }

        /// <summary>
        /// Same presence pattern as errorCode, for missionSn.
        /// </summary>
        private bool has__pbn__missionSn;
        private int __pbn__missionSn;
        public int missionSn
        {
            get { return __pbn__missionSn; }
            set 
			{ 
				has__pbn__missionSn = true; 
				__pbn__missionSn = value; 
			}
        }
        public bool missionSnSpecified
        {
            get { return has__pbn__missionSn; }
        }
        public void ResetmissionSn() { has__pbn__missionSn = false; }

        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode result
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteBool(result);

			// encode errorCode
			if ((errorCode) != 0) 
			{
                writer.WriteTag((2 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}

			// encode missionSn
			if ((missionSn) != 0) 
			{
                writer.WriteTag((3 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(missionSn);
			}

			// encode dropInfo
			if (dropInfo != null) 
			{
                // dropInfo is written only when non-null, under tag (4 << 3) | LengthDelimited =
                // 34.
                writer.WriteTag((4 << 3) | (int)WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw => dropInfo?.Encode(msrw));
			}
        }

        public override void Decode(CodedInputStream reader)
        {
            result = false;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // result
				{
                    result = reader.ReadBool();
				    break;
				}
                case 16: // errorCode
				{
                    // Assigning through the setter marks errorCodeSpecified as true.
                    errorCode = reader.ReadInt32();
				    break;
				}
                case 24: // missionSn
				{
                    missionSn = reader.ReadInt32();
				    break;
				}
                case 34: // dropInfo
				{
                    
                    // Each occurrence of tag 34 replaces dropInfo with a freshly decoded
                    // DDropInfo, so if the field repeats only the last one is kept.
                    reader.ReadMessage(msgr => { dropInfo = new DDropInfo(); dropInfo.Decode(msgr); });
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
    /// Sends the box missions in field 1, refreshAmount in field 2 (always written), and
    /// nextAddTime in field 3 (written only when nonzero, as a 64-bit varint).
    /// </summary>
    public class SCBoxMissionInit : MessageBase
    {
        public override int MessageID {
		    get { return 1706; }
	    }

		public List<DBoxMission> missions { get; set; } = new List<DBoxMission>();

        public int refreshAmount { get; set; }

        private bool has__pbn__nextAddTime;
        private long __pbn__nextAddTime;
        public long nextAddTime
        {
            get { return __pbn__nextAddTime; }
            set 
			{ 
				has__pbn__nextAddTime = true; 
				__pbn__nextAddTime = value; 
			}
        }
        public bool nextAddTimeSpecified
        {
            get { return has__pbn__nextAddTime; }
        }
        /// <summary>
        /// Clears only the flag, leaving the long value visible to the getter and to Encode.
        /// </summary>
        public void ResetnextAddTime() { has__pbn__nextAddTime = false; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode missions
			for (int i = 0; i < missions.Count; i++)
			{
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DBoxMission itor = missions[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode refreshAmount
            writer.WriteTag((2 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteInt32(refreshAmount);

			// encode nextAddTime
			if ((nextAddTime) != 0) 
			{
                writer.WriteTag((3 << 3) | (int)WireFormat.WireType.Varint);
				// Negative values are also nonzero, so they are sent too, encoded by protobuf as
				// ten-byte varints.
				writer.WriteInt64(nextAddTime);
			}
        }

        public override void Decode(CodedInputStream reader)
        {
			missions.Clear();
            refreshAmount = 0;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 10: // missions
                {
					DBoxMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DBoxMission(); o.Decode(msgr); });
					missions.Add(o);
				    break;
				}
                case 16: // refreshAmount
				{
                    refreshAmount = reader.ReadInt32();
				    break;
				}
                case 24: // nextAddTime
				{
                    // 24 is field 3 with Varint wire type; ReadInt64 matches the WriteInt64 in
                    // Encode.
                    nextAddTime = reader.ReadInt64();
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
    /// Uses the same add/mod/del layout as SCMissionUpdate but for DBoxMission, with refreshAmount
    /// added as field 4 and nextAddTime as field 5.
    /// </summary>
    public class SCBoxMissionUpdate : MessageBase
    {
        public override int MessageID {
		    get { return 1708; }
	    }

		public List<DBoxMission> add { get; set; } = new List<DBoxMission>();

		public List<DBoxMission> mod { get; set; } = new List<DBoxMission>();

		public List<int> del { get; set; } = new List<int>();

        /// <summary>
        /// Presence flag for refreshAmount, set by its setter and by Decode; Encode checks only the
        /// value.
        /// </summary>
        private bool has__pbn__refreshAmount;
        private int __pbn__refreshAmount;
        public int refreshAmount
        {
            get { return __pbn__refreshAmount; }
            set 
			{ 
				has__pbn__refreshAmount = true; 
				__pbn__refreshAmount = value; 
			}
        }
        public bool refreshAmountSpecified
        {
            get { return has__pbn__refreshAmount; }
        }
        public void ResetrefreshAmount() { has__pbn__refreshAmount = false; }

        private bool has__pbn__nextAddTime;
        private long __pbn__nextAddTime;
        public long nextAddTime
        {
            get { return __pbn__nextAddTime; }
            set 
			{ 
				has__pbn__nextAddTime = true; 
				__pbn__nextAddTime = value; 
			}
        }
        public bool nextAddTimeSpecified
        {
            get { return has__pbn__nextAddTime; }
        }
        public void ResetnextAddTime() { has__pbn__nextAddTime = false; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode add
			for (int i = 0; i < add.Count; i++)
			{
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DBoxMission itor = add[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode mod
			for (int i = 0; i < mod.Count; i++)
			{
				writer.WriteTag((2 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DBoxMission itor = mod[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode del
            writer.WriteTag((3 << 3) | (int)WireFormat.WireType.LengthDelimited);
            // The packed del block comes before the optional fields in the output, but Decode does
            // not depend on that order.
            writer.WriteRepeated(listw => { for (int i = 0; i < del.Count; i++) { int itor = del[i]; listw.WriteInt32(itor); } });

			// encode refreshAmount
			if ((refreshAmount) != 0) 
			{
                // (4 << 3) | Varint = 32; the field is left out entirely when refreshAmount is
                // zero.
                writer.WriteTag((4 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(refreshAmount);
			}

			// encode nextAddTime
			if ((nextAddTime) != 0) 
			{
                writer.WriteTag((5 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt64(nextAddTime);
			}
        }

        public override void Decode(CodedInputStream reader)
        {
			add.Clear();
			mod.Clear();
			del.Clear();

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 10: // add
                {
					DBoxMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DBoxMission(); o.Decode(msgr); });
					add.Add(o);
				    break;
				}
                case 18: // mod
                {
					DBoxMission o = null;                    
                    reader.ReadMessage(msgr => { o = new DBoxMission(); o.Decode(msgr); });
					mod.Add(o);
				    break;
				}
                case 24:
                {
					// unpacked repeated scalar
					reader.ReadRepeatedUnPacked((3 << 3) | (int)WireFormat.WireType.Varint, listr =>
					{
						int tmpdel = listr.ReadInt32();
						del.Add(tmpdel);
					});
				    break;
				}
                case 26: // del
                {
					reader.ReadRepeated(listr => 
					{
						int tmpdel = listr.ReadInt32();
						del.Add(tmpdel);
					});
				    break;
				}
                // 32 and 40 are fields 4 and 5 as Varints; each read sets the matching Specified
                // flag through the setter.
                case 32: // refreshAmount
				{
                    refreshAmount = reader.ReadInt32();
				    break;
				}
                case 40: // nextAddTime
				{
                    nextAddTime = reader.ReadInt64();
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
    /// Request carrying one boxMissionType as field 1 (tag 8), always written.
    /// </summary>
    public class CSBoxMissionComplete : MessageBase
    {
        public override int MessageID {
		    get { return 1709; }
	    }

        public int boxMissionType { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode boxMissionType
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteInt32(boxMissionType);
        }

        public override void Decode(CodedInputStream reader)
        {
            boxMissionType = 0;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // boxMissionType
				{
                    boxMissionType = reader.ReadInt32();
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
    /// Same fields, tags and zero-means-absent rules as SCMissionComplete, under ID 1710.
    /// </summary>
    public class SCBoxMissionComplete : MessageBase
    {
        public override int MessageID {
		    get { return 1710; }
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
        public bool errorCodeSpecified
        {
            get { return has__pbn__errorCode; }
        }
        public void ReseterrorCode() { has__pbn__errorCode = false; }

        private bool has__pbn__missionSn;
        private int __pbn__missionSn;
        public int missionSn
        {
            get { return __pbn__missionSn; }
            set 
			{ 
				has__pbn__missionSn = true; 
				__pbn__missionSn = value; 
			}
        }
        public bool missionSnSpecified
        {
            get { return has__pbn__missionSn; }
        }
        public void ResetmissionSn() { has__pbn__missionSn = false; }
 
        public DDropInfo dropInfo { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode result
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteBool(result);

			// encode errorCode
			if ((errorCode) != 0) 
			{
                writer.WriteTag((2 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}

			// encode missionSn
			if ((missionSn) != 0) 
			{
                writer.WriteTag((3 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(missionSn);
			}

			// encode dropInfo
			if (dropInfo != null) 
			{
                writer.WriteTag((4 << 3) | (int)WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw => dropInfo?.Encode(msrw));
			}
        }

        public override void Decode(CodedInputStream reader)
        {
            result = false;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // result
				{
                    result = reader.ReadBool();
				    break;
				}
                case 16: // errorCode
				{
                    errorCode = reader.ReadInt32();
				    break;
				}
                case 24: // missionSn
				{
                    missionSn = reader.ReadInt32();
				    break;
				}
                case 34: // dropInfo
				{
                    
                    reader.ReadMessage(msgr => { dropInfo = new DDropInfo(); dropInfo.Decode(msgr); });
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
    /// Same single-field layout as CSBoxMissionComplete under ID 1711.
    /// </summary>
    public class CSBoxMissionRefreshNow : MessageBase
    {
        public override int MessageID {
		    get { return 1711; }
	    }

        public int boxMissionType { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode boxMissionType
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteInt32(boxMissionType);
        }

        public override void Decode(CodedInputStream reader)
        {
            boxMissionType = 0;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // boxMissionType
				{
                    boxMissionType = reader.ReadInt32();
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
    /// Reply with result as field 1, an optional errorCode as field 2, and a single DBoxMission as
    /// field 3.
    /// </summary>
    public class SCBoxMissionRefreshNow : MessageBase
    {
        public override int MessageID {
		    get { return 1712; }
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
        public bool errorCodeSpecified
        {
            get { return has__pbn__errorCode; }
        }
        public void ReseterrorCode() { has__pbn__errorCode = false; }

        public DBoxMission mission { get; set; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode result
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteBool(result);

			// encode errorCode
			if ((errorCode) != 0) 
			{
                writer.WriteTag((2 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(errorCode);
			}

			// encode mission
			if (mission != null) 
			{
                // (3 << 3) | LengthDelimited = 26, the tag matched in Decode; nothing is written
                // when mission is null.
                writer.WriteTag((3 << 3) | (int)WireFormat.WireType.LengthDelimited);
				writer.WriteMessage(msrw => mission?.Encode(msrw));
			}
        }

        public override void Decode(CodedInputStream reader)
        {
            result = false;

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // result
				{
                    result = reader.ReadBool();
				    break;
				}
                case 16: // errorCode
				{
                    errorCode = reader.ReadInt32();
				    break;
				}
                case 26: // mission
				{
                    
                    // Each tag 26 replaces mission with a freshly decoded DBoxMission.
                    reader.ReadMessage(msgr => { mission = new DBoxMission(); mission.Decode(msgr); });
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
