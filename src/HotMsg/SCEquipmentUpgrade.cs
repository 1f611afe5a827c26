/*
 * Encodes and decodes the upgrade reply, message ID 5406, with the same layout as
 * SCEquipmentLevelUp. result is field 1 (tag 8) and is always written. errorCode is field 2 (tag
 * 16) and is written when nonzero. upgradeEquip is field 3 (tag 26) and is written as a nested
 * DEquipment when not null. Decode resets only result, so on a reused instance the other two
 * persist when their tags are absent.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5406
    [Serializable]
    public class SCEquipmentUpgrade : MessageBase {

        public override int MessageID { get { return 5406; } }
        public bool result { get; set; }
        /// <summary>
        /// The setter sets this flag and only ReseterrorCode clears it. Because Encode checks the
        /// value instead, an errorCode of 0 is never sent even when errorCodeSpecified is true.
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
                        // A new DEquipment replaces upgradeEquip for every tag 26, so the last
                        // occurrence wins.
                        reader.ReadMessage(msgr => {upgradeEquip = new DEquipment(); upgradeEquip.Decode(msgr);});
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
