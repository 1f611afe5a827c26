/*
 * Encodes and decodes the chest reward reply, message ID 5223. result is always written as field 1
 * (tag 8). errorCode (field 2, tag 16) and joinPercent (field 4, tag 32) are written only when
 * nonzero. dropInfo (field 3, tag 26) is written only when not null, as a nested DDropInfo built
 * by its own Encode. Decode resets result alone, so errorCode, dropInfo and joinPercent keep their
 * earlier values on a reused instance when their tags are missing.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5223
    [Serializable]
    public class SCObtainChestReward : MessageBase {

        public override int MessageID { get { return 5223; } }
        public bool result { get; set; }
        /// <summary>
        /// The setter sets this flag and only ReseterrorCode clears it, while Encode decides by
        /// value. An errorCode of 0 therefore leaves errorCodeSpecified true but puts no tag 16 on
        /// the wire.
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
        public DDropInfo dropInfo { get; set; }
        /// <summary>
        /// Same presence pattern as errorCode. For example, joinPercent = 0 makes
        /// joinPercentSpecified true, yet Encode writes no tag 32, so a new receiver reads 0 with
        /// the flag false.
        /// </summary>
        private bool has__pbn__joinPercent;
        private int __pbn__joinPercent;
        public int joinPercent {
          get { return __pbn__joinPercent; }
          set {
            has__pbn__joinPercent = true;
            __pbn__joinPercent = value;
          }
        }
        public bool joinPercentSpecified { get { return has__pbn__joinPercent; } }
        public void ResetjoinPercent() { has__pbn__joinPercent = false; }
        
        public override void Encode(CodedOutputStream writer) {

            //result
            writer.WriteTag(8);
            writer.WriteBool(result);

            //errorCode
            if (errorCode != default(int)) {
                writer.WriteTag(16);
                writer.WriteInt32(errorCode);
            }
            
            //dropInfo
            if (dropInfo != null) {
                writer.WriteTag(26);
                writer.WriteMessage(msrw => {if (dropInfo != null) {dropInfo.Encode(msrw);}});
            }
            
            //joinPercent
            if (joinPercent != default(int)) {
                writer.WriteTag(32);
                writer.WriteInt32(joinPercent);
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
                        // Each tag 26 replaces dropInfo with a newly created DDropInfo decoded
                        // from the nested bytes, so if the field repeats, only the last one is
                        // kept.
                        reader.ReadMessage(msgr => {dropInfo = new DDropInfo(); dropInfo.Decode(msgr);});
                        break;
                    }

                    case 32: {
                        joinPercent = reader.ReadInt32();
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
