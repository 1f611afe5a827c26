/*
 * Carries a change set under identifier 1502: DHero records in add (field 1) and mod (field 2),
 * and integer keys in del (field 3). Encode writes each record as its own tagged nested message
 * and writes del as one packed list. Decode clears all three lists, then sends each occurrence to
 * a list by its tag. del accepts packed and unpacked entries.
 */
using System.Collections.Generic;
using Google.Protobuf;

namespace HotMsg
{
    public class SCHeroUpdate : MessageBase
    {
        public override int MessageID { get { return 1502; } }

        public List<DHero> add { get; set; } = new List<DHero>();

        public List<DHero> mod { get; set; } = new List<DHero>();

        public List<int> del { get; set; } = new List<int>();



        public override void Encode(CodedOutputStream writer)
        {
            // Every add entry is written before any mod entry; Decode chooses the list by tag, not
            // by position.
            for (var i = 0; i < add.Count; i++)
            {
                writer.WriteTag(10);
                var itor = add[i];
                writer.WriteMessage(msrw =>
                {
                    if (itor != null)
                        itor.Encode(msrw);
                });
            }

            // Tag 18 is (2 << 3) | 2, so mod entries differ from add entries only by their field
            // number.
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

            // Tag 26 is field 3, length-delimited, and it is written even when del is empty.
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
                        // The local variables need different names because in C# all switch
                        // sections share one declaration space.
                        DHero o = null;
                        reader.ReadMessage(msgr =>
                        {
                            o = new DHero();
                            o.Decode(msgr);
                        });
                        add.Add(o);
                        break;
                    case 18:
                        DHero hero = null;
                        reader.ReadMessage(msgr =>
                        {
                            hero = new DHero();
                            hero.Decode(msgr);
                        });
                        mod.Add(hero);
                        break;
                    // Tag 24 is field 3 as unpacked varints, and each one is appended to del.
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
