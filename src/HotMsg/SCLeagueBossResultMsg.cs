/*
 * Reports the outcome of a league boss fight as protobuf fields 1 to 11. It holds seven scalars
 * (boss id, HP, status, reason, a scoreRank string, reducedLevel, damage), a list of top players,
 * optional drops, an optional harpoonAttackNum and a harpoonNumConfig list. Encode always writes
 * the seven scalars and the harpoonNumConfig list, and writes each player as its own nested
 * message. It writes drops only when non-null and harpoonAttackNum only when nonzero. Decode
 * resets the scalars and clears both lists, then dispatches on each tag.
 */
using System.Collections.Generic;
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class SCLeagueBossResultMsg : MessageBase
    {
        public override int MessageID { get { return 2132; } }

        public int bossId { get; set; }
        public int bossHp { get; set; }
        public int status { get; set; }
        public int reason { get; set; }
        public string scoreRank { get; set; }
        public int reducedLevel { get; set; }
        public int damage { get; set; }
        /// <summary>
        /// Field 8 holds one nested message per player under tag 66 (8 &lt;&lt; 3 | 2).
        /// </summary>
        public List<DLeagueBossTopPlayer> players { get; set; } = new List<DLeagueBossTopPlayer>();
        /// <summary>
        /// Field 9 (tag 74) is left out of the output when it is null.
        /// </summary>
        public DDropInfo drops { get; set; }
        private bool has__pbn__harpoonAttackNum;
        private int __pbn__harpoonAttackNum;
        /// <summary>
        /// The setter marks the value as specified, but Encode tests only whether it is nonzero.
        /// </summary>
        public int harpoonAttackNum
        {
            get { return __pbn__harpoonAttackNum; }
            set
            {
                has__pbn__harpoonAttackNum = true;
                __pbn__harpoonAttackNum = value;
            }
        }
        public bool harpoonAttackNumSpecified
        {
            get { return has__pbn__harpoonAttackNum; }
        }
        public void ResetharpoonAttackNum()
        {
            has__pbn__harpoonAttackNum = false;
        }
        /// <summary>
        /// Field 11 is written packed under tag 90 (11 &lt;&lt; 3 | 2), and Decode accepts it under
        /// either tag 88 or tag 90.
        /// </summary>
        public List<int> harpoonNumConfig { get; set; } = new List<int>();
        public override void Encode(CodedOutputStream writer)
        {
            writer.WriteTag(8);
            writer.WriteInt32(bossId);
            writer.WriteTag(16);
            writer.WriteInt32(bossHp);
            writer.WriteTag(24);
            writer.WriteInt32(status);
            writer.WriteTag(32);
            writer.WriteInt32(reason);
            writer.WriteTag(42);
            // A null scoreRank is written as "", and Decode also resets it to "", so this field
            // never decodes to null.
            writer.WriteString((scoreRank == null) ? "" : scoreRank);
            writer.WriteTag(48);
            writer.WriteInt32(reducedLevel);
            writer.WriteTag(56);
            writer.WriteInt32(damage);
            // A null entry still produces tag 66 with an empty body, because the null check sits
            // inside the callback.
            for (int i = 0; i < this.players.Count; i++)
            {
                writer.WriteTag(66);
                DLeagueBossTopPlayer itor;
                itor = this.players[i];
                writer.WriteMessage((msrw) =>
                {
                    if (itor != null)
                    {
                        itor.Encode(msrw);
                    }
                });
            }
            if (drops != null)
            {
                writer.WriteTag(74);
                writer.WriteMessage((msrw) =>
                {
                    if (drops != null)
                    {
                        drops.Encode(msrw);
                    }
                });
            }
            if (harpoonAttackNum != default(int))
            {
                writer.WriteTag(80);
                writer.WriteInt32(harpoonAttackNum);
            }
            // The tag is written even when harpoonNumConfig is empty.
            writer.WriteTag(90);
            writer.WriteRepeated((listw) =>
            {
                for (int i = 0; i < harpoonNumConfig.Count; i++)
                {
                    int itor = harpoonNumConfig[i];
                    listw.WriteInt32(itor);
                }
            });
        }
        /// <summary>
        /// drops and harpoonAttackNum are not reset here. When tag 74 or tag 80 is absent, they
        /// keep their values from before this call.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        {
            bossId = default(int);
            bossHp = default(int);
            status = default(int);
            reason = default(int);
            scoreRank = "";
            reducedLevel = default(int);
            damage = default(int);
            players.Clear();
            harpoonNumConfig.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch (tag)
                {
                    case 8:
                        {
                            bossId = reader.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            bossHp = reader.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            status = reader.ReadInt32();
                            break;
                        }
                    case 32:
                        {
                            reason = reader.ReadInt32();
                            break;
                        }
                    case 42:
                        {
                            scoreRank = reader.ReadString();
                            break;
                        }
                    case 48:
                        {
                            reducedLevel = reader.ReadInt32();
                            break;
                        }
                    case 56:
                        {
                            damage = reader.ReadInt32();
                            break;
                        }
                    case 66:
                        {
                            // o is created inside the callback and appended once ReadMessage
                            // returns, so players keeps wire order.
                            DLeagueBossTopPlayer o = null;
                            reader.ReadMessage((msgr) =>
                            {
                                o = new DLeagueBossTopPlayer();
                                o.Decode(msgr);
                            });
                            players.Add(o);
                            break;
                        }
                    case 74:
                        {
                            reader.ReadMessage((msgr) =>
                            {
                                // Each occurrence of tag 74 replaces the previous drops object.
                                drops = new DDropInfo();
                                drops.Decode(msgr);
                            });
                            break;
                        }
                    case 80:
                        {
                            harpoonAttackNum = reader.ReadInt32();
                            break;
                        }
                    // Tag 88 is field 11 in unpacked varint form (11 << 3 | 0). Both forms append
                    // to harpoonNumConfig in the order they arrive.
                    case 88:
                        {
                            reader.ReadRepeatedUnPacked(88, (listr) =>
                            {
                                int o = listr.ReadInt32();
                                harpoonNumConfig.Add(o);
                            });
                            break;
                        }
                    case 90:
                        {
                            reader.ReadRepeated((listr) =>
                            {
                                int itor;
                                itor = listr.ReadInt32();
                                harpoonNumConfig.Add(itor);
                            });
                            break;
                        }
                    default:
                        {
                            reader.SkipLastField();
                            break;
                        }
                }
            }
        }
    }
}
