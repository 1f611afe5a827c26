/*
 * Encodes and decodes message ID 5401, a list of DEquipment records at field 1. Encode writes each
 * entry as its own tag 10 followed by a nested message produced by that entry's Encode. Decode
 * clears the list and appends one new DEquipment per tag 10, keeping stream order.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5401
    [Serializable]
    public class SCEquipmentInit : MessageBase {

        public override int MessageID { get { return 5401; } }
        public List<DEquipment> equipments { get; set; } = new List<DEquipment>();   
        public override void Encode(CodedOutputStream writer) {

            //equipments
            for (int i = 0; i < equipments.Count; i++) {
                    writer.WriteTag(10);
                    // itor is declared inside the loop body, so each lambda captures its own
                    // element. A null element still gets tag 10, but the lambda encodes nothing
                    // for it.
                    var itor = equipments[i];
                    writer.WriteMessage(msrw => {if (itor != null) {itor.Encode(msrw);}});
            }
        }

        public override void Decode(CodedInputStream reader) {
            //equipments
            equipments.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 10: {
                        // o is replaced only inside the ReadMessage callback. If that callback
                        // does not run, null is what gets added to the list.
                        DEquipment o = default(DEquipment);
                        reader.ReadMessage(msgr => { o = new DEquipment(); o.Decode(msgr); });
                        equipments.Add(o);
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
