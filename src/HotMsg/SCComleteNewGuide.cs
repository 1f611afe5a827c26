/*
 * Encodes and decodes a reply with message ID 5504. result is field 1 (tag 8) and is always
 * written. errorCode is field 2 (tag 16) and is written only when it is nonzero. Decode resets
 * only result before reading.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5504
    [Serializable]
    public class SCComleteNewGuide : MessageBase {

        public override int MessageID { get { return 5504; } }
        public bool result { get; set; }
        /// <summary>
        /// The errorCode setter sets this flag and only ReseterrorCode clears it. Encode ignores
        /// the flag, so an errorCode of 0 is never sent. Because Decode does not reset errorCode, a
        /// reused instance keeps its old value and flag when tag 16 is absent.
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
        public override void Encode(CodedOutputStream writer) {

            //result
            writer.WriteTag(8);
            writer.WriteBool(result);

            //errorCode
            if (errorCode != default(int)) {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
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

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
