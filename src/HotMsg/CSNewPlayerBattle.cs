/*
 * Carries message ID 5501 with no fields. Encode writes nothing, and Decode reads and skips every
 * tag until ReadTag returns 0, so any payload received with it is discarded.
 */
using Google.Protobuf;
using System;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5501
    [Serializable]
    public class CSNewPlayerBattle : MessageBase {

        public override int MessageID { get { return 5501; } }

        public override void Encode(CodedOutputStream writer) {}

        public override void Decode(CodedInputStream reader) {
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
