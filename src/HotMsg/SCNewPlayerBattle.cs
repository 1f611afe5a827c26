/*
 * Encodes and decodes message ID 5502, which holds two lists of nested messages: info, of
 * DStageLevelBattle, at field 1 (tag 10), and results, of SCBattleResult, at field 2 (tag 18).
 * Encode writes every info entry before any results entry, each as its own tag and a nested
 * message built by that element's Encode. Decode clears both lists and appends a new element per
 * tag, so each list keeps its stream order however the two fields are interleaved.
 */
using Google.Protobuf;
using System;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg {
    // MessageID: 5502
    [Serializable]
    public class SCNewPlayerBattle : MessageBase {

        public override int MessageID { get { return 5502; } }
        public List<DStageLevelBattle> info { get; set; } = new List<DStageLevelBattle>();
        public List<SCBattleResult> results { get; set; } = new List<SCBattleResult>();   
        public override void Encode(CodedOutputStream writer) {

            //info
            for (int i = 0; i < info.Count; i++) {
                    writer.WriteTag(10);
                    // Declaring itor inside the loop gives each lambda its own element. A null
                    // entry still produces tag 10 with nothing encoded inside it.
                    var itor = info[i];
                    writer.WriteMessage(msrw => {if (itor != null) {itor.Encode(msrw);}});
            }
                
            //results
            for (int i = 0; i < results.Count; i++) {
                    writer.WriteTag(18);
                    var itor = results[i];
                    writer.WriteMessage(msrw => {if (itor != null) {itor.Encode(msrw);}});
            }
        }

        public override void Decode(CodedInputStream reader) {
            //info
            info.Clear();

            //results
            results.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0) {
                switch(tag) {
                    case 10: {
                        DStageLevelBattle o = default(DStageLevelBattle);
                        reader.ReadMessage(msgr => { o = new DStageLevelBattle(); o.Decode(msgr); });
                        info.Add(o);
                        break;
                    }

                    case 18: {
                        // o stays null until the ReadMessage callback creates and decodes the
                        // SCBattleResult. If the callback does not run, null is appended.
                        SCBattleResult o = default(SCBattleResult);
                        reader.ReadMessage(msgr => { o = new SCBattleResult(); o.Decode(msgr); });
                        results.Add(o);
                        break;
                    }

                    default: reader.SkipLastField(); break;
                }
            }
        }
    }
}
