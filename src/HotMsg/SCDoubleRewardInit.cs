/*
 * Encodes and decodes message ID 5601, whose only field, sns, is a list of ints at field 1. Encode
 * always writes the list under tag 10 through WriteRepeated, even when it is empty. Decode clears
 * sns, then appends values read under either tag 10 or tag 8, in stream order.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5601
    [Serializable]
    public class SCDoubleRewardInit : MessageBase {

        public override int MessageID { get { return 5601; } }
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
            // sns is cleared rather than replaced, so a caller that holds the same List instance
            // sees the decoded values.
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 8: {
                        // Appends to the same list as tag 10. For example, a 3 here followed by a
                        // tag 10 run of 1 and 7 gives sns [3, 1, 7].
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
