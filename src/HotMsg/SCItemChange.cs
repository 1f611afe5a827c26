/*
 * Describes changes under identifier 1402: DItemInfo records in add and mod, and integer keys in
 * del, as fields 1, 2 and 3. Encode writes each record as a separate tagged nested message and
 * writes del as one packed block. Decode clears all three lists before reading and places each
 * occurrence in a list by its tag.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCItemChange : MessageBase
    {
        public override int MessageID { get { return 1402; } }

        /// <summary>
        /// 新增
        /// </summary>
        public List<DItemInfo> add { get; set; } = new List<DItemInfo>();

        /// <summary>
        /// 修改
        /// </summary>
        public List<DItemInfo> mod { get; set; } = new List<DItemInfo>();

        /// <summary>
        /// 删除
        /// </summary>
        public List<int> del { get; set; } = new List<int>();



        public override void Encode(CodedOutputStream writer)
        {
            // add entries are written first and mod entries after them; the decoder keys on the
            // tag, so it rebuilds both lists whatever this order is.
            for (var i = 0; i < add.Count; i++)
            {
                writer.WriteTag(10);
                var itor = add[i];
                // A null element still produces tag 10, with nothing written by the lambda.
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

            for (var i = 0; i < mod.Count; i++)
            {
                writer.WriteTag(18);
                var itor = mod[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

            // Tag 26 is (3 << 3) | 2. Unlike the record lists, del is written once as a packed
            // block, and its tag appears even when del is empty.
            writer.WriteTag(26);
            writer.WriteRepeated(listw =>
            {
                foreach (var itor in del)
                    listw.WriteInt32(itor);
            });

        }

        public override void Decode(CodedInputStream reader)
        {
            add.Clear();
            mod.Clear();
            del.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
                switch (tag)
                {
                    case 10:
                        // o and item have separate names because all switch sections share one
                        // variable scope.
                        DItemInfo o = null;
                        reader.ReadMessage(msgr =>
                        {
                            o = new DItemInfo();
                            o.Decode(msgr);
                        });
                        add.Add(o);
                        break;
                    case 18:
                        DItemInfo item = null;
                        reader.ReadMessage(msgr =>
                        {
                            item = new DItemInfo();
                            item.Decode(msgr);
                        });
                        mod.Add(item);
                        break;
                    // Tag 24 is field 3 as single varints. Both forms append, so an unpacked 4
                    // followed by a packed [8, 9] gives del = [4, 8, 9].
                    case 24:
                        reader.ReadRepeatedUnPacked(24, listr =>
                        {
                            var key = listr.ReadInt32();
                            del.Add(key);
                        });
                        break;
                    case 26:
                        reader.ReadRepeated(listr =>
                        {
                            var key = listr.ReadInt32();
                            del.Add(key);
                        });
                        break;
                    default:
                        reader.SkipLastField();
                        break;
                }

        }
    }

}
