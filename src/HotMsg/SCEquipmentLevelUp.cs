/*
 * Encodes and decodes the level-up reply, message ID 5404. result (field 1, tag 8) is always
 * written. errorCode (field 2, tag 16) is written only when it is nonzero. upgradeEquip (field 3,
 * tag 26) is written only when it is not null, as a nested DEquipment produced by its own Encode.
 * Decode resets result alone, so errorCode and upgradeEquip keep their prior values on a reused
 * instance when the stream lacks their tags.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5404
    [Serializable]
    public class SCEquipmentLevelUp : MessageBase {

        public override int MessageID { get { return 5404; } }
        public bool result { get; set; }
        /// <summary>
        /// The errorCode setter sets this flag and only ReseterrorCode clears it. Encode decides by
        /// value, so errorCode = 0 leaves errorCodeSpecified true while no tag 16 is written.
        /// </summary>
        private bool has__pbn__errorCode;
        private int __pbn__errorCode;
        public int errorCode {
          get { return __pbn__errorCode; }
          set {
            has__pbn__errorCode = true;
            __pbn__errorCode = value;
          }
        }
        public bool errorCodeSpecified { get { return has__pbn__errorCode; } }
        public void ReseterrorCode() { has__pbn__errorCode = false; }
        
        public DEquipment upgradeEquip { get; set; }

        public override void Encode(CodedOutputStream writer) {

            //result
            writer.WriteTag(8);
            writer.WriteBool(result);

            //errorCode
            if (errorCode != default(int)) {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            
            //upgradeEquip
            if (upgradeEquip != null) {
                writer.WriteTag(26);
                writer.WriteMessage(msrw => {if (upgradeEquip != null) {upgradeEquip.Encode(msrw);}});
            }
        }

        public override void Decode(CodedInputStream reader) {
            //result
            result = default(bool);
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        result = reader.ReadBool();
                        break;
                    }

                    case 16: {
                        errorCode = reader.ReadInt32();
                        break;
                    }

                    case 26: {
                        // Each tag 26 creates a fresh DEquipment and replaces upgradeEquip, so if
                        // the field repeats, only the last one is kept.
                        reader.ReadMessage(msgr => {upgradeEquip = new DEquipment(); upgradeEquip.Decode(msgr);});
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
