/*
 * Encodes and decodes the equipment upgrade request, message ID 5405, with the same layout as the
 * level-up request. targetId is field 1 (tag 8) and is written even when it is 0. useIds is field
 * 2 and is written under tag 18 through WriteRepeated. Decode clears both fields, then fills
 * useIds from tag 16 or tag 18 entries in the order they arrive.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5405
    [Serializable]
    public class CSEquipmentUpgrade : MessageBase {

        public override int MessageID { get { return 5405; } }
        public int targetId { get; set; }
        public List<int> useIds { get; set; } = new List<int>();   
        public override void Encode(CodedOutputStream writer) {

            //targetId
            writer.WriteTag(8);
            writer.WriteInt32(targetId);

            //useIds
            writer.WriteTag(18);
            // The lambda reads useIds when WriteRepeated runs it. Tag 18 is written even for an
            // empty list.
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
                        // Appends to the same list as tag 18. For example, a 2 here followed by a
                        // tag 18 run of 8 and 9 gives useIds [2, 8, 9].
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
