/*
 * Holds one player's state for this mode as a nested protobuf message with no message ID of its
 * own; SCRaceBalanceInit and SCRaceBalanceUpdate embed it. Ten scalar fields, numbered 1 to 10,
 * are written only when nonzero or true, and takeBoxs is written as packed field 11. Each int
 * scalar pairs its value with a has-flag that its setter sets. The two bools each use a single int
 * that holds -1 for unset, or 0 or 1. Decode clears takeBoxs first, then overwrites only the
 * fields whose tags appear.
 */
using Google.Protobuf;
using System.Collections.Generic;

namespace HotMsg
{
    //太玄镜（极域擂台赛）DRaceBalance
    public class DRaceBalance : MessageBase
    {
        /// <summary>
        /// Field 1. The setter marks it specified. ResetraceBalanceStatus clears only that mark and
        /// leaves the stored value, which Encode still writes if it is nonzero.
        /// </summary>
        public int raceBalanceStatus
        {
            get
            {
                return __pbn__raceBalanceStatus;
            }
            set
            {
                has__pbn__raceBalanceStatus = true;
                __pbn__raceBalanceStatus = value;
            }
        }

        public bool raceBalanceStatusSpecified => has__pbn__raceBalanceStatus;

        public void ResetraceBalanceStatus()
        {
            has__pbn__raceBalanceStatus = false;
        }

        public int score
        {
            get
            {
                return __pbn__score;
            }
            set
            {
                has__pbn__score = true;
                __pbn__score = value;
            }
        }

        public bool scoreSpecified => has__pbn__score;

        public void Resetscore()
        {
            has__pbn__score = false;
        }

        public int energy
        {
            get
            {
                return __pbn__energy;
            }
            set
            {
                has__pbn__energy = true;
                __pbn__energy = value;
            }
        }

        public bool energySpecified => has__pbn__energy;

        public void Resetenergy()
        {
            has__pbn__energy = false;
        }

        public int attackNum
        {
            get
            {
                return __pbn__attackNum;
            }
            set
            {
                has__pbn__attackNum = true;
                __pbn__attackNum = value;
            }
        }

        public bool attackNumSpecified => has__pbn__attackNum;

        public void ResetattackNum()
        {
            has__pbn__attackNum = false;
        }

        public int failure
        {
            get
            {
                return __pbn__failure;
            }
            set
            {
                has__pbn__failure = true;
                __pbn__failure = value;
            }
        }

        public bool failureSpecified => has__pbn__failure;

        public void Resetfailure()
        {
            has__pbn__failure = false;
        }

        public int buyFailureNum
        {
            get
            {
                return __pbn__buyFailureNum;
            }
            set
            {
                has__pbn__buyFailureNum = true;
                __pbn__buyFailureNum = value;
            }
        }

        public bool buyFailureNumSpecified => has__pbn__buyFailureNum;

        public void ResetbuyFailureNum()
        {
            has__pbn__buyFailureNum = false;
        }

        /// <summary>
        /// Stored as an int rather than a bool so that -1 can mean unset. The getter is true only
        /// for 1, so an unset flag reads false. The setter stores 1 or 0, which also marks the flag
        /// specified.
        /// </summary>
        public bool rewardFlag
        {
            get
            {
                return __pbn__rewardFlag == 1;
            }
            set
            {
                __pbn__rewardFlag = (value ? 1 : 0);
            }
        }

        /// <summary>
        /// True after any set, including a set to false, and false again after ResetrewardFlag.
        /// </summary>
        public bool rewardFlagSpecified => __pbn__rewardFlag != -1;

        public void ResetrewardFlag()
        {
            __pbn__rewardFlag = -1;
        }

        public long lastTime
        {
            get
            {
                return __pbn__lastTime;
            }
            set
            {
                has__pbn__lastTime = true;
                __pbn__lastTime = value;
            }
        }

        public bool lastTimeSpecified => has__pbn__lastTime;

        public void ResetlastTime()
        {
            has__pbn__lastTime = false;
        }

        /// <summary>
        /// Uses the same three-state scheme as rewardFlag (-1 unset, 0 false, 1 true), so it reads
        /// as false until it is set to true.
        /// </summary>
        public bool signUp
        {
            get
            {
                return __pbn__signUp == 1;
            }
            set
            {
                __pbn__signUp = (value ? 1 : 0);
            }
        }

        public bool signUpSpecified => __pbn__signUp != -1;

        public void ResetsignUp()
        {
            __pbn__signUp = -1;
        }
        
        /// <summary>
        /// Field 11. Decode clears this list once and then appends to it, so packed and unpacked
        /// entries in the same input accumulate in wire order.
        /// </summary>
        public List<int> takeBoxs { get; set; } = new List<int>();
        
        public int rankRatio
        {
            get
            {
                return __pbn__rankRatio;
            }
            set
            {
                has__pbn__rankRatio = true;
                __pbn__rankRatio = value;
            }
        }

        public bool rankRatioSpecified => has__pbn__rankRatio;

        public void ResetrankRatio()
        {
            has__pbn__rankRatio = false;
        }

        /// <summary>
        /// Each scalar is skipped when it equals its default (0 or false). A field explicitly set
        /// to 0 is therefore not sent, and a reader cannot tell it from an unset one. The has-flags
        /// play no part here.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        {
            if (raceBalanceStatus != 0)
            {
                writer.WriteTag(8u);
                writer.WriteInt32(raceBalanceStatus);
            }
            if (score != 0)
            {
                writer.WriteTag(16u);
                writer.WriteInt32(score);
            }
            if (energy != 0)
            {
                writer.WriteTag(24u);
                writer.WriteInt32(energy);
            }
            if (attackNum != 0)
            {
                writer.WriteTag(32u);
                writer.WriteInt32(attackNum);
            }
            if (failure != 0)
            {
                writer.WriteTag(40u);
                writer.WriteInt32(failure);
            }
            if (buyFailureNum != 0)
            {
                writer.WriteTag(48u);
                writer.WriteInt32(buyFailureNum);
            }
            if (rewardFlag)
            {
                writer.WriteTag(56u);
                writer.WriteBool(rewardFlag);
            }
            if (lastTime != 0L)
            {
                writer.WriteTag(64u);
                writer.WriteInt64(lastTime);
            }
            if (signUp)
            {
                writer.WriteTag(72u);
                writer.WriteBool(signUp);
            }
            if (rankRatio != 0)
            {
                writer.WriteTag(80u);
                writer.WriteInt32(rankRatio);
            }
            // Tag 90 is field 11 with length-delimited wire type, which is the packed form. It is
            // written even when takeBoxs is empty. For takeBoxs = {3, 7}, the callback writes the
            // varints 3 and 7 in list order.
            writer.WriteTag(90u);
            writer.WriteRepeated(delegate(CodedOutputStream listw)
            {
                for (int i = 0; i < takeBoxs.Count; i++)
                {
                    int itor = takeBoxs[i];
                    listw.WriteInt32(itor);
                }
            });
        }

        public override void Decode(CodedInputStream reader)
        {
            // Only the list is cleared. Scalar fields keep their earlier values unless their tag
            // appears in this input, so decoding into a reused instance merges the new data with
            // the old.
            takeBoxs.Clear();
            uint tag;
            // ReadTag returns 0 at the end of input, which ends the loop.
            while ((tag = reader.ReadTag()) != 0u)
            {
                switch (tag)
                {
                    case 8u:
                        {
                            // Assigning through the property also sets the matching has-flag, so
                            // any decoded field reads as specified, even when its value is 0.
                            raceBalanceStatus = reader.ReadInt32();
                            continue;
                        }
                    case 16u:
                        {
                            score = reader.ReadInt32();
                            continue;
                        }
                    case 24u:
                        {
                            energy = reader.ReadInt32();
                            continue;
                        }
                    case 32u:
                        {
                            attackNum = reader.ReadInt32();
                            continue;
                        }
                    case 40u:
                        {
                            failure = reader.ReadInt32();
                            continue;
                        }
                    case 48u:
                        {
                            buyFailureNum = reader.ReadInt32();
                            continue;
                        }
                    case 56u:
                        {
                            rewardFlag = reader.ReadBool();
                            continue;
                        }
                    case 64u:
                        {
                            lastTime = reader.ReadInt64();
                            continue;
                        }
                    case 72u:
                        {
                            signUp = reader.ReadBool();
                            continue;
                        }
                    case 80u:
                        {
                            rankRatio = reader.ReadInt32();
                            continue;
                        }
                    // Tag 88 is field 11 with varint wire type: an unpacked element, one int per
                    // tag.
                    case 88u:
                        {
                            reader.ReadRepeatedUnPacked(88u, delegate(CodedInputStream listr)
                            {
                                int itor = listr.ReadInt32();
                                takeBoxs.Add(itor);
                            });
                            continue;
                        }
                    // Tag 90 is the packed form that Encode writes; the callback reads an int and
                    // appends it.
                    case 90u:
                        {
                            reader.ReadRepeated(delegate(CodedInputStream listr)
                            {
                                int itor = listr.ReadInt32();
                                takeBoxs.Add(itor);
                            });
                            continue;
                        }
                }
                // Reached only for tags that no case handles, because every case ends with
                // continue; the unknown field is skipped.
                reader.SkipLastField();
            }
        }

        /// <summary>
        /// Each has-flag starts false and is set by its property's setter, including when Decode
        /// assigns the value.
        /// </summary>
        private bool has__pbn__raceBalanceStatus;
        private int __pbn__raceBalanceStatus;
        private bool has__pbn__score;
        private int __pbn__score;
        private bool has__pbn__energy;
        private int __pbn__energy;
        private bool has__pbn__attackNum;
        private int __pbn__attackNum;
        private bool has__pbn__failure;
        private int __pbn__failure;
        private bool has__pbn__buyFailureNum;
        private int __pbn__buyFailureNum;
        private bool has__pbn__lastTime;
        private long __pbn__lastTime;
        /// <summary>
        /// -1 marks rewardFlag as unset at construction; __pbn__signUp below starts the same way.
        /// </summary>
        private int __pbn__rewardFlag = -1;
        private int __pbn__signUp = -1;
        private bool has__pbn__rankRatio;
        private int __pbn__rankRatio;
    }
}
