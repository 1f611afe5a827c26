/*
 * Encodes and decodes the lock reply, message ID 5408. result is always written as field 1 (tag
 * 8). errorCode, targetId and locked are fields 2 to 4 (tags 16, 24, 32) and are written only when
 * nonzero or true. Decode resets result alone; the other three keep their earlier values and
 * Specified flags unless their tags arrive. errorCode and targetId track presence with a separate
 * bool, while locked folds presence into a single int.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5408
    [Serializable]
    public class SCEquipmentLock : MessageBase {

        public override int MessageID { get { return 5408; } }
        public bool result { get; set; }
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
        
        /// <summary>
        /// Follows the same pattern as errorCode: the setter sets the flag, and Encode skips a
        /// targetId of 0. A target id of 0 therefore never reaches the wire and reads the same as
        /// an absent one.
        /// </summary>
        private bool has__pbn__targetId;
        private int __pbn__targetId;
        public int targetId {
          get { return __pbn__targetId; }
          set {
            has__pbn__targetId = true;
            __pbn__targetId = value;
          }
        }
        public bool targetIdSpecified { get { return has__pbn__targetId; } }
        public void ResettargetId() { has__pbn__targetId = false; }
        
        /// <summary>
        /// -1 means unset, 0 means false and 1 means true. Example: setting locked = false stores 0
        /// and makes lockedSpecified true. Encode then skips tag 32 because locked is false, so a
        /// new receiver ends with locked false and lockedSpecified false.
        /// </summary>
        private int __pbn__locked = -1;
        public bool locked {
          get { return __pbn__locked == 1; }
          set { __pbn__locked = value ? 1 : 0; }
        }
        public bool lockedSpecified {
          get { return __pbn__locked != -1; }
        }
        public void Resetlocked() { __pbn__locked = -1; }
        public override void Encode(CodedOutputStream writer) {

            //result
            writer.WriteTag(8);
            writer.WriteBool(result);

            //errorCode
            if (errorCode != default(int)) {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            
            //targetId
            if (targetId != default(int)) {
                writer.WriteTag(24);
                writer.WriteInt32(targetId);
            }
            
            //locked
            if (locked) {
                writer.WriteTag(32);
                writer.WriteBool(locked);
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

                    case 24: {
                        targetId = reader.ReadInt32();
                        break;
                    }

                    case 32: {
                        // Goes through the setter, which stores 0 or 1 in __pbn__locked and so
                        // marks locked as specified.
                        locked = reader.ReadBool();
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
