/*
 * Carries raid contest state as a nested message that has no message ID of its own; the init and
 * update messages embed it. Each int and long field pairs a value with a has-flag that its setter
 * turns on. The two bools use a tri-state int instead. Encode writes a field only when its value
 * is non-zero or true, in field order 1 to 10. Decode assigns through the setters, so every field
 * it reads is also marked specified.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;

namespace HotMsg
{
    public class DRaidContest : MessageBase
    {
        /// <summary>
        /// The setter turns this flag on and only ResetraidContestStatus turns it off; resetting
        /// leaves the stored value in place.
        /// </summary>
        bool has__pbn__raidContestStatus;
        int __pbn__raidContestStatus;
        public int raidContestStatus
        {
            get
            {
                return __pbn__raidContestStatus;
            }

            set
            {
                has__pbn__raidContestStatus = true;
                __pbn__raidContestStatus = value;
            }
        }
        public bool raidContestStatusSpecified
        {
            get
            {
                return has__pbn__raidContestStatus;
            }
        }
        /// <summary>
        /// Clears only the specified flag. The getter still returns the last value, and Encode
        /// still writes it if it is non-zero.
        /// </summary>
        public void ResetraidContestStatus()
        {
            has__pbn__raidContestStatus = false;
        }
        bool has__pbn__score;
        int __pbn__score;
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
        public bool scoreSpecified
        {
            get
            {
                return has__pbn__score;
            }
        }
        public void Resetscore()
        {
            has__pbn__score = false;
        }
        bool has__pbn__energy;
        int __pbn__energy;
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
        public bool energySpecified
        {
            get
            {
                return has__pbn__energy;
            }
        }
        public void Resetenergy()
        {
            has__pbn__energy = false;
        }
        bool has__pbn__attackNum;
        int __pbn__attackNum;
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
        public bool attackNumSpecified
        {
            get
            {
                return has__pbn__attackNum;
            }
        }
        public void ResetattackNum()
        {
            has__pbn__attackNum = false;
        }
        bool has__pbn__failure;
        int __pbn__failure;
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
        public bool failureSpecified
        {
            get
            {
                return has__pbn__failure;
            }
        }
        public void Resetfailure()
        {
            has__pbn__failure = false;
        }
        bool has__pbn__buyFailureNum;
        int __pbn__buyFailureNum;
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
        public bool buyFailureNumSpecified
        {
            get
            {
                return has__pbn__buyFailureNum;
            }
        }
        public void ResetbuyFailureNum()
        {
            has__pbn__buyFailureNum = false;
        }
        /// <summary>
        /// -1 means unset, 0 means false and 1 means true, so one int holds both the value and
        /// whether it was set.
        /// </summary>
        int __pbn__rewardFlag = -1;
        public bool rewardFlag
        {
            get
            {
                // Reads false both when unset (-1) and when explicitly false (0);
                // rewardFlagSpecified tells the two apart.
                return __pbn__rewardFlag == 1;
            }

            set
            {
                __pbn__rewardFlag = value ? 1 : 0;
            }
        }
        public bool rewardFlagSpecified
        {
            get
            {
                return (__pbn__rewardFlag != -1);
            }
        }
        public void ResetrewardFlag()
        {
            // Back to -1: rewardFlag then reads false and unspecified.
            __pbn__rewardFlag = -1;
        }
        bool has__pbn__lastTime;
        long __pbn__lastTime;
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
        public bool lastTimeSpecified
        {
            get
            {
                return has__pbn__lastTime;
            }
        }
        public void ResetlastTime()
        {
            has__pbn__lastTime = false;
        }
        /// <summary>
        /// Uses the same tri-state scheme as rewardFlag: -1 unset, 0 false, 1 true.
        /// </summary>
        int __pbn__signUp = -1;
        public bool signUp
        {
            get
            {
                return __pbn__signUp == 1;
            }

            set
            {
                __pbn__signUp = value ? 1 : 0;
            }
        }
        public bool signUpSpecified
        {
            get
            {
                return (__pbn__signUp != -1);
            }
        }
        public void ResetsignUp()
        {
            __pbn__signUp = -1;
        }
        bool has__pbn__rankRatio;
        int __pbn__rankRatio;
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
        public bool rankRatioSpecified
        {
            get
            {
                return has__pbn__rankRatio;
            }
        }
        public void ResetrankRatio()
        {
            has__pbn__rankRatio = false;
        }
        /// <summary>
        /// The Specified flags play no part here. A field set to 0 is left out, and a reset field
        /// with a non-zero value is still written. For example, score = 0 with scoreSpecified true
        /// produces no tag 16.
        /// </summary>
        public override void Encode(CodedOutputStream writer)
        { 
			if (raidContestStatus != 0)
			{
				writer.WriteTag(8);
				writer.WriteInt32(raidContestStatus);
			}
			if (score != 0)
			{
				writer.WriteTag(16);
				writer.WriteInt32(score);
			}
			if (energy != 0)
			{
				writer.WriteTag(24);
				writer.WriteInt32(energy);
			}
			if (attackNum != 0)
			{
				writer.WriteTag(32);
				writer.WriteInt32(attackNum);
			}
			if (failure != 0)
			{
				writer.WriteTag(40);
				writer.WriteInt32(failure);
			}
			if (buyFailureNum != 0)
			{
				writer.WriteTag(48);
				writer.WriteInt32(buyFailureNum);
			}
			// Only true is written, as tag 56 (field 7, varint). False and unset both leave the
			// field out, so a reader cannot tell them apart.
			if (rewardFlag) {
				writer.WriteTag(56);
				writer.WriteBool(rewardFlag);
			}
			// Tag 64 is field 8 as a varint; the 64-bit value is compared with 0L.
			if (lastTime != 0L)
			{
				writer.WriteTag(64);
				writer.WriteInt64(lastTime);
			}
			if (signUp) {
				writer.WriteTag(72);
				writer.WriteBool(signUp);
			}
			if (rankRatio != 0)
			{
				writer.WriteTag(80);
				writer.WriteInt32(rankRatio);
			}
        }
        /// <summary>
        /// No field is reset first. On a reused instance, a value absent from the stream keeps its
        /// earlier content; on a new instance it stays 0 or unset.
        /// </summary>
        public override void Decode(CodedInputStream reader)
        { 
			uint tag;
			while ((tag = reader.ReadTag()) != 0)
			{
				switch (tag)
				{
				case 8:
					raidContestStatus = reader.ReadInt32();
					break;
				case 16:
					score = reader.ReadInt32();
					break;
				case 24:
					energy = reader.ReadInt32();
					break;
				case 32:
					attackNum = reader.ReadInt32();
					break;
				case 40:
					failure = reader.ReadInt32();
					break;
				case 48:
					buyFailureNum = reader.ReadInt32();
					break;
				// ReadBool goes through the setter, so a false on the wire gives tri-state 0,
				// which reads as specified.
				case 56:
					rewardFlag = reader.ReadBool();
					break;
				case 64:
					lastTime = reader.ReadInt64();
					break;
				case 72:
					signUp = reader.ReadBool();
					break;
				case 80:
					rankRatio = reader.ReadInt32();
					break;
				// Tags this class does not know are skipped, so extra fields do not stop decoding.
				default:
					reader.SkipLastField();
					break;
				}
			}
        }
    }
}
