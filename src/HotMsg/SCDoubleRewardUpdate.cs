/*
 * Encodes and decodes message ID 5602 with the same wire layout as SCDoubleRewardInit: one int
 * list, sns, at field 1. Encode writes the list under tag 10 even when it is empty. Decode clears
 * the list and then accepts values under either tag 10 or tag 8, appending in the order they
 * appear.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5602
    [Serializable]
    public class SCDoubleRewardUpdate : MessageBase {

        public override int MessageID { get { return 5602; } }
        public List<int> sns { get; set; } = new List<int>();   
        public override void Encode(CodedOutputStream writer) {

            //sns
            writer.WriteTag(10);
            writer.WriteRepeated(listw => {for (int i = 0; i < sns.Count; i++) {
                int t = sns[i];
                listw.WriteInt32(t); }
            });
        }

        public override void Decode(CodedInputStream reader) {
            //sns
            sns.Clear();
            // Decode keeps the existing List instance and empties it, so outside references to sns
            // follow the decoded contents.
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        // Tag 8 and tag 10 values land in one list. For example, 5 here and then 6
                        // under tag 10 gives sns [5, 6].
                        reader.ReadRepeatedUnPacked(8, listr => { int t = listr.ReadInt32();sns.Add(t); });
                        break;
                    }

                    case 10: {
                        reader.ReadRepeated(listr => { int t = listr.ReadInt32();sns.Add(t); });
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
