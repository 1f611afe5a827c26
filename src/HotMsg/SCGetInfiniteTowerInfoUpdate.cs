/*
 * Message 6216 carries optional stageSn and energe values with assigned flags, a three-state
 * updateReward boolean, a reward id list, and two DAssistHero lists, assistHeroAdd and
 * assistHeroDel. Encode writes the scalars only when they are nonzero or true, always writes the
 * reward list under tag 34, and writes one nested entry per list item. Decode clears the three
 * lists but changes the scalar fields only when their tags appear.
 */
using Google.Protobuf;
using System.Collections.Generic;
using UnityEngine;
namespace HotMsg
{
    public class SCGetInfiniteTowerInfoUpdate : MessageBase
    {
        /// <summary>
        /// stageSn and energe use paired has-flags that their setters set. ResetstageSn and
        /// Resetenerge clear only the flags.
        /// </summary>
        private bool has__pbn__stageSn;
        private int __pbn__stageSn;
        /// <summary>
        /// Three-state store for updateReward: -1 means never assigned, 0 means false and 1 means
        /// true. For example, after updateReward = false the getter returns false and
        /// updateRewardSpecified returns true; after ResetupdateReward both return false.
        /// </summary>
        private int __pbn__updateReward = -1;
        private bool has__pbn__energe;
        private int __pbn__energe;

        public override int MessageID
        {
            get
            {
                return  6216;
            }
        }

        public int stageSn 
        {
        get 
        {
            return __pbn__stageSn;
        }
        set 
        {
            has__pbn__stageSn= true;
            __pbn__stageSn= value;
        }
        }

        public bool stageSnSpecified
        {
            get
            {
                return has__pbn__stageSn;
            }
        }

        public void ResetstageSn()
        {
            has__pbn__stageSn= false;
        }
        public List<int> rewardIds  { get; set; } = new List<int>();
        public List<DAssistHero> assistHeroAdd  { get; set; } = new List<DAssistHero>();
        public List<DAssistHero> assistHeroDel  { get; set; } = new List<DAssistHero>();
        public int energe 
        {
        get 
        {
            return __pbn__energe;
        }
        set 
        {
            has__pbn__energe= true;
            __pbn__energe= value;
        }
        }

        public bool energeSpecified
        {
            get
            {
                return has__pbn__energe;
            }
        }

        public void Resetenerge()
        {
            has__pbn__energe= false;
        }
        /// <summary>
        /// The getter compares with 1, so the unassigned state -1 reads as false.
        /// </summary>
        public bool updateReward 
        {
        get 
        {
            return __pbn__updateReward == 1;
        }
        set 
        {
            __pbn__updateReward = value ? 1 : 0;
        }
        }

        public bool updateRewardSpecified
        {
            get
            {
                return __pbn__updateReward != -1;
            }
        }

        public void ResetupdateReward()
        {
            __pbn__updateReward = -1;
        }

        public override void Encode(CodedOutputStream writer)
            {
            // Field numbers differ from the declaration order: stageSn is 1, energe 2,
            // updateReward 3, rewardIds 4, assistHeroAdd 5 and assistHeroDel 6.
            if(stageSn != default(int))
            {
                writer.WriteTag(8);
                writer.WriteInt32 (stageSn);
            }
            if(energe != default(int))
            {
                writer.WriteTag(16);
                writer.WriteInt32 (energe);
            }
            // Only true is written, so false and unassigned both produce no tag 24. A fresh
            // instance decoding that body reports updateRewardSpecified as false.
            if(updateReward == true)
            {
                writer.WriteTag(24);
                writer.WriteBool(updateReward);
            }
                // Tag 34 is field 4 with the length-delimited wire type. It is written even when
                // rewardIds is empty, and the callback writes each id in list order.
                writer.WriteTag(34);
                    writer.WriteRepeated(listw =>
                    {
                        for (int i = 0;i<rewardIds.Count;i++)
                        {
                            var item = rewardIds[i];
                            listw.WriteInt32 (item);
                        }
                    });
                // Added entries go under tag 42 (field 5) and removed ones under tag 50 (field 6).
                // A null entry still gets its tag, while the callback encodes nothing.
                for(int i = 0;i<assistHeroAdd.Count;i++)
                {
                    var itor = assistHeroAdd[i];
                    writer.WriteTag(42);
                    writer.WriteMessage(msrw =>
                    {

                        if(itor != null)
                        {
                            itor.Encode(msrw);
                        }
                    });
                }
                for(int i = 0;i<assistHeroDel.Count;i++)
                {
                    var itor = assistHeroDel[i];
                    writer.WriteTag(50);
                    writer.WriteMessage(msrw =>
                    {

                        if(itor != null)
                        {
                            itor.Encode(msrw);
                        }
                    });
                }
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only the lists are cleared. On a reused instance, stageSn, energe and updateReward,
            // with their specified states, keep their earlier values when their tags are missing.
            rewardIds.Clear();
            assistHeroAdd.Clear();
            assistHeroDel.Clear();
            uint tag;
            while ((tag = reader.ReadTag()) != 0)
            {
                switch(tag)
                {
                    case 8:
                    {
                        stageSn= reader.ReadInt32();
                        break;
                    }

                    case 16:
                    {
                        energe= reader.ReadInt32();
                        break;
                    }

                    case 24:
                    {
                        updateReward = reader.ReadBool();
                        break;
                    }

                    // Tag 32 is field 4 in the unpacked varint form and tag 34 is the packed form.
                    // Both append to rewardIds in arrival order.
                    case 32:
                    {
                        reader.ReadRepeatedUnPacked(32,listr =>
                        {
                            int __item = listr.ReadInt32();
                            rewardIds.Add(__item);
                        });
                        break;
                    }

                    case 34:
                    {
                        reader.ReadRepeated(listr =>
                        {
                            int __item = listr.ReadInt32();
                            rewardIds.Add(__item);
                        });
                        break;
                    }

                    case 42:
                    {
                        // __item starts null and is filled by the ReadMessage callback before it
                        // is appended to assistHeroAdd. Case 50 does the same for assistHeroDel.
                        DAssistHero __item = null;
                        reader.ReadMessage(msgr =>
                        {
                            __item = new DAssistHero();
                            __item.Decode(msgr);
                        });
                        assistHeroAdd.Add(__item);
                        break;
                    }

                    case 50:
                    {
                        DAssistHero __item = null;
                        reader.ReadMessage(msgr =>
                        {
                            __item = new DAssistHero();
                            __item.Decode(msgr);
                        });
                        assistHeroDel.Add(__item);
                        break;
                    }

                    default:
                        reader.SkipLastField();
                        break;
                }
            }
        }

    }
}
