/*
 * Encodes and decodes the equipment lock request, message ID 5407, which holds a target id and a
 * lock flag. Every encode writes both fields, targetId as field 1 (tag 8) and locked as field 2
 * (tag 16), so 0 and false are sent explicitly. Decode resets both to their defaults before
 * reading, so a field missing from the stream comes back as 0 or false.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5407
    [Serializable]
    public class CSEquipmentLock : MessageBase {

        public override int MessageID { get { return 5407; } }
        public int targetId { get; set; }
        public bool locked { get; set; }  
        public override void Encode(CodedOutputStream writer) {

            //targetId
            writer.WriteTag(8);
            writer.WriteInt32(targetId);

            //locked
            writer.WriteTag(16);
            writer.WriteBool(locked);
        }

        public override void Decode(CodedInputStream reader) {
            //targetId
            targetId = default(int);

            //locked
            locked = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        targetId = reader.ReadInt32();
                        break;
                    }

                    case 16: {
                        locked = reader.ReadBool();
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
