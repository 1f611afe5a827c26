/*
 * Holds one equipment record and is nested inside other messages here rather than sent alone; it
 * defines no MessageID. Encode writes id, confId, level, exp, locked and rank as fields 1 to 6
 * (tags 8 to 48, all varint) on every call, zeros included. It writes isNew as field 7 (tag 56)
 * only when isNew is true. Decode resets the six always-written fields, then fills them from
 * whatever tags arrive, in any order.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    [Serializable]
    public class DEquipment : MessageBase {

        public int id { get; set; }
        public int confId { get; set; }
        public int level { get; set; }
        public int exp { get; set; }
        public bool locked { get; set; }
        public int rank { get; set; }
        /// <summary>
        /// A three-state backing value: -1 means never set, 0 means false and 1 means true. The
        /// setter stores 1 or 0, so any assignment, including one made by Decode, makes
        /// isNewSpecified true.
        /// </summary>
        private int __pbn__isNew = -1;
        public bool isNew {
          get { return __pbn__isNew == 1; }
          set { __pbn__isNew = value ? 1 : 0; }
        }
        public bool isNewSpecified {
          get { return __pbn__isNew != -1; }
        }
        /// <summary>
        /// Returns isNew to the unset state, in which the getter reads false.
        /// </summary>
        public void ResetisNew() { __pbn__isNew = -1; }
        public override void Encode(CodedOutputStream writer) {

            //id
            writer.WriteTag(8);
            writer.WriteInt32(id);

            //confId
            writer.WriteTag(16);
            writer.WriteInt32(confId);

            //level
            writer.WriteTag(24);
            writer.WriteInt32(level);

            //exp
            writer.WriteTag(32);
            writer.WriteInt32(exp);

            //locked
            writer.WriteTag(40);
            writer.WriteBool(locked);

            //rank
            writer.WriteTag(48);
            writer.WriteInt32(rank);

            //isNew
            if (isNew) {
                // Only a true isNew reaches the wire. False and unset are both omitted, so a newly
                // created receiver reports isNewSpecified false in either case.
                writer.WriteTag(56);
                writer.WriteBool(isNew);
            }
        }

        public override void Decode(CodedInputStream reader) {
            //id
            id = default(int);

            //confId
            confId = default(int);

            //level
            level = default(int);

            //exp
            exp = default(int);

            //locked
            locked = default(bool);

            //rank
            rank = default(int);
            // isNew is not reset before reading. An instance decoded twice keeps its earlier isNew
            // when the second stream lacks tag 56. The containers shown create a new DEquipment
            // for each nested message.
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        id = reader.ReadInt32();
                        break;
                    }

                    case 16: {
                        confId = reader.ReadInt32();
                        break;
                    }

                    case 24: {
                        level = reader.ReadInt32();
                        break;
                    }

                    case 32: {
                        exp = reader.ReadInt32();
                        break;
                    }

                    case 40: {
                        locked = reader.ReadBool();
                        break;
                    }

                    case 48: {
                        rank = reader.ReadInt32();
                        break;
                    }

                    case 56: {
                        isNew = reader.ReadBool();
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
