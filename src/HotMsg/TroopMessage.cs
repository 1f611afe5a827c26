/*
 * Defines troop messages in the same hand-written protobuf style: a full troop list with two
 * optional counters, an add/mod/del delta, and an upgrade request naming one target and a list of
 * ints. Each Encode writes tags as (field << 3) | wire type, and each Decode loops until ReadTag
 * returns 0, skipping unknown tags. Repeated ints are always written packed but read in both
 * packed and unpacked forms.
 */
using System.Collections.Generic;
using Google.Protobuf;
using HotMsg;

namespace HotMsg
{
    public class SCTroopInit : MessageBase
    {
        public override int MessageID {
		    get { return 1801; }
	    }

		public List<DTroop> troops { get; set; } = new List<DTroop>();

        /// <summary>
        /// Presence flag set through the setter, including by Decode; ResetlastTransTime clears the
        /// flag but leaves the value, and Encode looks only at the value.
        /// </summary>
        private bool has__pbn__lastTransTime;
        private long __pbn__lastTransTime;
        public long lastTransTime
        {
            get { return __pbn__lastTransTime; }
            set 
			{ 
				has__pbn__lastTransTime = true; 
				__pbn__lastTransTime = value; 
			}
        }
        public bool lastTransTimeSpecified
        {
            get { return has__pbn__lastTransTime; }
        }
        public void ResetlastTransTime() { has__pbn__lastTransTime = false; }

        /// <summary>
        /// Same presence pattern for transformationCount, field 3.
        /// </summary>
        private bool has__pbn__transformationCount;
        private int __pbn__transformationCount;
        public int transformationCount
        {
            get { return __pbn__transformationCount; }
            set 
			{ 
				has__pbn__transformationCount = true; 
				__pbn__transformationCount = value; 
			}
        }
        public bool transformationCountSpecified
        {
            get { return has__pbn__transformationCount; }
        }
        public void ResettransformationCount() { has__pbn__transformationCount = false; }

        public override void Encode(CodedOutputStream writer)
        {
			// encode troops
			for (int i = 0; i < troops.Count; i++)
			{
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DTroop itor = troops[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode lastTransTime
			if ((lastTransTime) != 0) 
			{
                // lastTransTime goes out as field 2 Varint (tag 16) only when nonzero; a cleared
                // Specified flag does not stop it from being written.
                writer.WriteTag((2 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt64(lastTransTime);
			}

			// encode transformationCount
			if ((transformationCount) != 0) 
			{
                writer.WriteTag((3 << 3) | (int)WireFormat.WireType.Varint);
				writer.WriteInt32(transformationCount);
			}
        }

        public override void Decode(CodedInputStream reader)
        {
			troops.Clear();

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 10: // troops
                {
					// Tag 10 is field 1, LengthDelimited; each occurrence appends one DTroop in
					// stream order.
					DTroop o = null;                    
                    reader.ReadMessage(msgr => { o = new DTroop(); o.Decode(msgr); });
					troops.Add(o);
				    break;
				}
                case 16: // lastTransTime
				{
                    lastTransTime = reader.ReadInt64();
				    break;
				}
                case 24: // transformationCount
				{
                    transformationCount = reader.ReadInt32();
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
    /// Delta with the same field numbers and tags as the mission update messages, carrying DTroop
    /// objects.
    /// </summary>
    public class SCTroopUpdate : MessageBase
    {
        public override int MessageID {
		    get { return 1802; }
	    }

		public List<DTroop> add { get; set; } = new List<DTroop>();

		public List<DTroop> mod { get; set; } = new List<DTroop>();

		public List<int> del { get; set; } = new List<int>();

        public override void Encode(CodedOutputStream writer)
        {
			// encode add
			for (int i = 0; i < add.Count; i++)
			{
				writer.WriteTag((1 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DTroop itor = add[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode mod
			for (int i = 0; i < mod.Count; i++)
			{
				writer.WriteTag((2 << 3) | (int)WireFormat.WireType.LengthDelimited);
				DTroop itor = mod[i];
				writer.WriteMessage(msrw => itor?.Encode(msrw));
			}

			// encode del
            writer.WriteTag((3 << 3) | (int)WireFormat.WireType.LengthDelimited);
            // del is always sent packed as tag 26 = (3 << 3) | LengthDelimited, even when it is
            // empty.
            writer.WriteRepeated(listw => { for (int i = 0; i < del.Count; i++) { int itor = del[i]; listw.WriteInt32(itor); } });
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
					DTroop o = null;                    
                    reader.ReadMessage(msgr => { o = new DTroop(); o.Decode(msgr); });
					add.Add(o);
				    break;
				}
                case 18: // mod
                {
					DTroop o = null;                    
                    reader.ReadMessage(msgr => { o = new DTroop(); o.Decode(msgr); });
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
				default:
				  reader.SkipLastField();
				  break;
			  }
			}
		}
    }

    /// <summary>
    /// Request with targetId as field 1 and useIds as field 2, both written unconditionally.
    /// </summary>
    public class CSTroopUpgrade : MessageBase
    {
        public override int MessageID {
		    get { return 1803; }
	    }

        public int targetId { get; set; }

		public List<int> useIds { get; set; } = new List<int>();

        public override void Encode(CodedOutputStream writer)
        {
			// encode targetId
            writer.WriteTag((1 << 3) | (int)WireFormat.WireType.Varint);
			writer.WriteInt32(targetId);

			// encode useIds
            writer.WriteTag((2 << 3) | (int)WireFormat.WireType.LengthDelimited);
            // useIds is packed under tag (2 << 3) | LengthDelimited = 18; with useIds {4, 7}, the
            // lambda writes 4 and then 7 as Int32 varints inside one block.
            writer.WriteRepeated(listw => { for (int i = 0; i < useIds.Count; i++) { int itor = useIds[i]; listw.WriteInt32(itor); } });
        }

        public override void Decode(CodedInputStream reader)
        {
            targetId = 0;

			useIds.Clear();

            uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
			  switch(tag)
			  {
                case 8: // targetId
				{
                    targetId = reader.ReadInt32();
				    break;
				}
                case 16:
                {
					// unpacked repeated scalar
					reader.ReadRepeatedUnPacked((2 << 3) | (int)WireFormat.WireType.Varint, listr =>
					{
						int tmpuseIds = listr.ReadInt32();
						useIds.Add(tmpuseIds);
					});
				    break;
				}
                case 18: // useIds
                {
					reader.ReadRepeated(listr => 
					{
						int tmpuseIds = listr.ReadInt32();
						useIds.Add(tmpuseIds);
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
}
