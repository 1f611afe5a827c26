/*
 * Serializes a request holding a name and two optional avatar numbers to and from protobuf wire
 * format, under message ID 5503. Encode always writes name as field 1 (tag 10, length-delimited).
 * It writes avatarSn as field 2 (tag 16) and avatarInfo as field 3 (tag 24) only when each is
 * nonzero. Decode reads tags until ReadTag returns 0 and skips any tag it does not handle.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5503
    [Serializable]
    public class CSComleteNewGuide : MessageBase {

        public override int MessageID { get { return 5503; } }
        public string name { get; set; }
        /// <summary>
        /// Only the avatarSn setter sets this flag and only ResetavatarSn clears it. Encode tests
        /// the value rather than the flag, so setting avatarSn to 0 makes avatarSnSpecified true
        /// while nothing is written for field 2.
        /// </summary>
        private bool has__pbn__avatarSn;
        private int __pbn__avatarSn;
        public int avatarSn {
          get { return __pbn__avatarSn; }
          set {
            has__pbn__avatarSn = true;
            __pbn__avatarSn = value;
          }
        }
        public bool avatarSnSpecified { get { return has__pbn__avatarSn; } }
        /// <summary>
        /// Clears the flag only: the getter still returns the stored value, and Encode still sends
        /// it when it is nonzero.
        /// </summary>
        public void ResetavatarSn() { has__pbn__avatarSn = false; }
        
        private bool has__pbn__avatarInfo;
        private long __pbn__avatarInfo;
        public long avatarInfo {
          get { return __pbn__avatarInfo; }
          set {
            has__pbn__avatarInfo = true;
            __pbn__avatarInfo = value;
          }
        }
        public bool avatarInfoSpecified { get { return has__pbn__avatarInfo; } }
        public void ResetavatarInfo() { has__pbn__avatarInfo = false; }
        
        public override void Encode(CodedOutputStream writer) {

            //name
            writer.WriteTag(10);
            // A null name is sent as an empty string, so field 1 appears in every encoded message.
            writer.WriteString(name ?? "");

            //avatarSn
            if (avatarSn != default(int)) {
                writer.WriteTag(16);
                writer.WriteInt32(avatarSn);
            }
            
            //avatarInfo
            if (avatarInfo != default(long)) {
                writer.WriteTag(24);
                writer.WriteInt64(avatarInfo);
            }
        }

        public override void Decode(CodedInputStream reader) {
            //name
            name = "";
            // Only name is reset before reading. When the stream omits tags 16 or 24, avatarSn,
            // avatarInfo and their Specified flags keep whatever this instance held before.
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 10: {
                        name = reader.ReadString();
                        break;
                    }

                    case 16: {
                        avatarSn = reader.ReadInt32();
                        break;
                    }

                    case 24: {
                        avatarInfo = reader.ReadInt64();
                        break;
                    }

                    // SkipLastField consumes the payload of the tag just read, so the loop stays
                    // aligned on the next tag.
                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
