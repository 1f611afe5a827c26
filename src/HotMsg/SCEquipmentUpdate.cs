/*
 * Encodes and decodes message ID 5402, a set of changes to equipment records. add (field 1, tag
 * 10) and mod (field 2, tag 18) are lists of nested DEquipment, and del (field 3) is a list of
 * ints. Encode writes one tag and nested message per add entry, then per mod entry, then del under
 * tag 26 even when it is empty. Decode clears all three lists and appends in stream order, taking
 * del from either tag 26 or tag 24.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5402
    [Serializable]
    public class SCEquipmentUpdate : MessageBase {

        public override int MessageID { get { return 5402; } }
        public List<DEquipment> add { get; set; } = new List<DEquipment>();
        public List<DEquipment> mod { get; set; } = new List<DEquipment>();
        public List<int> del { get; set; } = new List<int>();   
        public override void Encode(CodedOutputStream writer) {

            //add
            for (int i = 0; i < add.Count; i++) {
                    writer.WriteTag(10);
                    // itor is declared per iteration, so each WriteMessage lambda encodes its own
                    // entry. A null entry still emits tag 10 with nothing encoded inside it.
                    var itor = add[i];
                    writer.WriteMessage(msrw => {if (itor != null) {itor.Encode(msrw);}});
            }
                
            //mod
            for (int i = 0; i < mod.Count; i++) {
                    writer.WriteTag(18);
                    var itor = mod[i];
                    writer.WriteMessage(msrw => {if (itor != null) {itor.Encode(msrw);}});
            }
                
            //del
            writer.WriteTag(26);
            writer.WriteRepeated(listw => {for (int i = 0; i < del.Count; i++) {
                int t = del[i];
                listw.WriteInt32(t); }
            });
        }

        public override void Decode(CodedInputStream reader) {
            //add
            add.Clear();

            //mod
            mod.Clear();

            //del
            del.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 10: {
                        // Each tag 10 gets its own new DEquipment. o stays null if the ReadMessage
                        // callback never runs, and then that null is added.
                        DEquipment o = default(DEquipment);
                        reader.ReadMessage(msgr => { o = new DEquipment(); o.Decode(msgr); });
                        add.Add(o);
                        break;
                    }

                    case 18: {
                        DEquipment o = default(DEquipment);
                        reader.ReadMessage(msgr => { o = new DEquipment(); o.Decode(msgr); });
                        mod.Add(o);
                        break;
                    }

                    case 24: {
                        // Tag 24 and tag 26 values append to the same del list. For example, 9
                        // read here followed by 2 and 5 under tag 26 gives del [9, 2, 5].
                        reader.ReadRepeatedUnPacked(24, listr => { int t = listr.ReadInt32();del.Add(t); });
                        break;
                    }

                    case 26: {
                        reader.ReadRepeated(listr => { int t = listr.ReadInt32();del.Add(t); });
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
