/*
 * Three protobuf messages built on MessageBase. CSExchangeFunc and CSFuncNeedResource carry an int
 * funcType and a list of int64 @params, and CSExchangeFunc also carries a list of embedded
 * DItemUse messages; SCExchangeResourcesResult carries a success flag and funcType. Each Decode
 * resets its fields, then reads tags until ReadTag returns 0, matching the raw tag value (field
 * number shifted left three bits, ORed with the wire type) and skipping anything it does not
 * recognise. Each Encode writes the same field numbers back, and MessageID returns a fixed number
 * per class.
 */
namespace HotMsg
{
    using Google.Protobuf;
    using System.Collections.Generic;

    public class CSExchangeFunc : MessageBase
    {
        public CSExchangeFunc()
        {
            this.@params = new List<long>();
            this.useItems = new List<DItemUse>();
        }

        public override void Decode(CodedInputStream reader)
        {
            // Resetting funcType and emptying both lists first means a reused instance does not
            // keep values from an earlier message, and fields the input omits end at 0 or empty.
            this.funcType = 0;
            this.@params.Clear();
            this.useItems.Clear();
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                // The split on 0x10 only narrows the comparisons; a tag that matches no case in
                // its branch falls out of both ifs and reaches SkipLastField at the bottom.
                if (tag <= 0x10)
                {
                    if (tag == 8)
                    {
                        this.funcType = reader.ReadInt32();
                        continue;
                    }
                    // Tag 0x10 is field 2 with varint wire type (2<<3|0), the unpacked form where
                    // each element has its own tag; tag 0x12 below is field 2 length-delimited
                    // (2<<3|2), the packed form. Both append to @params, so input mixing the two
                    // forms keeps every element in arrival order.
                    if (tag == 0x10)
                    {
                        reader.ReadRepeatedUnPacked<long>(0x10, delegate (CodedInputStream listr) {
                            long item = listr.ReadInt64();
                            this.@params.Add(item);
                        });
                        continue;
                    }
                }
                else
                {
                    if (tag == 0x12)
                    {
                        reader.ReadRepeated<long>(delegate (CodedInputStream listr) {
                            long item = listr.ReadInt64();
                            this.@params.Add(item);
                        });
                        continue;
                    }
                    if (tag == 0x1a)
                    {
                        // Tag 0x1a is field 3 length-delimited; the delegate decodes each
                        // occurrence into a fresh DItemUse, which is appended after ReadMessage
                        // returns, so three occurrences give three list entries.
                        DItemUse value = null;
                        reader.ReadMessage<CodedInputStream>(delegate (CodedInputStream msgr) {
                            value = new DItemUse();
                            value.Decode(msgr);
                        });
                        this.useItems.Add(value);
                        continue;
                    }
                }
                // Unknown field numbers, and known ones arriving with another wire type, are
                // consumed and dropped here instead of failing the decode; funcType sent as tag
                // 0x0d (field 1, fixed32) would be skipped.
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.funcType);
            // @params always goes out packed under tag 0x12, whichever form Decode accepted, and
            // funcType is written even when it is 0.
            writer.WriteTag(0x12);
            writer.WriteRepeated<long>(delegate (CodedOutputStream listw) {
                for (int i = 0; i < this.@params.Count; i++)
                {
                    long itor = this.@params[i];
                    listw.WriteInt64(itor);
                }
            });
            // Each DItemUse gets its own tag 0x1a and embedded message; itor is declared per
            // iteration, and a null entry still gets a tag and a WriteMessage call whose delegate
            // writes nothing.
            for (int i = 0; i < this.useItems.Count; i++)
            {
                writer.WriteTag(0x1a);
                DItemUse itor = this.useItems[i];
                writer.WriteMessage<CodedOutputStream>(delegate (CodedOutputStream msrw) {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
        }

        public override int MessageID
        {
            get
            {
                // 0x7d1 is 2001; the other two classes here use 0x7d2 (2002) and 0x7d3 (2003).
                return 0x7d1;
            }
        }

        public List<long> @params
        {
            get;
            set;
        }

        public int funcType
        {
            get;
            set;
        }

        public List<DItemUse> useItems
        {
            get;
            set;
        }
    }

    public class SCExchangeResourcesResult : MessageBase
    {
        public SCExchangeResourcesResult()
        {
        }

        public override void Decode(CodedInputStream reader)
        {
            // success is field 1 (tag 8, varint bool) and funcType field 2 (tag 0x10); both are
            // reset before reading and both are always written by Encode.
            this.success = false;
            this.funcType = 0;
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.success = reader.ReadBool();
                    continue;
                }
                if (tag == 0x10)
                {
                    this.funcType = reader.ReadInt32();
                    continue;
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteBool(this.success);
            writer.WriteTag(0x10);
            writer.WriteInt32(this.funcType);
        }

        public override int MessageID
        {
            get
            {
                return 0x7d2;
            }
        }

        public bool success
        {
            get;
            set;
        }

        public int funcType
        {
            get;
            set;
        }
    }

    public class CSFuncNeedResource : MessageBase
    {
        public CSFuncNeedResource()
        {
            this.@params = new List<long>();
        }

        public override void Decode(CodedInputStream reader)
        {
            this.funcType = 0;
            this.@params.Clear();
            for (uint tag = reader.ReadTag(); tag != 0; tag = reader.ReadTag())
            {
                if (tag == 8)
                {
                    this.funcType = reader.ReadInt32();
                    continue;
                }
                if (tag == 0x10)
                {
                    reader.ReadRepeatedUnPacked<long>(0x10, delegate (CodedInputStream listr) {
                        long item = listr.ReadInt64();
                        this.@params.Add(item);
                    });
                    continue;
                }
                if (tag == 0x12)
                {
                    reader.ReadRepeated<long>(delegate (CodedInputStream listr) {
                        long item = listr.ReadInt64();
                        this.@params.Add(item);
                    });
                    continue;
                }
                reader.SkipLastField();
            }
        }

        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(this.funcType);
            writer.WriteTag(0x12);
            writer.WriteRepeated<long>(delegate (CodedOutputStream listw) {
                for (int i = 0; i < this.@params.Count; i++)
                {
                    long itor = this.@params[i];
                    listw.WriteInt64(itor);
                }
            });
        }

        public override int MessageID
        {
            get
            {
                return 0x7d3;
            }
        }

        public List<long> @params
        {
            get;
            set;
        }

        public int funcType
        {
            get;
            set;
        }
    }
}
