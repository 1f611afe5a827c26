/*
 * Encodes and decodes the equipment level-up request, message ID 5403, which holds a target id and
 * a list of ids to use. Encode writes targetId as field 1 varint (tag 8) even when it is 0, then
 * writes useIds as field 2 through WriteRepeated under tag 18. Decode resets both fields first and
 * accepts useIds under either tag 16 or tag 18, appending values in stream order.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5403
    [Serializable]
    public class CSEquipmentLevelUp : MessageBase {

        public override int MessageID { get { return 5403; } }
        public int targetId { get; set; }
        public List<int> useIds { get; set; } = new List<int>();   
        public override void Encode(CodedOutputStream writer) {

            //targetId
            writer.WriteTag(8);
            writer.WriteInt32(targetId);

            //useIds
            writer.WriteTag(18);
            // The lambda reads useIds when WriteRepeated invokes it. Tag 18 is written even when
            // the list is empty.
            writer.WriteRepeated(listw => {for (int i = 0; i < useIds.Count; i++) {
                int t = useIds[i];
                listw.WriteInt32(t); }
            });
        }

        public override void Decode(CodedInputStream reader) {
            //targetId
            targetId = default(int);

            //useIds
            useIds.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        targetId = reader.ReadInt32();
                        break;
                    }

                    case 16: {
                        // Values under tag 16 and tag 18 both append to the same list. For
                        // example, a 4 read here followed by 5 and 6 read under tag 18 gives
                        // useIds [4, 5, 6].
                        reader.ReadRepeatedUnPacked(16, listr => { int t = listr.ReadInt32();useIds.Add(t); });
                        break;
                    }

                    case 18: {
                        reader.ReadRepeated(listr => { int t = listr.ReadInt32();useIds.Add(t); });
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
